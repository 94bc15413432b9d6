// The start: does the Unity player's part (see Player) and reads the player's commands, one a line,
// from FILE or standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Player.Start();
		string line;
		while ((line = input.ReadLine()) != null) {
			Player.Command(line);
		}
		Console.WriteLine(EngineHost.exceptions + " exception(s)");
		return EngineHost.exceptions == 0 ? 0 : 1;
	}
}
