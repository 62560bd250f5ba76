using UnityEngine;

public class BabaPuzzleSceneController : MonoBehaviour
{

	public Animator anim;


	// Update is called once per frame
	void  Update ()
	{
		// Clears run every frame in the puzzle scene, or while no scene is chosen.
		if (GameServer._instance.scene==GameScene.ScenePuzzle || GameServer._instance.scene==GameScene.zero) {
						anim.SetBool ("run", false);
				}
	}
}
