using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fills the Localisation screen's grid with one entry per language that DownloadController
/// reports, and keeps the chosen narration language, which AudioClipsManager reads from
/// PlayerPrefs "Language".
/// </summary>
public class LanguageManager : MonoBehaviour {
	public static LanguageManager _instance = null;

	public UIGrid grid;
	public AudioButton itemPrefab;

	private List<AudioButton> items = new List<AudioButton>();

	void Awake () {
		_instance = this;
	}

	void Start () {
		DownloadController._instance.loadingLanguagesFinishedDelegate += LoadingLanguagesFinishedDelegate;
		// The app's id, as in ScannerManager.
		DownloadController._instance.getButtonsArrayForAppWithId (6);
	}

	/// <summary>
	/// Called for the built-in list and again for the server's, so the entries of an earlier list
	/// are removed first.
	/// </summary>
	void LoadingLanguagesFinishedDelegate (ArrayList infoArray) {
		foreach (AudioButton item in items) {
			Destroy (item.gameObject);
		}
		items.Clear ();

		foreach (IDictionary info in infoArray) {
			AudioButton item = Instantiate (itemPrefab);
			item.transform.parent = grid.transform;
			item.gameObject.SetActive (true);
			item.Id = (string)info["id"];
			item.LanguageName = (string)info["name"];
			item.DownloadLink = (string)info["link"];
			item.LanguageState = (LanguageCheckerState)info["check"];
			item.UpdateButtons ();
			items.Add (item);
		}
	}

	/// <summary>
	/// Every entry rechecks its state, so the chosen one shows installed and the one before it
	/// complete.
	/// </summary>
	public void SetActiveLanguage (string id) {
		PlayerPrefs.SetString ("Language", id);
		foreach (AudioButton item in items) {
			item.LanguageState = DownloadController._instance.CheckLanguageForErrors (item.Id);
			item.CheckButtonState ();
		}
	}
}
