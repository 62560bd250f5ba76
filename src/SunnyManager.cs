/*
 * Handles a press on the sun outside the demo scene. From first start or stop it sets the shared
 * state to reset, which sends the scene controllers back to their start poses. After 0.1 s it asks
 * GameServer to play the scene's audio and begin. Each press also plays the tap animation and
 * clears it 2 s later.
 */
using UnityEngine;

public class SunnyManager : MonoBehaviour {
	public Animator anim;
	
	public void SunPressed() {
		Debug.Log("SunPressed");
		if (GameServer._instance.scene != GameScene.SceneDemo) {
			if (GameServer._instance.state == GameState.SceneFirstStart) {
				GameServer._instance.state = GameState.SceneReset;
				if (GameServer._instance.scene == GameScene.SceneFirstTurnip || GameServer._instance.scene == GameScene.ScenePuzzle) {
					Invoke("StartSound", 0.1f);		
				} 
				else {
					Invoke("StartSound", 0.1f);
				}
			} 
			// The first branch has already set reset, so at most one branch runs per press. A
			// press while the scene runs only replays the animation.
			if (GameServer._instance.state == GameState.SceneStop) {
				if (GameServer._instance.scene == GameScene.SceneFirstTurnip) {
					Invoke("StartSound", 0.1f);
				} 
				else {
					Invoke("StartSound", 0.1f);
				}
				GameServer._instance.state = GameState.SceneReset;
			}
			anim.SetBool ("Tapped", true);
			Invoke ("StartJump", 2);
		}
	}
	void StartSound() {
		GameServer._instance.PlayBackground ();

	}
	void StartJump() {
		anim.SetBool ("Tapped", false);
	}
	void FinishScene() {
		anim.SetBool ("Tapped", false);
	}
}
