/*
 * Acts as the hub for the shared scene and state. One instance registers itself in Awake, and the
 * scene controllers poll its state. It turns scene names into scene values, plays narration and
 * character clips through AudioClipsManager, and checks puzzle answers. In a typical round,
 * SetGameSceneName picks the scene and sets first-start state. A sun press then calls
 * PlayBackground, which plays an intro clip and schedules StartScene to set the start state; for
 * puzzles it also schedules FinishScene after 30 s. An answer goes to CheckCrateType or
 * CheckFruitsType, which plays a right or bad clip, cancels FinishScene and returns the state to
 * first start 3 s later.
 */
using UnityEngine;
using System;

/// <summary>
/// SetGameSceneName maps scene names to these values, with "turnip0" giving ScenePuzzle and
/// "turnip6" giving ScenePuzzleFruits.
/// </summary>
public enum GameScene
{
	SceneDemo,
	ScenePuzzle,
	SceneFirstTurnip,
	SceneSecondTurnip,
	SceneTherdTurnip,
	SceneForthTurnip,
	SceneFifthTurnip,
	SceneFirstChiken,
	SceneSecondChiken,
	SceneTherdChiken,
	SceneForthChiken,
	ScenePuzzleFruits
}

/// <summary>
/// The character controllers reset their poses on first start and reset, run their timed actions on
/// start, and stand still on stop.
/// </summary>
public enum GameState
{
	SceneFirstStart,
	SceneReset,
	SceneStart,
	SceneStop,
	SceneClick
}

public class GameServer : MonoBehaviour {
	public GameState state;
	public GameScene scene;

	/// <summary>
	/// This array is indexed by puzzleIndex in parallel with arrayCrateTransform and
	/// arrayOfCratesClips, so one index names one puzzle. The crate draw reaches indexes up to 18,
	/// so these arrays need 19 entries like the clip list.
	/// </summary>
	public CrateType[] arrayOfCratesAnswers;
	public Transform[] arrayCrateTransform;

	/// <summary>
	/// This array is indexed by puzzleIndex in parallel with arrayFruitsTransform and
	/// arrayOfFruitsClips, which has 13 names.
	/// </summary>
	public FruitsType[] arrayOfFruitsAnswers;
	public Transform[] arrayFruitsTransform;

	/// <summary>
	/// Holds a delay in seconds for each intro phrase, read with the same index as
	/// arrayStartSounds, so it needs 8 entries.
	/// </summary>
	public int[] arrayStartSoundsDelays;

	string[] arrayOfCratesClips = {"CrateBeetsAnswerAudioClip1", 
		"CrateBeetsAnswerAudioClip2",
		"CrateBroccolisAnswerAudioClip",
		"CrateCabbagesAnswerAudioClip1",
		"CrateCabbagesAnswerAudioClip2",
		"CrateCarrotsAnswerAudioClip",
		"CrateCornsAnswerAudioClip",
		"CrateCucumbersAnswerAudioClip",
		"CrateEggplantsAnswerAudioClip",
		"CrateLemonsAnswerAudioClip",
		"CrateOnionAnswerAudioClip",
		"CrateOrangesAnswerAudioClip",
		"CratePearsAnswerAudioClip",
		"CratePineappleAnswerAudioClip",
		"CratePotatosAnswerAudioClip",
		"CrateRutabagasAnswerAudioClip",
		"CratesBananaAnswerAudioClip",
		"CratesTomatosAnswerAudioClip",
		"CrateTurnipsAnswerAudioClip"};

	string[] arrayOfFruitsClips = {"AppleAnswerAudioClip", 
		"BananaAnswerAudioClip",
		"CabbageAnswerAudioClip",
		"CherriesAnswerAudioClip",
		"CornAnswerAudioClip",
		"CucumbersAnswerAudioClip",
		"EggplantAnswerAudioClip",
		"LemonAnswerAudioClip",
		"PearAnswerAudioClip",
		"PineAppleAnswerAudioClip",
		"PumkinAnswerAudioClip",
		"StrawberryAnswerAudioClip",
		"TomatoAnswerAudioClip"
		};




