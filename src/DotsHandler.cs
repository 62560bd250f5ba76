/*
 * Keeps a row of page-indicator dots in step with a centring grid. Start registers
 * knowWhatIsCenetered as the onCenter callback of the UICenterOnChild on the object named
 * "UIGrid". Each centred child is then matched against items, and the dot at the same index gets
 * the active sprite.
 */
using UnityEngine;
using System.Collections;

public class DotsHandler : MonoBehaviour {


	
	
	private UICenterOnChild myGrid = null;
	public GameObject[] items;
	public GameObject[] dots;
	private Hashtable MyHash = null;
	

	// Use this for initialization
	void Start () {
	

		// Needs an active object named "UIGrid" that carries UICenterOnChild, or this line throws.
		myGrid = GameObject.Find ("UIGrid").GetComponent<UICenterOnChild> ();
		myGrid.onCenter = knowWhatIsCenetered;
		  
	}


	
	/// <summary>
	/// Every call reads items[0] to items[4], so items needs at least five entries. Each branch
	/// resets only the dots beside the new one; for example, centring items[3] makes dots[3] active
	/// and dots[2] and dots[4] plain.
	/// </summary>
	public void knowWhatIsCenetered (GameObject _centerItem){
		if (_centerItem == items [0]) {
			dots [0].GetComponent<UISprite> ().spriteName = "page_control_active";
			dots [1].GetComponent<UISprite> ().spriteName = "page_control";
		}
		
		if (_centerItem == items [1]) {
			dots [0].GetComponent<UISprite> ().spriteName = "page_control";
			dots [1].GetComponent<UISprite> ().spriteName = "page_control_active";
			dots [2].GetComponent<UISprite> ().spriteName = "page_control";
			
		}
		
		if (_centerItem == items [2]) {
			dots [0].GetComponent<UISprite> ().spriteName = "page_control";
			dots [1].GetComponent<UISprite> ().spriteName = "page_control";
			dots [2].GetComponent<UISprite> ().spriteName = "page_control_active";
			dots [3].GetComponent<UISprite> ().spriteName = "page_control";
		}
		
		if (_centerItem == items [3]) {
			dots [2].GetComponent<UISprite> ().spriteName = "page_control";
			dots [3].GetComponent<UISprite> ().spriteName = "page_control_active";
			dots [4].GetComponent<UISprite> ().spriteName = "page_control";
		}
		
		if (_centerItem == items [4]) {
			dots [3].GetComponent<UISprite> ().spriteName = "page_control";
			dots [4].GetComponent<UISprite> ().spriteName = "page_control_active";
		}
	}
}
