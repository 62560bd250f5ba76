/*
 * Tests the language screen, where packs listed by the vendor server are downloaded, unpacked,
 * chosen, reloaded, cancelled or deleted. Packs are zips of silent MP3s, one per narration clip
 * name, served at a set rate so a download lasts about a second. Each entry's state, sprites and
 * progress bar are checked together with the folder under persistentDataPath and the Language
 * preference. xUnit makes a new class instance per test, so the constructor restarts the vendor
 * and rebuilds the fr pack before each one. The last tests check CheckLanguageForErrors directly
 * and an id that points outside the data folder.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocalisationTests
{
	/// <summary>
	/// The clip names a complete pack must hold, taken from a new AudioClipsManager's array.
	/// </summary>
	static readonly string[] Names = new AudioClipsManager().AudioClipsArray;

	public LocalisationTests()
	{
		Vendor.Start();
		// About a second for a pack, so the progress and a cancel can be seen.
		VendorServer.PackRate = 3000000;
		Pack("fr");
	}

	/// <summary>A pack of 2 s silent clips, one per name after the first `skip`.</summary>
	static void Pack(string id, int skip = 0)
	{
		string path = Path.Combine(Vendor.PacksDir, id + ".zip");
		// ZipFile.Open in Create mode fails on an existing file, so the old pack is removed first.
		File.Delete(path);
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create)) {
			byte[] clip = Game.SilentMp3(2f);
			foreach (string name in Names.Skip(skip)) {
				// Stored uncompressed, so the pack's size, and with it the download time at
				// PackRate, follows the clips' total length.
				using (Stream s = zip.CreateEntry(name + ".mp3", CompressionLevel.NoCompression).Open()) s.Write(clip, 0, clip.Length);
			}
		}
	}

	/// <summary>Opens the screen and waits, as a user would, until the server's list shows.</summary>
	static void OpenLanguages()
	{
		App.StartAtMain();
		App.Do("tap GUIManager localizationButtonClicked");
		WaitForServerList();
	}

	static void WaitForServerList()
	{
		// Waits at most 100 × 0.1 s = 10 s for the fr entry and does not fail on its own.
		for (int i = 0; i < 100 && GameObject.Find("LocalisationItem_fr") == null; i++) App.Do("wait 0.1");
	}

	static AudioButton Entry(string id) { return App.Get<AudioButton>("LocalisationItem_" + id); }

	static string Folder(string id) { return Path.Combine(Application.persistentDataPath, id); }

	[Fact]
	public void FirstVisitListsBuiltInLanguagesAtOnceThenTheServersPacks()
	{
		App.StartAtMain();
		// After only 0.01 s the built-in languages are already listed, before any server answer.
		App.Do("tap GUIManager localizationButtonClicked", "wait 0.01");
		Assert.Equal(LanguageCheckerState.LanguageInstalledState, Entry("ru").LanguageState);
		Assert.Equal(LanguageCheckerState.LanguageCompleteState, Entry("en").LanguageState);
		Assert.Equal("English", Entry("en").GetComponentInChildren<UILabel>().text);

		WaitForServerList();
		Assert.Equal(LanguageCheckerState.LanguageInstalledState, Entry("ru").LanguageState);
		Assert.Equal("English", Entry("en").GetComponentInChildren<UILabel>().text);
		Assert.Equal(LanguageCheckerState.LanguageMissedState, Entry("fr").LanguageState);
		Assert.Equal("DownloadButton", Entry("fr").DownloadBtn.normalSprite);
		Assert.Equal("French", Entry("fr").GetComponentInChildren<UILabel>().text);
	}

	[Fact]
	public void DownloadShowsProgressThenUnpacksIntoTheLanguageFolder()
	{
		OpenLanguages();
		// 0.2 s into a download of about a second, the bar stands between 1% and 99%.
		App.Do("tap LocalisationItem_fr DownloadButtonClick", "wait 0.2");
		float progress = Entry("fr").ProgressBar.GetComponent<UISlider>().value;
		Assert.True(Entry("fr").ProgressBar.activeSelf);
		Assert.InRange(progress, 0.01f, 0.99f);

		App.Do("wait 3");
		Assert.Equal(LanguageCheckerState.LanguageCompleteState, Entry("fr").LanguageState);
		Assert.Equal("TrashButton", Entry("fr").DeleteBtn.normalSprite);
		Assert.False(Entry("fr").ProgressBar.activeSelf);
		Assert.True(File.Exists(Path.Combine(Folder("fr"), Names[0] + ".mp3")));
		// The downloaded zip is removed once its clips are unpacked.
		Assert.False(File.Exists(Path.Combine(Folder("fr"), "zipfiles.zip")));
	}

	[Fact]
	public void BrokenPackShowsReloadWhichDownloadsItAgain()
	{
		// A pack missing the first clip name unpacks into a broken language.
		Pack("de", 1);
		OpenLanguages();
		App.Do("tap LocalisationItem_de DownloadButtonClick", "wait 3");
		Assert.Equal(LanguageCheckerState.LanguageCompleteErrorState, Entry("de").LanguageState);
		Assert.Equal("ReloadButton", Entry("de").DeleteBtn.normalSprite);

		Pack("de");
		// On a broken entry the delete button reloads, and while loading it turns into cancel.
		App.Do("tap LocalisationItem_de DeleteButtonClick", "wait 0.2");
		Assert.True(Entry("de").ProgressBar.activeSelf);
		Assert.Equal("LoadingCanselButton", Entry("de").DeleteBtn.normalSprite);
		App.Do("wait 3");
		Assert.Equal(LanguageCheckerState.LanguageCompleteState, Entry("de").LanguageState);
		Assert.True(File.Exists(Path.Combine(Folder("de"), Names[0] + ".mp3")));
	}

	[Fact]
	public void CancelResetsTheEntry()
	{
		OpenLanguages();
		// Cancelling at once hides the bar and brings the download button back.
		App.Do("tap LocalisationItem_fr DownloadButtonClick", "tap LocalisationItem_fr DeleteButtonClick");
		Assert.False(Entry("fr").ProgressBar.activeSelf);
		Assert.True(Entry("fr").DownloadBtn.gameObject.activeSelf);
		Assert.Equal("DownloadButton", Entry("fr").DownloadBtn.normalSprite);
		App.Do("wait 3");
		// Three seconds later nothing was written, so the cancelled download did not go on.
		Assert.Equal(LanguageCheckerState.LanguageMissedState, Entry("fr").LanguageState);
		Assert.False(File.Exists(Path.Combine(Folder("fr"), Names[0] + ".mp3")));
	}

	[Fact]
	public void TrashDeletesTheFolderAndTheEntryBecomesMissing()
	{
		OpenLanguages();
		App.Do("tap LocalisationItem_fr DownloadButtonClick", "wait 3", "tap LocalisationItem_fr DeleteButtonClick");
		Assert.False(Directory.Exists(Folder("fr")));
		Assert.Equal(LanguageCheckerState.LanguageMissedState, Entry("fr").LanguageState);
		Assert.Equal("DownloadButton", Entry("fr").DownloadBtn.normalSprite);
	}

	[Fact]
	public void SetupChoosesTheLanguageAndNarrationComesFromItsFolder()
	{
		Pack("de");
		OpenLanguages();
		App.Do("tap LocalisationItem_fr DownloadButtonClick", "wait 3", "tap LocalisationItem_de DownloadButtonClick", "wait 3");
		// Choosing de and then fr leaves fr chosen and de merely complete.
		App.Do("tap LocalisationItem_de SetupLanguage", "tap LocalisationItem_fr SetupLanguage");
		Assert.Equal("fr", PlayerPrefs.GetString("Language"));
		Assert.Equal(LanguageCheckerState.LanguageInstalledState, Entry("fr").LanguageState);
		Assert.Equal("ActiveButtonAudio", Entry("fr").SetupBtn.normalSprite);
		Assert.Equal(LanguageCheckerState.LanguageCompleteState, Entry("de").LanguageState);

		App.Do("tap BackButton backButtonClicked", "wait 1", "tap GUIManager openTutorialButtonClicked", "wait 0.1");
		Assert.Equal("Main", Player.loadedLevel);
		AudioSource narration = App.Get<AudioSource>("AudioClipsManager");
		Assert.Equal("FolkStorysTutorialAudioClip", App.Playing("AudioClipsManager"));
		// The package's clips last 1 s, the pack's 2 s.
		Assert.True(narration.clip.length > 1.5f);

		// A later visit lists Russian again, and choosing it brings back the package's narration.
		App.Do("tap GUIManager backButtonClicked", "wait 1", "tap GUIManager localizationButtonClicked");
		WaitForServerList();
		App.Do("tap LocalisationItem_ru SetupLanguage", "tap BackButton backButtonClicked", "wait 1", "tap GUIManager openTutorialButtonClicked", "wait 0.1");
		Assert.Equal("ru", PlayerPrefs.GetString("Language"));
		Assert.True(App.Get<AudioSource>("AudioClipsManager").clip.length < 1.5f);
	}

	[Fact]
	public void CheckLanguageForErrorsRules()
	{
		OpenLanguages();
		DownloadController controller = DownloadController._instance;
		byte[] clip = Game.SilentMp3(1f);
		// Five clips, all but one, and all clip names give missing, broken and complete; a folder
		// never made ("none") counts as missing.
		foreach (var (id, count) in new[] { ("five", 5), ("broken", Names.Length - 1), ("full", Names.Length) }) {
			Directory.CreateDirectory(Folder(id));
			foreach (string name in Names.Take(count)) File.WriteAllBytes(Path.Combine(Folder(id), name + ".mp3"), clip);
		}
		Assert.Equal(LanguageCheckerState.LanguageMissedState, controller.CheckLanguageForErrors("none"));
		Assert.Equal(LanguageCheckerState.LanguageMissedState, controller.CheckLanguageForErrors("five"));
		Assert.Equal(LanguageCheckerState.LanguageCompleteErrorState, controller.CheckLanguageForErrors("broken"));
		Assert.Equal(LanguageCheckerState.LanguageCompleteState, controller.CheckLanguageForErrors("full"));
		PlayerPrefs.SetString("Language", "full");
		// A complete language that is also the chosen one reports installed.
		Assert.Equal(LanguageCheckerState.LanguageInstalledState, controller.CheckLanguageForErrors("full"));
	}

	[Fact]
	public void IdOutsideTheDataFolderReportsAFilePathErrorAndWritesNothing()
	{
		OpenLanguages();
		// An id that climbs out of the data folder is refused: a message is printed, no folder is
		// made and the entry stays missing.
		Entry("fr").Id = "../x";
		string printed = App.Output("tap LocalisationItem_fr DownloadButtonClick", "wait 1");
		Assert.Contains("Invalid language id: ../x", printed);
		Assert.False(Directory.Exists(Folder("../x")));
		Assert.Equal(LanguageCheckerState.LanguageMissedState, Entry("fr").LanguageState);
		Assert.Equal("DownloadButton", Entry("fr").DownloadBtn.normalSprite);
	}
}
