using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>Starts the player on a data folder: writes the installed package on the first start,
/// registers the scenes and opens the first one.</summary>
public static class Game
{
	public static void Start(string dataDir)
	{
		Directory.CreateDirectory(dataDir);
		Player.Reset(Path.GetFullPath(dataDir));
		if (!File.Exists(Application.dataPath)) WritePackage(Application.dataPath);
		I2.Loc.LocalizationManager.Languages = new System.Collections.Generic.List<string> { "English", "Russian" };
		Player.RegisterScene("Start", Scenes.FirstScene);
		Player.RegisterScene("Main", Scenes.MainScene);
		Player.RegisterScene("Loader", Scenes.LoaderScene);
		Player.RegisterScene("ARScene", Scenes.ARScene);
		Player.RegisterScene("ARDemoScene", Scenes.ARDemoScene);
		Player.RegisterScene("Localisation", Scenes.LocalisationScene);
		Player.LoadNow("Start");
	}

	/// <summary>The installed package: a silent clip per name in AudioClipsArray for the built-in
	/// languages (6 s for a story page's narration, 1 s for a line), and blank tracker data.</summary>
	static void WritePackage(string path)
	{
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create)) {
			byte[] line = SilentMp3(1f), story = SilentMp3(6f);
			foreach (string language in new[] { "ru", "en" }) {
				foreach (string name in new AudioClipsManager().AudioClipsArray) Write(zip, "assets/Languages/" + language + "/" + name + ".mp3", name.Contains("Scene") ? story : line);
			}
			Write(zip, "assets/QCAR/Princess.dat", new byte[0]);
			Write(zip, "assets/QCAR/Princess.xml", new byte[0]);
		}
	}

	static void Write(ZipArchive zip, string entry, byte[] data)
	{
		using (Stream s = zip.CreateEntry(entry).Open()) s.Write(data, 0, data.Length);
	}

	/// <summary>MPEG-1 Layer III frames, 128 kbit/s at 44.1 kHz, with no audio data: silence.</summary>
	public static byte[] SilentMp3(float seconds)
	{
		const int frameSize = 417;
		int frames = (int)System.Math.Ceiling(seconds * 44100 / 1152);
		byte[] data = new byte[frames * frameSize];
		for (int i = 0; i < frames; i++) {
			data[i * frameSize] = 0xff;
			data[i * frameSize + 1] = 0xfb;
			data[i * frameSize + 2] = 0x90;
		}
		return data;
	}
}
