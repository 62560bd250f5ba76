/*
 * Drives the daughter's facing and her walk and pull animator flags in the fourth turnip scene,
 * polling the shared GameServer scene and state every frame. A start schedules the pull to begin
 * after 3 seconds and end after 16 through Invoke timers, and leaving the scene cancels both.
 * Reset, first start and stop return her to the 180-degree idle pose.
 */
using UnityEngine;

public class DaughterForthTurnipSceneController : MonoBehaviour {    
	public Animator anim;
	private bool StartScene = false;
	private void Update() {
        if (GameServer._instance.scene == GameScene.SceneForthTurnip) {
            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
				
				anim.SetBool("walk",false);
				anim.SetBool("pull",false);
				StartScene = false;
				// Cancels every pending Invoke on this component, so a reset mid-scene drops the
				// timers from the previous start.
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
            // and SceneStop clear it, so the next SceneStart schedules them again.
            if (GameServer._instance.state == GameState.SceneStart && StartScene == false) {
				StartScene = true;
				transform.localEulerAngles = new Vector3(0, 270, 0);
				Invoke("StartPushAction",3f);
				Invoke("StoptPushAction",16f);
                
            }
			
			

        }else{
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}
    }
	/// <summary>
	/// Timer callback run 16 seconds after the start: it ends the pull and turns her back to 270
	/// degrees.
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
