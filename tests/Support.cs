using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host's player on a new data folder, as a user at its standard input would.</summary>
public static class App
{
	public static string Start(string dataDir = null)
	{
		dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
		Game.Start(dataDir);
		return dataDir;
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	/// <summary>Start, then wait for the first scene to open Main.</summary>
	public static void StartAtMain()
	{
		Start();
		Do("wait 3.1");
	}

	public static GameObject Obj(string name) { return Player.Objects.First(o => o.name == name); }

	public static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }

	public static bool Active(string name) { return Obj(name).activeInHierarchy; }

	public static string Playing(string name)
	{
		AudioSource audio = Get<AudioSource>(name);
		return audio.isPlaying ? audio.clip.name : null;
	}

	/// <summary>What the lines print.</summary>
	public static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try {
			Do(lines);
		} finally {
			Console.SetOut(console);
		}
		return text.ToString();
	}
}

/// <summary>The vendor-server stand-in, started once in-process on a free loopback port; all HTTP
/// goes to it through the proxy settings.</summary>
public static class Vendor
{
	static WebApplication server;
	public static readonly string PacksDir = Path.Combine(Path.GetTempPath(), "packs-" + Guid.NewGuid().ToString("N"));
	public static string Url { get; private set; }

	public static void Start()
	{
		if (server == null) {
			Directory.CreateDirectory(PacksDir);
			server = VendorServer.Build(new[] { "--urls", "http://127.0.0.1:0" }, PacksDir);
			server.StartAsync().Wait();
			Url = server.Urls.First();
		}
		Proxy(Url);
	}

	/// <summary>Points HTTP at a proxy address: the stand-in, or a closed port for no internet.</summary>
	public static void Proxy(string url)
	{
		HttpClient.DefaultProxy = new WebProxy(url);
		WebRequest.DefaultWebProxy = new WebProxy(url);
	}
}
