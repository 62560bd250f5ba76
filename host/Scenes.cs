/*
 * Holds the shared builders that the scene methods use, plus the two menu scenes. Make creates a
 * named object under an optional parent and sets it active or inactive; Make<T>, Label and Clip
 * build on it. FirstScene sets up the music manager, and MainScene builds the main menu with its
 * panels, tutorial pages and scanner wiring.
 */
using UnityEngine;

/// <summary>The scenes, built in code with the objects and references each scene holds.</summary>
public static partial class Scenes
{
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// With active false, the object itself stays inactive even under an active parent.
		go.SetActive(active);
		return go;
	}

	public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text, bool active = true)
	{
		UILabel label = Make<UILabel>(name, parent, active);
		label.text = text;
		return label;
	}

	/// <summary>A placeholder clip of that name and length.</summary>
	public static AudioClip Clip(string name, float seconds)
	{
		// The sample count is seconds times 44100, truncated to an int, in one channel and not
		// streamed: 5 s gives 220500 samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>The first scene: MainManager with the menu music, kept across scene loads.</summary>
	public static void FirstScene()
	{
		GameObject manager = Make("MainManager");
		manager.AddComponent<MainManager>();
		manager.AddComponent<AudioSource>().clip = Clip("MenuMusic", 120f);
	}

	/// <summary>The main menu: GUIManager, ScannerManager, AudioClipsManager and their panels.</summary>
	public static void MainScene()
	{
		// This scene gets its own AudioClipsManager, with its source and intro clip set here.
		AudioClipsManager clips = Make<AudioClipsManager>("AudioClipsManager");
		clips.audioSource = clips.gameObject.AddComponent<AudioSource>();
		clips.IntroAudioClip = Clip("IntroAudioClip", 5f);

		GameObject root = Make("UI Root");
		GUIManager gui = Make<GUIManager>("GUIManager", root);
		gui.testLabel = Label("TestLabel", root, "");
		gui.mainMenuPanel = Make("MainMenuPanel", root);
		Label("Title", gui.mainMenuPanel, "Folk stories");

		gui.tutorialPanel = Make("TutorialPanel", root, false);
		// Five tutorial pages live under the centring grid and five dots under the panel, paired
		// by index. The first dot starts with the active sprite, and the first page is the default
		// item.
		UICenterOnChild grid = Make<UICenterOnChild>("UIGrid", gui.tutorialPanel);
		gui.ResetScroll = grid;
		DotsHandler dots = gui.tutorialPanel.AddComponent<DotsHandler>();
		dots.items = new GameObject[5];
		dots.dots = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			dots.items[i] = Label("TutorialPage" + (i + 1), grid.gameObject, "Tutorial page " + (i + 1)).gameObject;
			UISprite dot = Make<UISprite>("Dot" + (i + 1), gui.tutorialPanel);
			dot.spriteName = i == 0 ? "page_control_active" : "page_control";
			dots.dots[i] = dot.gameObject;
		}
		gui.DefaultItemTutorial = dots.items[0].transform;

		gui.parrentsTextPanel = Make("ParrentsTextPanel", root, false);
		UIScrollView scroll = Make<UIScrollView>("ParrentsScrollView", gui.parrentsTextPanel);
		Label("ParrentsText", scroll.gameObject, "For parents: point the phone's camera at a page of the book.");

		// Both scanner panels start inactive.
		gui.scannerAutoPanel = Make("ScannerAutoPanel", root, false);
		Label("ScannerAutoText", gui.scannerAutoPanel, "Scan the QR code of your book or type its serial number");
		gui.scannerCustomPanel = Make("ScannerCustomPanel", root, false);
		gui.customCode = Make<UIInput>("CustomCode", gui.scannerCustomPanel);

		gui.errorMessageBox = Make("ErrorMessageBox", root, false);
		// Only the checking label starts active; the four outcome labels are created inactive.
		gui.LabelChecker = Label("LabelChecker", gui.errorMessageBox, "Checking the licence, please wait...").gameObject;
		gui.LabelLimit = Label("LabelLimit", gui.errorMessageBox, "This serial number has reached its limit of devices", false).gameObject;
		gui.LabelSuccess = Label("LabelSuccess", gui.errorMessageBox, "Activated", false).gameObject;
		gui.LabelInternet = Label("LabelInternet", gui.errorMessageBox, "No internet connection, check it and try again", false).gameObject;
		gui.LabelSerialError = Label("LabelSerialError", gui.errorMessageBox, "There is no such serial number", false).gameObject;

		gui.exitDialog = Make("ExitDialog", root, false);
		Label("ExitQuestion", gui.exitDialog, "Quit?");

		// The scanner shares GUIManager's input field and panels, so it works on the same objects
		// the menu shows.
		ScannerManager scanner = Make<ScannerManager>("ScannerManager", root);
		scanner.guiManager = gui;
		scanner.customCode = gui.customCode;
		scanner.AutoScanner = gui.scannerAutoPanel;
		scanner.ManualScanner = gui.scannerCustomPanel;
	}
}
