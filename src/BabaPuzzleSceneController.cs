using UnityEngine;

public class BabaPuzzleSceneController : MonoBehaviour
{

	public Animator anim;


	// Update is called once per frame
	void  Update ()
	{
		// Clears run every frame in the puzzle scene and in the demo, the scene before any page is
		// found.
		if (GameServer._instance.scene==GameScene.ScenePuzzle || GameServer._instance.scene==GameScene.SceneDemo) {
						anim.SetBool ("run", false);
				}
	}
}
