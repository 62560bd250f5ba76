/*
 * Drives the AR screen's on-screen controls: muting sound, switching the torch and the front or
 * back camera, opening the settings, share and animation menus, and capturing, previewing, saving
 * and sharing a screenshot. Each menu's open state is a private flag. The handlers flip that flag
 * and call stateUpdate, which cancels pending coroutines and, while any menu is still open, starts
 * a five-second timer that ends in hideMenuPanel. A capture runs takeScreenShot, then
 * TakeSnapshot, then the preview. Saving finishes in ImageAssetSaved through
 * ScreenshotManager.ImageFinishedSaving. Shared state is read and written on Singletone.Instance.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using UnityEngine;
using Boomlagoon.JSON;

public class Manager : MonoBehaviour {


	#region public SettingsMenu Var

	public UIButton ButtonSettings;
	// Audio
	public UIButton buttonAudio;
	// Screenshot
	public UIButton buttonSaveScreenshot;
	// Flashlight
	public UIButton buttonFlash;
	// Share Menu
	public UIButton buttonShare;
	// Animation Menu
	public UIButton buttonAnimationMenu;
	// Additional Settings Buttons
	public GameObject buttonMore;

	#endregion
	#region private SettingsMenu Var

	/// <summary>
	/// Settings-menu open flag; buttonSettingsPressed only reads it, while showHideMenu and
	/// hideMenuPanel change it.
	/// </summary>
	private bool flagOpenMenuSettings;
	private bool flagAudioDisable;
	private bool flagFlashEnable;
	private bool flagOpenPanel;
	private bool flagOpenShareMenu;
	private bool flagOpenAnimationsMenu;
	/// <summary>
	/// Flipped by hidePreviewPanel, which restores the main menu only on the flip to false.
	/// </summary>
	private bool flagShowPreview;
	private bool flagFrontCamera;
	private bool flagGameplay;

	#endregion
	
		
	
	
	public TweenPosition hidePanel;
	public TweenPosition hideSettingsMenu;
	public TweenPosition hidePreviewDialog;
	public TweenPosition hideShareDialog;
	public TweenPosition hideAnimationsMenu;

	public AudioSource audioManager;
	public AudioSource audioManagerBackground;
	public AudioSource audioManagerSnooring;

	public GameObject GUIMenu;
	public GameObject mainMenu;

	/// <summary>
	/// Screen-sized capture buffer shared by TakeSnapshot, the preview, sharing and saving; until
	/// the first capture it holds only the blank texture made in Start.
	/// </summary>
	private Texture2D m_Texture;

	public GameObject preview;
	public GameObject exitDialog;
	public GameObject plash;
	public GameObject arManager;

	private string state = "default";


	void Start() {
	
		// Paired with the unsubscribe in OnDestroy so a finished save never calls back into a
		// destroyed object.
		ScreenshotManager.ImageFinishedSaving += ImageAssetSaved;
		m_Texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		Singletone.Instance.flagEnableScreenshot = false;

	}

	void OnDestroy() {
		ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
	}

	void Update() {
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			buttonExitPressed();
		}
	}

	#region public  Gui ninja Button Settings Menu

	public void buttonSettingsPressed() {
	
		if (!flagOpenMenuSettings) {
			// Plays the tween but leaves flagOpenMenuSettings unchanged; showHideMenu is what
			// flips it.
			hideSettingsMenu.Play(true);
		} else {
			hideSettingsMenu.Play(false);
		}
		
	}

	IEnumerator WaitUntillSave() {
		yield return new WaitForSeconds(1);
			
		this.GetComponent<ScreenFader>().enabled = true;
			
			if (GUIMenu != null) {
				GUIMenu.SetActive(true);
			} else {
				// Falls back to a tag search when no GUIMenu reference was assigned.
				GameObject.FindGameObjectWithTag("menu").SetActive(true);
			}
		
	}


	#region changeCameraDevice

	public void changeCameraDevice() {
		
		if (!flagFrontCamera) {
			// The flag moves to front only if Init succeeds, so a failed switch leaves the next
			// press trying the front camera again.
			if (ChangeCameraDirection(Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT)) {
				flagFrontCamera = true;
			}
		} else {
			ChangeCameraDirection(Vuforia.CameraDevice.CameraDirection.CAMERA_BACK);
			flagFrontCamera = false;
		}
	}
	private bool ChangeCameraDirection(Vuforia.CameraDevice.CameraDirection direction) {
		// The camera must be stopped and deinitialised before Init can take a new direction; Start
		// runs even when Init failed, so the camera is restarted either way.
		Vuforia.CameraDevice.Instance.Stop();
		Vuforia.CameraDevice.Instance.Deinit();
		bool result = Vuforia.CameraDevice.Instance.Init(direction);
		Vuforia.CameraDevice.Instance.Start();
		return result;
	}
	
	#endregion changeCameraDevice

	public void buttonAudioPressed() {
		
		if (!flagAudioDisable) {
			buttonAudio.normalSprite = "button_sound_off";
			AudioClipsManager._instance.audioSource.mute = true;
		} else {
			buttonAudio.normalSprite = "button_sound";
			AudioClipsManager._instance.audioSource.mute = false;
		}
		flagAudioDisable = !flagAudioDisable;
		
		// When a menu is open, stateUpdate already starts a timer and setWaiting starts a second
		// one; hideMenuPanel clears the flags, so the later call mostly finds nothing left to
		// close.
		stateUpdate();
		setWaiting();
	}
	
	public void backButtonClicked() {
		print("Back");		
		Application.LoadLevel("Main");
	}
	
	public void buttonExitPressed() {
		exitDialog.SetActive(true);
	}
	
	public void exitDialogYesButton() {
		Application.Quit();
		
	}
	
	public void exitDialogNoButton() {
		exitDialog.SetActive(false);
	}
	public void buttonInfoPressed() {
		
		Application.OpenURL("http://vendor.example/ru/");
	}

	public void buttonFlashPressed() {
		
		if (!flagFlashEnable) {
			buttonFlash.normalSprite = "button_flash";
		} else {
			buttonFlash.normalSprite = "button_flash_off";
		}
		flagFlashEnable = !flagFlashEnable;
		
		// The sprite is picked from the state before the toggle, while the torch gets the new
		// state.
		Vuforia.CameraDevice.Instance.SetFlashTorchMode(flagFlashEnable);
		
		print("flashPressed");
		stateUpdate();
		setWaiting();
	}

	// Used as a handler for the button to take a snapshot
	public void buttonScreenshotPressed() {
		print("CLICKED");
		// Runs before flagOpenPanel is set, so opening the panel while no other menu is open
		// starts no auto-close timer.
		stateUpdate();
		// The first press only slides the panel open; a second press while it is open takes the
		// picture.
		if (!flagOpenPanel) {
			hidePanel.Play(true);
			flagOpenPanel = true;
		} else {
			takeScreenShot();
		}
	}
	


	// In response to repick button click
	public void repickPhoto() {
		preview.SetActive(false);
		// The overlay returns only when no model is tracked.
		if (Singletone.Instance.flagModelTracked) {
			plash.SetActive(false);
		} else {
			plash.SetActive(true);
		}
		
		Singletone.Instance.flagEnableScreenshot = false;
		hidePreviewDialog.Play(false);
		flagShowPreview = true;
		flagOpenPanel = false;
	}

	public void takeScreenShot() {
		print("Taking ScreenShot");
		
		preview.SetActive(false);
		flagOpenPanel = false;
		flagShowPreview = false;
		// UI is hidden before the frame is read so that it does not appear in the capture.
		GUIMenu.SetActive(false);
		mainMenu.SetActive(false);
		
		StartCoroutine(TakeSnapshot());
	}

	public IEnumerator TakeSnapshot() {
	
		// Wait end of frame and take a snapshot
		yield return new WaitForEndOfFrame();

		m_Texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		// Uploads the read pixels to the GPU so the UITexture preview shows them.
		m_Texture.Apply();
		
		// Enable the fader
		GetComponent<ScreenFader>().enabled = true;

		// Greying effect begins 0.5 second after being called so wait for it
		yield return new WaitForSeconds(0.5f);
		
		print("Save ScreenShot");
		
		Singletone.Instance.flagEnableScreenshot = true;
		
		GUIMenu.SetActive(true);
		// The main menu stays hidden until hidePreviewPanel restores it.
		mainMenu.SetActive(false);
		preview.SetActive(true);
		
		preview.GetComponent<UITexture>().mainTexture = m_Texture;
		hidePreviewDialog.Play(true);
		plash.SetActive(false);
	}

	#region public  Share Menu

	public void updateShareState() {
		print(flagOpenShareMenu);
		if (!flagOpenShareMenu) {
			buttonShare.normalSprite = "button_close";
		} else {
			buttonShare.normalSprite = "button_share";
		}
		flagOpenShareMenu = !flagOpenShareMenu;
		print("HideMenuShare");
		stateUpdate();
	}

	#endregion public SettingsMenu

	#region public  Animations Menu

	public void updateAnimationsMenuState() {
		print(flagOpenShareMenu);
		if (!flagOpenAnimationsMenu) {
			buttonAnimationMenu.normalSprite = "button_close";
		} else {
			buttonAnimationMenu.normalSprite = "button_other";
		}
		flagOpenAnimationsMenu = !flagOpenAnimationsMenu;
		print("HideMenuAnimations");
		stateUpdate();
	}

	#endregion public SettingsMenu



	#endregion public Gui ninja Button

	#region public  Share Button Handler

	public void buttonSharePressed() {
		// Shares whatever m_Texture holds from the last capture.
		AndroidSocialGate.StartShareIntent("Share Image", "Sharing Princess updates", m_Texture, String.Empty);
	}


	#region Animation Panel hander

	public void SetAnimationPanel(TweenPosition anim) { 
		// Replaces the tween that buttonMorePressed and hideMenuPanel both drive.
		hideAnimationsMenu = anim;
	}
	
	
	public void buttonMorePressed() {
		// Like the settings button, this reads the flag without changing it;
		// updateAnimationsMenuState flips it.
		if (!flagOpenAnimationsMenu) {
			print("true");
			hideAnimationsMenu.Play(true);
		} else {
			hideAnimationsMenu.Play(false);
		}
		
	}

	#endregion

	// In response to save button click
	public void buttonSavePressed() {
		
		byte[] val = m_Texture.EncodeToPNG();
		DateTime d = DateTime.Now;
		// The name has a timestamp to the second, so two saves in the same second get the same
		// name; the result comes back later through ImageAssetSaved.
		StartCoroutine(ScreenshotManager.SaveExisting(val, "MyImage" + d.ToString("yyyyMMddHHmmss"), true));

	}

	#endregion public Share Button Handler
	/// <summary>
	/// Puts the preview state back the same way as repickPhoto, then shows a toast.
	/// </summary>
	private void ImageAssetSaved(string path) {
		Debug.Log("screenshot finished saving to " + path);

		preview.SetActive(false);
		print("Set False");
		if (Singletone.Instance.flagModelTracked) {
			plash.SetActive(false);
		} else {
			plash.SetActive(true);
		}
		
		
		Singletone.Instance.flagEnableScreenshot = false;
		hidePreviewDialog.Play(false);
		flagShowPreview = true;
		flagOpenPanel = false;
		
		AndroidToast.ShowToastNotification ("Image saved in gallery", 1);
		
	}

	public void hidePreviewPanel() {
		// After repickPhoto or a save sets the flag to true, the next call flips it to false and
		// brings the menu back; from the initial false, the first call only sets it to true.
		flagShowPreview = !flagShowPreview;
		if (!flagShowPreview) {
			print("Show Menu");
			mainMenu.SetActive(true);
			// StopAllCoroutines stops every coroutine on this behaviour, including auto-close
			// timers and a TakeSnapshot that is still waiting.
			StopAllCoroutines();
			// Rewinds the tween so that Play(true) slides the panel in from its start position.
			hidePanel.ResetToBeginning();
			if (!flagOpenPanel) {
				hidePanel.Play(true);
				flagOpenPanel = true;
			}
			
		}
	}
	
	public void stateUpdate() {
		print("StateUpdate");
		// Cancelling first means each interaction restarts the countdown rather than adding to an
		// old one.
		StopAllCoroutines();
		if (flagOpenPanel || flagOpenMenuSettings || flagOpenShareMenu || flagOpenAnimationsMenu) {
			print("flagOpenPanel" + flagOpenPanel);
			print("flagOpenMenuSettings" + flagOpenMenuSettings);
			print("flagOpenShareMenu" + flagOpenShareMenu);
			setWaiting();
		}
	}


	#region public wait until close panel 

	public void setWaiting() {
		print("SetWaiting");
		StartCoroutine(waitingUntillClose());
	}

	IEnumerator waitingUntillClose() {
		
		yield return new WaitForSeconds(5);
		print("Finish Waiting");
		hideMenuPanel();
	}
	
	public void hideMenuPanel() {
		// Settings closes first so the panel test below sees flagOpenMenuSettings already false.
		if (flagOpenMenuSettings) {
			print("Settings");
			hideSettingsMenu.Play(false);
			ButtonSettings.normalSprite = "button_settings";
			flagOpenMenuSettings = false;
		}
		// With the animations menu open the panel stays. Closing that menu below schedules another
		// pass, and five seconds later that pass closes the panel.
		if (flagOpenPanel && !flagOpenMenuSettings && !flagOpenAnimationsMenu) {
			print("HideMenuPanel");
			hidePanel.Play(false);
			flagOpenPanel = false;
		}
		if (flagOpenShareMenu) {
			hideShareDialog.Play(false);
			buttonShare.normalSprite = "button_share";
			flagOpenShareMenu = false;
			setWaiting();
		}
		
		if (flagOpenAnimationsMenu) {
			hideAnimationsMenu.Play(false);
			buttonAnimationMenu.normalSprite = "button_other";
			flagOpenAnimationsMenu = false;
			setWaiting();
		}
	}

	#endregion public wait until close panel 

	public void showHideMenu() {
		print(flagOpenMenuSettings + "flagOpenMenuSettings");
		if (!flagOpenMenuSettings) {
			ButtonSettings.normalSprite = "button_close";
		} else {
			ButtonSettings.normalSprite = "button_settings";
		}
		flagOpenMenuSettings = !flagOpenMenuSettings;
		print("HideMenu");
		stateUpdate();
	}
	
	public void showAdditionalMenu() {
		
	}
	
}
