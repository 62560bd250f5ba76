/*
 * Checks that the Start scene switches to Main after three seconds with menu music and intro
 * narration, and how the stored and interface languages are chosen on a first and a repeated
 * start.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneOpensMainAfterThreeSecondsWithMusicIntroAndRussianNarration()
	{
		string dataDir = App.Start();
		App.Do("wait 2.9");
		Assert.Equal("Start", Player.loadedLevel);
		App.Do("wait 0.2", "wait 0.1");
		Assert.Equal("Main", Player.loadedLevel);
		Assert.Equal("MenuMusic", App.Playing("MainManager"));
		Assert.Equal("IntroAudioClip", App.Playing("AudioClipsManager"));
		Assert.Equal("ru", PlayerPrefs.GetString("Language"));
		Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);

		// A second start keeps the language; a phone set to a listed interface language gets it.
		Application.systemLanguage = SystemLanguage.Russian;
		try {
			// Reuses the first run's data folder, so the stored language setting survives.
			App.Start(dataDir);
			App.Do("wait 3.1");
			Assert.Equal("ru", PlayerPrefs.GetString("Language"));
			Assert.Equal("Russian", I2.Loc.LocalizationManager.CurrentLanguage);
		} finally {
			// Restores English so later tests start with the default system language.
			Application.systemLanguage = SystemLanguage.English;
		}
	}
}
