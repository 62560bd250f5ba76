/*
 * Plays the mouse's part in the third chicken scene from FixedUpdate, polling the shared
 * GameServer scene and state. A start walks her left toward x 380, hits at 2 seconds and finishes
 * at 4. She then walks off toward x -166 while the egg turns and is swapped for the broken one.
 * Reset or first start restores her pose, her flags and the egg.
 */
using UnityEngine;

public class MouseTherdChikenSceneController : MonoBehaviour {    
	public float speed = 5;
	public Animator anim;
	private bool StartScene = false;
	bool StartWalk = false;
    bool StartPush = false;
	bool FinishAll = false;
	public GameObject egg;
	public GameObject brokenEgg;
	
	void FixedUpdate() {
		 
	 
	 
        if (GameServer._instance.scene == GameScene.SceneTherdChiken) {
           float move = Time.deltaTime * speed;
            if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
                anim.SetBool("walk",false);
                anim.SetBool("pull",false);
                StartWalk = false;
                StartScene = false;
                CancelInvoke();
                StartPush = false;
				FinishAll = false;
				brokenEgg.SetActive(false);
				egg.SetActive(true);
				transform.position = new Vector3(850.3f , 72.3f , -1186.7f);
				transform.localEulerAngles = new Vector3(0, 148, 0);
				egg.transform.localEulerAngles = new Vector3(-90, 0, 0);
            }

            // Stop cancels the timers but leaves StartScene set, so a later SceneStart schedules
            // nothing until a reset or first start clears it.
            if (GameServer._instance.state == GameState.SceneStop) {
              transform.localEulerAngles = new Vector3(0, 180, 0);
                CancelInvoke();
                anim.SetBool("walk",false);
                anim.SetBool("pull",false);
            }


            if (GameServer._instance.state == GameState.SceneStart) {
			
                if (StartScene == false) {
                        StartScene = true;
                        Invoke("StartWalkAction",0f);
                        Invoke("StartHitAction",2f);
				        Invoke("StoptHitAction",4f);
                }

				// The walk-in ends when x reaches 380 or when the hit timer sets StartPush at 2
				// seconds, whichever comes first.
				if(transform.position.x > 380 && StartScene == true  && StartWalk == true && StartPush == false){										
					transform.localEulerAngles = new Vector3(0, -90, 0);
					transform.position = new Vector3(transform.position.x-move, transform.position.y,transform.position.z);
				}
            
				if(transform.position.x > -166 && FinishAll == true){
					transform.position = new Vector3(transform.position.x-move, transform.position.y,transform.position.z);
				}
				
				// Unity reports the -90 start angle as 270, so each step adds 3 degrees until the
				// angle wraps past 360 to below 90, about 30 steps. The next check then swaps in
				// the broken egg.
				if(egg.transform.localEulerAngles.x > 90 && FinishAll == true){
					egg.transform.localEulerAngles = new Vector3(egg.transform.localEulerAngles.x+3, 0,0);
				}
				
				if(egg.transform.localEulerAngles.x < 90 && FinishAll == true){
					brokenEgg.SetActive(true);
					egg.SetActive(false);
				}
				
                // After the finish, the audio check is polled every step; on the first step it
                // reports idle, this controller ends the scene itself by writing SceneStop.
                if(!AudioClipsManager._instance.checkIfAudioPlayerBusy() && FinishAll == true){
				 GameServer._instance.state = GameState.SceneStop;
			    }
            }
	 	
        }else{
			CancelInvoke("StartWalkAction");
			CancelInvoke("StartHitAction");
			CancelInvoke("StoptHitAction");
		}
		

        
    }
	/// <summary>
	/// Setting FinishAll starts both the exit walk and the egg sequence in FixedUpdate.
	/// </summary>
	void StoptHitAction() {		
		FinishAll = true;
		anim.SetBool("walk", true);
		anim.SetBool("hit", false);
		 transform.localEulerAngles = new Vector3(0, -90, 0);
	}

	void StartWalkAction() {
		StartWalk = true;
		anim.SetBool("walk", true);
		anim.SetBool("hit", false);
	}

    void StartHitAction() {
        StartPush = true;
		anim.SetBool("walk",false);
		anim.SetBool("hit",true);
		transform.localEulerAngles = new Vector3(0, 180, 0);
	}
}
