// Stand-ins for the phone plug-ins: EasyCodeScanner (the QR scanner), ScreenshotManager (gallery
// saving), AndroidSocialGate (share sheet), AndroidToast, ZipUtil (on System.IO.Compression) and
// I2 Localization's LocalizationManager. What the phone would show is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;

public static class EasyCodeScanner
{
	public static event Action<string> OnScannerMessage;
	public static event Action<string> OnScannerEvent;
	public static event Action<string> OnDecoderMessage;

	public static void Initialize() { }

	internal static void Reset() { OnScannerMessage = OnScannerEvent = OnDecoderMessage = null; }

	public static void launchScanner(bool showUI, string message, int symbols, bool forceLandscape)
	{
		Debug.Log("Phone scanner opened: " + message);
	}

	/// <summary>The phone's scanner read a code.</summary>
	public static void Scanned(string code) { Player.Raise(OnScannerMessage, code); }

	/// <summary>The user closed the phone's scanner.</summary>
	public static void Closed() { Player.Raise(OnScannerEvent, "EVENT_CLOSED"); }
}

public static class ScreenshotManager
{
	public static event Action<string> ImageFinishedSaving;

	internal static void Reset() { ImageFinishedSaving = null; }

	public static string GalleryPath { get { return Path.Combine(Application.persistentDataPath, "..", "Gallery"); } }

	public static IEnumerator SaveExisting(byte[] bytes, string fileName, bool callback)
	{
		Directory.CreateDirectory(GalleryPath);
		string path = Path.GetFullPath(Path.Combine(GalleryPath, fileName + ".png"));
		File.WriteAllBytes(path, bytes);
		yield return null;
		if (callback) Player.Raise(ImageFinishedSaving, path);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Debug.Log("Share sheet: " + caption + " / " + message + " / image " + texture.width + "x" + texture.height);
	}
}

public static class AndroidToast
{
	public static void ShowToastNotification(string text, int duration) { Debug.Log("Toast: " + text); }
}

public static class ZipUtil
{
	public static void Unzip(string zipFilePath, string location) { ZipFile.ExtractToDirectory(zipFilePath, location, true); }
}

namespace I2.Loc
{
	public static class LocalizationManager
	{
		/// <summary>The interface languages, as the host lists them.</summary>
		public static List<string> Languages = new List<string>();
		public static string CurrentLanguage { get; set; }

		public static bool HasLanguage(string language, bool allowDiscardingRegion, bool initialize) { return Languages.Contains(language); }
	}
}
