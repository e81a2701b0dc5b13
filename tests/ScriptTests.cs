using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty PlayerPrefs folder, launches the example's scenes, types its
/// lines and reads what the stand-ins print.
/// </summary>
public class ScriptTests {

	StringWriter output = new StringWriter ();
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a new folder and PlayerPrefs
	/// starts empty.
	/// </summary>
	string folder = Directory.CreateTempSubdirectory ().FullName;

	public ScriptTests () {
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", folder);
		Console.SetOut (output);
		// These statics outlive a test, so each is set back.
		LocalUser.signInFails = false;
		GameOverMenu.wasItBestScore = false;
		GameOverMenu.addedEDiamond = 0;
	}

	// One launch of the program with these typed lines; returns what it printed.
	string Run (params string[] lines) {
		output.GetStringBuilder ().Clear ();
		// One reader feeds both Main's command loop and the dialogs, in typed order; once it runs
		// out, ReadLine gives null, which ends Main and closes any dialog with no button pressed.
		Console.SetIn (new StringReader (string.Join ("\n", lines)));
		Program.Main ();
		return output.ToString ();
	}

	// A launch that stops at the open menu, for tests that act on what it shows.
	string Launch () {
		// Empty input, so a rate prompt at launch closes unanswered; the menu must still open.
		Console.SetIn (new StringReader (""));
		Assert.True (Program.Launch ());
		return Program.View ();
	}

	string Press (string line) {
		output.GetStringBuilder ().Clear ();
		// The command's result is not checked; what it printed comes before the view.
		Program.Command (line);
		return output + Program.View ();
	}

	[Fact]
	public void Launch_SetsFirstLaunchDefaultsAndKeepsSavedValues () {
		Assert.Contains ("volume: 1", Run ());
		// On a first launch only skin 1 is owned: thirty flags, the first of them "1".
		Assert.Equal ("1" + new string ('0', 29), PlayerPrefs.GetString ("US"));
		Assert.Equal (0, PlayerPrefs.GetInt ("NDCounter") + PlayerPrefs.GetInt ("EDCounter") + PlayerPrefs.GetInt ("LDCounter") + PlayerPrefs.GetInt ("CS"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));

		PlayerPrefs.SetInt ("Music", 0);
		PlayerPrefs.SetInt ("EDCounter", 7);
		PlayerPrefs.SetInt ("CS", 4);
		string printed = Run ();
		Assert.Contains ("volume: 0", printed);
		Assert.Contains ("ball: skin 5", printed);
		Assert.Equal (7, PlayerPrefs.GetInt ("EDCounter"));
	}

	[Fact]
	public void Launch_FlushesTheDelayedHighscoreOnlyAfterSignIn () {
		PlayerPrefs.SetInt ("DelayedHighscore", 60000);
		// With sign-in failing nothing is reported and the score is kept; once signed in, the
		// achievements up to 60000 come in order before the score, and the stored score is
		// cleared.
		LocalUser.signInFails = true;
		Assert.DoesNotContain ("leaderboard", Run ());
		Assert.Equal (60000, PlayerPrefs.GetInt ("DelayedHighscore"));

		LocalUser.signInFails = false;
		string printed = Run ();
		Assert.Contains ("achievement: ACHIEVEMENT_ID_10000\nachievement: ACHIEVEMENT_ID_25000\nachievement: ACHIEVEMENT_ID_50000\nleaderboard: LEADERBOARD_ID 60000", printed);
		Assert.DoesNotContain ("75000", printed);
		Assert.Equal (0, PlayerPrefs.GetInt ("DelayedHighscore"));
	}

	[Fact]
	public void Launch_LoadsTheMenuAfterTwoSeconds () {
		Engine.Reset ();
		Program.Splash ();
		// 120 frames of 1/60 second make two seconds; the menu is requested on the 121st.
		for (int frame = 0; frame < 120; frame++) {
			Engine.Frame (Program.frame);
		}
		Assert.Null (Engine.scene);
		Engine.Frame (Program.frame);
		Assert.Equal ("1", Engine.scene);
	}

	[Fact]
	public void BackKey_SureQuitsAndNopeCloses () {
		// "Later" answers the launch's rate prompt, "back" opens the quit dialog and "Nope" closes
		// it.
		string nope = Run ("Later", "back", "Nope");
		Assert.Matches ("dialog: Quit \\| close text [1-9] \\| Sure / Nope\nlog: Nope was pressed\nscreen:", nope);
		Assert.DoesNotContain ("quit", nope);
		// No rate prompt on this second launch; "Sure" quits, so "onClickSkins" is never read.
		Assert.EndsWith ("quit\n", Run ("back", "Sure", "onClickSkins"));
	}

