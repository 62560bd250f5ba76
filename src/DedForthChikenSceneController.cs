/*
 * Makes one character cry in the fourth chicken scene and ends the scene by polling GameServer's
 * shared scene and state each frame. The first SceneStart frame turns cry on and schedules a timer
 * at 3 s. After that timer, the shared state is set to SceneStop as soon as the audio player is
 * idle. Reset and first start clear the flags and cancel all timers.
 */
using UnityEngine;

public class DedForthChikenSceneController : MonoBehaviour
{

	public Animator anim;
	private bool StartScene=false;
	private bool StopCheker = false;


	// Update is called once per frame
	void  Update ()
	{
		if (GameServer._instance.scene==GameScene.SceneForthChiken) {
					if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
							anim.SetBool ("cry", false);
								anim.SetBool ("walk", false);
								anim.SetBool ("pull", false);
			
			StartScene=false;
			CancelInvoke();
			StopCheker=false;	
			this.transform.localEulerAngles = new Vector3(0f,180f,0f);
						
					}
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
			anim.SetBool ("cry", true);
				Invoke("StartPushAction",3.0f);
			}
			
			// StopCheker keeps the scene from ending in the first 3 s, even if no clip is playing.
			// After that the scene ends on the first idle frame.
			if(!AudioClipsManager._instance.checkIfAudioPlayerBusy() && StopCheker){
				GameServer._instance.state = GameState.SceneStop;
			}
		}			
		}
	}
	
	void StartPushAction(){
		StopCheker = true;
	}
}
