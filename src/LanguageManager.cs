using UnityEngine;

/// <summary>
/// Keeps the chosen narration language, which AudioClipsManager reads from PlayerPrefs "Language".
/// </summary>
public class LanguageManager : MonoBehaviour {
	public static LanguageManager _instance = null;

	void Awake () {
		_instance = this;
	}

	public void SetActiveLanguage (string id) {
		PlayerPrefs.SetString ("Language", id);
	}
}
