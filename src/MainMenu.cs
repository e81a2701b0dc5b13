using UnityEngine;

/// <summary>
/// Sits on the main menu panel. The tunnel turns behind it from the start.
/// </summary>
public class MainMenu : MonoBehaviour {

	public PlayerForMenu playerForMenu;
	public SkinSelectUI skinSelectUI;

	void Start () {
		playerForMenu.StartGame ();
	}

	public void switchON () {
		gameObject.SetActive (true);
	}

	public void onClickSkins () {
		gameObject.SetActive (false);
		skinSelectUI.switchON ();
	}
}
