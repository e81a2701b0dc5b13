using UnityEngine;

public class Avatar : MonoBehaviour {

	// -1 while the player lives. The menu's tunnel only counts distance while it is negative.
	public static float deathCountdown = -1f;
}
