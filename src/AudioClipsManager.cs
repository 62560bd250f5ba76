/*
 * Plays voice clips through one AudioSource, either from three clips assigned in the scene or by
 * loading an mp3 named after an entry in a name list. The language saved in PlayerPrefs picks the
 * source: "ru" and "en" are read from the app's packaged assets, and any other from a folder under
 * persistentDataPath named after the language. Each load runs as a coroutine that polls its
 * request every frame, then swaps the clip in and plays it. DownloadController reads the name list
 * through the static instance to check that a downloaded pack is complete.
 */
using UnityEngine;
using System.Collections;

public class AudioClipsManager : MonoBehaviour {

	[SerializeField]
	string langAddedPath;

	public AudioSource audioSource;
	public AudioClip BabaCryAudioClip;
	public AudioClip DedCryAudioClip;
	public AudioClip IntroAudioClip;

	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake wins.
	/// </summary>
	public static AudioClipsManager _instance = null;
	
	/// <summary>
	/// Positions matter to getAudioClipWithIndex, and every name must exist as an mp3 in a
	/// downloaded pack for DownloadController to report it complete.
	/// </summary>
	[SerializeField]
	public string[] AudioClipsArray = { "FolkStorysTutorialAudioClip",
										"TurnipFirstSceneAudioClip", 
										"TurnipSecondSceneAudioClip", 
										"TurnipTherdSceneAudioClip", 
										"TurnipForthSceneAudioClip", 
										"TurnipFifthSceneAudioClip5", 

										"TurnipDedAudioClip1",
										"TurnipDedAudioClip2",
										"TurnipDedAudioClip3",
										"TurnipDedAudioClip4",
										"TurnipDedAudioClip5",
										"TurnipDedAudioClip6",
										"TurnipDedAudioClip7",

										"TurnipBabaAudioClip1",
										"TurnipBabaAudioClip2",
										"TurnipBabaAudioClip3",
										"TurnipBabaAudioClip4",
										"TurnipBabaAudioClip5",
										"TurnipBabaAudioClip6",
										"TurnipBabaAudioClip7",

										"TurnipDaughterAudioClip1",
										"TurnipDaughterAudioClip2",
										"TurnipDaughterAudioClip3",
										"TurnipDaughterAudioClip4",
										"TurnipDaughterAudioClip5",
										"TurnipDaughterAudioClip6",
										
										"ChikenFirstSceneAudioClip",
										"ChikenSecondSceneAudioClip",
										"ChikenTherdSceneAudioClip",
										"ChikenForthSceneAudioClip",
										
										"ChikenDedAudioClip1",
										"ChikenDedAudioClip2",
										"ChikenDedAudioClip3",
										"ChikenDedAudioClip4",
										"ChikenDedAudioClip5",
										"ChikenDedAudioClip6",
										
										"ChikenBabaAudioClip1",
										"ChikenBabaAudioClip2",
										"ChikenBabaAudioClip3",
										"ChikenBabaAudioClip4",
										"ChikenBabaAudioClip5",
										
										"ChikenHenAudioClip1",
										"ChikenHenAudioClip2",
										"ChikenHenAudioClip3",
										"ChikenHenAudioClip4",
										"ChikenHenAudioClip5",
										
										"StartQuestionPhraseAudioClip1",
										"StartQuestionPhraseAudioClip2",
										"StartQuestionPhraseAudioClip3",
										"StartQuestionPhraseAudioClip4",
										"StartQuestionPhraseAudioClip5",
										"StartQuestionPhraseAudioClip6",
										"StartQuestionPhraseAudioClip7",
										"StartQuestionPhraseAudioClip8",
										
										"AppleAnswerAudioClip",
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
										"TomatoAnswerAudioClip",
										
										"CrateBeetsAnswerAudioClip1",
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
										"CrateTurnipsAnswerAudioClip",
		
										"RightAnswerAudioClip1",
										"RightAnswerAudioClip2",
										"RightAnswerAudioClip3",
										"RightAnswerAudioClip4",

										"BadAnswerAudioClip1",
										"BadAnswerAudioClip2",
										"BadAnswerAudioClip3"};

