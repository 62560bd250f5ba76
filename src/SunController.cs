/*
 * Moves the object around the position recorded in Start, translating by speed per frame
 * horizontally and half that vertically, within XChange and YChange of that start. The
 * movementLeft and movementTop flags pick the direction. They are set when the object comes within
 * 10 units of a horizontal limit or 5 units of a vertical one.
 */
using UnityEngine;

public class SunController : MonoBehaviour {
	public float speed;
	public bool animationStart;
	private bool movementLeft;

	private float StartXPosition;
	private float StartYPosition;

	private bool movementTop = true;
	public int XChange;
	public int YChange;

	// Use this for initialization
	void Start () {
		StartXPosition = transform.position.x;
		StartYPosition = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {




		// Translate moves along the object's own axes by a fixed amount per frame, so the pace
		// depends on frame rate.
		if (transform.position.x > StartXPosition - XChange && movementLeft)
			transform.Translate (-Vector2.right * speed);

		if (transform.position.x < StartXPosition -XChange +10) {
			movementLeft = true;

			}

			if (transform.position.x < StartXPosition + XChange && !movementLeft)
				transform.Translate (Vector2.right * speed);
		
		if (transform.position.x > StartXPosition + XChange - 10) {
			movementLeft = false;
		}

		// TOP 


		if (transform.position.y < StartYPosition +YChange && movementTop)
			transform.Translate (Vector2.up * speed/2);
		
		// With a start y of 100 and YChange of 20, the object rises past 115, the flag turns
		// false, and the move below carries it down until under 85. It therefore bobs between
		// roughly those values.
		if (transform.position.y > StartYPosition +YChange -5) {
			movementTop = false;
		}
		
		if (transform.position.y > StartYPosition - YChange && !movementTop)
			transform.Translate (-Vector2.up * speed/2);
		
		if (transform.position.y < StartYPosition - YChange +5) {
			movementTop = true;
		}
	}
}