	/// <summary>
	/// CheckCrateType and CheckFruitsType draw from the upper entries and fall back to the low end
	/// when a draw repeats the last clip.
	/// </summary>
	string[] RightAnswer = {"RightAnswerAudioClip1", 
		"RightAnswerAudioClip2",
		"RightAnswerAudioClip3",
		"RightAnswerAudioClip4"};

	string[] BadAnswer = {"BadAnswerAudioClip1", 
		"BadAnswerAudioClip2",
		"BadAnswerAudioClip3"};

	string[] arrayStartSounds = {"StartQuestionPhraseAudioClip1", 
		"StartQuestionPhraseAudioClip2",
		"StartQuestionPhraseAudioClip3",
		"StartQuestionPhraseAudioClip4",
		"StartQuestionPhraseAudioClip5",
		"StartQuestionPhraseAudioClip6",
		"StartQuestionPhraseAudioClip7",
		"StartQuestionPhraseAudioClip8"};

	string[] DedTurnipAudioClips = {"TurnipDedAudioClip1", 
		"TurnipDedAudioClip2",	
		"TurnipDedAudioClip3",
		"TurnipDedAudioClip4", 
		"TurnipDedAudioClip5",
		"TurnipDedAudioClip6",
		"TurnipDedAudioClip7"};

	string[] DedChikenAudioClips = {"ChikenDedAudioClip1",	
		"ChikenDedAudioClip2", 
		"ChikenDedAudioClip3",
		"ChikenDedAudioClip4",
		"ChikenDedAudioClip5",
		"ChikenDedAudioClip6"};

	string[] BabaTurnipAudioClips = {"TurnipBabaAudioClip1", 
		"TurnipBabaAudioClip2",	
		"TurnipBabaAudioClip3",
		"TurnipBabaAudioClip4", 
		"TurnipBabaAudioClip5",
		"TurnipBabaAudioClip6",
		"TurnipBabaAudioClip7"};

	string[] BabaChikenAudioClips = {"ChikenBabaAudioClip1",	
		"ChikenBabaAudioClip2", 
		"ChikenBabaAudioClip3",
		"ChikenBabaAudioClip4",
		"ChikenBabaAudioClip5"};

	string[] DaughterTurnipAudioClips = {"TurnipDaughterAudioClip1", 
		"TurnipDaughterAudioClip2",	
		"TurnipDaughterAudioClip3",
		"TurnipDaughterAudioClip4", 
		"TurnipDaughterAudioClip5",
		"TurnipDaughterAudioClip6"};

	string[] ChikenChikenAudioClips = {"ChikenHenAudioClip1",	
		"ChikenHenAudioClip2", 
		"ChikenHenAudioClip3",
		"ChikenHenAudioClip4",
		"ChikenHenAudioClip5"};


	/// <summary>
	/// These clips play on this object's own AudioSource rather than through AudioClipsManager.
	/// </summary>
	public AudioClip DogAudioClips;
	public AudioClip MouseAudioClips;
	public AudioClip CatAudioClips;
	public AudioClip HelpAudioClip;
	/// <summary>
	/// The rays and fog mark a right or wrong answer, and PlayBackground hides them again at the
	/// next puzzle round.
	/// </summary>
	public GameObject rays, fog;

	public GameObject raysFruits, fogFruits;
	/// <summary>
	/// Win and lose effects use this separate source, so they play over the answer phrase rather
	/// than replacing it.
	/// </summary>
	public AudioSource audioPuzzle;
	public AudioClip WinClip, LooseClip;
	public bool playStandartAudio = true;

	/// <summary>
	/// Set in Awake, this is how every other script reaches the shared state; if more than one
	/// GameServer exists, the last to run Awake replaces it.
	/// </summary>
	public static GameServer _instance = null;

