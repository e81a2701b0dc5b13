/*
 * Reports achievements at full progress and scores to one leaderboard through Unity's Social API,
 * ignoring each report's success; Awake publishes the instance.
 */
using UnityEngine;

public class GooglePlayServiceManager : MonoBehaviour {

	public static GooglePlayServiceManager instance;

	void Awake () {
		instance = this;
	}

	public void unlockAchivement (string id) {
		Social.ReportProgress (id, 100.0f, (bool success) => {});
	}

	public void postScoreToTheLeaderboard (int score) {
		Social.ReportScore (score, "LEADERBOARD_ID", (bool success) => {});
	}
}
