/*
 * Offers a one-time reward of 20 under EDCounter for opening each of two social pages. While
 * either is unclaimed, about one start in ten shows one offer button; a click credits the stored
 * and displayed totals and the GameOverMenu tally, then marks that offer claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialReward : MonoBehaviour {

	public AudioClip sound;

	public GameObject FBObject, TwitterObject;
	public Text epicDiamondText;
	public Text epicDiamondAdded;


	void Awake () {

		if (!PlayerPrefs.HasKey ("FBSocial")) {
			PlayerPrefs.SetInt ("FBSocial", 0);
		}

		if (!PlayerPrefs.HasKey ("TwitterSocial")) {
			PlayerPrefs.SetInt ("TwitterSocial", 0);
		}

	}

	void Start () {

		if (PlayerPrefs.GetInt ("FBSocial") == 0 || PlayerPrefs.GetInt ("TwitterSocial") == 0) {

			int tdRandom = Random.Range (0, 10);
			// Random.Range(0, 10) yields 0 to 9, so only a roll of 0 shows an offer.
			if (tdRandom == 0) {
				int tdSocialRandom = Random.Range (0, 2);
				if (tdSocialRandom==0) {
					// If the picked offer is already claimed the other is shown; the outer check
					// ensures at least one is still 0.
					if (PlayerPrefs.GetInt ("FBSocial") == 0) {
						FBObject.SetActive (true);
					} else {
						TwitterObject.SetActive (true);
					}
				} else if (tdSocialRandom==1) {
					if (PlayerPrefs.GetInt ("TwitterSocial") == 0) {
						TwitterObject.SetActive (true);
					} else {
						FBObject.SetActive (true);
					}

				}
			}

		}
	}

	public void onClickFBObject(){

		GameObject.Find ("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		Application.OpenURL ("https://www.facebook.com/examplegames");
		PlayerPrefs.SetInt ("EDCounter", PlayerPrefs.GetInt ("EDCounter") + 20);
		epicDiamondText.text = PlayerPrefs.GetInt ("EDCounter").ToString ();
		GameOverMenu.addedEDiamond += 20;
		// Shows the run's accumulated bonus, e.g. "(+40)" after both claims.
		epicDiamondAdded.text = "(+" + GameOverMenu.addedEDiamond.ToString() + ")";

		PlayerPrefs.SetInt ("FBSocial", 1);

		FBObject.SetActive (false);
	}

	public void onClickTwitterObject(){

		GameObject.Find ("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		Application.OpenURL ("https://twitter.com/ExampleGames");
		PlayerPrefs.SetInt ("EDCounter", PlayerPrefs.GetInt ("EDCounter") + 20);
		epicDiamondText.text = PlayerPrefs.GetInt ("EDCounter").ToString ();
		GameOverMenu.addedEDiamond += 20;
		epicDiamondAdded.text = "(+" + GameOverMenu.addedEDiamond.ToString() + ")";

		PlayerPrefs.SetInt ("TwitterSocial", 1);

		TwitterObject.SetActive (false);
	}
}
