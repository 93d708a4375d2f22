/*
 * Runs the game from text: Main passes its arguments to Launch, then reads standard input one line
 * at a time and hands each line to Command until input ends or Application.quit is set. Launch
 * resets the engine, sets the device and the screen, registers both game scenes with the chosen
 * control script and builds the first scene. Command splits a line into words, Run dispatches on
 * the first word and advances the engine by whole frames through Frames, and every reply ends with
 * the Status line read from the live ElvoniaTools and Menu objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the host's part for the scripts, as Unity does in a build. It builds the first
/// scene, registers a scene for each game controller, runs 60 frames a second of game time and
/// takes commands from standard input, one a line, printing the game's state after each.
/// </summary>
public static class Host {

	const string usage = "usage: example [ZombieJetpack|SmellyDog] [--device MODEL] [--control Boost2D|Jump2D|JumpFloat2D]";
	static readonly string[] controls = { "Boost2D", "Jump2D", "JumpFloat2D" };

	public static int Main (string[] args) {
		try {
			Launch(args);
		} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException) {
			// A flag without its value makes args[++i] index past the end, and an unknown control
			// throws ArgumentException; both print the message and the usage and exit with 1
			// before any command is read.
			Console.WriteLine(e.Message+"\n"+usage);
			return 1;
		}
		string line;
		while (!Application.quit && (line = Console.ReadLine())!=null) Console.WriteLine(Command(line));
		return 0;
	}

	public static void Launch (params string[] args) {
		string game = "ZombieJetpack";
		string device = "PC";
		string control = null;
		for (int i = 0; i<args.Length; i++) {
			// ++i consumes the word after a flag; any other word is taken as the game, so the last
			// one wins: "SmellyDog --device X ZombieJetpack" runs ZombieJetpack.
			if (args[i]=="--device") device = args[++i];
			else if (args[i]=="--control") control = args[++i];
			else game = args[i];
		}
		control = control ?? (game=="SmellyDog" ? "Jump2D" : "Boost2D");
		if (!controls.Contains(control)) throw new ArgumentException("unknown control: "+control);
		Engine.Reset();
		SystemInfo.deviceModel = device;
		Screen.width = 1280;
		Screen.height = 720;
		// The scenes are only registered here; each lambda builds its scene when
		// Application.LoadLevel is called with that name, using the control chosen above.
		Application.levels["ZombieJetpack"] = () => Scenes.Game(typeof(ZombieJetpack), control);
		Application.levels["SmellyDog"] = () => Scenes.Game(typeof(SmellyDog), control);
		Scenes.Toolkit(game);
	}

	public static string Command (string line) {
		// Runs of spaces are dropped, so a blank line gives no words, no report and only the
		// status line.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string report = null;
		try {
			if (words.Length>0) report = Run(words);
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			// A missing argument indexes past words and a value that does not parse fails here;
			// both become one report line instead of ending the host.
			report = "missing or bad value: "+line;
		}
		return (report==null ? string.Empty : report+"\n")+Status();
	}

	static string Run (string[] words) {
		switch (words[0]) {
		case "wait":
			// "wait 0.5" runs 30 frames.
			Frames(Seconds(words[1]));
			return null;
		case "click":
			// Only buttons on active objects are found, matched by the GameObject's name.
			eUIButton button = Object.FindObjectsOfType(typeof(eUIButton)).Cast<eUIButton>().FirstOrDefault(b => b.name==words[1]);
			if (button==null) return "no active button "+words[1];
			button.gameObject.SendMessage("OnPress", true);
			// One frame runs between press and release, and one runs after the release so its
			// effects show in the status.
			Frames(1);
			button.gameObject.SendMessage("OnPress", false);
			Frames(1);
			return null;
		case "hold":
			Input.SetMouse(true);
			Frames(Seconds(words[1]));
			Input.SetMouse(false);
			return null;
		case "key":
			if (!Enum.TryParse(words[1], out KeyCode key)) return "unknown key "+words[1];
			Input.SetKey(key, true);
			// A key is held at least one frame: "key Space 0" holds one frame, "key Space 0.5"
			// holds 30.
			Frames(words.Length>2 ? Math.Max(1, Seconds(words[2])) : 1);
			Input.SetKey(key, false);
			return null;
		case "axis":
			Input.axes[words[1]] = float.Parse(words[2], CultureInfo.InvariantCulture);
			Frames(1);
			return null;
		case "pad":
			Input.joysticks.Add(words[1]);
			Frames(1);
			return null;
		case "hit":
		case "enter":
			GameObject player = GameObject.Find("Player");
			GameObject other = GameObject.Find(words[1]);
			// If both objects are missing, only Player is reported.
			if (!player || !other) return "no active object "+(player ? words[1] : "Player");
			if (words[0]=="hit") {
				// The message goes straight to the player's scripts; no physics contact takes
				// place.
				player.SendMessage("OnCollisionEnter2D", new Collision2D(other));
			} else {
				Collider2D trigger = other.GetComponent<Collider2D>();
				if (!trigger) return words[1]+" is not a trigger";
				player.SendMessage("OnTriggerEnter2D", trigger);
			}
			Frames(1);
			return null;
		case "screen":
			Screen.width = int.Parse(words[1]);
			Screen.height = int.Parse(words[2]);
			Frames(1);
			return null;
		case "inspect":
			return Inspect(words[1]);
		}
		return "unknown command "+words[0];
	}

	static void Frames (int count) {
		// Stops early once quit is set, so no frame runs after Application.Quit.
		for (int i = 0; i<count && !Application.quit; i++) Engine.Frame();
	}

	static int Seconds (string seconds) {
		// Seconds become frames at 60 a second, rounded: 0.51 gives 30.6, so 31 frames.
		return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture)*60);
	}

	static string Inspect (string name) {
		GameObject go = GameObject.Find(name);
		if (!go) return "no active object "+name;
		string text = name+" at "+go.transform.position;
		foreach (Component component in go.GetComponents<Component>()) {
			text += "\n  "+component.GetType().Name;
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				// Skips fields declared by MonoBehaviour or its bases, such as enabled, so each
				// script lists only its own fields.
				if (field.DeclaringType.IsAssignableFrom(typeof(MonoBehaviour))) continue;
				object value = field.GetValue(component);
				if (value is Array array) value = "["+string.Join(",", array.Cast<object>())+"]";
				// Newlines are escaped so that each component stays on one output line.
				text += " "+field.Name+"="+(value+string.Empty).Replace("\n", "\\n");
			}
		}
		return text;
	}

	static string Status () {
		ElvoniaTools tools = Object.FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		Menu menu = Object.FindObjectOfType(typeof(Menu)) as Menu;
		// Lists the entries of Menu.menus whose own object is active, by name.
		string shown = menu ? string.Join(",", menu.menus.Where(m => m && m.gameObject.activeSelf).Select(m => m.name)) : string.Empty;
		return "state="+tools.state+" score="+tools.score+" best="+tools.bestScore+" menus="+shown+(Application.quit ? " (quit)" : string.Empty);
	}
}
