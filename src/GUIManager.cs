/*
 * Drives the main-menu UI: button handlers turn NGUI panels on and off and record which one is
 * showing in the string field currentState. backButtomClicked later switches on that field to undo
 * the last step. Start sets portrait orientation, picks the localization language from the system
 * language with English as fallback, starts the intro audio and keeps the initial custom-code
 * text. showErrorMessageBox picks which status label is visible inside a shared error box. Scene
 * changes go through Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GUIManager : MonoBehaviour
{
	public UILabel testLabel;
	public GameObject tutorialPanel;
	public GameObject mainMenuPanel;
	public GameObject parrentsTextPanel;
	public GameObject scannerAutoPanel;
	public GameObject scannerCustomPanel;
	public GameObject errorMessageBox;
	
	public GameObject LabelChecker;
	public GameObject LabelLimit;
	public GameObject LabelSuccess;
	public GameObject LabelInternet;
	public GameObject LabelSerialError;
	
	public GameObject exitDialog;
	public UIInput customCode;
	public List<string> Languages;
	/// <summary>
	/// Key read by backButtomClicked: "default", one of the "opened..." strings set by the panel
	/// handlers, or an "...Error" variant set by showErrorMessageBox.
	/// </summary>
	private string currentState = "default";
	/// <summary>
	/// Text the customCode input held at Start; backButtomClicked writes it back when leaving the
	/// custom-scanner error state.
	/// </summary>
	private string UiInputValue;
	public UICenterOnChild ResetScroll;
	public Transform DefaultItemTutorial;
	
	
	public AudioSource audio;
	
	public int indexSound;
	
	
	private static void onDragFinished()
    {
        print("OnDrugEvent Ended");
    }

	void Awake()
    {
	}
	
	/// <summary>
	/// The progress arrives as a fraction, so 0.25 is shown as "downloaded 25%...".
	/// </summary>
	private void DownloadDelegate(float num){
			testLabel.text =  "downloaded " + (num*100f) + "%...";
			
	}
	
	/// <summary>
	/// Mirrors the download outcome to the console and testLabel; any other DownloadState value
	/// leaves the label unchanged.
	/// </summary>
	private void LoadingFinishedStateDelegate(DownloadState downloadState){
		switch( downloadState){
		case DownloadState.LoadingHostError:
			Debug.Log( "Host Loading Error");
			testLabel.text =  "Host Loading Error";
			break;
			
		case DownloadState.LoadingFilePathError:
			Debug.Log(  "Can't find loading file (file error)");
			testLabel.text =  "Can't find loading file (file error)";
			break;
			
		case DownloadState.LoadingSuccess:
			Debug.Log( "Loding success");
			testLabel.text =  "Loding success";
			break;
		}
	}
	
   void Start(){

		// Plays the persistent MainManager's AudioSource only when that object exists and is
		// silent, so reloading this scene does not restart music that is already playing.
		if(GameObject.Find("MainManager") != null && !GameObject.Find("MainManager").GetComponent<AudioSource>().isPlaying ){
			GameObject.Find("MainManager").GetComponent<AudioSource>().Play();
		}
		
		Screen.orientation = ScreenOrientation.Portrait;
		// English is set first and is overwritten below when the system language is available.
		I2.Loc.LocalizationManager.CurrentLanguage = "English";
		
		// Captured before the user can edit the field, so the error-return path can restore it.
		UiInputValue = customCode.value;
		
		if (I2.Loc.LocalizationManager.HasLanguage(Application.systemLanguage.ToString(), true, true))
		{
			I2.Loc.LocalizationManager.CurrentLanguage = Application.systemLanguage.ToString();
		}
		else 
		{
			I2.Loc.LocalizationManager.CurrentLanguage = "English";
		}
		
		AudioClipsManager._instance.playIntroAudioClip();
		
		// Stores "ru" only when no Language preference has been saved; an existing value is kept.
		if(PlayerPrefs.GetString("Language") == string.Empty)
		{
			
			PlayerPrefs.SetString("Language", "ru");
			
		}
   }

	public void openTutorialButtonClicked()
	{
		mainMenuPanel.SetActive(false);
		tutorialPanel.SetActive(true);
		// Recenters the tutorial scroll on DefaultItemTutorial so each opening starts from the
		// same item.
		ResetScroll.CenterOn(DefaultItemTutorial);
		currentState = "openedTutorialPanel";
		
		AudioClipsManager._instance.getAudioClipByName("FolkStorysTutorialAudioClip");
		
	}
	
	void Update()
	{
	
       // Escape, which Unity also reports for the Android back button, only opens the exit
       // confirmation; buttonOKPressed then quits and buttonNoPressed hides it.
       if (Input.GetKeyDown(KeyCode.Escape)) {
       	buttonExitPressed();
       }
	}
	
	public void LoadFaceScanner()
	{
		print("Load Face Scanner");
		
	}
	
	public void buttonGlassesPressed()
	{
		Application.LoadLevel("Glasses");
	}
	
	public void buttonExitPressed()
	{
		exitDialog.SetActive(true);	
	}
	
	public void buttonNoPressed()
	{
		exitDialog.SetActive(false);
	}
	
	public void buttonOKPressed()
	{
		Application.Quit();
		
	}

	public void playButtonClicked()
	{
		
		// Any Status other than "activated", including an unset key, shows the activation scanner;
		// activated users go straight to the Loader scene.
		if(PlayerPrefs.GetString("Status") != "activated"){
			scannerAutoPanel.SetActive(true);	
			mainMenuPanel.SetActive(false);	
			currentState = "openedScannerAutoPanel";
		}else{
			NGUITools.SetActive(scannerAutoPanel, false);
			print("Loading");
			Application.LoadLevel("Loader");
		}
		
	}
	
	/// <summary>
	/// Each entry must be a dictionary with string id, name and link plus an int check value cast
	/// to LanguageCheckerState; any other type throws InvalidCastException.
	/// </summary>
	private void LoadingLanguagesFinishedDelegate(ArrayList infoArray)
	{
		for(int i =0; i < infoArray.Count; i++)
		{
			IDictionary info = (IDictionary)infoArray[i];
			Debug.Log ("language   " + (string)info["id"]);
			Debug.Log ("Name   " + (string)info["name"]);
			Debug.Log ("Link   " + (string)info["link"]);
			Debug.Log ("checker state  "+ (LanguageCheckerState)(int)info["check"]);
		}
	}
	
	
	public void backButtonClicked()
	{
		print("Main");
		Application.LoadLevel("Main");
	}
	
	public void demoButtonClicked()
	{
	
		NGUITools.SetActive(scannerAutoPanel, false);
		print("demo");
		Application.LoadLevel("ARDemoScene");
	}
	
	public void localizationButtonClicked(){
	
		NGUITools.SetActive(scannerAutoPanel, false);
		print("demo");
		Application.LoadLevel("ARDemoScene");
		Application.LoadLevel("Localisation");
	}
	
	public void showErrorMessageBox(string message)
	{
		Debug.Log("current error state!" + message + "!");
	
		// The message is matched by exact text, including its embedded carriage returns. The "0",
		// serial-number and internet cases each leave exactly one status label active, "Успешно"
		// loads Loader, and the two panel names only move currentState into its error variant.
		// Every case, including unmatched text, goes on to show errorMessageBox.
		switch ( message ) {
		
		case "0":
		  LabelChecker.SetActive(false);
		  LabelLimit.SetActive(true);
		  LabelSuccess.SetActive(false);
		  LabelSerialError.SetActive(false);
		  LabelInternet.SetActive(false);
		  break;
		  
		case "Успешно":
		  Application.LoadLevel("Loader");
		  break;
		  
		case "Нет такого серийного номера":
		  LabelChecker.SetActive(false);
		  LabelLimit.SetActive(false);
		  LabelSuccess.SetActive(false);
		  LabelSerialError.SetActive(true);
		  LabelInternet.SetActive(false);
		  break;
		  
		case "На вашем устройстве\r отсутствует доступ в сеть \rИнтернет, проверьте\r соединение и \rпопробуйте еще раз":
		  print("На вашем устройстве отсутствует доступ в сеть Инт");
		  LabelChecker.SetActive(false);
		  LabelLimit.SetActive(false);
		  LabelSuccess.SetActive(false);
		  LabelSerialError.SetActive(false);
		  LabelInternet.SetActive(true);
		  break;
		  
		case "openedScannerAutoPanel":
	 	  currentState = "openedScannerAutoPanelError";
		  break;
		  
		case "openedCustomScannerPanel":
		  currentState = "openedCustomScannerPanelError";
		  break;
		  
		}
		
		
		errorMessageBox.SetActive(true);	
		print(message);
	}
	
	/// <summary>
	/// Replaces both scanner panels with the error box, in which only LabelChecker is visible.
	/// </summary>
	public void hideAllScannersPanels()
	{
		NGUITools.SetActive(scannerAutoPanel, false);
		NGUITools.SetActive(scannerCustomPanel, false);
		errorMessageBox.SetActive(true);
		LabelChecker.SetActive(true);
		LabelLimit.SetActive(false);
		LabelSuccess.SetActive(false);
		LabelSerialError.SetActive(false);
		LabelInternet.SetActive(false);
		
	}
	
	/// <summary>
	/// Always returns from the custom panel to the auto panel, unlike backButtomClicked, which
	/// branches on currentState.
	/// </summary>
	public void backButtonPressed()
	{
		Debug.Log("back button pressed");
		scannerCustomPanel.SetActive(false);	
		scannerAutoPanel.SetActive(true);
		errorMessageBox.SetActive(false);
		
		currentState = "openedScannerAutoPanel";
	}
	
	public void showCustomScannerPanel()
	{
		scannerAutoPanel.SetActive(false);
		scannerCustomPanel.SetActive(true);
		
		currentState = "openedCustomScannerPanel";
	}

	public void parrentsButtonClicked()
	{
		mainMenuPanel.SetActive(false);
		parrentsTextPanel.SetActive(true);
		
		// Resetting after activation makes the parents' text open at its start instead of where it
		// was last scrolled.
		parrentsTextPanel.GetComponentInChildren<UIScrollView>().ResetPosition();
		parrentsTextPanel.GetComponentInChildren<UIScrollView>().UpdatePosition();
		currentState = "openedParrentPanel";
	}
	
	/// <summary>
	/// Undoes one navigation step based on currentState. The tutorial, parents and auto-scanner
	/// panels return to the main menu and "default", the custom panel returns to the auto panel,
	/// and each error state reopens the panel it came from. The error box is hidden first for every
	/// state, and an unknown state changes nothing else.
	/// </summary>
	public void backButtomClicked()
	{
		Debug.Log("backButtomClicked");
		print(currentState);
		errorMessageBox.SetActive(false);
		
		switch ( currentState ) {
		
		case "openedTutorialPanel": 
			mainMenuPanel.SetActive(true);
			tutorialPanel.SetActive(false);	
			currentState = "default";
			
			AudioClipsManager._instance.playIntroAudioClip();
			
			break;
			
			case "openedParrentPanel": 
			
			mainMenuPanel.SetActive(true);
			parrentsTextPanel.SetActive(false);	
			currentState = "default";
			break;
			
			case "openedScannerAutoPanel" : 
			mainMenuPanel.SetActive(true);
			scannerAutoPanel.SetActive(false);	
			currentState = "default";
			break;
			
			case "openedCustomScannerPanel" : 
			scannerAutoPanel.SetActive(true);
			scannerCustomPanel.SetActive(false);
			currentState = "openedScannerAutoPanel";
			break;
			
			case "openedScannerAutoPanelError" : 
			errorMessageBox.SetActive(false);
			scannerAutoPanel.SetActive(true);
			currentState = "openedScannerAutoPanel";
			break;
			
			case "openedCustomScannerPanelError" : 
			errorMessageBox.SetActive(false);
			scannerCustomPanel.SetActive(true);
			currentState = "openedCustomScannerPanel";
			
			// Restores the text captured in Start, discarding whatever was typed before the error.
			customCode.value = UiInputValue;
			
			break;
			
			default: break;
		   }
	}
}
