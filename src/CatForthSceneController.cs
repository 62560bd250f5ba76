/*
 * Moves the cat through the fourth turnip scene, polling GameServer's scene and state on each
 * physics step. Reset or first start returns it to a fixed spot and clears its flags and timers.
 * On start it schedules walking at 1.2 s, the pull at 3.5 s and a final turn at 16 s. Between
 * walking and pulling it runs toward x 115 and z -1445. Leaving the scene cancels the three
 * timers.
 */
using UnityEngine;

public class CatForthSceneController : MonoBehaviour {
	public Animator anim;
	public float speed = 5;

	bool StartScene;
	bool StartWalk;
	bool StartPush;

	void FixedUpdate () {
		if (GameServer._instance.scene == GameScene.SceneForthTurnip) {

			// The distance for one step, from the per-second speed.
			float step = Time.deltaTime*speed;
			if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state ==GameState.SceneFirstStart) {
				anim.SetBool ("walk", false);
				anim.SetBool ("run", false);
				anim.SetBool ("pull", false);
				StartWalk = false;
				StartScene = false;
				CancelInvoke ();
				StartPush = false;
				transform.position = new Vector3 (-60, 69.3f, -1252.2f);
				transform.localEulerAngles = new Vector3 (0, 148, 0);
			}
			// Stop leaves StartScene set and the timers running, so a later start queues no new
			// timers until a reset or first start clears the flag.
			if (GameServer._instance.state == GameState.SceneStop) {
				transform.localEulerAngles = new Vector3 (0, 180, 0);
				anim.SetBool ("walk", false);
				anim.SetBool ("run", false);
				anim.SetBool ("pull", false);




			}
			if (GameServer._instance.state == GameState.SceneStart) {
				if (!StartScene) {
					StartScene = true;
					Invoke ("StartWalkAction", 1.2f);
					Invoke ("StartPushAction", 3.5f);
					Invoke ("StoptPushAction", 16f);
				}
				// The x and z moves are checked separately, so the cat goes diagonally until one
				// limit is met and then moves along the other axis. StartPush freezes it once the
				// pull begins. With speed 5 and a 0.02 s step, each axis moves 0.1 units.
				if (transform.position.x < 115f && StartScene && StartWalk && !StartPush) {
					anim.SetBool ("run", true);
					transform.localEulerAngles = new Vector3 (0, 90, 0);

					transform.position = new Vector3 (transform.position.x + step, transform.position.y, transform.position.z);
				}
				if (transform.position.z>-1445  && StartScene && StartWalk && !StartPush) {
					transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z-step);
				}
			}
		} else {
			CancelInvoke ("StartWalkAction");
			CancelInvoke ("StoptPushAction");
			CancelInvoke ("StartPushAction");
		}

	}
	/// <summary>
	/// Ends the pull pose and turns the cat to 270. StartPush stays true, so the cat does not run
	/// again this round.
	/// </summary>
	void StoptPushAction() {
		anim.SetBool ("pull", false);
		transform.localEulerAngles = new Vector3 (0, 270, 0);
	}
	void StartWalkAction() {
		StartWalk = true;
		anim.SetBool ("walk", true);
	}
	void StartPushAction() {
		StartPush =true;
		anim.SetBool ("walk", false);
		anim.SetBool ("run", false);
		anim.SetBool ("pull", true);
		transform.localEulerAngles = new Vector3 (0, 180, 0);
	}
}
