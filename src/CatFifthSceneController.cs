/*
 * Animates the cat in the fifth turnip scene by polling GameServer's shared scene and state on
 * each physics step. Reset or first start puts it back at a fixed spot facing 180 degrees and
 * drops its pending timers. Start turns it to 270 and schedules the pull pose at 3 s and a finish
 * flag at 16 s. Once that flag is set, the cat slides toward negative x.
 */
using UnityEngine;

public class CatFifthSceneController : MonoBehaviour {
	public Animator anim;

	bool StartScene;
	bool FinishAll;

	void FixedUpdate () {
		if (GameServer._instance.scene == GameScene.SceneFifthTurnip) {

			// The speed is 130 units per second scaled by the step time, so a 0.02 s step moves
			// the cat 2.6 units.
			float step = Time.deltaTime*130;
			if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state ==GameState.SceneFirstStart) {
				anim.SetBool ("walk", false);
				anim.SetBool ("pull", false);
				StartScene = false;
				CancelInvoke ();
				FinishAll = false;
				transform.position = new Vector3 (125.4f, 70.7f, -1442.1f);
				transform.localEulerAngles = new Vector3 (0, 180, 0);
			}
			if (GameServer._instance.state == GameState.SceneStop) {
				transform.localEulerAngles = new Vector3 (0, 180, 0);
				StartScene = false;
				CancelInvoke ();
				anim.SetBool ("walk", false);
				anim.SetBool ("pull", false);




			}
			if (GameServer._instance.state == GameState.SceneStart) {
				// This guard queues the timers once per start rather than on every physics step.
				if (!StartScene) {
					StartScene = true;
					transform.localEulerAngles = new Vector3 (0, 270, 0);
					Invoke ("StartPushAction", 3f);
					Invoke ("StoptPushAction", 16f);
				}



				Debug.Log("cat transform.position.x"+transform.position.x);
			}
			// This check runs in any state, so the slide continues after stop until x reaches
			// -60.6 or a reset clears FinishAll.
			if (transform.position.x>-60.6f && FinishAll ) {
				transform.position = new Vector3 (transform.position.x-step, transform.position.y, transform.position.z);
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
