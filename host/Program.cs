// The example that does Unity's part: builds the scenes, runs the frame loop, and reads a user's
// actions from standard input, one a line (see README.md).
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Game.Start(args.Length > 0 ? args[0] : "data");
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null) {
			try {
				if (!Commands.Run(line)) break;
			} catch (Exception e) {
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
		}
	}
}
