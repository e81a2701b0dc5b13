/*
 * Runs a skin-selection screen with 30 skins in three tiers, where the player browses by index and
 * can buy or pick a skin. The "US" preference string has one character per skin, with '0' meaning
 * locked. That string and three diamond counters in PlayerPrefs are the shared state the methods
 * read. Each navigation or purchase changes currentSkin or the prefs and then calls updateAll,
 * which rebuilds every label, arrow, button, texture and addition from that state and clears any
 * fireworks. Choosing an unlocked skin, or a random one, stores its index under "CS" and loads the
 * "Game" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkinSelectUI : MonoBehaviour {

	/// <summary>
	/// Total skin count shown in the counter; the index bounds 0 and 29 used elsewhere are
	/// hard-coded to match it.
	/// </summary>
	private const int SKIN_COUNTER = 30;

	public AudioClip sound;
	public AudioClip newSkinSound;

	public MainMenu mainMenu;
	public InitSkin initSkinManager;

	public Material playerMaterial;
	public Material[] materialLegendaryAdditions;

	public Texture[] textureSkin;
	public Texture[] textureLegendaryAdditions;

	public Texture unknownTexture;

	public Text normalDiamondCounter;
	public Text epicDiamondCounter;
	public Text legendaryDiamondCounter;

	public Text skinNumberText;
	public Text skinTypeText;

	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject toFirst;
	public GameObject toLast;

	public GameObject unlockObject;
	public GameObject notEnoughDiamondObject;
	public GameObject fireworksParticle;

	public GameObject shareObject;
	public GameObject sphere;
	public GameObject[] legendaryAdditions;

	/// <summary>
	/// Holds the latest fireworks instance so the next updateAll can destroy it.
	/// </summary>
	private GameObject fireworksObject;

	public Color purpleColor;
	public Color orangeColor;

	public Sprite normalDiamondSprite;
	public Sprite epicDiamondSprite;
	public Sprite legendaryDiamondSprite;
	
	/// <summary>
	/// Set while ShareScreenshot runs, so repeated taps on share do not start another capture.
	/// </summary>
	private bool isProcessing;
	/// <summary>
	/// Index of the displayed skin, 0..29. It starts from the "CS" preference and the arrow
	/// handlers keep it in that range.
	/// </summary>
	private int currentSkin;

	string messageAndroid = "I've unlocked this pretty cool ball! Download #RRoll and have fun! https://play.google.com/store/apps/details?id=com.DorriVik.RRoll";

	/// <summary>
	/// Price per skin index, paid in the currency of the skin's tier: indices 0-14 normal, 15-24
	/// epic, 25-29 legendary. For example, index 17 costs 50 epic diamonds.
	/// </summary>
	private int[] priceSkin = { 0, 200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 3, 3, 4, 5, 5 };

	public void switchON(){
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides this screen and hands control back to the main menu.
	/// </summary>
	public void switchOFF(){
		this.gameObject.SetActive(false);
		mainMenu.switchON();
	}

	void Start(){
		// Opens on the skin last stored as chosen.
		currentSkin = PlayerPrefs.GetInt("CS");
		updateAll();
	}

	/// <summary>
	/// Rebuilds the whole screen from currentSkin and PlayerPrefs. Every handler that changes state
	/// calls it, so each update method reads the prefs itself.
	/// </summary>
	void updateAll(){

		//liczniki diamentów
		updateDiamondCounter();

		//ulepszanie wyglądu UI
		updateSkinNumber(currentSkin);
		updateSkinType(currentSkin);
		updateSkinTexture(currentSkin);
		updateUnlockButton(currentSkin);
		updateArrowAvailability(currentSkin);
		updateToFirstToLast(currentSkin);
		updateNotEnoughDiamondsText();
		updateShareObject(currentSkin);
		updateLegendaryAdditions(currentSkin);
		updateLegendaryAdditionTexture(currentSkin);
		updateAnimator(currentSkin);

		//zniszczenie particli
		destroyFireworks();
	}

	void updateDiamondCounter(){
		normalDiamondCounter.text = PlayerPrefs.GetInt("NDCounter").ToString();
		epicDiamondCounter.text = PlayerPrefs.GetInt("EDCounter").ToString();
		legendaryDiamondCounter.text = PlayerPrefs.GetInt("LDCounter").ToString();
	}

	void updateSkinNumber(int current){
		// Shown one-based, so index 0 displays "1 / 30" and index 29 displays "30 / 30".
		skinNumberText.text = (current+1).ToString() + " / " + SKIN_COUNTER.ToString();
	}

	/// <summary>
	/// These tier boundaries match the ones in updateUnlockButton and onClickUnlock; changing a
	/// range means changing all three places.
	/// </summary>
	void updateSkinType(int current){
		if(current <= 14){
			skinTypeText.text = "NORMAL";
			skinTypeText.color = Color.white;
		}else if(current > 14 && current <= 24){
			skinTypeText.text = "EPIC";
			skinTypeText.color = purpleColor;
		}else if(current > 24 && current <= 29){
			skinTypeText.text = "LEGENDARY";
			skinTypeText.color = orangeColor;
		}
	}

	void updateSkinTexture(int current){
		string skinsString = PlayerPrefs.GetString("US");
		// A '0' at the skin's position means locked, so the player material gets the placeholder
		// texture instead of the skin's own.
		if(string.Compare(skinsString[current].ToString(), "0") == 0){
			playerMaterial.mainTexture = unknownTexture;
		}else{
			playerMaterial.mainTexture = textureSkin[current];
		}
	}

	void updateAnimator(int current){
		// Legendary skins (25-29) stop the sphere's Animator and set a fixed 180-degree Y
		// rotation; any other skin turns the Animator back on.
		if(current >= 25){
			sphere.GetComponent<Animator>().enabled = false;
			sphere.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		}else{
			sphere.GetComponent<Animator>().enabled = true;
		}
	}

	void updateLegendaryAdditionTexture(int current){
		if(current >= 25){
			string skinsString = PlayerPrefs.GetString("US");
			if(string.Compare(skinsString[current].ToString(), "0") == 0){
				// Addition materials are indexed from zero, so skin 27 uses
				// materialLegendaryAdditions[2], either the placeholder or its own texture.
				materialLegendaryAdditions[current-25].mainTexture = unknownTexture;
			}else{
				materialLegendaryAdditions[current-25].mainTexture = textureLegendaryAdditions[current-25];
			}
		}
	}

	/// <summary>
	/// Maps skins 25-29 to additions 0-4. Any other skin passes legendaryAdditions.Length, an index
	/// no loop step matches, so all additions are hidden.
	/// </summary>
	void updateLegendaryAdditions(int current){
		if(current == 25){
			activeAddition(0);
		}else if(current == 26){
			activeAddition(1);
		}else if(current == 27){
			activeAddition(2);
		}else if(current == 28){
			activeAddition(3);
		}else if(current == 29){
			activeAddition(4);
		}else{
			activeAddition(legendaryAdditions.Length);
		}
	}

	/// <summary>
	/// Activates only the addition at additionNumber and deactivates every other one.
	/// </summary>
	void activeAddition(int additionNumber){
		for(int i=0;i<legendaryAdditions.Length; i++){
			if(i == additionNumber){
				legendaryAdditions[i].SetActive(true);
			}else{
				legendaryAdditions[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clears the insufficient-diamonds message on every refresh, so it only shows right after a
	/// failed purchase.
	/// </summary>
	void updateNotEnoughDiamondsText(){
		if(notEnoughDiamondObject.activeSelf == true){
			notEnoughDiamondObject.SetActive(false);
		}
	}

	void destroyFireworks(){
		Destroy(fireworksObject);
	}

	void updateShareObject(int current){
		string skinsString = PlayerPrefs.GetString("US");
		// Sharing is offered only for unlocked skins.
		if(string.Compare(skinsString[current].ToString(), "0") == 0){
			shareObject.SetActive(false);
		}else{
			shareObject.SetActive(true);
		}
	}

	/// <summary>
	/// For a locked skin, child 2 shows the price, child 1 shows the tier's diamond sprite, and
	/// child 0 is hidden. For an unlocked skin, only child 0 is shown. For example, skin 26 shows
	/// "3" with the legendary sprite.
	/// </summary>
	void updateUnlockButton(int current){
		string skinsString = PlayerPrefs.GetString("US");
		if(string.Compare(skinsString[current].ToString(), "0") == 0){

			unlockObject.transform.GetChild(2).gameObject.GetComponent<Text>().text = priceSkin[current].ToString();

			if(current<=14){
				unlockObject.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = normalDiamondSprite;
			}else if(current>14 && current<=24){
				unlockObject.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = epicDiamondSprite;
			}else if(current>24 && current<=29){
				unlockObject.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = legendaryDiamondSprite;
			}

			unlockObject.transform.GetChild(0).gameObject.SetActive(false);
			unlockObject.transform.GetChild(1).gameObject.SetActive(true);
			unlockObject.transform.GetChild(2).gameObject.SetActive(true);
		}else{
			unlockObject.transform.GetChild(0).gameObject.SetActive(true);
			unlockObject.transform.GetChild(1).gameObject.SetActive(false);
			unlockObject.transform.GetChild(2).gameObject.SetActive(false);
		}
	}

	void updateArrowAvailability(int current){
		// Indices 0 and 29 are the ends of the list, so the arrow pointing past them is hidden.
		if(current == 0){
			leftArrow.SetActive(false);
			rightArrow.SetActive(true);
		}else if(current == 29){
			leftArrow.SetActive(true);
			rightArrow.SetActive(false);
		}else{
			leftArrow.SetActive(true);
			rightArrow.SetActive(true);
		}
	}

	void updateToFirstToLast(int current){
		if(current == 0){
			toFirst.SetActive(false);
			toLast.SetActive(true);
		}else if(current == 29){
			toFirst.SetActive(true);
			toLast.SetActive(false);
		}else{
			toFirst.SetActive(true);
			toLast.SetActive(true);
		}
	}

	public void onClickLeftArrow(){

		// Every handler plays the click sound through the scene object named "Sound Source" before
		// acting.
		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		// Ignored at the first skin, so the index never goes below 0 and no refresh happens.
		if(currentSkin>0){
			currentSkin--;
			updateAll();
		}
	}

	public void onClickToFirst(){

		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		if(currentSkin>0){
			currentSkin = 0; 
			updateAll();
		}
	}

	public void onClickRightArrow(){

		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		// Stops at 29, the last valid index into priceSkin and the "US" string.
		if(currentSkin<29){
			currentSkin++;
			updateAll();
		}
	}

	public void onClickToLast(){

		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		if(currentSkin<29){
			currentSkin = 29;
			updateAll();
		}
	}

	public void onClickUnlock(){
		
		string skinsString = PlayerPrefs.GetString("US");

		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		// A locked skin starts a purchase; an unlocked one is chosen for play in the else branch.
		if(string.Compare(skinsString[currentSkin].ToString(), "0") == 0){
			
			int currentPrice = priceSkin[currentSkin];
			// Currency tier: 1 normal, 2 epic, 3 legendary, using the same index ranges as
			// updateSkinType.
			int typeOfCurrency = 0;

			if(currentSkin<=14){
				typeOfCurrency = 1;
			}else if(currentSkin>14 && currentSkin<=24){
				typeOfCurrency = 2;
			}else if(currentSkin>24 && currentSkin<=29){
				typeOfCurrency = 3;
			}

			if(typeOfCurrency==1){

				int normalCounter = PlayerPrefs.GetInt("NDCounter");
				// Buys only if the counter covers the price, so the counter never goes negative.
				// For example, 250 normal diamonds and a price of 200 leave 50.
				if(normalCounter >= currentPrice){

					// Copies "US" character by character, writing '1' at currentSkin, so only this
					// skin becomes unlocked.
					string newString = string.Empty;
					for(int i=0;i<skinsString.Length; i++){
						if(i == currentSkin){
							newString += "1";
						}else{
							newString += skinsString[i].ToString();
						}
					}

					PlayerPrefs.SetInt("NDCounter", normalCounter-currentPrice);
					PlayerPrefs.SetString("US", newString);
					// updateAll shows the skin as unlocked and the new balance. It runs before the
					// fireworks are spawned because it destroys fireworksObject; spawning first
					// would remove the new effect at once.
					updateAll();

					//fajerwerki
					fireworksObject = Instantiate(fireworksParticle) as GameObject;
					GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(newSkinSound, 1.0f);

				}else{
					// A failed purchase leaves the prefs unchanged and shows the message until the
					// next refresh.
					notEnoughDiamondObject.SetActive(true);
				}

			}else if(typeOfCurrency==2){

				int epicCounter = PlayerPrefs.GetInt("EDCounter");
				// Same purchase steps as the normal tier, charged to the epic counter.
				if(epicCounter >= currentPrice){
					
					string newString = string.Empty;
					for(int i=0;i<skinsString.Length; i++){
						if(i == currentSkin){
							newString += "1";
						}else{
							newString += skinsString[i].ToString();
						}
					}
					
					PlayerPrefs.SetInt("EDCounter", epicCounter-currentPrice);
					PlayerPrefs.SetString("US", newString);
					updateAll();

					//fajerwerki
					fireworksObject = Instantiate(fireworksParticle) as GameObject;
					GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(newSkinSound, 1.0f);
				}else{
					notEnoughDiamondObject.SetActive(true);
				}

			}else if(typeOfCurrency==3){

				int legendaryCounter = PlayerPrefs.GetInt("LDCounter");
				// Same purchase steps again, charged to the legendary counter.
				if(legendaryCounter >= currentPrice){

					string newString = string.Empty;
					for(int i=0;i<skinsString.Length; i++){
						if(i == currentSkin){
							newString += "1";
						}else{
							newString += skinsString[i].ToString();
						}
					}

					PlayerPrefs.SetInt("LDCounter", legendaryCounter-currentPrice);
					PlayerPrefs.SetString("US", newString);
					updateAll();

					//fajerwerki
					fireworksObject = Instantiate(fireworksParticle) as GameObject;
					GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(newSkinSound, 1.0f);
				}else{
					notEnoughDiamondObject.SetActive(true);
				}
					
			}

		}else{
			// Stores the chosen skin under "CS", which Start reads back when the screen reopens,
			// then loads the "Game" scene.
			PlayerPrefs.SetInt("CS", currentSkin);
			SceneManager.LoadScene("Game");
		}
	}

	public void onClickShare(){
		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);
		if(!isProcessing){
		 	StartCoroutine(ShareScreenshot());
		}
	}

	public void onClickBack(){
		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);
		switchOFF();
		initSkinManager.init();
	}

	public void onClickRandom(){

		GameObject.Find("Sound Source").GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);

		string skinsString = PlayerPrefs.GetString("US");

		List<int> listOfAvailableSkins = new List<int>();
		// Collects the index of every skin marked '1' in "US". Random.Range with int bounds
		// excludes the maximum, so each unlocked skin is equally likely.
		for(int i=0;i<skinsString.Length; i++){
			if(string.Compare(skinsString[i].ToString(), "1") == 0){
				listOfAvailableSkins.Add(i);
			}
		}

		int randomNumber = Random.Range(0, listOfAvailableSkins.Count);

		PlayerPrefs.SetInt("CS", listOfAvailableSkins[randomNumber]);
		SceneManager.LoadScene("Game");
	}

	/// <summary>
	/// Waits for the end of the frame so ReadPixels copies the fully rendered screen. It then
	/// writes the PNG into persistentDataPath and starts an Android ACTION_SEND intent carrying the
	/// file URI and share text.
	/// </summary>
	public IEnumerator ShareScreenshot()
	{
			isProcessing = true; 

			yield return new WaitForEndOfFrame();

			Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
			screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			screenTexture.Apply();

			byte[] dataToSave = screenTexture.EncodeToPNG();
			Destroy(screenTexture);
			// The file is named by local time to the second, so shares made in different seconds
			// get separate files.
			string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
			System.IO.File.WriteAllBytes(destination, dataToSave);

			//share on Android 
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), messageAndroid);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Such a cool ball!");
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
			// Reset after startActivity returns, so share can be tapped again.
			isProcessing = false; 
	}

}