	[Fact]
	public void RatePrompt_SureOpensTheStoreAndStopsAsking () {
		string printed = Run ("Sure");
		Assert.Contains ("url: https://play.google.com/store/apps/details?id=com.examplegames.RRoll\ntoast: Thanks my friend! :)", printed);
		// At 50 launches the prompt comes again after "Later", as the next test shows, but not
		// after "Sure".
		PlayerPrefs.SetInt ("Games", 50);
		Assert.DoesNotContain ("dialog", Run ());
		Assert.Equal (51, PlayerPrefs.GetInt ("Games"));
	}

	[Fact]
	public void RatePrompt_LaterAsksEvery50thLaunchAndNoWayStops () {
		Assert.Contains ("dialog: Hello!", Run ("Later"));
		Assert.DoesNotContain ("dialog", Run ());
		PlayerPrefs.SetInt ("Games", 50);
		Assert.Contains ("dialog: Hello!", Run ("No way"));
		PlayerPrefs.SetInt ("Games", 100);
		Assert.DoesNotContain ("dialog", Run ());
	}

	[Fact]
	public void FollowReward_GrantsTwentyEpicDiamondsOnce () {
		string shown = "";
		// The Facebook button shows only on some launches, so up to 300 are tried.
		for (int i = 0; i < 300 && !shown.Contains ("Facebook"); i++) {
			shown = Launch ();
		}
		Assert.Contains ("Facebook", shown);
		string printed = Press ("onClickFBObject");
		Assert.Contains ("url: https://www.facebook.com/examplegames", printed);
		Assert.Contains ("Epic Diamond Text \"20\" | Epic Diamond Added \"(+20)\"", printed);
		Assert.DoesNotContain ("Facebook", printed);

		string[] screens = Enumerable.Range (0, 200).Select (i => Launch ()).ToArray ();
		Assert.DoesNotContain (screens, s => s.Contains ("Facebook"));
		Assert.Contains (screens, s => s.Contains ("Twitter"));
	}

	[Fact]
	public void MenuDecorations_GarlarixSmilesOnceFreedAndTheSoloAnimationPlaysSometimes () {
		string[] screens = Enumerable.Range (0, 40).Select (i => Launch ()).ToArray ();
		Assert.Contains (screens, s => s.Contains ("Solo (animated)"));
		Assert.Contains (screens, s => s.Contains ("Solo |"));
		Assert.Contains ("Garlarix [garlarix] (animated)", screens[0]);

		PlayerPrefs.SetInt ("Garlarix", 1);
		Assert.Contains ("Garlarix [happy] |", Launch ());
	}

	[Fact]
	public void Tunnel_TurnsAlongEachPipeAndTheWorldByTheNextOne () {
		Launch ();
		PipeSystem system = GameObject.Find ("Pipe System").GetComponent<PipeSystem> ();
		Transform world = GameObject.Find ("World").transform;
		// A tenth of a second is six frames, enough for the pipe system to have turned about z.
		Program.Command ("wait 0.1");
		Assert.True (system.transform.localRotation.eulerAngles.z > 0f);

		// Pipe after pipe, more than the system holds.
		for (int turn = 0; turn < 6; turn++) {
			// Six turns pass more pipes than the four the system holds, so reused pipes are
			// covered. The expected world x is the current x plus the next pipe's relative
			// rotation, modulo 360; three-frame steps run until that pipe comes first.
			Pipe next = system.pipes[1];
			float turned = (world.localRotation.eulerAngles.x + next.RelativeRotation) % 360f;
			for (int i = 0; i < 100 && system.pipes[0] != next; i++) {
				Program.Command ("wait 0.05");
			}
			Assert.Equal (turned, world.localRotation.eulerAngles.x, 3);
		}
	}

	[Fact]
	public void SkinBrowsing_ArrowsAndEndsShowEachSkinsTierAndPrice () {
		Launch ();
		// Skin 1 is owned, so it shows Play with no left-hand buttons; skin 2 is not, so the ball
		// shows the unknown texture and a price appears.
		string first = Press ("onClickSkins");
		Assert.Contains ("Skin Number \"1 / 30\" | Skin Type \"NORMAL\" | Right Arrow | To Last | Unlock | Play | Share |", first);
		Assert.Contains ("ball: skin 1", first);

		string second = Press ("onClickRightArrow");
		Assert.Contains ("\"2 / 30\" | Skin Type \"NORMAL\" | Left Arrow | Right Arrow | To First | To Last | Unlock | Diamond [normal diamond] | Price \"200\" | Sphere (animated) |", second);
		Assert.Contains ("ball: unknown", second);

		string last = Press ("onClickToLast");
		Assert.Contains ("\"30 / 30\" | Skin Type \"LEGENDARY\" | Left Arrow | To First | Unlock | Diamond [legendary diamond] | Price \"5\" | Sphere | Legendary Addition 5 |", last);

		for (int i = 0; i < 5; i++) {
			Press ("onClickLeftArrow");
		}
		Assert.Contains ("\"25 / 30\" | Skin Type \"EPIC\" | Left Arrow | Right Arrow | To First | To Last | Unlock | Diamond [epic diamond] | Price \"50\" | Sphere (animated) |", Program.View ());
		Assert.Contains ("\"1 / 30\"", Press ("onClickToFirst"));
	}

