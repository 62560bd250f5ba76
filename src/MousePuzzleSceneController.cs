/*
 * Runs the mouse back and forth along z in both puzzle scenes with the walk animation on. She
 * moves toward -1050 facing 180 degrees, then toward -200 facing 0; RunFront records the current
 * direction.
 */
using UnityEngine;

public class MousePuzzleSceneController : MonoBehaviour {    
	public float speed = 5;
	public Animator anim;
	public bool RunFront;
	
	void FixedUpdate() {

        if (GameServer._instance.scene == GameScene.ScenePuzzle || GameServer._instance.scene == GameScene.ScenePuzzleFruits) {

            float move = Time.deltaTime * speed;
			anim.SetBool("walk",true);
			
			if(this.transform.position.z > -1050 && RunFront == false){				
				this.transform.position = new Vector3(this.transform.position.x , this.transform.position.y , this.transform.position.z - move);
				this.transform.localEulerAngles = new Vector3(0, 180, 0);
			}
			if(this.transform.position.z < -200 && RunFront == true){				
				this.transform.position = new Vector3(this.transform.position.x , this.transform.position.y , this.transform.position.z + move);
				this.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			
			// The direction flips only after a step has carried z past a bound, so z can overshoot
			// -200 or -1050 by up to one step before reversing.
			if(this.transform.position.z > -200 && RunFront == true){
				RunFront = false;
			}
			if(this.transform.position.z < -1050 && RunFront == false){
				RunFront = true;
			}
			
        }

    }

}