	// Use this for initialization
	public void Start () {
		// An unset key reads as empty, so a first run stores "ru" as the language.
		if (PlayerPrefs.GetString("Language")==string.Empty)
		{
			PlayerPrefs.SetString("Language", "ru");
			langAddedPath = "ru";
		}
		else {
			langAddedPath = PlayerPrefs.GetString("Language");
		}
	}

	/// <summary>
	/// Read fresh on each access, so a language change takes effect on the next load without
	/// calling Start again.
	/// </summary>
	string languageStr{get{return PlayerPrefs.GetString("Language");}}

	public void playIntroAudioClip()
	{
		audioSource.clip = IntroAudioClip;
		// Replaces whatever clip was playing and restarts from the beginning; the two cry methods
		// below behave the same way.
		audioSource.Play();
	}


	public void playBabaCryAudioClip()
	{
		audioSource.clip = BabaCryAudioClip;
		audioSource.Play();
	}

	public void playDedCryAudioClip()
	{
		audioSource.clip = DedCryAudioClip;
		audioSource.Play();
	}

	public void getAudioClipWithIndex(int i)
	{
		// An index outside the list throws before any load starts.
		string fileName = AudioClipsArray[i];
		StartCoroutine(LoadFileByName(fileName));
		Debug.Log("fileName"+fileName);
	}

	public void getAudioClipByName(string fileName)
	{
		StartCoroutine(LoadFileByName(fileName));
		Debug.Log("fileName"+fileName);
	}

	System.Collections.IEnumerator LoadFileByName(string fileName)
	{
		string loadclip;
		// Each load has its own request, so a second load cannot take over the first one's.
		WWW musicFile;

		// For example, language "fr" with "AppleAnswerAudioClip" gives persistentDataPath +
		// "/fr/AppleAnswerAudioClip.mp3", which is the folder DownloadController extracts packs
		// into.
		if (languageStr == "ru" || languageStr == "en")
		{
			loadclip = Application.dataPath + "!/assets/Languages/"+languageStr+"/" +fileName+ ".mp3";
		}
		else{
			loadclip = Application.persistentDataPath+"/"+languageStr+"/" + fileName + ".mp3";
		}

		
		if (languageStr == "ru" || languageStr == "en")
		{
			// The "!/assets" suffix and the jar:file scheme address a file inside the packaged app
			// archive rather than a plain folder.
			musicFile = new WWW("jar:file://" + loadclip);
		}
		else{
			musicFile = new WWW("file://" + loadclip);
		}

		while (!musicFile.isDone)
		{
			Debug.Log("loadclip = "+musicFile.progress);
			yield return null;
		}
		
		// On failure only a log is written, and the clip that was already set stays in place.
		if (!string.IsNullOrEmpty(musicFile.error))
		{
			Debug.LogError("Error in loading: " + musicFile.error);
		}
		else
		{
			// The arguments ask for a 2D clip that is not streamed. If two loads overlap,
			// whichever finishes last replaces the clip.
			audioSource.clip = musicFile.GetAudioClip(false, false);
			audioSource.Play();
		}
	}


	/// <summary>
	/// Returns the source's isPlaying flag.
	/// </summary>
	public bool checkIfAudioPlayerBusy()
	{
		if (audioSource.isPlaying) {
			return true;
		}
		return false;
	}
	public void stopAudioPlayer()
	{
		audioSource.Stop();
	}

	string outputFilePath{ get { return Application.persistentDataPath +"/"+langAddedPath+"/";}}

	void Awake()
	{
		// Assigned in Awake so the instance exists before any Start runs, including the Start of
		// code that reads the clip list through it.
		_instance = this;
	}
}
