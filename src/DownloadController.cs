using UnityEngine;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Procurios.Public;

public class DownloadController : MonoBehaviour {

	public class Person
	{
		public string Id {get;set;}
		public string Name {get;set;}
		public string Link {get;set;}
	}

	public int InstanceID {get;set;}

	private List<string> DefaultLanguages;
	public string Json;

	public DownloadState state;

	public delegate void DownloadDelegate(float num);
	public event DownloadDelegate downloadDelegate;

	public delegate void DeleteDelegate();
	public event DeleteDelegate deleteDelegate;

	public delegate void LoadingFinishedStateDelegate(DownloadState state, int instanceId);
	public event LoadingFinishedStateDelegate loadingFinishedStateDelegate;

	public delegate void LoadingLanguagesFinishedDelegate(System.Collections.ArrayList infoArray);
	public event LoadingLanguagesFinishedDelegate loadingLanguagesFinishedDelegate;

	[SerializeField]
	private string langAddedPath = "ru";


	string outputFilePath{ get { return Application.persistentDataPath +"/"+langAddedPath+"/";}}
	[SerializeField]
	private string zipName = "zipfiles.zip";
	string zipPath{ get { return outputFilePath + zipName;}}
	public static DownloadController _instance = null;
	

	void Awake()
	{
		_instance = this;
		DefaultLanguages = new List<string>();
		DefaultLanguages.Add("ru");
		DefaultLanguages.Add("en");
	}
	// Use this for initialization
	public void Start () {
	
	}

	public void TestButton()
	{
		string languageId = "en";
		string testHardLinks = "https://downloads.example/langs/ru.14584279174915.zip";

		StartLoadingWithAdress(testHardLinks, languageId);
	}

	/// <summary>
	/// With no saved list, the built-in en/ru list is reported at once and the server request still
	/// runs, so the handler can fire twice. A handler must be subscribed, or the call throws.
	/// </summary>
	public void getButtonsArrayForAppWithId(int id)
	{
		if (PlayerPrefs.GetString("SavedJson")==string.Empty)
		{
			string jsontext = "{\"langs\":[{\"id\":\"en\",\"name\":\"English\",\"link\":\" \"},{\"id\":\"ru\",\"name\":\"Russian\",\"link\":\" \"}]}\")";
			UnityEngine.Debug.Log("json text "+jsontext);
			PlayerPrefs.SetString("SavedJson",jsontext);

			IDictionary dict = (IDictionary)JSON2.JsonDecode(jsontext);

			System.Collections.ArrayList buttonsArray = (System.Collections.ArrayList)dict["langs"];
			for (int Ind = 0; Ind < buttonsArray.Count; Ind++) {

				IDictionary dic = (IDictionary) buttonsArray[Ind];
				string languageID = (string) dic["id"];
				dic.Add("check", CheckLanguageForErrors(languageID));
			}

			loadingLanguagesFinishedDelegate(buttonsArray);
		}

		string adressurl = "http://admin.example/api/langs?id="+id;

		StartCoroutine(getLanguagesWithAdress(adressurl));
	}

	private System.Collections.IEnumerator getLanguagesWithAdress(string adressurl)
	{
		WWW download = new WWW(adressurl);
		while (!download.isDone)
		{
			yield return null;
		}
		
		if (!string.IsNullOrEmpty(download.error))
		{
			loadingFinishedStateDelegate(DownloadState.LoadingHostError, InstanceID);
			UnityEngine.Debug.LogError("Error in loading: " + download.error);
		}
		else
		{
			UnityEngine.Debug.Log("levels!"+download.text);
			IDictionary dict = (IDictionary)JSON2.JsonDecode(download.text);
			// Text that is not a language list is reported as a host error and not stored.
			if (dict == null || !(dict["langs"] is System.Collections.ArrayList)) {
				loadingFinishedStateDelegate(DownloadState.LoadingHostError, InstanceID);
				yield break;
			}
			PlayerPrefs.SetString("SavedJson",download.text);

			System.Collections.ArrayList buttonsArray = (System.Collections.ArrayList)dict["langs"];
			for (int Ind = 0; Ind < buttonsArray.Count; Ind++) {

				IDictionary dic = (IDictionary) buttonsArray[Ind];
				string languageID = (string) dic["id"];
				dic.Add("check", CheckLanguageForErrors(languageID));
			}

			loadingLanguagesFinishedDelegate(buttonsArray);
		}
	}

	/// <summary>
	/// Accepts an id only if it resolves to a path strictly inside persistentDataPath. "", ".",
	/// "../x" and absolute paths return false, and so does any path exception.
	/// </summary>
	private bool IsLanguageFolder(string languageID)
	{
		if (string.IsNullOrEmpty(languageID))
		{
			return false;
		}
		try
		{
			char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
			// The trailing separator keeps a sibling folder that shares the prefix, such as
			// ".../app2" against ".../app", from passing StartsWith.
			string basePath = Path.GetFullPath(Application.persistentDataPath).TrimEnd(separators) + Path.DirectorySeparatorChar;
			string folder = Path.GetFullPath(Path.Combine(basePath, languageID)).TrimEnd(separators);
			return folder.StartsWith(basePath, System.StringComparison.Ordinal);
		}
		catch (System.Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// The id is validated before it becomes langAddedPath, because the output folder, the zip path
	/// and the unzip target all derive from it.
	/// </summary>
	public void StartLoadingWithAdress(string URLAdress, string languageID)
	{
		if (!IsLanguageFolder(languageID))
		{
			UnityEngine.Debug.LogError("Invalid language id: " + languageID);
			loadingFinishedStateDelegate(DownloadState.LoadingFilePathError, InstanceID);
			return;
		}
		langAddedPath = languageID;
		StartCoroutine(DownloadAndUnzip(URLAdress));
	}
	
	private System.Collections.IEnumerator DownloadAndUnzip(string adressurl)
	{
		// GetDirectoryName strips the trailing slash, so ".../fr/" gives ".../fr", the language
		// folder itself.
		if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(outputFilePath));
		}
		//Downloading zip archive
		WWW download = new WWW(adressurl);
		while (!download.isDone)
		{
			// Called every frame with progress from 0 to 1, so a subscriber is required.
			downloadDelegate(download.progress);
			yield return null;
		}

		if (!string.IsNullOrEmpty(download.error))
		{
			loadingFinishedStateDelegate(DownloadState.LoadingHostError, InstanceID);
			UnityEngine.Debug.LogError("Error in loading: " + download.error);
		}
		else
		{
			//Saving zip archive
			UnityEngine.Debug.Log("outputFilePath = "+outputFilePath);
			// The archive is written into the language folder and then extracted into that same
			// folder.
			File.WriteAllBytes(zipPath, download.bytes);

			//Unziping zip archive
			Unzip();

		}

	}

