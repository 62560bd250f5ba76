/*
 * Handles a press on the cat. In the start, stop or first-start state it asks GameServer to play
 * the cat sound; presses in any other state are ignored.
 */
using UnityEngine;

public class CatManager : MonoBehaviour {
	
	public void CatPressed() {
		Debug.Log("CatPressed");
		if (GameServer._instance.state == GameState.SceneStart  || GameServer._instance.state ==GameState.SceneStop || GameServer._instance.state == GameState.SceneFirstStart) {
			Debug.Log("CatPressed+++---+++");
			GameServer._instance.PlayCat ();
		}
	}

}
