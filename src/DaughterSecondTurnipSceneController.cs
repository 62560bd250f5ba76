/*
 * Moves and animates the daughter in the second turnip scene from FixedUpdate, polling the shared
 * GameServer scene and state each physics step. On the first step of a start, three timers are
 * scheduled: walking begins at 13 seconds, pulling at 15, and the pull ends at 23. Between the
 * walk and pull timers she steps toward x 330 and z -1465, gated by the StartWalk and StartPush
 * flags the callbacks set. Reset or first start restores her start pose and flags.
 */
using UnityEngine;

public class DaughterSecondTurnipSceneController : MonoBehaviour {    
	public float speed = 5;
	public Animator anim;
	private bool StartScene = false;
	bool StartWalk = false;
    bool StartPush = false;

	void FixedUpdate() {
	 
         if (GameServer._instance.scene == GameScene.SceneSecondTurnip) {
             // Distance per step on each axis; for example, speed 5 at a 0.02 s step gives 0.1
             // units.
             float move = Time.deltaTime * speed;
             if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
                 anim.SetBool("walk",false);
                 anim.SetBool("pull",false);
                StartWalk = false;
                StartScene = false;
                CancelInvoke();
                StartPush = false;
                 // While the state stays Reset or SceneFirstStart, she is put back at the start pose
                 // every step.
                 transform.position = new Vector3(287.1f , 79.3f , -1268.2f);
                 transform.localEulerAngles = new Vector3(0, 180, 0);
             }

             if (GameServer._instance.state == GameState.SceneStop) {
                 transform.localEulerAngles = new Vector3(0, 180, 0);
                 anim.SetBool("walk",false);
                 anim.SetBool("pull",false);
             }
            
             if (GameServer._instance.state == GameState.SceneStart) {

                 if (StartScene == false) {
                        StartScene = true;
                        Invoke("StartWalkAction",13f);
                        Invoke("StartPushAction",15f);
				        Invoke("StoptPushAction",23f);
                 }
			

				    // Both axes use the same step and each stops at its own bound, so she moves
				    // diagonally until one bound is reached. Once StartPush is set at 15 seconds,
				    // all movement stops even if neither bound was reached.
				    if (transform.position.x < 330 && StartScene == true  && StartWalk == true && StartPush == false) {
					    anim.SetBool("walk",true);
					    transform.localEulerAngles = new Vector3(0, 180, 0);
					    transform.position = new Vector3(transform.position.x+move, transform.position.y, transform.position.z);
				    }
				
				    if (transform.position.z > -1465 && StartScene == true  && StartWalk == true && StartPush == false) {
					    transform.position = new Vector3(transform.position.x, transform.position.y,transform.position.z-move);
				    }
                
             }
	 	
         }else{			
			// Leaving the scene cancels the pending walk, pull and release timers.
			CancelInvoke("StartWalkAction");
			CancelInvoke("StartPushAction");
			CancelInvoke("StoptPushAction");
		}
		

        
    }
	void StoptPushAction() {		
		anim.SetBool("pull", false);
		transform.localEulerAngles = new Vector3(0, 270, 0);
	}

    void StartWalkAction() {
		StartWalk = true;
		anim.SetBool("walk", true);
		anim.SetBool("pull", false);
	}

    void StartPushAction() {
        StartPush = true;
		anim.SetBool("walk",false);
		anim.SetBool("pull",true);
		transform.localEulerAngles = new Vector3(0, 180, 0);
	}
}
