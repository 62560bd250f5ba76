using UnityEngine;

public class DedManager : MonoBehaviour {



	/// <summary>
	/// This is the tap handler. The sound plays only in SceneStart, SceneStop or SceneFirstStart, so
	/// a tap during reset does nothing.
	/// </summary>
	public void DedPressed(){
		
		
		
		Debug.Log ("DedPressed");
		
		
		if (GameServer._instance.state == GameState.SceneStart || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart) {
			
			Debug.Log ("DedPressed+++---+++");
			
			GameServer._instance.PlayDed();
			
		}	

	}




}
