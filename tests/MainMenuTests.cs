/*
 * Drives the main menu through the GUIManager button handlers on a freshly started app, then
 * checks which panels are active, what the audio sources play, and where pages, scroll views and
 * level loads end up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Renders the five page dots as a string, with "*" for a dot whose sprite is
	/// page_control_active and "-" for the others, so being on page 3 gives "- - * - -".
	/// </summary>
	static string Dots() { return string.Join(" ", Enumerable.Range(1, 5).Select(i => App.Get<UISprite>("Dot" + i).spriteName == "page_control_active" ? "*" : "-")); }

	[Fact]
	public void TutorialOpensOnFirstPageWithNarrationDotsFollowSwipesBackReplaysIntro()
	{
		App.StartAtMain();
		App.Do("tap GUIManager openTutorialButtonClicked", "wait 0.5");
		Assert.False(App.Active("MainMenuPanel"));
		// The grid's centered child shows which tutorial page is on screen.
		Assert.Equal("TutorialPage1", App.Get<UICenterOnChild>("UIGrid").centeredObject.name);
		Assert.Equal("FolkStorysTutorialAudioClip", App.Playing("AudioClipsManager"));
		App.Do("swipe TutorialPage2", "swipe TutorialPage3");
		Assert.Equal("- - * - -", Dots());

		// Leaving the tutorial must also switch the narration back to the intro clip.
		App.Do("tap GUIManager backButtomClicked");
		Assert.True(App.Active("MainMenuPanel"));
		Assert.False(App.Active("TutorialPanel"));
		Assert.Equal("IntroAudioClip", App.Playing("AudioClipsManager"));
	}

	[Fact]
	public void ParentsTextReopensScrolledToTheTop()
	{
		App.StartAtMain();
		App.Do("tap GUIManager parrentsButtonClicked");
		Assert.False(App.Active("MainMenuPanel"));
		// Scrolling the text away from the origin lets the reopen below prove that the position is
		// reset to zero.
		App.Obj("ParrentsScrollView").transform.position = new Vector3(0, 300, 0);
		App.Do("tap GUIManager backButtomClicked");
		Assert.True(App.Active("MainMenuPanel"));
		Assert.False(App.Active("ParrentsTextPanel"));
		App.Do("tap GUIManager parrentsButtonClicked");
		Assert.Equal(Vector3.zero, App.Obj("ParrentsScrollView").transform.position);
	}

	[Fact]
	public void BackKeyOpensExitDialogNoClosesItYesQuits()
	{
		App.StartAtMain();
		App.Do("key Escape");
		Assert.True(App.Active("ExitDialog"));
		App.Do("tap GUIManager buttonNoPressed");
		Assert.False(App.Active("ExitDialog"));
		// The No button closes the dialog without setting the quit flag.
		Assert.False(Player.quit);
		App.Do("key Escape", "tap GUIManager buttonOKPressed");
		Assert.True(Player.quit);
	}

	[Fact]
	public void PlayOpensScannerPanelUntilActivatedThenLoader()
	{
		App.StartAtMain();
		App.Do("tap GUIManager playButtonClicked");
		Assert.True(App.Active("ScannerAutoPanel"));
		Assert.False(App.Active("MainMenuPanel"));
		App.Do("tap GUIManager backButtomClicked");
		Assert.True(App.Active("MainMenuPanel"));

		// With this preference set, Play skips the scanner panel and goes to the Loader level.
		PlayerPrefs.SetString("Status", "activated");
		string output = App.Output("tap GUIManager playButtonClicked");
		// Loader comes with its own issue: loaded if registered, else the missing-scene error.
		Assert.True(Player.loadedLevel == "Loader" || output.Contains("Level 'Loader'"), output);
	}

	[Fact]
	public void BackStepsFromEachStateRestoringTheCodeReadAtStart()
	{
		App.StartAtMain();
		GUIManager gui = App.Get<GUIManager>("GUIManager");
		App.Do("tap GUIManager backButtomClicked");
		Assert.True(App.Active("MainMenuPanel"));

		// Opens the custom scanner and types a code, so the back step can be checked for clearing
		// it.
		App.Do("tap GUIManager playButtonClicked", "tap GUIManager showCustomScannerPanel", "type CustomCode ABCD-1234");
		// Hides the scanners and shows the error box with the name of the panel it came from, and
		// back must reopen that panel.
		gui.hideAllScannersPanels();
		gui.showErrorMessageBox("openedCustomScannerPanel");
		App.Do("tap GUIManager backButtomClicked");
		Assert.False(App.Active("ErrorMessageBox"));
		Assert.True(App.Active("ScannerCustomPanel"));
		// The typed code is gone after returning.
		Assert.Equal("", App.Get<UIInput>("CustomCode").value);

		App.Do("tap GUIManager backButtomClicked");
		Assert.False(App.Active("ScannerCustomPanel"));
		Assert.True(App.Active("ScannerAutoPanel"));

		gui.hideAllScannersPanels();
		gui.showErrorMessageBox("openedScannerAutoPanel");
		App.Do("tap GUIManager backButtomClicked");
		Assert.False(App.Active("ErrorMessageBox"));
		Assert.True(App.Active("ScannerAutoPanel"));

		// Back from the auto scanner returns to the main menu, ending the chain.
		App.Do("tap GUIManager backButtomClicked");
		Assert.False(App.Active("ScannerAutoPanel"));
		Assert.True(App.Active("MainMenuPanel"));
	}
}
