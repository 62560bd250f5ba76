/*
 * Moves and animates one character in the fifth turnip scene by polling GameServer's shared scene
 * and state on each physics step. Reset or first start clears its flags, animator flags and
 * pending timers, and puts it back at its start pose. The first SceneStart frame schedules a pull
 * at 3 s and a finish at 16 s. After the finish it slides toward lower x until it passes 250.6.
 */
using UnityEngine;

public class BabaFifthSceneController : MonoBehaviour {

	public Animator anim;
	private bool StartScene=false;
	private bool FinishAll=false;


	void FixedUpdate ()
	{
		if (GameServer._instance.scene==GameScene.SceneFifthTurnip) {
			// In FixedUpdate, deltaTime is the fixed step. At 0.02 s this is 2.6 units a step, so
			// the slide from x 450.6 to 250.6 takes about 77 steps.
			float step = Time.deltaTime *130f;
			if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
				anim.SetBool ("cry", false);
				anim.SetBool ("run", false);
				anim.SetBool ("pull", false);

				StartScene=false;
				// Drops every pending Invoke, so an interrupted run cannot fire its pull or finish
				// after a restart.
				CancelInvoke();
				FinishAll=false;

				this.transform.position = new Vector3 (450.6f, 67.1f, -1432.3f);
				this.transform.localEulerAngles = new Vector3(0f,180f,0f);

			}
			if (GameServer._instance.state == GameState.SceneStop) {
				this.transform.localEulerAngles = new Vector3(0f,180f,0f);
				StartScene=false;
				anim.SetBool ("cry", false);
				anim.SetBool ("run", false);
				anim.SetBool ("pull", false);
			}

			if (GameServer._instance.state == GameState.SceneStart) {
				if (!StartScene)
				{
					StartScene = true;
					this.transform.localEulerAngles = new Vector3(0f,270f,0f);
					Invoke("StartPushAction",3.0f);
					Invoke("StoptPushAction",16f);
				}
			}
			// This check sits outside the state checks. Once FinishAll is set, the slide goes on
			// through SceneStop until a reset clears the flag.
			if(this.transform.position.x > 250.6f && FinishAll){
				this.transform.position = new Vector3 (this.transform.position.x - step, 
				                                       this.transform.position.y, 
				                                       this.transform.position.z);
			}
		}else{
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
	}
	
	
	void StoptPushAction(){
		FinishAll = true;
	}
	void StartPushAction(){
		
		this.transform.localEulerAngles = new Vector3(0f,180f,0f);
		anim.SetBool ("run", false);
		anim.SetBool ("pull", true);
	}
}
