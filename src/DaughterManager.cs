/*
 * Forwards a press on the daughter to GameServer.PlayDaughter, but only while the state is
 * SceneStart, SceneStop or SceneFirstStart.
 */
using UnityEngine;

public class DaughterManager : MonoBehaviour {

	public void DaughterPressed(){
		Debug.Log ("DaughterPressed");
		if (GameServer._instance.state == GameState.SceneStart  || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart) {
			Debug.Log ("DaughterPressed+++---+++");
            GameServer._instance.PlayDaughter();			
		}
		
	}
}
