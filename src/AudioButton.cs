/*
 * One entry in a language download list: it shows a language name and drives its setup, download
 * and delete buttons and a progress bar from LanguageState. Start subscribes to three events on
 * the shared DownloadController. Because every entry hears every event, the controller stores the
 * instance ID of the entry that started an action, and the finish and delete handlers act only on
 * a match. Progress values are not filtered by ID. DeleteButtonClick picks its action from the
 * delete button's current sprite name, so the sprite strings set by the state methods also act as
 * state.
 */
using UnityEngine;

public class AudioButton : MonoBehaviour
{

	public AudioButton ()
	{
		
	}

	public string Id {
		 get;
		 set;
	}

	public string LanguageName {
		get;
		set;
	}

	public string DownloadLink {
		get;
		set;
	}

	public LanguageCheckerState LanguageState;

	public UIButton DownloadBtn;

	public UIButton DeleteBtn;

	public UIButton SetupBtn;

	public GameObject ProgressBar;


	void Start(){
		DownloadController._instance.loadingFinishedStateDelegate+=LoadingFinishedStateDelegate;
		DownloadController._instance.downloadDelegate+=DownloadDelegate;
		DownloadController._instance.deleteDelegate+=DeleteDelegate;
	}



	/// <summary>
	/// This runs for every entry on each delete, but only the entry whose ID was stored in
	/// DeleteButtonClick drops to the missed state.
	/// </summary>
	void DeleteDelegate(){
		if(this.GetInstanceID()==DownloadController._instance.InstanceID){
			LanguageState = LanguageCheckerState.LanguageMissedState;
			CheckButtonState();
		}
        
	}

	/// <summary>
	/// Any LanguageState value other than these four leaves the buttons as they are.
	/// </summary>
	public void CheckButtonState(){
		Debug.Log("check button state "+LanguageState+"  lang"+LanguageName);
		switch (LanguageState) {
		case LanguageCheckerState.LanguageCompleteState :
			LanguageCompleteState();
			break;
		case LanguageCheckerState.LanguageCompleteErrorState :
			LanguageCompleteErrorState();
			break;

		case LanguageCheckerState.LanguageMissedState :
			LanguageMissedState();
			break;
		case LanguageCheckerState.LanguageInstalledState :
			LanguageInstalledState();
			break;
		}
        
	}


	void LanguageInstalledState(){
		SetupBtn.normalSprite="ActiveButtonAudio";
		SetupBtn.enabled=false;
		DownloadBtn.normalSprite="CheckedButton";
		DownloadBtn.gameObject.SetActive(true);
		DownloadBtn.enabled=false;
		ProgressBar.SetActive(false);
		DeleteBtn.gameObject.SetActive(false);
		DeleteBtn.normalSprite="TrashButton";
		DeleteBtn.enabled=false;
        
	}
	void LanguageCompleteState(){
		SetupBtn.normalSprite="ButtonAudio";
		SetupBtn.enabled=true;


		DownloadBtn.normalSprite="CheckedButton";
		DownloadBtn.gameObject.SetActive(true);
		DownloadBtn.enabled=false;
		ProgressBar.SetActive(false);


		// The "ru" and "en" entries get an enabled but hidden delete button, so the list offers no
		// way to remove them.
		if(Id=="ru"||Id=="en"){
			DeleteBtn.enabled=true;
			DeleteBtn.gameObject.SetActive(false);
			DeleteBtn.normalSprite="TrashButton";    
		}else{
			DeleteBtn.enabled=true;
			DeleteBtn.gameObject.SetActive(true);
			DeleteBtn.normalSprite="TrashButton";
		}
	}
	void LanguageCompleteErrorState(){
		SetupBtn.normalSprite="ErrorButtonAudio";
		SetupBtn.enabled=false;
		DownloadBtn.normalSprite="ErrorImage";
		DownloadBtn.gameObject.SetActive(true);
		DownloadBtn.enabled=false;
		ProgressBar.SetActive(false);
		DeleteBtn.gameObject.SetActive(true);
		// The reload sprite is what makes DeleteButtonClick retry the download from this state.
		DeleteBtn.normalSprite="ReloadButton";
	}

	void LanguageMissedState(){

		SetupBtn.normalSprite="ButtonAudio";
		SetupBtn.enabled=false;


		DownloadBtn.normalSprite="DownloadButton";
		DownloadBtn.gameObject.SetActive(true);
		DownloadBtn.enabled=true;
		ProgressBar.SetActive(false);
		DeleteBtn.gameObject.SetActive(false);
		// An empty sprite name matches no case in DeleteButtonClick, so a click does nothing here.
		DeleteBtn.normalSprite=string.Empty;
	}
	

	void LoadingFinishedStateDelegate(DownloadState state, int instanceID){
		Debug.Log("Loading finished");
		if(instanceID==this.GetInstanceID()){
			// The new state is read back from the controller by Id, and the passed DownloadState
			// is not used.
			LanguageState = DownloadController._instance.CheckLanguageForErrors(Id);
			CheckButtonState();
		}
	}

	void DownloadDelegate(float num){


		ProgressBar.GetComponent<UISlider>().value=num;
	}

	public void SetupLanguage(){
		print("Setup Language");
		// Only a fully downloaded language can be made active; the click does nothing in other
		// states.
		if(LanguageState==LanguageCheckerState.LanguageCompleteState){
			LanguageManager._instance.SetActiveLanguage(Id);
		}
	}

	public void UpdateButtons(){
		GetComponentInParent<UIGrid>().enabled=true;

		GetComponentInChildren<UILabel>().text=LanguageName;
		this.name = "LocalisationItem_"+Id;

		ProgressBar.SetActive(false);
		CheckButtonState();
	}

	public void DownloadButtonClick(){
		ProgressBar.SetActive(true);
		print(DownloadLink);
		DownloadBtn.gameObject.SetActive(false);
		// Until a state method runs again, this sprite makes the delete button act as a cancel
		// button.
		DeleteBtn.normalSprite="LoadingCanselButton";
		// Storing the ID before the download starts ensures that only this entry reacts when
		// loading finishes.
		DownloadController._instance.InstanceID = this.GetInstanceID();
		DownloadController._instance.StartLoadingWithAdress(DownloadLink,Id);

	}
	public void DeleteButtonClick(){
		print("Delete button Clicked");
		switch (DeleteBtn.normalSprite) {
		case "ReloadButton":
			// Re-applies the stored error state first, so the loading view set up next stays.
			CheckButtonState();
			DownloadButtonClick();
			break;

		case "LoadingCanselButton":
			// Cancel stops the controller's download and resets this entry's view.
			DownloadController._instance.StopAllCoroutines();
			LanguageMissedState();
			CheckButtonState();
			break;

		case "TrashButton":
			// The ID must be stored before DeleteLanguage so that DeleteDelegate acts only on this
			// entry.
			DownloadController._instance.InstanceID = this.GetInstanceID();
			DownloadController._instance.DeleteLanguage(Id);
			LanguageMissedState();
			CheckButtonState();
			break;
		}
		if (DeleteBtn.normalSprite == "ReloadButton") {
			print("Reloading");
		}
	}

}
