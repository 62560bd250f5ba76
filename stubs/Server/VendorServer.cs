// Stand-in for the vendor's servers: the language list and packs, licence activation (which
// always refuses) and the open internet for the connectivity check. Runs on 127.0.0.1; a run points
// the app's HTTP at it with http_proxy, so it answers by path whatever the host name.
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class VendorServer
{
	/// <summary>Bytes a second at which a pack is sent, as over a phone's connection; 0 sends it at once.</summary>
	public static int PackRate;

	/// <summary>Usage: Server --urls http://127.0.0.1:PORT [--packs DIR] [--rate BYTES_A_SECOND]</summary>
	public static void Main(string[] args)
	{
		int rate = System.Array.IndexOf(args, "--rate");
		if (rate >= 0) PackRate = int.Parse(args[rate + 1]);
		int at = System.Array.IndexOf(args, "--packs");
		Build(args, at >= 0 ? args[at + 1] : "packs").Run();
	}

	public static WebApplication Build(string[] args, string packsDir)
	{
		WebApplication app = WebApplication.CreateBuilder(args).Build();
		// The app's built-in languages, as its own list has them, then one entry per pack.
		var builtIn = new[] { new { id = "en", name = "English", link = " " }, new { id = "ru", name = "Russian", link = " " } };
		app.MapGet("/api/langs", (HttpRequest request) => Results.Json(new {
			langs = builtIn.Concat(Directory.GetFiles(packsDir, "*.zip").Select(Path.GetFileNameWithoutExtension).OrderBy(id => id).Select(id => new {
				id,
				name = EnglishName(id),
				link = "http://" + request.Host + "/langs/" + id + ".zip"
			}))
		}));
		app.MapGet("/langs/{file}", async (string file, HttpResponse response) => {
			string path = Path.Combine(packsDir, Path.GetFileName(file));
			if (!File.Exists(path)) return Results.NotFound();
			if (PackRate == 0) return Results.File(Path.GetFullPath(path), "application/zip");
			byte[] data = File.ReadAllBytes(path);
			response.ContentType = "application/zip";
			response.ContentLength = data.Length;
			// A tenth of a second's worth at a time.
			int chunk = System.Math.Max(1, PackRate / 10);
			for (int at = 0; at < data.Length; at += chunk) {
				await response.Body.WriteAsync(data, at, System.Math.Min(chunk, data.Length - at));
				await response.Body.FlushAsync();
				await System.Threading.Tasks.Task.Delay(100);
			}
			return Results.Empty;
		});
		app.MapPost("/api/activate", () => Results.Json(new { status = "2", msg = "Нет такого серийного номера" }));
		app.MapFallback((HttpRequest request) => request.Method == "GET" ? Results.Text("<html>online</html>") : Results.NotFound());
		return app;
	}

	static string EnglishName(string id)
	{
		try {
			return CultureInfo.GetCultureInfo(id).EnglishName;
		} catch (CultureNotFoundException) {
			return id;
		}
	}
}
