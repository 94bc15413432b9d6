// Test support: each launch starts the game afresh in this process (the engine's world and the game's
// statics), on the test's own PlayerPrefs file, and plays the player's commands through the example.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Launch {
	/// <summary>
	/// A fresh file per instance, so tests never read each other's saved progress.
	/// </summary>
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	// a launch after the first one (the first goes to the tutorial battle)
	public static Launch Later() {
		Launch launch = new Launch();
		// The path must point at this launch's file before the flag is saved, or the flag lands in
		// whichever file was used last.
		PlayerPrefs.path = launch.prefs;
		PersistentData.setAlreadyLaunched();
		return launch;
	}

	public string Start(string commands = "") {
		EngineHost.Reset();
		resetStatics();
		PlayerPrefs.path = prefs;
		return Play(commands, Player.Start);
	}

	public string Play(string commands, Action before = null) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			before?.Invoke();
			// An empty string, or a trailing newline, still sends one empty command.
			foreach (string line in commands.Split('\n')) {
				Player.Command(line);
			}
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static Dictionary<FieldInfo, object> initial;

	// as a new process has them: the values the type initializers gave (all immutable in the game)
	static void resetStatics() {
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new[] { typeof(PlayerProfile).Assembly, typeof(Player).Assembly, typeof(IABAndroidManager).Assembly }) {
				foreach (Type type in assembly.GetTypes()) {
					// Open generic types have no static values to read; types in a namespace are
					// left as they are.
					if (type.IsGenericTypeDefinition || type.Namespace != null) {
						continue;
					}
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Constants and readonly fields are skipped because they cannot be written
						// back.
						if (!field.IsLiteral && !field.IsInitOnly) {
							initial[field] = field.GetValue(null);
						}
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial) {
			field.Key.SetValue(null, field.Value);
		}
	}
}
