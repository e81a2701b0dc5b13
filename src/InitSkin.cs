using UnityEngine;

public class InitSkin : MonoBehaviour {

	public Material playerMaterial;
	public Texture[] textureSkin;

	void Start () {
		init ();
	}

	// Puts the chosen skin ("CS") back on the ball.
	public void init () {
		playerMaterial.mainTexture = textureSkin[PlayerPrefs.GetInt ("CS")];
	}
}
