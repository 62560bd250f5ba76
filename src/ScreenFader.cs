using UnityEngine;

/// <summary>
/// The greying effect of a snapshot. Manager enables it after capturing the screen; it fades the
/// full-screen overlay in over fadeTime, then clears the overlay and switches itself off, so the
/// next snapshot can switch it on again.
/// </summary>
public class ScreenFader : MonoBehaviour {
	public UIWidget overlay;
	public float fadeTime = 0.5f;
	private float elapsed;

	void Update () {
		elapsed += Time.deltaTime;
		overlay.alpha = elapsed / fadeTime;
		if (elapsed >= fadeTime) {
			overlay.alpha = 0f;
			elapsed = 0f;
			enabled = false;
		}
	}
}
