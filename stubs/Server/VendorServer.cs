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
	/// <summary>Usage: Server --urls http://127.0.0.1:PORT [--packs DIR]</summary>
	public static void Main(string[] args)
	{
		int at = System.Array.IndexOf(args, "--packs");
		Build(args, at >= 0 ? args[at + 1] : "packs").Run();
	}

	public static WebApplication Build(string[] args, string packsDir)
	{
		WebApplication app = WebApplication.CreateBuilder(args).Build();
		app.MapGet("/api/langs", (HttpRequest request) => Results.Json(new {
			langs = Directory.GetFiles(packsDir, "*.zip").Select(Path.GetFileNameWithoutExtension).OrderBy(id => id).Select(id => new {
				id,
				name = EnglishName(id),
				link = "http://" + request.Host + "/langs/" + id + ".zip"
			})
		}));
		app.MapGet("/langs/{file}", (string file) => {
			string path = Path.Combine(packsDir, Path.GetFileName(file));
			return File.Exists(path) ? Results.File(Path.GetFullPath(path), "application/zip") : Results.NotFound();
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
