/*
 * Walks one character across the second turnip scene, then runs timed pulls, by polling
 * GameServer's shared scene and state on each physics step. Reset or first start clears all flags
 * and timers and puts it at (-7.7, 79.3, -1362.2) facing y 180. The first SceneStart frame
 * schedules a walk at once, pulls at 3.5 s and 15 s, and pull ends at 9 s and 23 s. Movement
 * happens only while walking has begun and no pull has started.
 */
using UnityEngine;

public class BabaSecondSceneController : MonoBehaviour
{

	public Animator anim;
	private bool StartScene=false;
	private bool StartWalk=false;
	private bool StartPush=false;
	public float speed = 5.0f;


	void FixedUpdate ()
	{
		if (GameServer._instance.scene==GameScene.SceneSecondTurnip) {
					// With speed 5 and a 0.02 s fixed step, this is 0.1 units a step.
					float step = Time.deltaTime * speed;
					if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
							anim.SetBool ("cry", false);
							anim.SetBool ("run", false);
							anim.SetBool ("pull", false);
			StartWalk=false;
			StartScene=false;
			CancelInvoke();
			StartPush=false;

						this.transform.position = new Vector3 (-7.7f, 79.3f, -1362.2f);
						this.transform.localEulerAngles = new Vector3(0f,180f,0f);
					}
					// Stop leaves StartScene, StartPush and the pending timers as they are, unlike
					// reset. Movement halts only because it is coded inside the SceneStart branch.
					if (GameServer._instance.state == GameState.SceneStop) {
			this.transform.localEulerAngles = new Vector3(0f,180f,0f);

			anim.SetBool ("run", false);
			anim.SetBool ("pull", false);
	


					}


					if (GameServer._instance.state == GameState.SceneStart) {
			if (!StartScene)
			{StartScene=true;
				Invoke("StartWalkAction",0f);
				Invoke("StartPushAction",3.5f);
				Invoke("StoptPushAction",9.0f);
				Invoke("StartPushAction",15.0f);
				Invoke("StoptPushAction",23f);
				}
			
						// The x and z moves have separate bounds, so the path runs diagonally
						// until one bound is reached. StartPush is set at 3.5 s and only reset
						// clears it, so walking ends at the first pull. At 0.1 units a step, that
						// is about 17.5 units on each axis, far short of x 450.
						if (this.transform.position.x < 450f && StartScene && StartWalk && !StartPush) {
				anim.SetBool ("run", true);
				this.transform.localEulerAngles = new Vector3(0f,90f,0f);
								this.transform.position = new Vector3 (this.transform.position.x + step,
				                                       this.transform.position.y, 
				                                       this.transform.position.z);
							}
				if (this.transform.position.z > -1450f && StartScene && StartWalk && !StartPush ) {
					                                       
					                                       this.transform.position = new Vector3 (this.transform.position.x, 
					                                       this.transform.position.y, 
					                                       this.transform.position.z-step);
				}
						

				}
		}else{
			CancelInvoke("StartWalkAction");
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
	}
	/// <summary>
	/// Only clears pull and turns to y 270. StartPush stays true, so walking does not resume.
	/// </summary>
	void StoptPushAction() {
		
			anim.SetBool ("pull", false);
		this.transform.localEulerAngles = new Vector3(0f,270f,0f);
		
	}
void StartWalkAction() {
		StartWalk=true;
			anim.SetBool ("run", true);
				
		}

void StartPushAction(){
		StartPush=true;
		anim.SetBool ("run", false);
		anim.SetBool ("pull", true);
	this.transform.localEulerAngles = new Vector3(0f,180f,0f);
		}



}
