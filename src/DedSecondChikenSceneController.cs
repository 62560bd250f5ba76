/*
 * Plays a hit for one character at the start of the second chicken scene and ends the scene by
 * polling GameServer's shared scene and state on each physics step. The first SceneStart frame
 * schedules the hit at once and its end at 3.5 s. The end raises StartPush, after which the shared
 * state is set to SceneStop as soon as the audio player is idle.
 */
using UnityEngine;

public class DedSecondChikenSceneController : MonoBehaviour {
	public Animator anim;
	private bool StartScene=false;
	private bool StartPush = false;
	
	void  FixedUpdate ()
	{
		if (GameServer._instance.scene==GameScene.SceneSecondChiken) {
					
					// Reset clears the flags but does not cancel pending timers or set the
					// rotation.
					if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
							anim.SetBool ("cry", false);
							anim.SetBool ("walk", false);
							anim.SetBool ("pull", false);
			anim.SetBool ("hit", false);
			
			StartScene=false;
			StartPush=false;
						
					}
					if (GameServer._instance.state == GameState.SceneStop) {
						
						this.transform.localEulerAngles = new Vector3(0f,180f,0f);
						StartScene=false;
							anim.SetBool ("cry", false);
							anim.SetBool ("walk", false);
							anim.SetBool ("pull", false);
						anim.SetBool ("hit", false);
					}

					if (GameServer._instance.state == GameState.SceneStart) {
			if (!StartScene)
			{
				StartScene=true;
				Invoke("StartHitAction",0f);
				Invoke("StoptHitAction",3.5f);
			}
			// StartPush only becomes true when the hit ends at 3.5 s, so the scene cannot stop
			// during the hit even if no clip is playing.
			if(!AudioClipsManager._instance.checkIfAudioPlayerBusy() && StartPush) {
				GameServer._instance.state = GameState.SceneStop;
			}
		}
		}else{
			CancelInvoke("StoptHitAction");
			CancelInvoke("StartHitAction");
		}
	}
	
	void StoptHitAction(){
		
		anim.SetBool ("hit", false);
		this.transform.localEulerAngles = new Vector3(0f,180f,0f);
		StartPush =true;
	}
	/// <summary>
	/// Turns to y 270 for the hit; the end of the hit restores y 180.
	/// </summary>
	void StartHitAction(){
		this.transform.localEulerAngles = new Vector3(0f,270f,0f);
		anim.SetBool ("hit", true);
	}
}
