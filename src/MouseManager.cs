/*
 * Forwards a press on the mouse to GameServer.PlayMouse only while the state is SceneStart,
 * SceneStop or SceneFirstStart.
 */
using UnityEngine;

public class MouseManager : MonoBehaviour {

	public void MousePressed(){
		Debug.Log ("MousePressed");
		if (GameServer._instance.state == GameState.SceneStart  || GameServer._instance.state == GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart) {
			Debug.Log ("MousePressed+++---+++");
            GameServer._instance.PlayMouse();
			
		}
		
	}
}
