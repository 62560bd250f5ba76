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

		App.Start(dataDir);
		Assert.Equal("ru", PlayerPrefs.GetString("Language"));
	}
}
