/*
 * Shows the help button near the sun outside the demo scene while the state is first start or
 * stop. In the demo scene or any other state it parks the button at a fixed far-off point.
 */
using UnityEngine;

public class HelpButtonController : MonoBehaviour {
	public float speed;
	public float counter;
	private bool movementLeft;

	public Transform sunTrans;
	float xpos = 322;
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		if (GameServer._instance.scene != GameScene.SceneDemo) {
			if (GameServer._instance.state == GameState.SceneFirstStart || GameServer._instance.state == GameState.SceneStop) {	
				// The button rises by speed each frame, not scaled by frame time, keeping 50 units
				// left of the sun. Once level with the sun, it snaps to 100 units below it and 100
				// toward negative z.
				if (transform.position.y < sunTrans.position.y) {
					transform.position = new Vector3 (sunTrans.position.x-50, transform.position.y + speed, transform.position.z);
				} else {
					transform.position = new Vector3 (sunTrans.position.x-50,sunTrans.position.y-100, sunTrans.position.z-100);

				}

			} else {
				transform.position = new Vector3 (xpos, 100060 , -795);
			}
		} else {
			transform.position = new Vector3 (xpos, 100060 , -795);
		}


	}

}
