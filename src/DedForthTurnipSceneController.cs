/*
 * Runs one character's pull in the fourth turnip scene and ends it by polling GameServer's shared
 * scene and state each frame. The first SceneStart frame turns it to y 270, with a pull at 3 s and
 * a pull end at 16 s. Once the pull has begun, the shared state goes to SceneStop when the audio
 * player is idle. Reset cancels all timers; leaving the scene cancels the two named ones.
 */
using UnityEngine;

public class DedForthTurnipSceneController : MonoBehaviour
{

	public Animator anim;
	private bool StartScene=false;
	private bool StopCheker = false;


	// Update is called once per frame
	void  Update ()
	{
		if (GameServer._instance.scene==GameScene.SceneForthTurnip) {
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
							this.transform.localEulerAngles = new Vector3(0f,270f,0f);
							Invoke("StartPushAction",3.0f);
							Invoke("StoptPushAction",16f);
			}
			
			// StopCheker is raised by the pull at 3 s, so the scene cannot end earlier, and may
			// end well before 16 s if the audio finishes first.
			if(!AudioClipsManager._instance.checkIfAudioPlayerBusy() && StopCheker){
				GameServer._instance.state = GameState.SceneStop;
			}
		}			
		}else{
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
	}
	/// <summary>
	/// The stop branch does not cancel this timer. If it fires after the scene has stopped, the
	/// stop branch turns the character back to y 180 on the next frame.
	/// </summary>
	void StoptPushAction() {
		
			anim.SetBool ("pull", false);
		this.transform.localEulerAngles = new Vector3(0f,270f,0f);
		
	}
	void StartPushAction(){
		this.transform.localEulerAngles = new Vector3(0f,180f,0f);
		StopCheker = true;
		anim.SetBool ("walk", false);
		anim.SetBool ("pull", true);
	}
}
