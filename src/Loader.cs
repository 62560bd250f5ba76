/*
 * Copies dataset files out of streaming assets and then switches to ARScene. Start runs a
 * coroutine that reads each listed file from the QCAR folder through WWW and writes it into
 * persistentDataPath. It also schedules StartScene after four seconds. Each Save starts LoadLevel,
 * which loads ARScene three seconds later, so whichever timer fires first changes the scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Loader : MonoBehaviour {
	
	void Start () {
	  Application.backgroundLoadingPriority = ThreadPriority.Low;
	  StartCoroutine(ExtractObbDatasets());
	  Invoke("StartScene", 4);
	}
	
	void StartScene()
	{
		Debug.Log("start without xml");
		Application.LoadLevel("ARScene");
	}
	
	
	IEnumerator LoadLevel () {
		yield return new WaitForSeconds(3);
		Application.LoadLevel("ARScene");
	}
	
	IEnumerator ExtractObbDatasets() {
			string[] filesInOBB = {"Princess.dat", "Princess.xml"};
			
			foreach (string filename in filesInOBB)
			{
			    string uri = Application.streamingAssetsPath + "/QCAR/" + filename;
				string outputFilePath =  Application.persistentDataPath + "/"  + filename;
				
		
				
				if(!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
		    	{
		       		Directory.CreateDirectory(Path.GetDirectoryName(outputFilePath));
		    	}		
				
				// WWW is used because on Android streaming assets sit inside the compressed
				// package and cannot be read with File APIs.
				WWW www = new WWW(uri);
				
				

		    	yield return www;
				
		    	Save(www, outputFilePath);
			
				
			    yield return new WaitForEndOfFrame();
		}
		
	}
	

	void Save(WWW www, string outputPath)
   {

	    System.IO.File.WriteAllBytes(outputPath, www.bytes);
	    if (System.IO.File.Exists(outputPath))
	    {
	        Debug.Log("File successfully saved at: " + outputPath);
	    }
	    else
	    {
	        Debug.Log("Failure!! - File does not exist at: " + outputPath);
	    }

	    StartCoroutine(LoadLevel());
   }
}
