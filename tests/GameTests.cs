/*
 * Plays the game through Host.Command strings, just as typed input would, and captures everything
 * printed. Assertions read the printed lines ("load N name", "ads: ...", "url", "sound", "quit"),
 * object active flags, Text labels, GUI.drawn and the game's statics. xUnit builds a new GameTests
 * for each test, giving it a fresh Host and output. The constructor resets the statics that
 * earlier tests may have changed. The tests never call PlayerPrefs.Open or Main, so Save writes no
 * file and Quit does not end the process.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's statics are shared, so the tests run one at a time, each from a known state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Holds no scene until a "load" command runs.
	/// </summary>
	readonly Host host = new Host();
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.values.Clear();
		Menu_GUI.LevelNo = 1;
		GlobalVariables.levelNo = 1;
		Time.timeScale = 1;
		Pause_Scene.isPause = Pause_Scene.isComp = false;
		Gun.Zooming = FPSInputController.isZoom = false;
		// Every later print goes into output, including Host's "load" lines and the ad and sound
		// messages.
		Console.SetOut(output);
	}

	void Play(params string[] commands)
	{
		foreach (var command in commands)
			host.Command(command);
	}

	/// <summary>
	/// Reads activeSelf, so a child of an inactive parent can still count as on.
	/// </summary>
	bool On(string name) => host.Find(name).activeSelf;
	string Label(string name) => host.Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Everything printed since construction: Contains searches the whole history, while EndsWith
	/// checks the latest line.
	/// </summary>
	string Said => output.ToString();

	[Fact]
	public void SoundStartsOnAndTogglesLabelPrefAndMusic()
	{
		Play("load 0");
		// On a fresh start the menu is expected to store SoundOn "True", label the button "SOUND
		// OFF" and keep the music on.
		Assert.Equal(("True", "SOUND OFF", true), (PlayerPrefs.GetString("SoundOn"), Label("SoundText"), On("AudioBg")));
		// The share press checks the click sound: "sound Menu" must be absent while sound is off
		// and present after sound is turned back on.
		Play("press Menu soundBtnScript", "press Menu shareBtnScript");
		Assert.Equal(("False", "SOUND ON", false), (PlayerPrefs.GetString("SoundOn"), Label("SoundText"), On("AudioBg")));
		Assert.Contains("ads: show interstitial", Said);
		Assert.DoesNotContain("sound Menu", Said);
		Play("press Menu soundBtnScript", "press Menu shareBtnScript");
		Assert.Equal(("True", "SOUND OFF", true), (PlayerPrefs.GetString("SoundOn"), Label("SoundText"), On("AudioBg")));
		Assert.Contains("sound Menu", Said);
	}

	[Fact]
	public void PlayShowsLoadingAndOpensSceneOne()
	{
		Play("load 0");
		var menuPanel = host.Find("MenuPanel");
		var loading = host.Find("Loading");
		Play("press Menu playBtnScript");
		Assert.False(menuPanel.activeSelf);
		Assert.True(loading.activeSelf);
		Assert.Contains("ads: show interstitial", Said);
		// The load happens at the end of the frame that the press runs, so it is the last line
		// printed.
		Assert.EndsWith("load 1 level1", Said.Trim());
	}

	[Fact]
	public void ShareAndMoreOpenTheirStorePages()
	{
		Play("load 0", "press Menu shareBtnScript", "press Menu moreBtnScript");
		Assert.Contains("url https://play.google.com/store/apps/details?id=", Said);
		Assert.Contains("url https://play.google.com/store/apps/dev?id=", Said);
	}

	[Fact]
	public void EscapeTogglesQuitDialogAndYesQuits()
	{
		Play("load 0", "key Escape");
		Assert.True(On("ExitDialog"));
		Assert.Contains("ads: show interstitial", Said);
		Play("key Escape");
		Assert.False(On("ExitDialog"));
		Play("key Escape", "press Menu noBtnScript");
		Assert.False(On("ExitDialog"));
		Assert.DoesNotContain("quit", Said);
		Play("press Menu yesBtnScript");
		// Quit prints "quit"; no Exit handler is subscribed here, so the test goes on.
		Assert.Contains("quit", Said);
	}

	[Fact]
	public void MenuRequestsBannerAndInterstitialAndSharesTheAds()
	{
		Play("load 0");
		Assert.Contains("ads: interstitial requested", Said);
		Assert.Contains("ads: banner requested at Bottom", Said);
		// The static must point to the very component on the Ads object, not to a copy.
		Assert.Same(host.Find("Ads").GetComponent<GoogleMobileAdsDemoScript>(), Menu_GUI.adScript);
	}

	// Next arrow is at (900, 280), previous at (50, 280), Play at (500, 450).
	[Fact]
	public void MissionSelectStepsPreviewsAndPlaysAnOpenMission()
	{
		// The prefs are set before loading so the selection scene reads them: sound off and
		// missions 1 and 3 open. Two next clicks step from mission 1 to 3.
		Play("pref SoundOn False", "pref Level 1,3", "load 7");
		Assert.False(On("AudioBg"));
		// The extra frame makes GUI.drawn hold a frame drawn after both clicks were handled.
		Play("click 900 280", "click 900 280", "frames 1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("missionText3 "));
		// The mission 3 preview is expected to show only Player, Tank1 and Tank2 of the six
		// models.
		Assert.Equal(new[] { true, true, true, false, false, false }, Array.ConvertAll(new[] { "Player", "Tank1", "Tank2", "Bullet", "Body", "Heli" }, On));
		Play("click 500 450");
		Assert.Equal(3, Menu_GUI.LevelNo);
		Assert.Contains("load 3 level3", Said);
		Play("load 7", "key Escape");
		Assert.Contains("load 0 Menu", Said);
	}

	[Fact]
	public void MissionLockListIsExactAndDefaultsToOne()
	{
		Play("load 7");
		Assert.Equal("1", PlayerPrefs.GetString("Level"));
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("lockImage "));
		// "pref Level" with no value stores an empty string, which is expected to be reset to "1".
		Play("pref Level", "frames 1");
		Assert.Equal("1", PlayerPrefs.GetString("Level"));
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("lockImage "));
		// With "1, 2" mission 2 must still be locked: the lock is drawn, Play leaves LevelNo at 1
		// and nothing loads.
		Play("pref Level 1, 2", "click 900 280", "frames 1");
		Assert.Equal("1, 2", PlayerPrefs.GetString("Level"));
		Assert.Contains(GUI.drawn, d => d.StartsWith("lockImage "));
		Play("click 500 450");
		Assert.Equal(1, Menu_GUI.LevelNo);
		Assert.DoesNotContain("load 2", Said);
	}

	[Fact]
	public void MissionArrowsStayWithinOneToSix()
	{
		// "previous" at mission 1 stays at 1, and seven "next" clicks stop at 6 instead of going
		// past it.
		Play("load 7", "click 50 280", "frames 1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("missionText1 "));
		for (int i = 0; i < 7; i++)
			Play("click 900 280");
		Play("frames 1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("missionText6 "));
		Assert.True(On("Heli"));
	}

	// Retry at (350, 370), Menu at (550, 370), Next at (450, 270).
	[Fact]
	public void LevelCompleteRetriesMenusAndNexts()
	{
		// Retry reloads the current level, and BuildList index 4 is "level4".
		Menu_GUI.LevelNo = 4;
		Play("load 9", "click 350 370");
		Assert.Contains("load 4 level4", Said);
		Play("load 9", "click 450 270");
		// Next is expected to draw the loading texture in the same frame as the click, then raise
		// LevelNo from 4 to 5.
		Assert.Contains(GUI.drawn, d => d.StartsWith("loading "));
		Assert.Equal(5, Menu_GUI.LevelNo);
		Assert.Contains("load 5 level5", Said);
		Play("load 9", "click 550 370");
		Assert.EndsWith("load 0 Menu", Said.Trim());
	}

	[Fact]
	public void LevelCompleteNextWrapsAfterSix()
	{
		// Next from mission 6 is expected to wrap around to 1.
		Menu_GUI.LevelNo = 6;
		Play("load 9", "click 450 270");
		Assert.Equal(1, Menu_GUI.LevelNo);
		Assert.Contains("load 1 level1", Said);
	}

	// Retry at (350, 350), Menu at (550, 350).
	[Fact]
	public void GameOverRetriesAndGoesToMenu()
	{
		Menu_GUI.LevelNo = 2;
		Play("load 8", "click 350 350");
		Assert.Contains(GUI.drawn, d => d.StartsWith("loading "));
		Assert.Contains("load 2 level2", Said);
		Play("load 8", "click 550 350");
		Assert.EndsWith("load 0 Menu", Said.Trim());
	}

	[Fact]
	public void PauseResumeReplayAndHome()
	{
		Play("load 0", "load 1", "press GameUI pauseBtnScript");
		// Pausing shows the panel, hides the level menu and sets timeScale to 0, which stops
		// Time.time.
		Assert.Equal((true, false, 0f), (On("PausePanel"), On("LevelMenu"), Time.timeScale));
		// Set by hand so the test can see resume copy it into FPSInputController.isZoom.
		Gun.Zooming = true;
		Play("press GameUI resumeBtnScript");
		Assert.Equal((false, true, 1f, true), (On("PausePanel"), On("LevelMenu"), Time.timeScale, FPSInputController.isZoom));
		Play("press GameUI replayBtnScript");
		Assert.EndsWith("load 1 level1", Said.Trim());
		// Home is expected to reset levelNo to 1.
		GlobalVariables.levelNo = 3;
		Play("press GameUI homeBtnScript");
		Assert.Equal(1, GlobalVariables.levelNo);
		Assert.Contains("ads: show interstitial", Said);
		Assert.EndsWith("load 0 Menu", Said.Trim());
	}

	[Fact]
	public void PauseStaysShutOverCompletionOrFailure()
	{
		// With the failed panel showing, pause must not open.
		Play("load 1", "set FailedPanel on", "press GameUI pauseBtnScript");
		Assert.False(On("PausePanel"));
		Play("set FailedPanel off", "set CompletePanel on");
		Pause_Scene.isComp = true;
		Play("frames 1");
		Assert.False(On("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NextLevelLoadsForTwoSecondsThenSwapsLevel()
	{
		Play("load 1");
		Assert.Equal(("Level: 1", true), (Label("LevelText"), On("Level1")));
		// Each frame is 0.1 s and the wait is checked at the start of a frame. The press frame
		// plus 19 more reach 2.0 s, but the last check happened at 1.9 s, so Loading is still on.
		Play("set CompletePanel on", "press GameUI nextBtnScript", "frames 19");
		Assert.Equal((true, false, 1), (On("Loading"), On("CompletePanel"), GlobalVariables.levelNo));
		// The first of these frames checks at 2.0 s, within the 1e-4 tolerance, and resumes the
		// wait; after both frames level 2 shows.
		Play("frames 2");
		Assert.Equal((false, 2, "Level: 2"), (On("Loading"), GlobalVariables.levelNo, Label("LevelText")));
		Assert.Equal((false, true), (On("Level1"), On("Level2")));
	}

	[Fact]
	public void LevelControllerIgnoresLevelPastItsLevels()
	{
		GlobalVariables.levelNo = 6;
		Play("load 1");
		// 7 is past Level6; SendMessage would print a thrown exception as "Type: message", so the
		// absence of "Exception" means nothing threw.
		GlobalVariables.levelNo = 7;
		Play("frames 1");
		Assert.True(On("Level6"));
		Assert.DoesNotContain("Exception", Said);
	}

	[Fact]
	public void HelicopterFliesToItsExitAndDisappears()
	{
		// Five frames move the heli about 10 units; by 105 frames it has covered the 100 units and
		// hidden itself near the exit.
		Play("load 1", "frames 5");
		Assert.True(On("Heli"));
		Assert.True(host.Find("Heli").transform.position.x > 0);
		Play("frames 100");
		Assert.False(On("Heli"));
		Assert.True((host.Find("HeliExit").transform.position - host.Find("Heli").transform.position).magnitude < 2);
	}

	[Fact]
	public void ParachutistLandsThenHidesFacingThePlayer()
	{
		Play("load 1", "frames 5");
		var parachutist = host.Find("Parachutist");
		Assert.True(parachutist.transform.position.y < 30);
		Assert.Equal(("Untagged", true), (host.Find("Chute").tag, parachutist.GetComponent<MeshRenderer>().enabled));
		Play("frames 200");
		// The player is at the origin and the parachutist lands near z 10, so facing the player
		// makes forward.z close to -1.
		Assert.Equal(("body", false, false), (host.Find("Chute").tag, parachutist.GetComponent<Animation>().isPlaying, parachutist.GetComponent<MeshRenderer>().enabled));
		Assert.True(parachutist.transform.forward.z < -0.9f);
	}

	[Fact]
	public void RisingParachuteStopsNearItsTargetAndHides()
	{
		Play("load 1", "frames 5");
		var rising = host.Find("ParachuteUp");
		Assert.True(rising.GetComponent<MeshRenderer>().enabled);
		Play("frames 200");
		var stop = rising.transform.position;
		// Five more frames must not move it, showing it has stopped for good.
		Play("frames 5");
		Assert.Equal(stop, rising.transform.position);
		// It stops 4 to 5 units short of the Pickup, which is 40 units above its start.
		Assert.InRange((host.Find("Pickup").transform.position - stop).magnitude, 4, 5);
		Assert.False(rising.GetComponent<MeshRenderer>().enabled);
	}
}
