using UnityEngine;

public class BabaController : MonoBehaviour
{
	// Update is called once per frame
	void  Update ()
	{
		// The branch is empty, so this component has no effect on any frame.
		if (GameServer._instance.scene==GameScene.SceneFirstTurnip) {
		
		}
		
	}
}
