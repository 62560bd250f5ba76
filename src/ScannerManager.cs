/*
 * Activates the app from a scanned or typed code. Scanner plugin events and getManualCode both
 * lead to SendToServer. SendToServer first runs a blocking connectivity check, then posts a fixed
 * id and a triple-MD5 hash of the code as a form. CheckState waits for the reply and ParseJson
 * acts on its status field. A status of "1" stores "Status" = "activated" in PlayerPrefs and loads
 * the Loader scene; other statuses show a message through guiManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Boomlagoon.JSON;
public class ScannerManager : MonoBehaviour
{
	int id = 6;
	private string dataStr;
	private const string url = "http://admin.vendor.example/api/activate";
	public GUIManager guiManager;
	/// <summary>
	/// Only CheckInternet writes this, and it only ever sets it to true.
	/// </summary>
	bool InternetAvalible;
	public UIInput customCode;

	public GameObject AutoScanner;
	public GameObject ManualScanner;

	void Start ()
	{
		dataStr = "";
		EasyCodeScanner.Initialize ();
		Screen.orientation = ScreenOrientation.Portrait;

		EasyCodeScanner.OnScannerMessage += onScannerMessage;
		EasyCodeScanner.OnScannerEvent += onScannerEvent;
		EasyCodeScanner.OnDecoderMessage += onDecoderMessage;
		
	}

	#region Network

	public IEnumerator CheckState (WWW www)
	{
		print ("State");
		print (www.ToString ());
		yield return www;
		if (www.error == null) {
			Debug.Log ("WWW Ok!: " + www.text);
			ParseJson (www.text);

		} else {
			Debug.Log ("WWW Error: " + www.error);
			// Shown when the request returns any error, not only when the network is missing.
			guiManager.showErrorMessageBox ("На вашем устройстве\r отсутствует доступ в сеть \rИнтернет, проверьте\r соединение и \rпопробуйте еще раз");
		
		}
	}

	public IEnumerator CheckStateManual (WWW www)
	{
		print ("StateManual");
		print (www.ToString ());
		yield return www;
		if (www.error == null) {
			Debug.Log ("WWW Ok!: " + www.text);
			ParseJsonManual (www.text);
			
		} else {
			Debug.Log ("WWW Error: " + www.error);
			guiManager.showErrorMessageBox ("На вашем устройстве\r отсутствует доступ в сеть \rИнтернет, проверьте\r соединение и \rпопробуйте еще раз");
		}
	}


	void ParseJson (string data)
	{
		print (data);
		JSONObject jo = JSONObject.Parse (data);
			
		string s = jo.GetString ("status");
		print (s.ToString ());
		// Status is compared as a string; any value other than "1" or "2" shows the raw status
		// text.
		switch (s) {
		case "1":
			print ("LoadLevel");
			guiManager.showErrorMessageBox (jo.GetString ("msg"));
			// This saved flag is what marks the app as activated.
			PlayerPrefs.SetString("Status", "activated");
			Application.LoadLevel ("Loader");
			break;
		case "2":
			guiManager.hideAllScannersPanels ();
			guiManager.showErrorMessageBox (jo.GetString ("msg"));
			break;
		default:
			guiManager.hideAllScannersPanels ();
			guiManager.showErrorMessageBox (jo.GetString ("status"));
			break;
		}
	}

	/// <summary>
	/// Same as ParseJson, except that status "1" shows no message and the default branch shows the
	/// "msg" field instead of the status.
	/// </summary>
	void ParseJsonManual (string data)
	{
		print (data);
		JSONObject jo = JSONObject.Parse (data);
			
		string s = jo.GetString ("status");
		print (s.ToString ());
		switch (s) {
		case "1":
			print ("LoadLevel");
			PlayerPrefs.SetString("Status", "activated");
			Application.LoadLevel ("Loader");
			break;
		case "2":
			guiManager.hideAllScannersPanels ();
			guiManager.showErrorMessageBox (jo.GetString ("msg"));
			break;
		default:
			guiManager.hideAllScannersPanels ();
			guiManager.showErrorMessageBox (jo.GetString ("msg"));
			break;
		}
	}

	//----------------------------------------------
	//		Send to server
	//----------------------------------------------

	
	public void SendToServer (string value)
	{
		guiManager.hideAllScannersPanels ();
		NGUITools.SetActive(ManualScanner,false);
		NGUITools.SetActive(AutoScanner,false);
		print ("HidePanels!!!!!");
		// Runs a synchronous web request, so the frame blocks until it answers or fails.
		CheckInternet ();
		if (InternetAvalible) {
			guiManager.hideAllScannersPanels ();
			NGUITools.SetActive(ManualScanner,false);
			NGUITools.SetActive(AutoScanner,false);
			guiManager.showErrorMessageBox ("Идет проверка лицензии,\rпожалуйста, подождите...");
			// The server receives only the hash, never the raw code.
			string code = CalculateMD5 (value);
			WWWForm form = new WWWForm ();
			form.AddField ("id", id.ToString ());
			form.AddField ("hash", code);
			WWW www = new WWW (url, form);
			StartCoroutine (CheckState (www));
		}
	}




	//----------------------------------------------
	//		End send to server
	//----------------------------------------------
	
	string CalculateMD5 (string value)
	{
		
		// Each round hashes the lowercase hex text of the previous one, so "abc" first becomes
		// "900150983cd24fb0d6963f7d28e17f72" and that text is hashed twice more; the result is
		// always 32 hex characters.
		using (var md5 = MD5.Create()) {
			string hash = GetMd5Hash (md5, value);
			string hash2 = GetMd5Hash (md5, hash);
			string codemade = GetMd5Hash (md5, hash2);
			return codemade;
		}
	}

	static string GetMd5Hash (MD5 md5Hash, string input)
	{
        
		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hash.ComputeHash (Encoding.UTF8.GetBytes (input));
        
		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder ();
        
		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++) {
			// "x2" gives two lowercase digits per byte, so 16 MD5 bytes make a 32-character
			// string.
			sBuilder.Append (data [i].ToString ("x2"));
		}
        
		// Return the hexadecimal string.
		return sBuilder.ToString ();
	}


	//----------------------------------------------
	//		Check internetConnection
	//----------------------------------------------
	
	
	public string GetHtmlFromUri (string resource)
	{
		string html = string.Empty;
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create (resource);
		try {
			using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse()) {
				// Only status codes 200 to 298 count as success; anything else leaves html empty.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess) {
					using (System.IO.StreamReader sr = new System.IO.StreamReader (resp.GetResponseStream ())) {
						char[] cs = new char[80];
						// One read of up to 80 characters. All 80 slots are appended even when
						// fewer arrive, with unread ones left as '\0', so any successful reply
						// yields a non-empty string.
						sr.Read (cs, 0, cs.Length);
						foreach (char ch in cs) {
							html += ch;
						}
					}
				}
			}
		} catch {
			// Any exception, including a failed connection or an error status thrown by
			// GetResponse, reports "no connection" as an empty string.
			return string.Empty;
		}
		return html;
	}

	public void CheckInternet ()
	{
		// A non-empty reply from a public site is taken as proof of connectivity.
		string data = GetHtmlFromUri ("http://google.com");
		if (data == string.Empty) {
			print ("No Internet");
			guiManager.hideAllScannersPanels ();
			guiManager.showErrorMessageBox ("На вашем устройстве\r отсутствует доступ в сеть \rИнтернет, проверьте\r соединение и \rпопробуйте еще раз");
		} else {
			InternetAvalible = true;
		}
	}
	
	//----------------------------------------------
	//		End Check internetConnection
	//----------------------------------------------

	#endregion Network

	#region Easy Scanner
	private void onScannerMessage (string data)
	{
		Debug.Log ("EasyCodeScannerExample - onScannerMessage");

		SendToServer (data);
		
	}
		
	
	private void onScannerEvent (string eventStr)
	{
		Debug.Log ("EasyCodeScannerExample - onScannerEvent:" + eventStr);
		
		// Only the close event is handled; every other event is just logged.
		if (eventStr == "EVENT_CLOSED")
			guiManager.backButtonPressed ();
	}
	
	private void onDecoderMessage (string data)
	{
		Debug.Log ("EasyCodeScannerExample - onDecoderMessage");
		SendToServer (data);
		
	}
	
	public void LauchScanner ()
	{
		guiManager.hideAllScannersPanels ();
		NGUITools.SetActive(ManualScanner,false);
		NGUITools.SetActive(AutoScanner,false);
		// Panels are hidden first so they do not show behind the native scanner view.
		EasyCodeScanner.launchScanner (true, "Scanning...", -1, false);
	}


	#endregion Easy Scanner

	public void getManualCode ()
	{
		// A typed code goes through the same hashing and request path as a scanned one.
		SendToServer (customCode.value);
	}
}
