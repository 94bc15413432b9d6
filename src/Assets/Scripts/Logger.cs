using UnityEngine;

// Game log: prints through Debug.Log.
public class Logger {
	public static void Log(string message) {
		Debug.Log(message);
	}
}
