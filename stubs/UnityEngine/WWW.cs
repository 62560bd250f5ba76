// Stand-in for UnityEngine.WWW and WWWForm: file://, jar:file://PACKAGE!/ENTRY and http:// (GET, or
// POST of the form's fields) run in the background; isDone, progress, bytes, text and error follow.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		readonly string url;
		readonly Task<byte[]> transfer;
		string failure;
		long received, expected;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			// Player.transfers has no counterpart in Unity; it counts transfers still running, and
			// the finally in Fetch lowers it again.
			System.Threading.Interlocked.Increment(ref Player.transfers);
			transfer = Task.Run(() => Fetch(form));
		}

		public bool isDone { get { return transfer.IsCompleted; } }
		public float progress { get { return isDone ? 1f : expected > 0 ? (float)received / expected : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && failure == null ? transfer.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>The clip is named after the file, and its length comes from its MP3 frames.</summary>
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			// threeD and stream are ignored here, unlike Unity, which uses them for 3D sound and
			// streaming playback.
			return AudioClip.FromMp3(Path.GetFileNameWithoutExtension(url), bytes);
		}

		byte[] Fetch(WWWForm form)
		{
			try {
				if (url.StartsWith("file://")) return File.ReadAllBytes(url.Substring(7));
				if (url.StartsWith("jar:file://")) {
					string[] parts = url.Substring(11).Split("!/", 2);
					using (ZipArchive zip = ZipFile.OpenRead(parts[0])) {
						ZipArchiveEntry entry = zip.GetEntry(parts[1]);
						if (entry == null) throw new FileNotFoundException(url);
						using (Stream s = entry.Open()) return ReadAll(s);
					}
				}
				var client = new HttpClient();
				HttpResponseMessage answer = form == null
					? client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result
					: client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				if ((int)answer.StatusCode >= 400) throw new HttpRequestException((int)answer.StatusCode + " " + answer.ReasonPhrase);
				expected = answer.Content.Headers.ContentLength ?? 0;
				return ReadAll(answer.Content.ReadAsStream());
			} catch (Exception e) {
				failure = (e is AggregateException a ? a.InnerException : e).Message;
				return null;
			} finally {
				System.Threading.Interlocked.Decrement(ref Player.transfers);
			}
		}

		byte[] ReadAll(Stream s)
		{
			var result = new MemoryStream();
			byte[] buffer = new byte[16384];
			int n;
			while ((n = s.Read(buffer, 0, buffer.Length)) > 0) {
				result.Write(buffer, 0, n);
				received += n;
			}
			return result.ToArray();
		}
	}
}
