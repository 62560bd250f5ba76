// Stand-in for UnityEngine's sound, animation and texture types. There is no sound card or
// renderer: a clip has a name and a length, an AudioSource plays for the clip's length of
// simulated time, ReadPixels reads a blank screen and EncodeToPNG writes a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Channels and stream are ignored and no samples are kept, so the clip holds only its
			// name and a length of samples over frequency. Unity allocates the clip's data.
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		static readonly int[,] bitrates = {
			{ 0, 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448 },
			{ 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384 },
			{ 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 },
			{ 0, 32, 48, 56, 64, 80, 96, 112, 128, 144, 160, 176, 192, 224, 256 },
			{ 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 } };
		static readonly int[] rates = { 44100, 48000, 32000 };

		/// <summary>Length = MPEG audio frames x samples per frame / sample rate; data with no frame
		/// gives length 0.</summary>
		internal static AudioClip FromMp3(string name, byte[] data)
		{
			double seconds = 0;
			int i = 0;
			if (data.Length > 10 && data[0] == 'I' && data[1] == 'D' && data[2] == '3') {
				i = 10 + ((data[6] & 0x7f) << 21 | (data[7] & 0x7f) << 14 | (data[8] & 0x7f) << 7 | (data[9] & 0x7f));
			}
			while (i + 4 <= data.Length) {
				int version = (data[i + 1] >> 3) & 3, layer = (data[i + 1] >> 1) & 3;
				int bitIndex = data[i + 2] >> 4, rateIndex = (data[i + 2] >> 2) & 3, padding = (data[i + 2] >> 1) & 1;
				if (data[i] != 0xff || (data[i + 1] & 0xe0) != 0xe0 || version == 1 || layer == 0 || bitIndex == 0 || bitIndex == 15 || rateIndex == 3) {
					i++;
					continue;
				}
				bool mpeg1 = version == 3;
				int rate = rates[rateIndex] >> (mpeg1 ? 0 : version == 2 ? 1 : 2);
				int row = mpeg1 ? 3 - layer : layer == 3 ? 3 : 4;
				int bitrate = bitrates[row, bitIndex] * 1000;
				int samples = layer == 3 ? 384 : layer == 2 || mpeg1 ? 1152 : 576;
				int size = layer == 3 ? (12 * bitrate / rate + padding) * 4 : samples / 8 * bitrate / rate + padding;
				seconds += (double)samples / rate;
				i += Math.Max(size, 1);
			}
			return new AudioClip { name = name, length = (float)seconds };
		}
	}

	public class AudioSource : Behaviour
	{
		float startedAt;
		bool playing;
		public AudioClip clip;
		public bool mute;

		public bool isPlaying { get { return playing && clip != null && Time.time - startedAt < clip.length; } }

		public void Play()
		{
			playing = clip != null;
			startedAt = Time.time;
		}

		public void Stop() { playing = false; }
	}

	public class Animator : Behaviour
	{
		internal readonly SortedDictionary<string, bool> flags = new SortedDictionary<string, bool>();

		/// <summary>
		/// Any name is stored and read back, whereas Unity has only the parameters of its
		/// controller and warns on an unknown one.
		/// </summary>
		public void SetBool(string name, bool value) { flags[name] = value; }
		public bool GetBool(string name) { return flags.TryGetValue(name, out bool v) && v; }
		public IEnumerable<string> TrueFlags { get { foreach (var f in flags) if (f.Value) yield return f.Key; } }
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>There is no renderer, so the screen read is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Array.Clear(pixels, 0, pixels.Length);
		}

		/// <summary>
		/// The body is empty: Unity uploads the pixels to the graphics card here, but EncodeToPNG
		/// in this stub reads the array directly.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = 0; y < height; y++) {
				raw.WriteByte(0);
				raw.Write(pixels, y * width * 3, width * 3);
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v)
		{
			s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			s.Write(body);
			uint crc = 0xffffffff;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}
}
