/*
 * Turns a horizontal swipe of the first touch into a skin change through SkinSelectUI's arrow
 * handlers.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour {

	float minSwipeDistY;
	float minSwipeDistX;

	private Vector2 startPos;


	void Awake () {
		// A swipe must span a fifth of the screen width, e.g. 216 pixels on a 1080-wide screen.
		minSwipeDistX = Screen.width / 5f;
		minSwipeDistY = Screen.height / 5f;
	}

	void Update () { 

		if (gameObject.activeSelf == true) {
			if (Input.touchCount > 0) {
				Touch touch = Input.touches [0];
				switch (touch.phase) {
				case TouchPhase.Began:
					startPos = touch.position;
					break;

				// Only horizontal distance between the Began and Ended positions counts; vertical
				// movement is ignored.
				case TouchPhase.Ended:

					//horizontal
					float swipeDistHorizontal = (new Vector3 (touch.position.x, 0f, 0f)
					- new Vector3 (startPos.x, 0f, 0)).magnitude;

					if (swipeDistHorizontal > minSwipeDistX) {
						float swipeValue = Mathf.Sign (touch.position.x - startPos.x);
						if (swipeValue > 0) {
							//swipe right - switch left
							gameObject.GetComponent<SkinSelectUI> ().onClickLeftArrow ();
						} else if (swipeValue < 0) {
							//swipe left - switch right
							gameObject.GetComponent<SkinSelectUI> ().onClickRightArrow ();

						}
					}
					break;
				}
			}
		}

	}



}