	/// <summary>
	/// The current puzzle is chosen in PlayBackground and read by StartScene, StartSceneFruits and
	/// the answer checks.
	/// </summary>
	public int puzzleIndex;
	public int answerWinIndex;

	void Awake(){
		_instance = this;
	}
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// Stops any playing clip before switching. Names that match no branch leave the scene
	/// unchanged.
	/// </summary>
	public void SetGameSceneName(string sceneName) {
		AudioClipsManager._instance.stopAudioPlayer ();
		Debug.Log ("scena name " + sceneName);

		if (sceneName == "FolkStories") {
			Debug.Log("scene demo "+scene);
			if (scene != GameScene.SceneDemo) {
				_instance.SetGameScene (GameScene.SceneDemo);
			}
		}
		if (sceneName == "turnip0") {
			Debug.Log("scene puzzle ");
			_instance.SetGameScene (GameScene.ScenePuzzle);

		}
		if (sceneName == "turnip1") {
			Debug.Log("scene puzzle ");
			_instance.SetGameScene (GameScene.SceneFirstTurnip);
		}
		if (sceneName == "turnip2") {
			Debug.Log("scene puzzle ");
			_instance.SetGameScene (GameScene.SceneSecondTurnip);
		}
		if (sceneName == "turnip3") {
			_instance.SetGameScene (GameScene.SceneTherdTurnip);
		}
		if (sceneName == "turnip4") {
			_instance.SetGameScene (GameScene.SceneForthTurnip);
		}
		if (sceneName == "turnip5") {
			_instance.SetGameScene (GameScene.SceneFifthTurnip);
		}
		if (sceneName == "turnip6") {
			_instance.SetGameScene (GameScene.ScenePuzzleFruits);
		}

		if (sceneName == "chiken1") {
			_instance.SetGameScene (GameScene.SceneFirstChiken);
		}
		if (sceneName == "chiken2") {
			_instance.SetGameScene (GameScene.SceneSecondChiken);
		}
		if (sceneName == "chiken3") {
			_instance.SetGameScene (GameScene.SceneTherdChiken);
		}
		if (sceneName == "chiken4") {
			_instance.SetGameScene (GameScene.SceneForthChiken);
		}
	}
	/// <summary>
	/// A real scene change resets state and cancels pending timers so a StartScene, StartSceneFruits,
	/// FinishScene or StartSceneAfterRightAnswer queued for the old scene cannot fire in the new one.
	/// </summary>
	public void SetGameScene(GameScene newScene) {
		// A call with the current scene skips this reset, so re-entering the same scene keeps its
		// state and pending timers.
		if (scene != newScene) {
			state = GameState.SceneFirstStart;
			CancelInvoke ("StartScene");
			CancelInvoke ("StartSceneFruits");
			CancelInvoke ("FinishScene");
			CancelInvoke ("StartSceneAfterRightAnswer");
		}
		scene = newScene;
	}

	/// <summary>
	/// The puzzle branches do nothing while a clip is playing; the story branches always play their
	/// narration and set the start state 0.5 s later.
	/// </summary>
	public void PlayBackground() {
		if (scene == GameScene.ScenePuzzle) {
			Debug.Log("audio clip "+GetComponent<AudioSource>().clip);
			if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
				int index = (int)UnityEngine.Random.Range (0f, 17f);
				// This step avoids repeating the previous puzzle: with a previous index of 5, a
				// draw of 5 gives 6 and a draw of 9 gives 9.
				if (puzzleIndex == index) {
					puzzleIndex = puzzleIndex + 1;
				} else {
					puzzleIndex = index;
				}


				// One draw picks both the phrase and its delay, so i = 3 plays the fourth phrase
				// and calls StartScene after arrayStartSoundsDelays[3] seconds.
				int i = (int)UnityEngine.Random.Range (0f, 8f);
				AudioClipsManager._instance.getAudioClipByName (arrayStartSounds [i]);
				Invoke ("StartScene", arrayStartSoundsDelays [i]);
				// If no answer comes within 30 s, FinishScene ends the round; the answer checks
				// cancel this timer.
				Invoke ("FinishScene", 30);
				// Clears the rays or fog left over from the previous answer.
				rays.SetActive (false);
				fog.SetActive (false);
				raysFruits.SetActive (false);
				fogFruits.SetActive (false);
				
			
			};
		}
	
