/*
 * Animates one character in the third turnip scene from GameServer's shared scene and state,
 * polled each frame. The first SceneStart frame turns it to y 270 and schedules a pull at 3 s and
 * its end at 14 s. Reset and first start cancel every pending timer. Leaving the scene cancels the
 * two named ones.
 */
using UnityEngine;

public class BabaTherdSceneController : MonoBehaviour {

	public Animator anim;
	private bool StartScene=false;

	
	// Update is called once per frame
	void Update () {
		if (GameServer._instance.scene==GameScene.SceneTherdTurnip) {
			if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
				anim.SetBool ("cry", false);
				anim.SetBool ("walk", false);
				anim.SetBool ("pull", false);
				
				StartScene=false;
				CancelInvoke();
				
				this.transform.localEulerAngles = new Vector3(0f,180f,0f);
				
			}
			// Stop clears StartScene but does not cancel timers. A pull scheduled earlier can
			// still fire during the stop, but this branch clears pull again on the next frame.
			if (GameServer._instance.state == GameState.SceneStop) {
				this.transform.localEulerAngles = new Vector3(0f,180f,0f);
				StartScene=false;
				anim.SetBool ("cry", false);
				anim.SetBool ("walk", false);
				anim.SetBool ("pull", false);
			}
			
			if (GameServer._instance.state == GameState.SceneStart) {
				if (!StartScene)
				{
					StartScene=true;			
					this.transform.localEulerAngles = new Vector3(0f,270f,0f);
					Invoke("StartPushAction",3.0f);
					Invoke("StoptPushAction",14f);
				}			
			}
		}else{
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
	}
	void StoptPushAction() {
		
		anim.SetBool ("pull", false);
		this.transform.localEulerAngles = new Vector3(0f,270f,0f);

	}
	/// <summary>
	/// Clears walk as well as setting pull, because this controller's walk flag is the one reset
	/// and stop manage.
	/// </summary>
	void StartPushAction(){
		this.transform.localEulerAngles = new Vector3(0f,180f,0f);
		anim.SetBool ("walk", false);
		anim.SetBool ("pull", true);
	}
}
