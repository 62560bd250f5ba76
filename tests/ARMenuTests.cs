/*
 * Tests the book screen's menu buttons by driving a fresh player through App.Do command strings
 * (taps on a named object's method, waits in seconds, showing or losing a page, key presses) and
 * then checking tween directions, button sprites, active objects, camera state and Player's loaded
 * level or quit flag. Each test starts from ARTests.OpenBook, so the full book is open and its
 * data folder is known. The snapshot tests also check what lands in the Gallery folder on disk:
 * one PNG named with a timestamp and sized to the screen.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class ARMenuTests
{
	static string Sprite(string button) { return App.Get<UIButton>(button).normalSprite; }

	/// <summary>
	/// A panel counts as open while its position tween was last played forward.
	/// </summary>
	static bool Open(string tween) { return App.Get<TweenPosition>(tween).forward; }

	/// <summary>Opens the snapshot panel, captures and waits out the fade to the preview.</summary>
	static void Snapshot()
	{
		// The first tap opens the snapshot panel and the second captures; 0.6 s covers the fade,
		// which the snapshot test finds still partway at 0.25 s and finished by 0.55 s.
		App.Do("tap Manager buttonScreenshotPressed", "tap Manager buttonScreenshotPressed", "wait 0.6");
	}

	[Fact]
	public void SettingsOpenAndCloseAndCloseByThemselves5SecondsAfterTheLastAction()
	{
		ARTests.OpenBook();
		// The settings button plays the tween; showHideMenu switches the sprite and starts the wait.
		App.Do("tap Manager buttonSettingsPressed", "tap Manager showHideMenu");
		Assert.True(Open("SettingsMenu"));
		Assert.Equal("button_close", Sprite("ButtonSettings"));
		// After 3 s, under the 5 s limit, the second press closes the menu itself and puts the
		// settings sprite back.
		App.Do("wait 3", "tap Manager buttonSettingsPressed", "tap Manager showHideMenu");
		Assert.False(Open("SettingsMenu"));
		Assert.Equal("button_settings", Sprite("ButtonSettings"));

		// Reopened, 4.9 s later it is still open; 0.2 s more crosses the 5 s mark and it closes.
		App.Do("tap Manager buttonSettingsPressed", "tap Manager showHideMenu", "wait 4.9");
		Assert.True(Open("SettingsMenu"));
		App.Do("wait 0.2");
		Assert.False(Open("SettingsMenu"));
		// Closed by itself, the menu opens again with one press.
		Assert.Equal("button_settings", Sprite("ButtonSettings"));
		App.Do("tap Manager buttonSettingsPressed", "tap Manager showHideMenu");
		Assert.True(Open("SettingsMenu"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesTheNarration()
	{
		ARTests.OpenBook();
		App.Do("show turnip1");
		ARTests.TapSun();
		ARTests.Plays("AudioClipsManager");
		App.Do("tap Manager buttonAudioPressed");
		Assert.Equal("button_sound_off", Sprite("ButtonAudio"));
		Assert.True(App.Get<AudioSource>("AudioClipsManager").mute);
		// Muting only silences the source: the same clip still counts as playing.
		Assert.Equal("TurnipFirstSceneAudioClip", App.Playing("AudioClipsManager"));
		App.Do("tap Manager buttonAudioPressed");
		Assert.Equal("button_sound", Sprite("ButtonAudio"));
		Assert.False(App.Get<AudioSource>("AudioClipsManager").mute);
	}

	[Fact]
	public void TorchAndCameraSwitchOnAndOff()
	{
		ARTests.OpenBook();
		var camera = Vuforia.CameraDevice.Instance;
		// Each tap flips the torch, starting from off, and the sprite follows it.
		App.Do("tap Manager buttonFlashPressed");
		Assert.Equal("button_flash", Sprite("ButtonFlash"));
		Assert.True(camera.torch);
		App.Do("tap Manager buttonFlashPressed");
		Assert.Equal("button_flash_off", Sprite("ButtonFlash"));
		Assert.False(camera.torch);

		// Each tap flips between the back and the front camera, starting from the back.
		App.Do("tap Manager changeCameraDevice");
		Assert.Equal(Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT, camera.GetCameraDirection());
		App.Do("tap Manager changeCameraDevice");
		Assert.Equal(Vuforia.CameraDevice.CameraDirection.CAMERA_BACK, camera.GetCameraDirection());
	}

	[Fact]
	public void InfoOpensTheVendorsPageBackOpensMainAndTheExitDialogAsksFirst()
	{
		ARTests.OpenBook();
		// App.Output returns the text the commands print, so the opened link shows up as a printed
		// line.
		Assert.Contains("Open URL in the browser: http://vendor.example/ru/", App.Output("tap Manager buttonInfoPressed"));
		// Escape asks first through the exit dialog; No hides it without quitting.
		App.Do("key Escape");
		Assert.True(App.Active("ExitDialog"));
		App.Do("tap Manager exitDialogNoButton");
		Assert.False(App.Active("ExitDialog"));
		Assert.False(Player.quit);
		App.Do("tap Manager backButtonClicked");
		Assert.Equal("Main", Player.loadedLevel);

		// The back button loaded Main, so the book is opened again before the Yes path is tried.
		ARTests.OpenBook();
		App.Do("key Escape", "tap Manager exitDialogYesButton");
		Assert.True(Player.quit);
	}

	[Fact]
	public void ShareAndAnimationsButtonsSwitchSpritesAndPanelsCloseTogether()
	{
		ARTests.OpenBook();
		App.Do("tap Manager buttonScreenshotPressed", "tap Manager updateShareState");
		Assert.Equal("button_close", Sprite("ButtonShare"));
		// The animations button plays the panel first, then switches its state.
		App.Do("tap Manager buttonMorePressed", "tap Manager updateAnimationsMenuState");
		Assert.True(Open("AnimationsMenu"));
		Assert.Equal("button_close", Sprite("ButtonAnimationMenu"));
		App.Do("tap Manager buttonMorePressed", "tap Manager updateAnimationsMenuState");
		Assert.False(Open("AnimationsMenu"));
		Assert.Equal("button_other", Sprite("ButtonAnimationMenu"));
		// Closing the animations menu leaves the snapshot panel open; it closes alone after about
		// 5 s and the share sprite goes back.
		Assert.True(Open("ScreenshotPanel"));
		App.Do("wait 5.1");
		Assert.False(Open("ScreenshotPanel"));
		Assert.Equal("button_share", Sprite("ButtonShare"));

		// A menu hands its own panel over (an NGUI event with an argument, which a tap cannot carry).
		App.Get<Manager>("Manager").SetAnimationPanel(App.Get<TweenPosition>("ShareDialog"));
		// With a panel handed over, the more button plays that panel instead of the animations
		// menu.
		App.Do("tap Manager buttonMorePressed");
		Assert.True(Open("ShareDialog"));
		App.Do("tap Manager updateShareState");
		Assert.Equal("button_close", Sprite("ButtonShare"));
	}

	[Fact]
	public void SnapshotFadesToThePreviewAndSavesAScreenSizedPngWithPlashFollowingTheTracking()
	{
		string gallery = Path.Combine(ARTests.OpenBook(), "Gallery");
		// The page is found and lost before capturing, so the plash should come back after the
		// save.
		App.Do("show turnip1", "lose turnip1", "tap Manager buttonScreenshotPressed");
		Assert.True(Open("ScreenshotPanel"));
		// At 0.25 s the menu is already hidden and the overlay is mid-fade; 0.3 s later the
		// preview is up.
		App.Do("tap Manager buttonScreenshotPressed", "wait 0.25");
		Assert.False(App.Active("GUIMenu"));
		Assert.InRange(App.Get<UIWidget>("FaderOverlay").alpha, 0.1f, 0.9f);
		App.Do("wait 0.3");
		Assert.True(App.Active("Preview"));
		Assert.False(App.Active("MainMenu"));
		Assert.False(App.Active("Plash"));
		Assert.True(Open("PreviewDialog"));
		Texture shot = App.Get<UITexture>("Preview").mainTexture;
		Assert.Equal((Screen.width, Screen.height), (shot.width, shot.height));

		Assert.Contains("Toast: Image saved in gallery", App.Output("tap Manager buttonSavePressed", "wait 0.1"));
		string file = Assert.Single(Directory.GetFiles(gallery));
		Assert.Matches(@"^MyImage\d{14}\.png$", Path.GetFileName(file));
		// Skips the seven letters of MyImage and parses the local time stamp, which must fall
		// within the last minute.
		DateTime taken = DateTime.ParseExact(Path.GetFileName(file).Substring(7, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		Assert.InRange(taken, DateTime.Now.AddMinutes(-1), DateTime.Now);
		byte[] png = File.ReadAllBytes(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }, png[..16]);
		// The image's width and height are read at offsets 16 and 20 of the file.
		Assert.Equal(Screen.width, BigEndian(png, 16));
		Assert.Equal(Screen.height, BigEndian(png, 20));
		Assert.False(App.Active("Preview"));
		Assert.False(Open("PreviewDialog"));
		Assert.True(App.Active("Plash"));

		// With the page tracked this time, saving leaves the plash hidden.
		App.Do("show turnip1");
		Snapshot();
		App.Do("tap Manager buttonSavePressed", "wait 0.1");
		Assert.False(App.Active("Preview"));
		Assert.False(App.Active("Plash"));
		// Back at the book after Main, a save is handled once, by the new menu alone.
		App.Do("tap Manager backButtonClicked", "wait 0.1");
		Player.LoadNow("ARScene");
		App.Do("wait 0.1");
		Snapshot();
		string saved = App.Output("tap Manager buttonSavePressed", "wait 0.1");
		// Exactly one toast line proves that the old scene's menu no longer answers the save.
		Assert.Single(saved.Split('\n'), line => line.StartsWith("Toast:"));
		Assert.False(App.Active("Preview"));
	}

	/// <summary>
	/// Joins four bytes, most significant first; 0, 0, 4, 56 gives 4 × 256 + 56 = 1080.
	/// </summary>
	static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

	[Fact]
	public void PreviewSharesTheSnapshotAndRepickReturnsToTheCamera()
	{
		ARTests.OpenBook();
		App.Do("show turnip2");
		Snapshot();
		Assert.Contains("Share sheet: Share Image / Sharing Princess updates / image " + Screen.width + "x" + Screen.height, App.Output("tap Manager buttonSharePressed"));

		// Repicking with the page lost drops the preview and shows the plash again.
		App.Do("lose turnip2", "tap Manager repickPhoto");
		Assert.False(App.Active("Preview"));
		Assert.False(Open("PreviewDialog"));
		Assert.True(App.Active("Plash"));
		// The preview dialog's closing brings the menu back with the snapshot panel open.
		App.Do("tap Manager hidePreviewPanel");
		Assert.True(App.Active("MainMenu"));
		Assert.True(Open("ScreenshotPanel"));
	}
}
