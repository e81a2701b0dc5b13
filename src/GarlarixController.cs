/*
 * Shows the happy sprite on the button and stops the Animator when the "Garlarix" preference
 * equals 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarlarixController : MonoBehaviour {

	public Sprite happyEmot;
	public Button button;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Garlarix") == 1){
			gameObject.GetComponent<Animator>().enabled = false;
			button.image.overrideSprite = happyEmot;
		}
	}
}
