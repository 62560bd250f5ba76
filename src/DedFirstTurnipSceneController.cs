/*
 * Walks one character into place, pulls, and ends the first turnip scene by polling GameServer's
 * shared scene and state on each physics step. Reset or first start puts it at (620, 78.8,
 * -1050.6) facing y 180 and clears its flags. On start it walks from 5 s, pulls from 8 s, then
 * sets the shared state to SceneStop once the audio player is idle. In stop it walks back toward x
 * 400.
 */
using UnityEngine;

public class DedFirstTurnipSceneController : MonoBehaviour
{
	// the animator to help control the animations
	public Animator anim;
	public float speed = 5.0f;


	private bool StartScene=false;
	private bool StartWalk=false;
	private bool StartPush=false;
	
	void FixedUpdate ()
	{
		if (GameServer._instance.scene==GameScene.SceneFirstTurnip) {
					// With speed 5 and a 0.02 s fixed step, step is 0.1 units.
					float step = Time.deltaTime * speed;
					if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
							anim.SetBool ("cry", false);
							anim.SetBool ("walk", false);
							anim.SetBool ("pull", false);
		StartWalk=false;
		StartScene=false;
		StartPush=false;
			
						this.transform.position = new Vector3 (620f, 78.8f, -1050.6f);
						this.transform.localEulerAngles = new Vector3(0f,180f,0f);
					}
					if (GameServer._instance.state == GameState.SceneStop) {
							// Cleared so the next SceneStart schedules the walk and pull timers
							// again. StartWalk and StartPush stay set until a reset.
							StartScene=false;
			
							// Walks back in -x facing y 270 until x reaches 400, then stands idle
							// facing y 180. From about x 622 that is 222 units, some 2220 steps at
							// 0.1.
							if (this.transform.position.x > 400f) {
									this.transform.position = new Vector3 (this.transform.position.x - step, 
						                                       this.transform.position.y, 
						                                       this.transform.position.z);
									this.transform.localEulerAngles = new Vector3(0f,270f,0f);
				
				anim.SetBool ("cry", false);
				anim.SetBool ("walk", true);
			anim.SetBool ("pull", false);
							}else{
			this.transform.localEulerAngles = new Vector3(0f,180f,0f);
				anim.SetBool ("cry", false);
				anim.SetBool ("walk", false);
			anim.SetBool ("pull", false);
			}
					}


					if (GameServer._instance.state == GameState.SceneStart) {
			if (!StartScene)
			{StartScene=true;
				Invoke("StartWalkAction",5.0f);
				Invoke("StartPushAction",8.0f);
				
				}
			
						// Starting from x 620, the x bound of 622 is reached after about 20 steps.
						// The z move runs until the pull at 8 s, about 3 s or roughly 15 units,
						// far short of z -1455.
						if (this.transform.position.x < 622f && StartScene && StartWalk && !StartPush) {
				anim.SetBool ("walk", true);
				this.transform.localEulerAngles = new Vector3(0f,180f,0f);
								this.transform.position = new Vector3 (this.transform.position.x + step,
				                                       this.transform.position.y, 
				                                       this.transform.position.z);
							}
				if (this.transform.position.z > -1455f && StartScene && StartWalk && !StartPush ) {
					                                       
					                                       this.transform.position = new Vector3 (this.transform.position.x, 
					                                       this.transform.position.y, 
					                                       this.transform.position.z-step);
				}
						// This controller advances the shared state. Once the pull has begun and
						// no clip is playing, it moves the scene to SceneStop, which starts the
						// walk back.
						if(StartScene && StartWalk && StartPush && !AudioClipsManager._instance.checkIfAudioPlayerBusy()) {
							GameServer._instance.state = GameState.SceneStop;
						}

				}
		}else{
			CancelInvoke("StartWalkAction");
			CancelInvoke("StartPushAction");
		}
	}
void StartWalkAction() {
		StartWalk=true;
			anim.SetBool ("walk", true);
				
		}

void StartPushAction(){
		StartPush=true;
		anim.SetBool ("walk", false);
		anim.SetBool ("pull", true);
		}
	

}
