using UnityEngine;

public class BabaManager : MonoBehaviour {




	/// <summary>
	/// The sound plays only in SceneStart, SceneStop or SceneFirstStart, so a tap during reset does
	/// nothing.
	/// </summary>
	public void BabaPressed(){


		
		Debug.Log ("BabaPressed");
		
		
		if (GameServer._instance.state == GameState.SceneStart || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart) {
			
			Debug.Log ("BabaPressed+++---+++");
			
			GameServer._instance.PlayBaba();
			
		}	
	}




}
