/*
 * Shows a rate prompt when the Games count is a multiple of fifty until the player rates or
 * refuses, then adds one to Games.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using TheNextFlow.UnityPlugins;



public class RatePopup : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (!PlayerPrefs.HasKey ("WantRate")) {
			PlayerPrefs.SetInt ("WantRate", 1);
		}

		// With Games starting at 0 the prompt appears at 0, 50, 100 and so on; "Later" leaves
		// WantRate at 1, so it asks again.
		if (PlayerPrefs.GetInt ("Games")%50 == 0 && PlayerPrefs.GetInt ("WantRate") == 1 ) {
			
			MobileNativePopups.OpenAlertDialog("Hello!", "Like it? Please write a review or rate us. It's very motivating ;)", "Sure", "Later", "No way",
				() => {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplegames.RRoll");
					AndroidNativePopups.OpenToast ("Thanks my friend! :)");
					PlayerPrefs.SetInt ("WantRate", 0);
				},
				() => {
				},
				() => {
					PlayerPrefs.SetInt ("WantRate", 0);
				});
		}
			
		PlayerPrefs.SetInt ("Games", PlayerPrefs.GetInt ("Games") + 1);
	}

}
