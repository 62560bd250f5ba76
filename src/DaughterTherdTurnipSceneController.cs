/*
 * Controls the daughter's facing and her walk and pull flags in the third turnip scene, polling
 * the shared GameServer scene and state every frame. Entering SceneStart turns her to 270 degrees
 * and schedules the pull to start after 3 seconds and end after 14. Leaving the scene cancels both
 * timers; reset or first start also cancels them and restores the 180-degree idle pose.
 */
using UnityEngine;

public class DaughterTherdTurnipSceneController : MonoBehaviour {    
	public Animator anim;
	private bool StartScene = false;
	private void Update() {
        if (GameServer._instance.scene == GameScene.SceneTherdTurnip) {
            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
                anim.SetBool("walk",false);
                anim.SetBool("pull",false);
                StartScene = false;
                CancelInvoke();
				transform.localEulerAngles = new Vector3(0, 180, 0);
				
			}

            if (GameServer._instance.state == GameState.SceneStop) {				
				transform.localEulerAngles = new Vector3(0, 180, 0);
				StartScene = false;
				anim.SetBool("walk",false);
				anim.SetBool("pull",false);
            }
            
            // StartScene makes this branch schedule the timers once per start. Reset, first start
            // and SceneStop clear it for the next start.
            if (GameServer._instance.state == GameState.SceneStart && StartScene == false) {					
					StartScene = true;
					transform.localEulerAngles = new Vector3(0, 270, 0);
					Invoke("StartPushAction",3f);
					Invoke("StoptPushAction",14f);				
                
            }
			
			

        }else{
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
    }
	/// <summary>
	/// Ends the pull 14 seconds after the start and turns her back to 270 degrees, the facing the
	/// start gave her.
	/// </summary>
	void StoptPushAction() {		
		anim.SetBool("pull", false);
		transform.localEulerAngles = new Vector3(0, 270, 0);
	}
	void StartPushAction() {
		transform.localEulerAngles = new Vector3(0, 180, 0);
		anim.SetBool("walk", false);
		anim.SetBool("pull", true);
	}

}
