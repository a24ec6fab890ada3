/*
 * Checks the main menu and the ways out of it: the music on start, Play leading to the tutorial on
 * a first start and to the package menu after it, the settings and credits panels, the rate and
 * social buttons, the language, and saved progress. Settings, language and progress are checked
 * again in a second host process started by RunHost. That process shares this test's data folder,
 * so it reads what this process saved.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void MainMenuStartsWithItsMusic()
	{
		Assert.Equal("MainMenu", Player.CurrentScene);
		AudioSource music = AudioController.Instance.currentMusic_.GetComponent<AudioSource>();
		Assert.Equal("Menu", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void PlayOpensTheTutorialFirstThenThePackageMenu()
	{
		// A first start plays the tutorial, level 1 of package 1. Starting the host again in this
		// process then lands on the package menu, so one play is enough to make the next start
		// count as not the first.
		Play("click Play", "wait 4");
		Assert.Equal("Level", Player.CurrentScene);
		Assert.Equal(1, LevelSelectorController.GetCurrentLevelParams().package_);
		Assert.Equal(1, LevelSelectorController.GetCurrentLevelParams().stage_);

		Host.Game.Start();
		Play("wait 1", "click Play", "wait 2");
		Assert.Equal("Menu", Player.CurrentScene);
	}

	[Fact]
	public void SettingsOpenAndCloseAndTheSwitchesAreSaved()
	{
		Play("click Settings", "wait 0.5");
		Assert.Equal(1f, Find("SettingsGroup").GetComponent<CanvasGroup>().alpha);
		// Turning both switches off stops the music. Music is then turned back on, and the second
		// Settings click hides the group.
		Play("click Music", "click Sound", "wait 0.6");
		Assert.Equal("Off", TextOf("MusicState"));
		Assert.Equal("Off", TextOf("SoundState"));
		Assert.False(AudioController.Instance.currentMusic_.GetComponent<AudioSource>().isPlaying);
		Play("click Music", "wait 0.6", "click Settings", "wait 0.5");
		Assert.Null(Find("SettingsGroup"));
		Assert.True(AudioController.Instance.currentMusic_.GetComponent<AudioSource>().isPlaying);

		// The new process reads the saved switches: music on, sound off.
		string printed = RunHost("en", "wait 1", "click Settings", "wait 0.5", "show State");
		Assert.Contains("MusicState text \"On\"", printed);
		Assert.Contains("SoundState text \"Off\"", printed);
	}

	[Fact]
	public void CreditsOpenAndClose()
	{
		Play("click Credits", "wait 0.5");
		Assert.Equal(1f, Find("CreditsGroup").GetComponent<CanvasGroup>().alpha);
		// While the credits panel is open, a click on Play must print an error instead of starting
		// the game.
		Assert.Contains("error", Play("click Play"));
		Play("click Credits", "wait 0.5");
		Assert.Null(Find("CreditsGroup"));
		Assert.Equal(1f, Find("Play").GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void RateAndSocialButtonsOpenTheirAddresses()
	{
		// OpenURL only prints "OpenURL: " and the address here, which is what these asserts look
		// for.
		string printed = Play("click RateUs", "click Facebook", "click Twitter");
		Assert.Contains("OpenURL: " + Constants.GetRateURL(), printed);
		Assert.Contains("OpenURL: " + Constants.GetFacebookURL(), printed);
		Assert.Contains("OpenURL: " + Constants.GetTwitterURL(), printed);
	}

	[Fact]
	public void TheLanguageFollowsLangAndCycles()
	{
		// LANG starting with "ko" gives Korean. French gives Unknown, and the menu then shows the
		// English text.
		Assert.Contains("PlayText text \"플레이\"", RunHost("ko_KR.UTF-8", "wait 1", "show PlayText"));
		Assert.Contains("PlayText text \"Play\"", RunHost("fr_FR.UTF-8", "wait 1", "show PlayText"));

		LanguageSelector.LoadLanguage(SystemLanguage.English);
		// From English the next language is Korean, and the call returns true; the call after that
		// shows English text again.
		Assert.True(LanguageSelector.LoadNextLanguage());
		Assert.Equal(SystemLanguage.Korean, LanguageSelector.GetCurrentLanguage());
		Assert.Equal("플레이", TextOf("PlayText"));
		LanguageSelector.LoadNextLanguage();
		Assert.Equal("Play", TextOf("PlayText"));
	}

	[Fact]
	public void ProgressSurvivesARestartAndAForeignSavedTypeIsRefused()
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		// Level 3 of package 2 is marked cleared before the restart; the restarted host must show
		// "1/3", read back from the saved data.
		DataConfigLevels.UpdateLevel(2, 3);
		Assert.Contains("Levels text \"1/3\"", RunHost("en", "wait 1", "click Play", "wait 2", "show Levels"));

		// A saved file that holds an ArrayList, a type the loader does not accept, must be refused
		// with this message on the next start.
		using (FileStream file = File.Create(dataPath + "/gameName.dat"))
			new BinaryFormatter().Serialize(file, new System.Collections.ArrayList());
		Assert.Contains("Unexpected type in saved data: System.Collections.ArrayList", RunHost("en", "wait 1"));
	}
}
