/*
 * Plays a timed hit for one character in the second chicken scene by polling GameServer's shared
 * scene and state on each physics step. Reset and first start clear the animator flags, the guard
 * and all pending timers, but leave the rotation. Stop also faces it to y 180.
 */
using UnityEngine;

public class BabaSecondChikenSceneController : MonoBehaviour
{
	public Animator anim;
	private bool StartScene=false;
	
	void  FixedUpdate ()
	{
		if (GameServer._instance.scene==GameScene.SceneSecondChiken) {
					
					if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
						anim.SetBool ("cry", false);
							anim.SetBool ("walk", false);
								anim.SetBool ("pull", false);
			anim.SetBool ("hit", false);
			
			StartScene=false;
			CancelInvoke();
						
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
				// The hit lasts 4 s. At 2.5 s it turns to y 90 and sets hit; at 6.5 s it clears
				// hit and faces y 180.
				Invoke("StartHitAction",2.5f);
				Invoke("StoptHitAction",6.5f);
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

	}
	void StartHitAction(){
		this.transform.localEulerAngles = new Vector3(0f,90f,0f);
		anim.SetBool ("hit", true);
	}
}
