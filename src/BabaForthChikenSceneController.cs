/*
 * Sets the crying pose for one character in the fourth chicken scene from GameServer's shared
 * scene and state, polled each frame. Reset and stop clear the flags and face it to y 180. The
 * first SceneStart frame turns cry on.
 */
using UnityEngine;

public class BabaForthChikenSceneController : MonoBehaviour {
	public Animator anim;
	private bool StartScene=false;

	// Update is called once per frame
	void  Update ()
		{
			if (GameServer._instance.scene==GameScene.SceneForthChiken) {
				if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
					anim.SetBool ("cry", false);
					anim.SetBool ("pull", false);

					StartScene=false;

					this.transform.localEulerAngles = new Vector3(0f,180f,0f);

				}
				if (GameServer._instance.state == GameState.SceneStop) {
					this.transform.localEulerAngles = new Vector3(0f,180f,0f);
					StartScene=false;
					anim.SetBool ("cry", false);
					anim.SetBool ("walk", false);
					anim.SetBool ("pull", false);
				}
				
				if (GameServer._instance.state == GameState.SceneStart) {
					// Guard so cry is set once per start; reset, first start and stop clear
					// StartScene, so the next start sets it again.
					if (!StartScene)
					{
						StartScene=true;
						anim.SetBool ("cry", true);
					}

				}	

			}
		}
}
