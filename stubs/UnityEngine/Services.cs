// Stand-in for the Unity engine's services that the scripts use: input (fed by the host), saved
// preferences (kept in a file), device and screen, resources (text files under Resources/ beside
// the program), the log, URL escaping, and Social, the stand-in for the sign-in and leaderboard
// service, which signs in at once and keeps the scores reported to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public enum KeyCode { Escape, Pause, Return, UpArrow, DownArrow, LeftArrow, RightArrow, JoystickButton0, JoystickButton1 }

public static class Input {
	static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
	static bool mouseHeld, mousePressed;
	// Fed by the host: axis values and the connected gamepads.
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static List<string> joysticks = new List<string>();

	public static bool GetKey (KeyCode key) { return held.Contains(key); }
	public static bool GetKeyDown (KeyCode key) { return pressed.Contains(key); }
	public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
	public static bool GetMouseButtonDown (int button) { return button == 0 && mousePressed; }
	public static float GetAxis (string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
	public static string[] GetJoystickNames () { return joysticks.ToArray(); }

	// The host presses and releases keys and the mouse button; a press counts as "down" for one frame.
	public static void SetKey (KeyCode key, bool down) {
		if (down && held.Add(key)) pressed.Add(key);
		if (!down) held.Remove(key);
	}

	public static void SetMouse (bool down) {
		mousePressed = down && !mouseHeld;
		mouseHeld = down;
	}

	internal static void EndFrame () {
		pressed.Clear();
		mousePressed = false;
	}

	internal static void Reset () {
		held.Clear();
		EndFrame();
		mouseHeld = false;
		axes.Clear();
		joysticks.Clear();
	}
}

public static class PlayerPrefs {
	// The file that keeps the values from one launch to the next.
	public static string path = "PlayerPrefs.txt";

	public static int GetInt (string key, int defaultValue = 0) {
		return Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
	}

	public static void SetInt (string key, int value) {
		Dictionary<string, string> values = Read();
		values[key] = value.ToString();
		File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
	}

	static Dictionary<string, string> Read () {
		var values = new Dictionary<string, string>();
		if (File.Exists(path)) {
			foreach (string line in File.ReadAllLines(path)) {
				string[] pair = line.Split('=', 2);
				if (pair.Length == 2) values[pair[0]] = pair[1];
			}
		}
		return values;
	}
}

public static class SystemInfo {
	public static string deviceModel = "PC";
}

public static class Screen {
	public static int width = 1280, height = 720;
}

public static class Resources {
	public static Object Load (string path) {
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
		return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
	}
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine(message); }
}

public class WWW {
	public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode(s); }
}

public class LocalUser {
	public bool authenticated;

	public void Authenticate (Action<bool> callback) {
		authenticated = true;
		callback(true);
	}
}

public static class Social {
	public static LocalUser localUser = new LocalUser();
	static readonly List<string> scores = new List<string>();

	public static void ReportScore (long score, string board, Action<bool> callback) {
		if (localUser.authenticated) scores.Add(board + ": " + score);
		callback(localUser.authenticated);
	}

	public static void ShowLeaderboardUI () {
		Debug.Log("Leaderboard:\n" + string.Join("\n", scores));
	}
}

}
