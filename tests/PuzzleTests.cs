/*
 * Exercises the AR puzzle pages through the shared GameServer instance. A sun tap asks a question,
 * and tapping crates or fruits answers it. The tests check the spoken clips, the puzzle sounds,
 * the ray and fog effects and the server's state. Ask and Question bring a page to SceneStart
 * before each answer, using the delay the server lists for the chosen start phrase.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	static GameServer Server { get { return GameServer._instance; } }

	/// <summary>The book open on a puzzle page and the question asked.</summary>
	static void Ask(string page)
	{
		ARTests.OpenBook();
		App.Do("show " + page);
		Question();
	}

	/// <summary>Taps the sun: a start phrase, then the question after that phrase's delay.</summary>
	static void Question()
	{
		ARTests.TapSun();
		string phrase = ARTests.Plays("AudioClipsManager");
		Assert.StartsWith("StartQuestionPhraseAudioClip", phrase);
		// The phrase name ends in its number after the 28-character prefix, so clip 2 reads
		// arrayStartSoundsDelays[1].
		int delay = Server.arrayStartSoundsDelays[int.Parse(phrase.Substring(28)) - 1];
		// The scene is still resetting when the phrase's delay is reached, and it starts a quarter
		// second later.
		ARTests.At(delay);
		Assert.Equal(GameState.SceneReset, Server.state);
		ARTests.At(delay + 0.25f);
		Assert.Equal(GameState.SceneStart, Server.state);
	}

	[Fact]
	public void RightCratePraisesShowsRaysAtItAndTheSunAsksANewQuestion()
	{
		Ask("turnip0");
		int asked = Server.puzzleIndex;
		CrateType right = Server.arrayOfCratesAnswers[asked];
		Assert.Contains(right.ToString(), ARTests.Plays("AudioClipsManager"));

		App.Do("tap Crate_" + right + " CratePressed");
		// Any of the right-answer clips 1, 3 or 4 passes.
		ARTests.Hears("^RightAnswerAudioClip[134]$");
		Assert.Equal("WinClip", App.Playing("AudioPuzzle"));
		Assert.True(App.Active("Rays"));
		// The rays sit at the chosen crate, shifted 100 along x and -100 along z.
		Assert.Equal(App.Obj("Crate_" + right).transform.position + new Vector3(100f, 0f, -100f), App.Obj("Rays").transform.position);

		App.Do("wait 3");
		Assert.Null(App.Playing("AudioPuzzle"));
		Assert.Equal(GameState.SceneFirstStart, Server.state);
		// A sun tap after the win hides the rays and picks another puzzle.
		App.Do("tap Sun SunPressed", "wait 0.2");
		Assert.False(App.Active("Rays"));
		Assert.NotEqual(asked, Server.puzzleIndex);
	}

	[Fact]
	public void WrongCrateShowsFogAndCancelsTheTimeout()
	{
		Ask("turnip0");
		// Takes the next crate type after the answer, wrapping 16 to 0, so it is never the right
		// one.
		CrateType wrong = (CrateType)(((int)Server.arrayOfCratesAnswers[Server.puzzleIndex] + 1) % 17);
		App.Do("tap Crate_" + wrong + " CratePressed");
		ARTests.Hears("^BadAnswerAudioClip[1-3]$");
		Assert.Equal("LooseClip", App.Playing("AudioPuzzle"));
		Assert.True(App.Active("Fog"));
		Assert.False(App.Active("Rays"));

		// No timeout follows the wrong answer, because the state stays SceneFirstStart.
		App.Do("wait 30");
		Assert.Equal(GameState.SceneFirstStart, Server.state);
		// A page shown before the answer's 3 s are out keeps its own run.
		Question();
		// Showing turnip1 right after answering, then asking there, must not let the earlier
		// answer's 3 s end the new question.
		App.Do("tap Crate_Beets CratePressed", "show turnip1");
		ARTests.TapSun();
		ARTests.At(3.2f);
		Assert.Equal(GameState.SceneStart, Server.state);
	}

	[Fact]
	public void UnansweredQuestionStopsAfterThirtySecondsWithABadAnswerForCratesOnly()
	{
		Ask("turnip0");
		// Just before 30 s the question is still open, and just after it the scene stops with a
		// bad-answer clip.
		ARTests.At(29.9f);
		Assert.Equal(GameState.SceneStart, Server.state);
		ARTests.At(30.3f);
		Assert.Equal(GameState.SceneStop, Server.state);
		ARTests.Hears("^BadAnswerAudioClip[1-3]$");

		// On the fruit page turnip6 the same timeout stops the scene but plays nothing.
		App.Do("wait 1", "show turnip6", "tap Sun SunPressed", "wait 30.3");
		Assert.Equal(GameState.SceneStop, Server.state);
		Assert.Null(App.Playing("AudioClipsManager"));
	}

	[Fact]
	public void RightAndWrongFruit()
	{
		Ask("turnip6");
		FruitsType right = Server.arrayOfFruitsAnswers[Server.puzzleIndex];
		Assert.StartsWith(right.ToString(), ARTests.Plays("AudioClipsManager"));
		App.Do("tap Fruit_" + right + " FruitsPressed");
		ARTests.Hears("^RightAnswerAudioClip[134]$");
		Assert.Equal("WinClip", App.Playing("AudioPuzzle"));
		Assert.Equal(App.Obj("Fruit_" + right).transform.position + new Vector3(100f, 0f, 0f), App.Obj("RaysFruits").transform.position);
		Assert.True(App.Active("RaysFruits"));

		App.Do("wait 3");
		Question();
		// Takes the next fruit type after the answer, wrapping 12 to 0.
		FruitsType wrong = (FruitsType)(((int)Server.arrayOfFruitsAnswers[Server.puzzleIndex] + 1) % 13);
		App.Do("tap Fruit_" + wrong + " FruitsPressed");
		ARTests.Hears("^BadAnswerAudioClip[1-3]$");
		Assert.Equal("LooseClip", App.Playing("AudioPuzzle"));
		Assert.True(App.Active("FogFruits"));
		Assert.False(App.Active("RaysFruits"));
	}

	[Fact]
	public void CratesAndFruitsAreIgnoredWhileTheSceneResets()
	{
		ARTests.OpenBook();
		// The crate tap lands while the sun's question is still resetting, so no sound, fog or
		// rays follow.
		App.Do("show turnip0", "tap Sun SunPressed", "tap Crate_Beets CratePressed");
		Assert.Equal(GameState.SceneReset, Server.state);
		Assert.Null(App.Playing("AudioPuzzle"));
		Assert.False(App.Active("Fog") || App.Active("Rays"));

		// Waits out the crate page before trying the same on the fruit page.
		App.Do("wait 4", "show turnip6", "tap Sun SunPressed", "tap Fruit_Apple FruitsPressed");
		Assert.Equal(GameState.SceneReset, Server.state);
		Assert.Null(App.Playing("AudioPuzzle"));
		Assert.False(App.Active("FogFruits") || App.Active("RaysFruits"));
	}
}
