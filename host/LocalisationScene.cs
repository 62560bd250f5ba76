using UnityEngine;

public static partial class Scenes
{
	/// <summary>The language packs screen: DownloadController, AudioClipsManager (whose clip list a
	/// pack must hold), LanguageManager with the grid and the entry prefab, and a back button.</summary>
	public static void LocalisationScene()
	{
		Make<DownloadController>("DownloadController");
		Make<AudioClipsManager>("AudioClipsManager");

		GameObject root = Make("UI Root");
		Label("Title", root, "Narration languages");
		UIGrid grid = Make<UIGrid>("LanguagesGrid", root);

		// A prefab is not in the scene, so it is kept inactive; LanguageManager activates its copies.
		AudioButton item = Make<AudioButton>("LocalisationItem", root, false);
		item.DownloadBtn = Make<UIButton>("DownloadBtn", item.gameObject);
		item.DeleteBtn = Make<UIButton>("DeleteBtn", item.gameObject);
		item.SetupBtn = Make<UIButton>("SetupBtn", item.gameObject);
		item.ProgressBar = Make<UISlider>("ProgressBar", item.gameObject).gameObject;
		Label("LanguageLabel", item.gameObject, "");

		LanguageManager languages = Make<LanguageManager>("LanguageManager");
		languages.grid = grid;
		languages.itemPrefab = item;

		// The main menu's handler that loads Main; disabled, so its Start (music, intro, menu
		// panels) does not run here. A click still reaches it.
		GUIManager back = Make<GUIManager>("BackButton", root);
		back.enabled = false;
		back.gameObject.AddComponent<UIButton>().normalSprite = "BackButton";
	}
}
