/*
 * Runs one character's timed pulls in the second turnip scene and ends the scene by polling
 * GameServer's shared scene and state each frame. The first SceneStart frame turns it to y 270 and
 * schedules pulls at 3 s and 15 s, with pull ends at 9 s and 23 s. The first pull raises
 * StopCheker. From then on, the shared state goes to SceneStop once the audio player is idle.
 */
using UnityEngine;

public class DedSecondTurnipSceneController : MonoBehaviour
{

	public Animator anim;
	private bool StartScene=false;
	private bool StopCheker = false;


	// Update is called once per frame
	void  Update ()
	{
		if (GameServer._instance.scene==GameScene.SceneSecondTurnip) {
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
							Invoke("StoptPushAction",9f);
							Invoke("StartPushAction",15.0f);
							Invoke("StoptPushAction",23f);
			}
			
			// Because StopCheker is set at 3 s, the scene may stop as soon as the audio goes idle.
			// The later pulls then play only while a clip is still running.
			if(!AudioClipsManager._instance.checkIfAudioPlayerBusy() && StopCheker){
				GameServer._instance.state = GameState.SceneStop;
			}
		}			
		}else{
			// Leaving the scene cancels only these two names. StartScene and StopCheker keep their
			// values until a reset, first start or stop.
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
	}
	void StoptPushAction() {
		
			anim.SetBool ("pull", false);
		this.transform.localEulerAngles = new Vector3(0f,270f,0f);
		
	}
	/// <summary>
	/// Each pull sets StopCheker again; only the first call changes anything.
	/// </summary>
	void StartPushAction(){
		StopCheker = true;
		this.transform.localEulerAngles = new Vector3(0f,180f,0f);
		anim.SetBool ("walk", false);
		anim.SetBool ("pull", true);
	}
}
