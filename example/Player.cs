// The Unity player's part: registers the scene builders, loads MainMenu, runs frames and delivers
// the player's taps, touches and collisions; `screen` prints the active labels and popups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player {
	/// <summary>
	/// The finger's last position, kept between touch commands: a began touch puts it at the screen
	/// centre, and each later moved or ended touch adds its delta, so moves count from the last
	/// began.
	/// </summary>
	static Vector2 touchPosition;

	/// <summary>
	/// The builders are registered before LoadLevel so the load can find them, and the host then
	/// runs for one second before any command is read.
	/// </summary>
	public static void Start() {
		EngineHost.RegisterScene("MainMenu", Scenes.MainMenu);
		EngineHost.RegisterScene("*", Scenes.Battle);
		Application.LoadLevel("MainMenu");
		EngineHost.Run(1f);
	}

	public static void Command(string line) {
		// Splitting with RemoveEmptyEntries makes runs of spaces harmless; a blank line or a line
		// starting with # returns before it is echoed.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return;
		}
		Console.WriteLine("> " + string.Join(" ", w));
		switch (w[0]) {
			// The optional third word is a 1-based index among the active matches, so "tap Fire 2"
			// taps the second object that find returns for Fire.
			case "tap": tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
			case "touch": touch(w); break;
			case "hit": hit(w[1]); break;
			// The invariant culture makes "0.5" parse as half a second whatever the machine's
			// locale is.
			case "wait": EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
			case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
			case "screen": screen(); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	/// <summary>
	/// Returns the n-th (1-based) active object with this name; for example, with 2 matches and n =
	/// 3 it prints "no active object X 3" and returns null, and the callers then do nothing.
	/// </summary>
	static GameObject find(string name, int n) {
		List<GameObject> found = EngineHost.FindAll(name);
		if (found.Count < n) {
			Console.WriteLine("no active object " + name + (n > 1 ? " " + n : ""));
			return null;
		}
		return found[n - 1];
	}

	// NGUI's OnClick (UIButtonMessage) or a 3D collider's OnMouseDown, then the finger's release (a touch
	// ended); a switched-off collider takes no tap
	static void tap(string name, int n) {
		GameObject go = find(name, n);
		if (go == null) {
			return;
		}
		// Only a collider that exists and is switched off blocks the tap; an object without any
		// collider still gets both messages.
		if (go.collider != null && !go.collider.enabled) {
			Console.WriteLine(name + " does not respond");
		} else {
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			// After the messages, a finger lift (Ended, screen centre, zero delta) is set for code
			// that reads Input's touches.
			Input.SetTouches(new Touch(TouchPhase.Ended, new Vector2(Screen.width / 2, Screen.height / 2), new Vector2(0, 0)));
		}
		// The host runs for 0.1 s even when the tap was refused.
		EngineHost.Run(0.1f);
	}

	static void touch(string[] w) {
		// Any word other than began or moved counts as ended.
		TouchPhase phase = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
		// A delta is read only when both x and y are given; "touch moved 10" moves by (0, 0).
		Vector2 delta = w.Length > 3 ? new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)) : new Vector2(0, 0);
		// Trace: "touch began" puts the finger at (W/2, H/2), and "touch moved 10 -5" then moves
		// it to (W/2+10, H/2-5).
		touchPosition = phase == TouchPhase.Began ? new Vector2(Screen.width / 2, Screen.height / 2) : new Vector2(touchPosition.x + delta.x, touchPosition.y + delta.y);
		Input.SetTouches(new Touch(phase, touchPosition, delta));
		EngineHost.Step();
	}

	// the bullets in flight collide with the object (at its position); each side gets OnCollisionEnter
	static void hit(string name) {
		GameObject target = find(name, 1);
		if (target == null) {
			return;
		}
		Transform body = target.transform;
		// Climbs to the nearest ancestor that has a collider; if none has one, body is the root
		// and the Physics.IsIgnored check below is skipped.
		while (body.collider == null && body.parent != null) {
			body = body.parent;
		}
		// The one contact sits at the named object's position (not the body's), with an up normal,
		// and both sides of every collision share it.
		ContactPoint[] contacts = { new ContactPoint(target.transform.position, Vector3.up) };
		int count = 0;
		foreach (Bullet bullet in Object.FindObjectsOfType<Bullet>().ToList()) {
			// !bullet uses Unity's Object truth test, so a bullet destroyed by an earlier message
			// in this loop is skipped, as is any bullet whose collision with the body Physics is
			// told to ignore.
			if (!bullet || !bullet.gameObject.activeInHierarchy || (body.collider != null && bullet.collider != null && Physics.IsIgnored(bullet.collider, body.collider))) {
				continue;
			}
			count++;
			// Each side is sent a Collision naming the other side's object.
			bullet.SendMessage("OnCollisionEnter", new Collision(body.gameObject, contacts), SendMessageOptions.DontRequireReceiver);
			body.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet.gameObject, contacts), SendMessageOptions.DontRequireReceiver);
		}
		// count is the number of bullets that were sent the message, whether or not any handler
		// reacted.
		Console.WriteLine(count + " bullet(s) hit " + name);
		EngineHost.Step();
	}

	static void screen() {
		Console.WriteLine("level: " + Application.loadedLevelName);
		// Full screens (guiScreenBase) are left out, and "(Clone)" is stripped so that instances
		// print under their prefab names.
		foreach (popupBase popup in Object.FindObjectsOfType<popupBase>()) {
			if (popup.gameObject.activeInHierarchy && !(popup is guiScreenBase)) {
				Console.WriteLine("popup: " + popup.name.Replace("(Clone)", ""));
			}
		}
		foreach (Collider button in Object.FindObjectsOfType<Collider>()) {
			// Only colliders with no UILabel in their children are printed as buttons; labelled
			// ones show up through the label loop below.
			if (button.gameObject.activeInHierarchy && button.GetComponentsInChildren<UILabel>().Length == 0) {
				Console.WriteLine("button: " + EngineHost.PathOf(button.transform).Replace("(Clone)", ""));
			}
		}
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>()) {
			if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text)) {
				Console.WriteLine(EngineHost.PathOf(label.transform).Replace("(Clone)", "") + ": " + label.text);
			}
		}
	}
}
