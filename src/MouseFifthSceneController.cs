/*
 * Moves and animates the mouse in the fifth turnip scene from FixedUpdate by polling the shared
 * GameServer scene and state. A start schedules walking at 1.2 seconds, pulling at 3.2 and a
 * finish at 16. Until the pull begins, she walks toward x 54 and z -1450. After the finish, she
 * slides back along x toward -150. Reset or first start restores the start pose and clears every
 * flag.
 */
using UnityEngine;

public class MouseFifthSceneController : MonoBehaviour {    
	public float speed = 5;
	public Animator anim;
	private bool StartScene = false;
	bool StartWalk = false;
    bool StartPush = false;
	bool FinishAll = false;
	
	void FixedUpdate() {
		 
	 
        if (GameServer._instance.scene == GameScene.SceneFifthTurnip) {
           // The step is fixed at 130 units per second whatever speed holds; at a 0.02 s step that
           // is 2.6 units.
           float move = Time.deltaTime * 130;
            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
                anim.SetBool("walk",false);
                anim.SetBool("pull",false);
                StartWalk = false;
                StartScene = false;
                CancelInvoke();
                StartPush = false;
				FinishAll = false;
				transform.position = new Vector3(-120 , 69.3f , -1240.2f);
					transform.localEulerAngles = new Vector3(0, 148, 0);
            }

            if (GameServer._instance.state == GameState.SceneStop) {
              transform.localEulerAngles = new Vector3(0, 180, 0);
                anim.SetBool("walk",false);
                anim.SetBool("pull",false);
            }
            
            if (GameServer._instance.state == GameState.SceneStart) {
				

                if (StartScene == false) {
                        StartScene = true;
                        Invoke("StartWalkAction",1.2f);
                        Invoke("StartPushAction",3.2f);
				        Invoke("StoptPushAction",16f);
                }
				
				if(transform.position.x < 54 && StartScene == true  && StartWalk == true && StartPush == false){
					anim.SetBool("walk",true);
					transform.localEulerAngles = new Vector3(0, 90, 0);
					transform.position = new Vector3(transform.position.x+move, transform.position.y,transform.position.z);
				}
				
				if(transform.position.z > -1450 && StartScene == true  && StartWalk == true && StartPush == false){
					transform.position = new Vector3(transform.position.x, transform.position.y,transform.position.z-move);
				}
				
				Debug.Log("mouse transform.position.x"+transform.position.x);
             }
			// This runs in any state of this scene, not only SceneStart, so after the finish she
			// keeps moving left until x reaches -150 or a reset clears FinishAll.
			if(transform.position.x > -150 && FinishAll == true){
					transform.position = new Vector3(transform.position.x-move, transform.position.y,transform.position.z);
				}
	 	
         }else{			
			CancelInvoke("StartWalkAction");
			CancelInvoke("StoptPushAction");
			CancelInvoke("StartPushAction");
		}

    }
	/// <summary>
	/// Only sets FinishAll, which the exit movement in FixedUpdate reads; the animator flags stay
	/// as the pull left them.
	/// </summary>
	void StoptPushAction() {		
		FinishAll = true;
	}

	void StartWalkAction() {
		StartWalk = true;
		anim.SetBool("walk", true);
	}

    void StartPushAction() {
        StartPush = true;
		anim.SetBool("walk",false);
		anim.SetBool("pull",true);
		transform.localEulerAngles = new Vector3(0, 180, 0);
	}

	
}
