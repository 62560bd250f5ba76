/*
 * Sets one character's animator for the third chicken scene from GameServer's shared scene and
 * state, polled each frame. Reset and first start clear all four flags.
 */
using UnityEngine;

public class BabaTherdChikenSceneController : MonoBehaviour {
	public Animator anim;
	

	// Update is called once per frame
	void  Update ()
	{
		if (GameServer._instance.scene==GameScene.SceneTherdChiken) {
					if (GameServer._instance.state == GameState.SceneReset || GameServer._instance.state == GameState.SceneFirstStart) {
							anim.SetBool ("cry", false);
							anim.SetBool ("walk", false);
							anim.SetBool ("pull", false);
			anim.SetBool ("hit", false);

					}
					if (GameServer._instance.state == GameState.SceneStop) {
							// In stop, cry is switched on rather than off, and it is set again
							// every frame while the state holds.
							anim.SetBool ("cry", true);
							anim.SetBool ("walk", false);
							anim.SetBool ("pull", false);
						anim.SetBool ("hit", false);
					}
		}
	}
}
