/*
 * Records which 2D collider the player last tapped or clicked. Each frame it checks for a new
 * first touch on mobile players, or for a left-click on desktop platforms. It then casts a ray
 * from that screen point into the world and stores any collider it hits in the static wordTouch
 * for other scripts to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordController : MonoBehaviour
{

	//Colloder the word, instead of game object for quick retrieve

	public static  Collider2D wordTouch;

	void Awake()
	{
		wordTouch = new Collider2D();
	}
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.IPhonePlayer||
			Application.platform == RuntimePlatform.WP8Player){
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
					CheckTouch(Input.GetTouch(0).position, "began");
			}
		}

		if (Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
		    Application.platform == RuntimePlatform.OSXWebPlayer) {
			
			if (Input.GetMouseButtonDown (0)) {
				CheckTouch (Input.mousePosition, "began");
			}

		}



	}

	void CheckTouch(Vector3 pos, string phase)
	{
		// A zero direction tests only colliders at the point itself; a miss leaves wordTouch
		// unchanged.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(pos), Vector2.zero);

		if (hit.collider != null) {
			wordTouch = hit.collider;
		}
	}

}
