/*
 * Tests the book's story pages: a page is found or lost with show and lose commands, the sun is
 * tapped, and time is stepped relative to that tap while GameServer's state and scene, animator
 * flags, object positions and the playing clip are checked. OpenBook, TapSun, At, Plays and Hears
 * are shared with the menu tests. At depends on the static tapped value, so TapSun must come first
 * in each run of a scene. Timing checks are given as seconds after the tap, so the scene's
 * schedule can be read straight from the test.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ARTests
{
	/// <summary>A fresh player with the full book open: loaded directly, behind the licence check.</summary>
	public static string OpenBook()
	{
		string dataDir = App.Start();
		// Loading ARScene directly skips the Loader scene.
		Player.LoadNow("ARScene");
		App.Do("wait 0.1");
		return dataDir;
	}

	/// <summary>
	/// Reads the current instance on each use, so after a reload it names the new server.
	/// </summary>
	static GameServer Server { get { return GameServer._instance; } }
	/// <summary>
	/// Game time of the latest TapSun; static, so every test that uses At must tap through TapSun.
	/// </summary>
	static float tapped;

	/// <summary>Taps the sun; At counts from this tap.</summary>
	public static void TapSun()
	{
		tapped = Time.time;
		App.Do("tap Sun SunPressed");
	}

	/// <summary>Runs until that many seconds after the sun's tap.</summary>
	public static void At(float seconds)
	{
		// Waits only the time left: tapped at 2.0 s, now at 3.0 s, At(5.72) waits 4.72 s; a target
		// already passed gives a negative wait.
		App.Do("wait " + (tapped + seconds - Time.time).ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>The clip that source plays: a clip by name loads from the package in the
	/// background, so this runs frames until one (matching the pattern, if given) plays, at most a
	/// second.</summary>
	public static string Plays(string source, string pattern = ".")
	{
		// Up to 60 waits of 0.016 s, about 0.96 s; a null clip name is matched as "", so the
		// default pattern needs some clip to be playing. It returns whatever plays at the end,
		// even if nothing matched.
		for (int i = 0; i < 60 && !Regex.IsMatch(App.Playing(source) ?? "", pattern); i++) App.Do("wait 0.016");
		return App.Playing(source);
	}

	/// <summary>The narration source comes to play a clip whose name matches.</summary>
	public static void Hears(string pattern)
	{
		Assert.Matches(pattern, Plays("AudioClipsManager", pattern));
	}

	[Fact]
	public void LoaderCopiesTheTrackerDataAndOpensTheBookOnce()
	{
		string files = Path.Combine(App.Start(), "files");
		Player.LoadNow("Loader");
		// Within 3.9 s the loader has copied the tracker files and opened the book.
		App.Do("wait 3.9");
		Assert.Equal("ARScene", Player.loadedLevel);
		Assert.True(File.Exists(Path.Combine(files, "Princess.dat")));
		Assert.True(File.Exists(Path.Combine(files, "Princess.xml")));
		GameServer opened = Server;
		App.Do("wait 2");
		// Two seconds later the server is still the same object, so the book was not loaded a
		// second time.
		Assert.Same(opened, Server);
	}

	[Fact]
	public void FirstTurnipPagePlaysNarrationWalksPullsAndStops()
	{
		OpenBook();
		App.Do("show turnip1");
		TapSun();
		// Right after the tap the scene is resetting; it only starts 0.72 s later.
		Assert.Equal(GameState.SceneReset, Server.state);
		Assert.True(App.Get<Animator>("Sun").GetBool("Tapped"));
		Assert.Equal("TurnipFirstSceneAudioClip", Plays("AudioClipsManager"));
		At(0.72f);
		Assert.Equal(GameState.SceneStart, Server.state);
		Assert.Equal(100060f, App.Obj("HelpButton").transform.position.y);

		At(5.72f);
		Assert.True(App.Get<Animator>("Ded_turnip1").GetBool("walk"));
		At(8.52f);
		// The narration has ended by 8.52 s, yet the scene stays started until 8.82 s.
		Assert.Null(App.Playing("AudioClipsManager"));
		Assert.Equal(GameState.SceneStart, Server.state);
		Assert.True(App.Obj("Ded_turnip1").transform.position.z < -1400f);
		At(8.82f);
		Assert.Equal(GameState.SceneStop, Server.state);
		// When stopped, the help button sits 50 left of the sun and from 100 below to 5 above it.
		Assert.Equal(App.Obj("Sun").transform.position.x - 50f, App.Obj("HelpButton").transform.position.x);
		Assert.InRange(App.Obj("HelpButton").transform.position.y, App.Obj("Sun").transform.position.y - 100f, App.Obj("Sun").transform.position.y + 5f);
	}

	[Fact]
	public void FirstChickenPageLaysTheEggStopsAndStartsAgainOnTheSun()
	{
		OpenBook();
		App.Do("show chiken1");
		TapSun();
		Assert.Equal("ChikenFirstSceneAudioClip", Plays("AudioClipsManager"));
		At(3.8f);
		Assert.True(App.Get<Animator>("Hen_chiken1").GetBool("egg"));
		Assert.False(App.Active("Egg_chiken1"));
		At(9.8f);
		Assert.True(App.Active("Egg_chiken1"));
		Assert.Equal(GameState.SceneStop, Server.state);

		// Tapping the sun after the stop restarts the scene: it resets, hides the egg and replays
		// the narration.
		App.Do("tap Sun SunPressed", "wait 0.05");
		Assert.Equal(GameState.SceneReset, Server.state);
		Assert.False(App.Active("Egg_chiken1"));
		Assert.Equal("ChikenFirstSceneAudioClip", Plays("AudioClipsManager"));
	}

	[Fact]
	public void StoryPageStartedAgainAfterItsStopRunsWithoutTheOldRunsTimers()
	{
		OpenBook();
		App.Do("show turnip4");
		TapSun();
		At(12f);
		Assert.Equal(GameState.SceneStop, Server.state);
		// Second run of the same page, tapped again after its stop.
		TapSun();
		// The first run's release, 16 s after its start, would end this pull early.
		At(5f);
		Assert.True(App.Get<Animator>("Baba_turnip4").GetBool("pull"));
		Assert.False(App.Get<Animator>("Cat_turnip4").GetBool("run"));

		// A second page checks the same rule with a different timer.
		App.Do("show turnip2");
		TapSun();
		At(13f);
		Assert.Equal(GameState.SceneStop, Server.state);
		TapSun();
		// The first run's second pull, 15 s after its start, would start these pulls a second early.
		At(3.1f);
		Assert.False(App.Get<Animator>("Ded_turnip2").GetBool("pull"));
		Assert.False(App.Get<Animator>("Baba_turnip2").GetBool("pull"));
	}

	[Fact]
	public void FifthTurnipPageEndsWithTheWinSoundAndTheGrandfatherSlidesOff()
	{
		OpenBook();
		App.Do("show turnip5");
		TapSun();
		At(17f);
		Assert.Equal(GameState.SceneStop, Server.state);
		// The win sound plays on the puzzle source, not on the narration source.
		Assert.Equal("WinClip", App.Playing("AudioPuzzle"));
		At(19f);
		Assert.InRange(App.Obj("Ded_turnip5").transform.position.x, 418f, 421f);
	}

	[Fact]
	public void FoundPageSelectsItsSceneStopsTheOldOneAndLostPageClearsTracking()
	{
		OpenBook();
		App.Do("show chiken3", "tap Ded_chiken3 DedPressed");
		Assert.Equal(GameScene.SceneTherdChiken, Server.scene);
		Assert.Equal("DedCryAudioClip", App.Playing("AudioClipsManager"));

		// Finding another page stops the old page's narration.
		App.Do("show turnip2");
		Assert.Null(App.Playing("AudioClipsManager"));
		// Found 0.3 s after the sun tap, the new page starts fresh, and a second later it is still
		// unstarted, so the old page's timers did not carry over.
		App.Do("tap Sun SunPressed", "wait 0.3", "show chiken4");
		Assert.Equal(GameScene.SceneForthChiken, Server.scene);
		Assert.Equal(GameState.SceneFirstStart, Server.state);
		Assert.True(Singletone.Instance.flagModelTracked);
		App.Do("wait 1");
		Assert.Equal(GameState.SceneFirstStart, Server.state);

		// Losing a page other than the current one leaves the tracking flag set.
		App.Do("lose turnip3");
		Assert.True(Singletone.Instance.flagModelTracked);
		App.Do("lose chiken4");
		Assert.False(Singletone.Instance.flagModelTracked);
		App.Do("show turnip6");
		Assert.Equal(GameScene.ScenePuzzleFruits, Server.scene);
		// The fruit question's timer is dropped with its page too.
		App.Do("tap Sun SunPressed", "wait 0.3", "show turnip1", "wait 4");
		Assert.Equal(GameState.SceneFirstStart, Server.state);
	}

	[Fact]
	public void CharactersSpeakTheirScenesLinesUnlessBusyOrResetting()
	{
		OpenBook();
		App.Do("show turnip5", "tap Ded_turnip5 DedPressed");
		Hears("^TurnipDedAudioClip[1-6]$");
		// The cat stays silent while the grandfather's line plays; 1.1 s later the same tap plays
		// its clip.
		App.Do("tap Cat_turnip5 CatPressed");
		Assert.Null(App.Playing("GameServer"));
		App.Do("wait 1.1", "tap Cat_turnip5 CatPressed");
		Assert.Equal("CatAudioClip", App.Playing("GameServer"));
		App.Do("tap Daughter_turnip5 DaughterPressed");
		Hears("^TurnipDaughterAudioClip[1-5]$");

		App.Do("show chiken1", "tap Hen_chiken1 ChikenPressed");
		Hears("^ChikenHenAudioClip[1-4]$");
		App.Do("wait 1.1", "tap Baba_chiken1 BabaPressed");
		Hears("^ChikenBabaAudioClip[1-4]$");
		App.Do("show chiken3", "tap Ded_chiken3 DedPressed");
		Assert.Equal("DedCryAudioClip", App.Playing("AudioClipsManager"));

		// Taps during the reset play no line, and 0.03 s later the narration source is silent too.
		App.Do("show turnip5", "wait 2", "tap Sun SunPressed", "tap Ded_turnip5 DedPressed", "tap Cat_turnip5 CatPressed");
		Assert.Equal(GameState.SceneReset, Server.state);
		Assert.Null(App.Playing("GameServer"));
		App.Do("wait 0.03");
		Assert.Null(App.Playing("AudioClipsManager"));
	}

	[Fact]
	public void DemoPageCharactersSpeakAndTheSunIgnoresTaps()
	{
		App.StartAtMain();
		App.Do("tap GUIManager demoButtonClicked", "wait 0.1");
		Assert.Equal("ARDemoScene", Player.loadedLevel);
		// The demo scene holds only its own page, without the book's turnip targets.
		Assert.DoesNotContain(Player.Objects, o => o.name == "ImageTarget_turnip1");
		App.Do("show FolkStories", "tap Baba_FolkStories BabaPressed");
		Hears("^TurnipBabaAudioClip[1-6]$");

		// In the demo, tapping the sun neither starts the scene nor plays narration.
		App.Do("wait 1", "tap Sun SunPressed", "wait 1");
		Assert.Equal(GameState.SceneFirstStart, Server.state);
		Assert.False(App.Get<Animator>("Sun").GetBool("Tapped"));
		Assert.Null(App.Playing("AudioClipsManager"));
		Assert.Equal(100060f, App.Obj("HelpButton").transform.position.y);
	}
}
