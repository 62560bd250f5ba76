/*
 * Survives scene loads through DontDestroyOnLoad and loads the Main scene after three seconds,
 * where GUIManager plays this object's AudioSource.
 */
using UnityEngine;
using System.Collections;

public class MainManager : MonoBehaviour {
	
	void Start () {
		DontDestroyOnLoad(this);
		StartCoroutine( loadMainMenuScreen());
	}
	
    IEnumerator loadMainMenuScreen()
	{
		print("Loading");
		yield return new WaitForSeconds(3);
		Application.LoadLevel("Main");
	}		
		
	
	
	

}
