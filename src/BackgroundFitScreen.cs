using UnityEngine;

/// <summary>
/// Stretches the sprite to cover the view of an orthographic camera tagged MainCamera.
/// </summary>
public class BackgroundFitScreen : MonoBehaviour {

    [HideInInspector] public SpriteRenderer sr;
    public bool isResizeY = true;

    void Start () {
        

    }
    
    
	void Awake () {
        sr = GetComponent<SpriteRenderer>();
        if (sr == null)
        {
            Debug.Log("Unable to get sprite in BackgroundFitScreen");
            return;
        }

        // Runs once; later resolution changes do not rescale.
        Resize();
	}










    void Resize()
    {
        // Reset so y and z stay 1 when isResizeY is false.
        transform.localScale = new Vector3(1, 1, 1);

        // width of the sprite
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;

        // height of the world sceen that the camera shows
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;

        // calculate the screen world size  and set the dimensions to the background image
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        Vector3 tempScale = transform.localScale;
        // Example: orthographicSize 5 at 1920×1080 gives a 10 by 17.78 view, so an 8.89-wide
        // sprite gets x scale 2.
        tempScale.x = worldScreenWidth / width;
        transform.localScale = tempScale;

        if (isResizeY)
        {
            tempScale = transform.localScale;
            tempScale.y = worldScreenHeight / height;
            transform.localScale = tempScale;
        }
    }
}
