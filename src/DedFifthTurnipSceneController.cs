/*
 * Animates this character in the fifth turnip scene and also ends that scene. It polls GameServer
 * like the cat controllers do: reset or first start places it at a fixed spot, and start turns it
 * to 270 and schedules the pull at 3 s and a finish flag at 16 s. Once the flag is set, it slides
 * toward negative x down to 420.8. When the narration is no longer playing, it sets stop and plays
 * the win sound.
 */
using UnityEngine;

public class DedFifthTurnipSceneController : MonoBehaviour {
	public Animator anim;

	bool StartScene;
	bool FinishAll;

	void FixedUpdate () {
		if (GameServer._instance.scene == GameScene.SceneFifthTurnip) {

			float step = Time.deltaTime*130;
			if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state ==GameState.SceneFirstStart) {
				anim.SetBool ("cry", false);
				anim.SetBool ("walk", false);
				anim.SetBool ("pull", false);
				StartScene = false;
				CancelInvoke ();
				FinishAll = false;
				transform.position = new Vector3 (603.8f, 68.9f, -1432.3f);
				transform.localEulerAngles = new Vector3 (0, 180, 0);
			}
			// Stop clears StartScene so the next start queues the timers again, but any timers
			// already pending are kept.
			if (GameServer._instance.state == GameState.SceneStop) {
				transform.localEulerAngles = new Vector3 (0, 180, 0);
				StartScene = false;
				anim.SetBool ("cry", false);
				anim.SetBool ("walk", false);
				anim.SetBool ("pull", false);


			}
			if (GameServer._instance.state == GameState.SceneStart) {
				if (!StartScene) {
					StartScene = true;
					transform.localEulerAngles = new Vector3 (0, 270, 0);
					Invoke ("StartPushAction", 3f);
					Invoke ("StoptPushAction", 16f);
				}
			}
			// This slide runs in any state, at 130 units per second times the step time.
			if (transform.position.x>420.8f && FinishAll ) {
				transform.position = new Vector3 (transform.position.x-step, transform.position.y, transform.position.z);
				}
			// Ends the scene when the narration finishes after the pull: it stops state and plays
			// the win sound once, since it acts only in SceneStart; FinishAll stays set for the slide.
			if (GameServer._instance.state == GameState.SceneStart && !AudioClipsManager._instance.checkIfAudioPlayerBusy () &&  FinishAll ) {
				GameServer._instance.state = GameState.SceneStop;
				GameServer._instance.playWinSound ();
			}
		} else {
			CancelInvoke ("StoptPushAction");
			CancelInvoke ("StartPushAction");
		}
	}
	void StoptPushAction() {
		FinishAll = true;
	}
	void StartPushAction() {
		transform.localEulerAngles = new Vector3 (0, 180, 0);
		anim.SetBool ("walk", false);
		anim.SetBool ("pull", true);
	}


}