	[Fact]
	public void SkinBrowsing_SwipesLongerThanAFifthOfTheScreenMove () {
		Launch ();
		Press ("onClickSkins");
		// 900 to 100 and 100 to 900 cover 800 pixels and move; 400 to 600 covers 200, under a
		// fifth of 1080 (216), and does not.
		Assert.Contains ("\"2 / 30\"", Press ("swipe 900 100"));
		Assert.Contains ("\"2 / 30\"", Press ("swipe 400 600"));
		Assert.Contains ("\"1 / 30\"", Press ("swipe 100 900"));
	}

	[Theory]
	[InlineData ("NDCounter", 1, 200)]
	[InlineData ("EDCounter", 16, 50)]
	[InlineData ("LDCounter", 27, 4)]
	public void Buying_TakesThePriceInTheTiersDiamonds (string counter, int skin, int price) {
		// One diamond short leaves the counter as it is; one over buys, leaving 1, and the skin's
		// flag in US turns to '1' beside skin 1's.
		PlayerPrefs.SetInt (counter, price - 1);
		Launch ();
		Press ("onClickSkins");
		for (int i = 0; i < skin; i++) {
			Press ("onClickRightArrow");
		}
		Assert.Contains ("Not Enough \"Not enough diamonds!\"", Press ("onClickUnlock"));
		Assert.Equal (price - 1, PlayerPrefs.GetInt (counter));

		PlayerPrefs.SetInt (counter, price + 1);
		string bought = Press ("onClickUnlock");
		Assert.Contains ("sound: new skin", bought);
		Assert.Contains ("| Unlock | Play | Share |", bought);
		Assert.Equal (1, PlayerPrefs.GetInt (counter));
		Assert.Equal ('1', PlayerPrefs.GetString ("US")[skin]);
		Assert.Equal (2, PlayerPrefs.GetString ("US").Count (c => c == '1'));
	}

	[Fact]
	public void Playing_StartsTheGameWithAnOwnedSkin () {
		Run ();
		// Only indices 7 and 27 are owned; from skin 30, two left arrows reach index 27, where
		// Unlock on an owned skin starts the game scene.
		PlayerPrefs.SetString ("US", "000000010000000000000000000100");
		Assert.EndsWith ("scene: Game\n", Run ("onClickSkins", "onClickToLast", "onClickLeftArrow", "onClickLeftArrow", "onClickUnlock"));
		Assert.Equal (27, PlayerPrefs.GetInt ("CS"));

		for (int i = 0; i < 10; i++) {
			Assert.EndsWith ("scene: Game\n", Run ("onClickSkins", "onClickRandom"));
			Assert.Contains (PlayerPrefs.GetInt ("CS"), new[] { 7, 27 });
		}
	}

	[Fact]
	public void ScreenshotShare_SavesAPngAndSendsAnImageIntent () {
		Launch ();
		Press ("onClickSkins");
		string printed = Press ("onClickShare");
		string png = Directory.GetFiles (folder, "*.png").Single ();
		Assert.Equal (new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes (png).Take (4));
		Assert.Contains ("intent: android.intent.action.SEND type=image/png android.intent.extra.STREAM=file://" + png + " ", printed);
	}

	[Fact]
	public void Back_ShowsTheMainMenuWithTheChosenSkin () {
		Run ();
		// After a default launch, CS 3 makes skin 4 the chosen one; Back must put it back on the
		// ball after browsing showed the unknown texture.
		PlayerPrefs.SetInt ("CS", 3);
		Launch ();
		Press ("onClickSkins");
		Assert.Contains ("ball: unknown", Press ("onClickRightArrow"));
		string back = Press ("onClickBack");
		Assert.Contains ("Main Menu | Skins | ball: skin 4", back);
		Assert.DoesNotContain ("Skin Select", back);
	}

	[Fact]
	public void ScoreShare_SendsTheScoreOrTheBestScore () {
		Launch ();
		ShareApp.score = 1234;
		Assert.Matches ("intent: android.intent.action.SEND type=text/plain android.intent.extra.SUBJECT=Goddamn cool #RRoll android.intent.extra.TEXT=share text [1-5] 1234 points challenge!", Press ("shareText"));

		// With the best-score flag set, the saved BestScore is shared instead of ShareApp.score.
		GameOverMenu.wasItBestScore = true;
		PlayerPrefs.SetInt ("BestScore", 5000);
		Assert.Contains (" 5000 points challenge!", Press ("shareText"));
	}
}
