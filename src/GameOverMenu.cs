using UnityEngine;

public class GameOverMenu : MonoBehaviour {

	// Set by the game-over screen of the game scene, which these files don't hold.
	public static bool wasItBestScore;
	public static int addedEDiamond;
}