		if (scene == GameScene.ScenePuzzleFruits) {
			Debug.Log("audio clip "+GetComponent<AudioSource>().clip);
			if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
				int index = (int)UnityEngine.Random.Range (0f, 13f);
				if (puzzleIndex == index) {
					// The modulo wraps the bumped index back to 0 past the last fruit clip, so 12
					// becomes 0.
					puzzleIndex = (puzzleIndex + 1) % arrayOfFruitsClips.Length;
				} else {
					puzzleIndex = index;
				}


				int i = (int)UnityEngine.Random.Range (0f, 8f);
				AudioClipsManager._instance.getAudioClipByName (arrayStartSounds [i]);
				// The fruit round schedules StartSceneFruits, so the question comes from the fruit
				// clip list instead of the crate list.
				Invoke ("StartSceneFruits", arrayStartSoundsDelays [i]);
				Invoke ("FinishScene", 30);
				rays.SetActive (false);
				fog.SetActive (false);
				raysFruits.SetActive (false);
				fogFruits.SetActive (false);


			};
		}





		// In story scenes the scene controllers begin their timed actions when StartScene flips
		// the state to start.
		if (scene == GameScene.SceneFirstTurnip) {
			AudioClipsManager._instance.getAudioClipByName ("TurnipFirstSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneSecondTurnip) {
			AudioClipsManager._instance.getAudioClipByName ("TurnipSecondSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneTherdTurnip) {
			AudioClipsManager._instance.getAudioClipByName ("TurnipTherdSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneForthTurnip) {
			AudioClipsManager._instance.getAudioClipByName ("TurnipForthSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneFifthTurnip) {
			AudioClipsManager._instance.getAudioClipByName ("TurnipFifthSceneAudioClip5");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneFirstChiken) {
			AudioClipsManager._instance.getAudioClipByName ("ChikenFirstSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneSecondChiken) {
			AudioClipsManager._instance.getAudioClipByName ("ChikenSecondSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneTherdChiken) {
			AudioClipsManager._instance.getAudioClipByName ("ChikenTherdSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
		if (scene == GameScene.SceneForthChiken) {
			AudioClipsManager._instance.getAudioClipByName ("ChikenForthSceneAudioClip");
			Invoke ("StartScene", 0.5f);
		}
	}



	/// <summary>
	/// Story scenes only get the state change; only the crate puzzle also plays the question clip
	/// for puzzleIndex.
	/// </summary>
	void StartScene() {
		_instance.state = GameState.SceneStart;

		if (scene == GameScene.ScenePuzzle) {
			AudioClipsManager._instance.getAudioClipByName (arrayOfCratesClips[puzzleIndex]);
		}
	}
	void StartSceneFruits() {
		_instance.state = GameState.SceneStart;

		if (scene == GameScene.ScenePuzzleFruits) {
			AudioClipsManager._instance.getAudioClipByName (arrayOfFruitsClips[puzzleIndex]);
		}
	}
	/// <summary>
	/// On timeout a bad-answer clip plays only in the crate puzzle, but both puzzles move to stop.
	/// </summary>
	void FinishScene() {
		if (scene == GameScene.ScenePuzzle) {
			
			int i = (int)UnityEngine.Random.Range (0f, 3f);
			AudioClipsManager._instance.getAudioClipByName (BadAnswer [i]);
		}
		_instance.state = GameState.SceneStop;
	}


	/// <summary>
	/// Ignored while a clip is playing. The demo scene shares the turnip lines, and the third
	/// chicken scene plays a crying clip instead of a random line.
	/// </summary>
	public void PlayDed() {
		Debug.Log("play ded gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
			if (scene == GameScene.SceneFirstTurnip
				|| scene == GameScene.SceneSecondTurnip
				|| scene == GameScene.SceneTherdTurnip
				|| scene == GameScene.SceneForthTurnip
				|| scene == GameScene.SceneFifthTurnip
				|| scene == GameScene.SceneDemo
			
			) {
			
					int i = (int)UnityEngine.Random.Range (0f, 6f);
					AudioClipsManager._instance.getAudioClipByName (DedTurnipAudioClips[i]);
				
			}
			if (scene == GameScene.SceneFirstChiken
				|| scene == GameScene.SceneSecondChiken
				|| scene == GameScene.SceneTherdChiken
			) {
				if (scene == GameScene.SceneTherdChiken) {
					AudioClipsManager._instance.playDedCryAudioClip ();
				} else {
					int i = (int)UnityEngine.Random.Range (0f, 5f);
					AudioClipsManager._instance.getAudioClipByName (DedChikenAudioClips [i]);
				}

			}
		};
	}

	public void PlayBaba() {
		Debug.Log("play baba gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy ())) {
			if (scene == GameScene.SceneFirstTurnip
			    || scene == GameScene.SceneSecondTurnip
			    || scene == GameScene.SceneTherdTurnip
			    || scene == GameScene.SceneForthTurnip
			    || scene == GameScene.SceneFifthTurnip
			    || scene == GameScene.SceneDemo

			    ) { 	
					int i = (int)UnityEngine.Random.Range (0f, 6f);
					AudioClipsManager._instance.getAudioClipByName (BabaTurnipAudioClips [i]);
				
			}
			if (scene == GameScene.SceneFirstChiken
			    || scene == GameScene.SceneSecondChiken
			    || scene == GameScene.SceneTherdChiken
			    ) {
				if (scene == GameScene.SceneTherdChiken) {
					AudioClipsManager._instance.playBabaCryAudioClip ();
				} else {
					int i = (int)UnityEngine.Random.Range (0f, 4f);
					AudioClipsManager._instance.getAudioClipByName (BabaChikenAudioClips [i]);
				}
			}
		};
	}

	public void PlayDaughter() {
		Debug.Log("play daughter gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
			if (scene == GameScene.SceneFirstTurnip
				|| scene == GameScene.SceneSecondTurnip
				|| scene == GameScene.SceneTherdTurnip
				|| scene == GameScene.SceneForthTurnip
				|| scene == GameScene.SceneFifthTurnip
				|| scene == GameScene.SceneDemo
				
				) {

					int i = (int)UnityEngine.Random.Range (0f, 5f);
					AudioClipsManager._instance.getAudioClipByName (DaughterTurnipAudioClips [i]);
				
			}
		};
	}
	/// <summary>
	/// Uses this object's AudioSource but is still skipped while the AudioClipsManager player is
	/// busy.
	/// </summary>
	public void PlayCat() {
		Debug.Log("play cat gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
			GetComponent<AudioSource>().clip = CatAudioClips;
			GetComponent<AudioSource>().Play();
		}
	}
	public void PlayDog() {
		Debug.Log("play dog gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
			GetComponent<AudioSource>().clip = DogAudioClips;
			GetComponent<AudioSource>().Play();
		}
	}
	public void PlayMouse() {
		Debug.Log("play mouse gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy())) {
			GetComponent<AudioSource>().clip = MouseAudioClips;
			GetComponent<AudioSource>().Play();
		}
	}

	public void PlayChiken(){
		Debug.Log("play baba gameserver");
		if (!(AudioClipsManager._instance.checkIfAudioPlayerBusy ())) {
			if (scene == GameScene.SceneFirstChiken
			    || scene == GameScene.SceneSecondChiken
			    || scene == GameScene.SceneTherdChiken
			    || scene == GameScene.SceneForthChiken
			    ) { 	
					int i = (int)UnityEngine.Random.Range (0f, 4f);
					AudioClipsManager._instance.getAudioClipByName (ChikenChikenAudioClips [i]);
				
			}

		};
	}



	/// <summary>
	/// Compares the chosen crate with the answer for puzzleIndex. A right answer plays a right clip
	/// and the win effect and moves the rays to the crate. A wrong answer plays a bad clip and the
	/// lose effect and shows the fog. Either way the timeout is cancelled and the state returns to
	/// first start after 3 s.
	/// </summary>
	public void CheckCrateType(CrateType crate) {
		Debug.Log("check person "+crate);
		Debug.Log("check with "+arrayOfCratesAnswers[puzzleIndex]);

		if (crate == arrayOfCratesAnswers [puzzleIndex]) {
			// This avoids repeating the last right clip: with a previous index of 2, a draw of 2
			// switches to the low end, while a draw of 3 is kept.
			int index = (int)UnityEngine.Random.Range (2f, 4f);
			if (answerWinIndex == index) {
				answerWinIndex = (int)UnityEngine.Random.Range (0f, 1f);
			} else {
				answerWinIndex = index;
			}

			Debug.Log ("answer " + crate + "int " + puzzleIndex);
			AudioClipsManager._instance.getAudioClipByName (RightAnswer [answerWinIndex]);
			audioPuzzle.clip =WinClip;
			audioPuzzle.Play ();
			// The rays sit 100 units to the right of the crate and 100 units toward negative z.
			rays.transform.position = new Vector3 (arrayCrateTransform [puzzleIndex].position.x+100, arrayCrateTransform [puzzleIndex].position.y, arrayCrateTransform [puzzleIndex].position.z-100);
			rays.SetActive(true);
		} else {
			int index = (int)UnityEngine.Random.Range (0f, 3f);
			AudioClipsManager._instance.getAudioClipByName (BadAnswer [index]);
			audioPuzzle.clip =LooseClip;
			audioPuzzle.Play ();
			fog.SetActive (true);
		}
		CancelInvoke ("FinishScene");
		Invoke("StartSceneAfterRightAnswer", 3);
	}

	public void CheckFruitsType(FruitsType fruit) {
		Debug.Log("check person "+fruit);
		Debug.Log("check with "+arrayOfFruitsAnswers[puzzleIndex]);

		if (fruit == arrayOfFruitsAnswers [puzzleIndex]) {
			int index = (int)UnityEngine.Random.Range (2f, 4f);
			if (answerWinIndex == index) {
				answerWinIndex = (int)UnityEngine.Random.Range (0f, 1f);
			} else {
				answerWinIndex = index;
			}

			Debug.Log ("answer " + fruit + "int " + puzzleIndex);
			AudioClipsManager._instance.getAudioClipByName (RightAnswer [answerWinIndex]);
			audioPuzzle.clip =WinClip;
			audioPuzzle.Play ();
			// Unlike the crates, the fruit rays are offset only along x.
			raysFruits.transform.position = new Vector3 (arrayFruitsTransform [puzzleIndex].position.x+100, arrayFruitsTransform [puzzleIndex].position.y, arrayFruitsTransform [puzzleIndex].position.z);
			raysFruits.SetActive(true);
		} else {
			int index = (int)UnityEngine.Random.Range (0f, 3f);
			AudioClipsManager._instance.getAudioClipByName (BadAnswer [index]);
			audioPuzzle.clip =LooseClip;
			audioPuzzle.Play ();
			fogFruits.SetActive (true);
		}
		CancelInvoke ("FinishScene");
		Invoke("StartSceneAfterRightAnswer", 3);
	}

	/// <summary>
	/// This runs after both right and wrong answers. It stops the effect sound and sets first start
	/// so the sun can begin a new round; the rays or fog stay visible until the next
	/// PlayBackground.
	/// </summary>
	void StartSceneAfterRightAnswer() {
		audioPuzzle.Stop ();
		_instance.state = GameState.SceneFirstStart;
	}

	/// <summary>
	/// The fifth turnip scene calls this when it ends itself.
	/// </summary>
	public void playWinSound() {

		audioPuzzle.clip =WinClip;
		audioPuzzle.Play ();
	}
}