	private void Unzip()
	{
		if (!File.Exists(zipPath))
		{
			UnityEngine.Debug.LogError(zipPath + "is not found!");
			loadingFinishedStateDelegate(DownloadState.LoadingFilePathError,InstanceID);
#if UNITY_EDITOR
			Process.Start(Path.GetDirectoryName(outputFilePath));
#endif
			return;
		}
		
		ZipUtil.Unzip (zipPath, outputFilePath);
		
		loadingFinishedStateDelegate(DownloadState.LoadingSuccess,InstanceID);
#if UNITY_EDITOR
		Process.Start(Path.GetDirectoryName(zipPath));
#endif
		// The archive is removed only after extraction, so the folder keeps only the unpacked
		// clips.
		if (File.Exists(zipPath))
		{
			File.Delete(zipPath);
		}
	}


	/// <summary>
	/// Extracts into the folder of whichever language langAddedPath last held, which is "ru" until
	/// another id is set.
	/// </summary>
	public void DefaultUnzip(string fileName)
	{
		if (!File.Exists(fileName))
		{
			UnityEngine.Debug.LogError(zipPath + "is not found!");
			loadingFinishedStateDelegate(DownloadState.LoadingFilePathError, InstanceID);
#if UNITY_EDITOR
			Process.Start(Path.GetDirectoryName(outputFilePath));
#endif
			return;
		}
		
		ZipUtil.Unzip (fileName, outputFilePath);

	}

	public void DeleteLanguage(string languageID)
	{
		if (!IsLanguageFolder(languageID))
		{
			UnityEngine.Debug.LogError("Invalid language id: " + languageID);
			return;
		}
		langAddedPath = languageID;
		// GetFiles throws if the folder does not exist; the recursive Delete below also removes
		// any subfolders.
		var dir = new DirectoryInfo(outputFilePath);
		var fileInfos = dir.GetFiles("*.*");

		foreach(var fileInfo in fileInfos)
		{
			File.Delete(fileInfo.ToString());
		}
		
		Directory.Delete(outputFilePath, true);
		if (deleteDelegate != null)
		{
			deleteDelegate();
		}
	}

	/// <summary>
	/// Returns Missed when a downloaded language folder is absent or too few clips exist. It
	/// returns CompleteError when a clip is missing but more than 5 mp3 files are present,
	/// Installed when complete and currently selected, and Complete otherwise. A checked downloaded
	/// id also becomes langAddedPath.
	/// </summary>
	public LanguageCheckerState CheckLanguageForErrors(string languageID)
	{
		string outputFilePath = Application.persistentDataPath +"/"+languageID+"/";
		
		//Проверяем существует-ли директория
		if ((!IsLanguageFolder(languageID) || ! Directory.Exists(Path.GetDirectoryName(outputFilePath))) && (languageID != "ru") && (languageID != "en"))
		{
			return LanguageCheckerState.LanguageMissedState;
		}
		else {
			
			// Built-in languages skip the file check because they ship inside the app.
			if ((languageID != "ru") && (languageID != "en")){
				langAddedPath = languageID;
				var dir = new DirectoryInfo(outputFilePath);
				var mp3Files = Directory.GetFiles(outputFilePath, "*.mp3");


				foreach(string clipName in AudioClipsManager._instance.AudioClipsArray)
				{
					string fileNameIn = outputFilePath + clipName + ".mp3";
					bool isContains = false;


					foreach (string filePath in mp3Files)
					{
						// The full path strings must match exactly, so a difference in case or
						// separator counts as missing.
						if (fileNameIn == filePath) {
							isContains = true;
						}

					}
					if (!isContains)
					{
						
						UnityEngine.Debug.Log("file for check "+fileNameIn);
						// For example, 3 mp3 files present means the pack is treated as not
						// downloaded, while 6 with one missing is reported as broken.
						if (dir.GetFiles("*.mp3").Length >5) {
							return LanguageCheckerState.LanguageCompleteErrorState;
						}
						return LanguageCheckerState.LanguageMissedState;
					}

				}

				if (PlayerPrefs.GetString("Language") == languageID) {
					return LanguageCheckerState.LanguageInstalledState;
				}
				else {
					return LanguageCheckerState.LanguageCompleteState;
				}

			}
			else {
				if (PlayerPrefs.GetString("Language") == languageID) {
					
					return LanguageCheckerState.LanguageInstalledState;
				}
				else {
					
					return LanguageCheckerState.LanguageCompleteState;
				}
			}
			
		}
		
	}

}
