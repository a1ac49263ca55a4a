/*
 * Checks the menu scenes the same way: each test starts a fresh Play, which resets the host and
 * runs the menu's first start. It then presses buttons by command and checks PlayerPrefs, scene
 * objects and printed lines. Timed transitions are bracketed by waits on either side, and
 * preferences are written between the fresh start and a button press to set up a case.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void MainMenuSetsFirstRunPreferencesStartsAnalyticsOnceAndAppliesMusicVolume() {
		Play p = new Play();
		Assert.Equal(1f, PlayerPrefs.GetFloat("Music"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalUnlockLevels"));
		// Play sets the timeout to 0 before the game starts, so NeverSleep shows the menu set it.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		PlayerPrefs.SetFloat("Music", 0.3f);
		Application.LoadLevel("Menu");
		p.Do("wait 0.1");
		// Reloading the menu applies the stored music volume to the camera's audio source.
		Assert.Equal(0.3f, Camera.main.GetComponent<AudioSource>().volume);
		// Analytics starts once even though the menu loaded twice.
		Assert.Equal(1, p.Count("analytics: session started"));
	}

	[Fact]
	public void PlayRunsTheTweensAsksForAnAdAndOpensLevelSelectionAfterOneSecond() {
		Play p = new Play().Do("MainMenu Btn_Play", "wait 0.9");
		Assert.Equal(6, p.Count("tween: "));
		Assert.Equal(1, p.Count("ads: interstitial asked for"));
		// Level selection appears between 0.9 and 1.1 seconds after Play and replaces the main
		// menu.
		Assert.Null(GameObject.Find("LevelSelection(Clone)"));
		p.Do("wait 0.2");
		Assert.NotNull(GameObject.Find("LevelSelection(Clone)"));
		Assert.Null(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void SettingsSlidersStoreAndApplySoundAndMusicThenExitReturnsToTheMenu() {
		Play p = new Play().Do("MainMenu Btn_Settings", "wait 0.3", "slide SoundSlider 0.5", "slide MusicSlider 0.25", "wait 0.1");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sound"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Music"));
		// The sound level goes to the SoundManager's source and the music level to the camera's.
		Assert.Equal(0.5f, Play.Get<AudioSource>("SoundManager").volume);
		Assert.Equal(0.25f, Camera.main.GetComponent<AudioSource>().volume);
		p.Do("settingsMenu Btn_Exit", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenu(Clone)"));
		Assert.Null(GameObject.Find("settingsMenu(Clone)"));
	}

	[Fact]
	public void ExitDialogNoAndEscapeReturnToTheMenuAndYesQuits() {
		Play p = new Play().Do("MainMenu Btn_Exit", "wait 0.3", "ExitMenu Btn_No", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenu(Clone)"));
		Assert.Null(GameObject.Find("ExitMenu(Clone)"));
		// Escape opens the exit dialog, and Escape again closes it.
		p.Do("key Escape", "wait 0.3");
		Assert.NotNull(GameObject.Find("ExitMenu(Clone)"));
		p.Do("key Escape", "wait 0.1");
		Assert.Null(GameObject.Find("ExitMenu(Clone)"));
		p.Do("MainMenu Btn_Exit", "wait 0.3", "ExitMenu Btn_Yes");
		// Quitting is delayed: not yet right after Yes, but done by 0.15 seconds.
		Assert.False(Host.quit);
		p.Do("wait 0.15");
		Assert.True(Host.quit);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheStorePage() {
		Play p = new Play().Do("MainMenu Btn_RateUs", "MainMenu Btn_MoreGames", "wait 0.3");
		// Both buttons open the same store page prefix, giving two lines.
		Assert.Equal(2, p.Count("open URL: https://play.google.com/store/apps/details?id="));
	}

	[Fact]
	public void ShareButtonReachesTheSharePluginThroughTheAndroidBridge() {
		Play p = new Play().Do("MainMenu Btn_Share", "wait 0.3");
		Assert.Contains(p.lines, l => l.EndsWith(".Plugins.instance()"));
		Assert.Contains(p.lines, l => l.EndsWith(".Plugins.instance().ShareOnClick()"));
	}

	[Fact]
	public void LeadBoltAndItsWallLoadTheirAds() {
		// Each Share command loads its own ad id.
		Play p = new Play().Do("Share leadBolt", "Share leadBoltWall");
		Assert.Contains(p.lines, l => l.EndsWith(".loadAd(YOUR_LEADBOLT_AD_ID)"));
		Assert.Contains(p.lines, l => l.EndsWith(".loadAd(YOUR_LEADBOLT_WALL_AD_ID)"));
	}

	[Fact]
	public void AnUnlockedLevelIsSavedAndLoadsGamePlayAfterTwoSeconds() {
		Play p = new Play().Do("MainMenu Btn_Play", "wait 1.1", "Level_1 LevelClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevels"));
		Assert.NotNull(GameObject.Find("LoadingScreen(Clone)"));
		p.Do("wait 1.9");
		// The GamePlay scene (index 1) loads between 1.9 and 2.1 seconds after the click.
		Assert.Equal(0, Application.loadedLevel);
		p.Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionUnlocksAfterTheLastPlayedLevelAndRefusesALockedOne() {
		OpenLevelSelection(out Play p, 3, 3);
		// With level 3 last played and 3 unlocked, the unlock count moves one past it, to 4.
		Assert.Equal(4, PlayerPrefs.GetInt("TotalUnlockLevels"));
		Assert.Equal("level_box", Play.Get<UIButton>("Level_4").normalSprite);
		Assert.Equal("level_box_locked", Play.Get<UIButton>("Level_5").normalSprite);
		p.Do("Level_5 LevelClicked");
		// The locked notice is placed under the clicked button, and the selected level stays 3.
		Assert.Equal("Level_5", GameObject.Find("LevelLocked(Clone)").transform.parent.gameObject.name);
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevels"));
		p.Do("wait 0.85");
		Assert.Null(GameObject.Find("LevelLocked(Clone)"));
		Assert.Equal(0, Application.loadedLevel);
		p.Do("LevelSelection BackToMainMenu", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenu(Clone)"));

		OpenLevelSelection(out p, 2, 4);
		// Last played level 2 is below the unlock count, so 4 is kept, not lowered.
		Assert.Equal(4, PlayerPrefs.GetInt("TotalUnlockLevels"));
	}

	/// <summary>
	/// The preferences are written after new Play, so they override the first-start defaults before
	/// level selection reads them.
	/// </summary>
	static void OpenLevelSelection(out Play p, int selected, int unlocked) {
		p = new Play();
		PlayerPrefs.SetInt("SelectedLevels", selected);
		PlayerPrefs.SetInt("TotalUnlockLevels", unlocked);
		p.Do("MainMenu Btn_Play", "wait 1.1");
	}

	[Fact]
	public void SoundManagerStaysOneAcrossSceneLoadsAndIsSilentBelowOneHundredth() {
		Play p = new Play(1);
		Application.LoadLevel("Menu");
		p.Do("wait 0.1");
		// Reloading scenes does not create a second SoundManager.
		Assert.Single(Host.Objects, g => g.GetComponent<SoundManager>());
		SoundManager sound = Object.FindObjectOfType<SoundManager>();
		int before = p.Count("sound: ");
		PlayerPrefs.SetFloat("Sound", 0.009f);
		sound.Btn_Click();
		// A sound level of 0.009 is below the 0.01 threshold, so the click plays nothing.
		Assert.Equal(before, p.Count("sound: "));
		PlayerPrefs.SetFloat("Sound", 0.01f);
		sound.Btn_Click();
		Assert.Equal(before + 1, p.Count("sound: "));
	}
}
