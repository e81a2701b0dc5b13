/*
 * Builds a share message from a random phrase and a score and starts a plain-text ACTION_SEND
 * intent from Unity's current activity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;



public class ShareApp : MonoBehaviour {

	public AudioClip sound;
	public string[] closeText;
	string randomCloseText;
	public static int score;

	void Start () {
		// The upper bound is exclusive, so closeText needs at least five entries.
		int cTrandom = Random.Range (0, 5);

		randomCloseText = closeText[cTrandom];
	}


	[DllImport("__Internal")]
	private static extern void sampleTextMethod(string message);

	public void shareText()
	{
        
		GameObject.Find ("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);


        string shareSubject = "Goddamn cool #RRoll";
		string shareBody;

		// On a new best the stored BestScore is used; otherwise the static score, which this class
		// never sets itself.
		if (GameOverMenu.wasItBestScore) {
			shareBody = randomCloseText + " " + PlayerPrefs.GetInt("BestScore") + " points challenge! #RRoll " + "https://play.google.com/store/apps/details?id=com.examplegames.RRoll";
		} else {
			shareBody = randomCloseText + " " + score + " points challenge! #RRoll " + "https://play.google.com/store/apps/details?id=com.examplegames.RRoll";
		}


		var intentClass = new AndroidJavaClass ("android.content.Intent");
		var intentObject = new AndroidJavaObject ("android.content.Intent");

		// Typed as AndroidJavaObject because the Java setters return the Intent itself; the result
		// is ignored.
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), shareSubject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), shareBody);

		// The intent must be started from the running activity, read from UnityPlayer's static
		// currentActivity.
		var unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		var currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
    }
}
