/*
 * Parses one input line into a command word, a name and the rest, acts on the scene objects, then
 * advances one frame and reports whether to keep running. The quit, wait and look commands and
 * unknown words return before that frame step; wait does so because Player.Run advances its own
 * frames. Look and Describe turn the active objects into text, one line each.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>The user's actions: each runs, then one frame (wait runs its own frames).</summary>
public static class Commands
{
	/// <summary>Returns false on quit.</summary>
	public static bool Run(string line)
	{
		// The line splits into at most three parts, so the last part keeps its spaces: "type
		// CustomCode two words" sets the value to "two words".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0]) {
		case "quit":
			return false;
		case "wait":
			Player.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			return true;
		case "look":
			Console.Write(Look(arg));
			return true;
		case "tap":
			// Found returns null for a missing object, which the ?. turns into a no-op. The third
			// word names the message sent.
			Found(arg)?.SendMessage(words[2]);
			break;
		case "type":
			Found(arg).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
			break;
		case "key":
			Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			break;
		case "scan":
			// The word close reports the scanner closed; any other word is passed on as the
			// scanned code.
			if (arg == "close") EasyCodeScanner.Closed(); else EasyCodeScanner.Scanned(arg);
			break;
		case "swipe":
			GameObject page = Found(arg);
			page?.GetComponentInParent<UICenterOnChild>().CenterOn(page.transform);
			break;
		case "show":
		case "lose":
			// Pages are matched by TrackableName, the bare page name, so "show turnip2" finds
			// ImageTarget_turnip2.
			Vuforia.TrackableBehaviour target = Player.Objects.Select(o => o.GetComponent<Vuforia.TrackableBehaviour>()).FirstOrDefault(t => t != null && t.TrackableName == arg);
			if (target == null) Console.WriteLine("no page " + arg);
			else target.SetStatus(words[0] == "show" ? Vuforia.TrackableBehaviour.Status.TRACKED : Vuforia.TrackableBehaviour.Status.NOT_FOUND);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return true;
		}
		// A frame runs after the command. Quit may be set during that frame, which ends the loop.
		Player.Frame();
		return !Player.quit;
	}

	static GameObject Found(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>The active objects (or one) with what is visible of them.</summary>
	public static string Look(string name)
	{
		var text = new StringBuilder();
		// The header line appears only when no name is given.
		if (name == null) text.AppendLine("scene " + Player.loadedLevel + ", " + Time.time.ToString("0.00") + " s");
		foreach (GameObject go in Player.Objects) {
			if (go.activeInHierarchy && (name == null || go.name == name)) text.AppendLine(Describe(go));
		}
		return text.ToString();
	}

	public static string Describe(GameObject go)
	{
		var line = new StringBuilder(go.name);
		// Each detail is added only when it carries information: a nonzero position, an alpha
		// other than 1, or a clip that is playing.
		if (go.transform.position != Vector3.zero) line.Append(" pos=" + go.transform.position);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) line.Append(" sprite=" + sprite.spriteName);
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) line.Append(" button=" + button.normalSprite + (button.enabled ? "" : " (disabled)"));
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) line.Append(" text=\"" + label.text + "\"");
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) line.Append(" input=\"" + input.value + "\"");
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) line.Append(" slider=" + slider.value.ToString("0.00"));
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) line.Append(" texture=" + texture.mainTexture.width + "x" + texture.mainTexture.height);
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null && widget.alpha != 1f) line.Append(" alpha=" + widget.alpha.ToString("0.00"));
		TweenPosition tween = go.GetComponent<TweenPosition>();
		if (tween != null) line.Append(" tween=" + (tween.forward ? "to" : "from"));
		Animator anim = go.GetComponent<Animator>();
		if (anim != null) line.Append(" anim=[" + string.Join(",", anim.TrueFlags) + "]");
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying) line.Append(" playing=" + audio.clip.name + (audio.mute ? " (muted)" : ""));
		return line.ToString();
	}
}
