using UnityEngine;

/// <summary>
/// Turns a swipe of the first touch into a message for MainOps: 1 left, 2 right, 3 up, 4 down.
/// MainOps resets it to 0 once handled.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
	public static int mMessageIndex;

	private const float MinSwipeDistance = 100f;
	private Vector2 startPos;

	void Update()
	{
		if (Input.touchCount == 0)
			return;

		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			startPos = touch.position;
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			Vector2 swipe = touch.position - startPos;
			if (Mathf.Abs(swipe.x) < MinSwipeDistance && Mathf.Abs(swipe.y) < MinSwipeDistance)
				return;

			if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
				mMessageIndex = swipe.x < 0 ? 1 : 2;
			else
				mMessageIndex = swipe.y > 0 ? 3 : 4;
		}
	}
}
