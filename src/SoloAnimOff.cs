/*
 * Enables the object's Animator on one start in three and disables it otherwise.
 */
using UnityEngine;

public class SoloAnimOff : MonoBehaviour {

	void Start () {
		var soloAnimRandom = Random.Range (0, 3);
		if (soloAnimRandom == 0) {
			gameObject.GetComponent<Animator> ().enabled = true;
		} else {
			gameObject.GetComponent<Animator> ().enabled = false;
		}
	}

}
