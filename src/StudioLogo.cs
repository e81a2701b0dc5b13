/*
 * Runs at launch: writes defaults for missing PlayerPrefs keys, resets per-session keys, applies
 * the music setting, signs in to Play Games if needed and loads scene index 1 after two seconds. A
 * pending DelayedHighscore is submitted once sign-in succeeds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class StudioLogo : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (!PlayerPrefs.HasKey ("DelayedHighscore")) {
			PlayerPrefs.SetInt ("DelayedHighscore", 0);
		}

		if (!PlayerPrefs.HasKey ("Music")) {
			PlayerPrefs.SetInt ("Music", 1);
		}

		if (!PlayerPrefs.HasKey ("Games")) {
			PlayerPrefs.SetInt ("Games", 0);
		}

		if (!PlayerPrefs.HasKey ("NDCounter")) {
			PlayerPrefs.SetInt ("NDCounter", 0);
		}

		if (!PlayerPrefs.HasKey ("EDCounter")) {
			PlayerPrefs.SetInt ("EDCounter", 0);
		}

		if (!PlayerPrefs.HasKey ("LDCounter")) {
			PlayerPrefs.SetInt ("LDCounter", 0);
		}
			
		if (!PlayerPrefs.HasKey ("US")) {
			PlayerPrefs.SetString ("US", "100000000000000000000000000000");
		}

		if (!PlayerPrefs.HasKey ("CS")) {
			PlayerPrefs.SetInt ("CS", 0);
		}
			
		// Always overwritten, unlike the defaults above, so these start at 0 on each launch.
		PlayerPrefs.SetInt ("SkinSelectOn", 0);
		PlayerPrefs.SetInt ("LastScore", 0);

		// Any Music value other than 1 mutes all audio through the global listener volume.
		if (PlayerPrefs.GetInt("Music") == 1) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}


		if (!PlayGamesPlatform.Instance.IsAuthenticated ()) {
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate ((bool success) => {
				// Only a nonzero pending score is handled; the nested thresholds unlock each
				// achievement up to the score, so 60000 unlocks 10000, 25000 and 50000.
				if (success && PlayerPrefs.GetInt("DelayedHighscore") != 0) {
					if(PlayerPrefs.GetInt("DelayedHighscore") >= 10000) {
						GooglePlayServiceManager.instance.unlockAchivement("ACHIEVEMENT_ID_10000");
						
						if(PlayerPrefs.GetInt("DelayedHighscore") >= 25000) {
							GooglePlayServiceManager.instance.unlockAchivement("ACHIEVEMENT_ID_25000");
						
							if(PlayerPrefs.GetInt("DelayedHighscore") >= 50000) {
								GooglePlayServiceManager.instance.unlockAchivement("ACHIEVEMENT_ID_50000");
							
								if(PlayerPrefs.GetInt("DelayedHighscore") >= 75000) {
									GooglePlayServiceManager.instance.unlockAchivement("ACHIEVEMENT_ID_75000");
								
									if(PlayerPrefs.GetInt("DelayedHighscore") >= 100000) {
										GooglePlayServiceManager.instance.unlockAchivement("ACHIEVEMENT_ID_100000");
									}
								}
							}
						}
					}

					GooglePlayServiceManager.instance.postScoreToTheLeaderboard (PlayerPrefs.GetInt ("DelayedHighscore"));
					// Cleared after posting so the same score is not submitted on a later launch.
					PlayerPrefs.SetInt ("DelayedHighscore", 0);
				}
			});
		}

		// The load does not wait for sign-in; it proceeds after two seconds either way.
		StartCoroutine (waitAndLoad ());
	}

	IEnumerator waitAndLoad () {

		yield return new WaitForSeconds (2);

		SceneManager.LoadScene (1);
	}
}
