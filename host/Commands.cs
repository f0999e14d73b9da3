using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The typed commands: each one injects input or runs frames the way a player's hand and the
/// clock would, or prints what the screen and the saved progress show.
/// </summary>
public static class Commands
{
	static Dictionary<string, int> held = new Dictionary<string, int>();
	static int nextFinger = 1;

	/// <summary>
	/// Runs one command line; false once the run should end.
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "quit":
			return false;
		case "wait":
			Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "tap":
			if (Touch(arg, 0)) {
				Engine.Step();
				Input.TouchUp(0);
				Engine.Step();
			}
			break;
		case "press":
			if (Touch(arg, nextFinger)) {
				held[arg] = nextFinger++;
				Engine.Step();
			}
			break;
		case "release":
			if (held.TryGetValue(arg, out int finger)) {
				held.Remove(arg);
				Input.TouchUp(finger);
				Engine.Step();
			}
			break;
		case "swipe":
			Swipe(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			Engine.Step();
			Engine.Step();
			break;
		case "pause":
			Engine.ApplicationPause(true);
			break;
		case "resume":
			Engine.ApplicationPause(false);
			break;
		case "show":
			Show();
			break;
		case "prefs":
			if (File.Exists(Engine.PrefsPath))
				foreach (string pref in File.ReadAllLines(Engine.PrefsPath))
					Engine.Print(pref);
			break;
		default:
			Engine.Print("unknown command: " + words[0]);
			break;
		}
		return !Engine.QuitRequested;
	}

	/// <summary>
	/// Puts a finger down on the screen point whose ray from the camera named Camera hits the
	/// centre of the active object's collider.
	/// </summary>
	static bool Touch(string name, int finger)
	{
		GameObject target = GameObject.Find(name);
		GameObject cam = GameObject.Find("Camera");
		if (target == null || target.collider == null || cam == null) {
			Engine.Print("nothing to tap named " + name);
			return false;
		}
		Vector3 at = target.collider.bounds.center - cam.transform.position;
		Input.TouchDown(finger, new Vector2(at.x + Screen.width / 2f, at.y + Screen.height / 2f));
		return true;
	}

	static void Swipe(float dx)
	{
		Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.TouchDown(0, from);
		Engine.Step();
		for (int i = 1; i <= 5; i++) {
			Input.TouchMove(0, from + new Vector2(dx * i / 5f, 0f));
			Engine.Step();
		}
		Input.TouchUp(0);
		Engine.Step();
	}

	static void Show()
	{
		Engine.Print("scene " + Application.loadedLevel);
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy)
				continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
				Engine.Print(Engine.PathOf(go) + ": \"" + label.text + "\"");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled)
				Engine.Print(Engine.PathOf(go) + ": [" + sprite.spriteName + "]");
		}
	}
}
