// Stand-in for NGUI, the UI kit: the widgets' visible state (sprite, text, input value, texture,
// slider value, alpha), the scroll view, centring on a child, position tweens and NGUITools.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIGrid : MonoBehaviour
{
}

/// <summary>Its transform is the scrolled content; ResetPosition moves it back to where it began.</summary>
public class UIScrollView : MonoBehaviour
{
	Vector3 start;
	bool placed;

	void Awake()
	{
		start = transform.position;
		placed = true;
	}

	public void ResetPosition()
	{
		if (placed) transform.position = start;
	}

	public void UpdatePosition() { }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
	public GameObject centeredObject { get; private set; }

	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
	}
}

/// <summary>Play(true) moves its object to `to`, Play(false) back to `from`.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public bool forward { get; private set; }

	public void Play(bool forward)
	{
		this.forward = forward;
		transform.position = forward ? to : from;
	}

	public void ResetToBeginning()
	{
		forward = false;
		transform.position = from;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
