// Stand-in for the Unity engine's player loop: the messages it sends to scripts (Awake, OnEnable,
// Start, FixedUpdate, Update), coroutines, Invoke timers, delayed Destroy and a plain physics step.
// Engine is not a Unity class: the host calls Engine.Frame for each frame and Engine.Reset for a
// new launch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	class Timer {
		internal MonoBehaviour owner;
		internal string method;
		internal Object target;
		internal float due, repeat;
	}

	internal static List<GameObject> objects = new List<GameObject>();
	internal static HashSet<GameObject> kept = new HashSet<GameObject>();
	internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
	static List<Timer> timers = new List<Timer>();
	static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	public static void Reset () {
		foreach (GameObject go in objects.ToArray()) DestroyNow(go);
		timers.Clear();
		coroutines.Clear();
		Time.time = Time.realtimeSinceStartup = 0;
		Time.timeScale = 1;
		Application.quit = false;
		Input.Reset();
	}

	public static void Frame () {
		Time.unscaledDeltaTime = 1 / 60f;
		Time.realtimeSinceStartup += Time.unscaledDeltaTime;
		Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (MonoBehaviour behaviour in Live()) {
			if (behaviour.live && !behaviour.started) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
		}
		if (Time.deltaTime > 0) {
			Send("FixedUpdate");
			foreach (GameObject go in objects.ToArray()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body && go.activeInHierarchy) body.Step(Time.deltaTime);
			}
		}
		Send("Update");
		foreach (var coroutine in coroutines.ToArray()) {
			if (coroutines.Contains(coroutine) && !coroutine.Value.MoveNext()) coroutines.Remove(coroutine);
		}
		RunTimers();
		Input.EndFrame();
	}

	static MonoBehaviour[] Live () {
		return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.live).ToArray();
	}

	static void Send (string message) {
		foreach (MonoBehaviour behaviour in Live()) {
			if (behaviour.live && behaviour.started) Call(behaviour, message);
		}
	}

	// Calls a script's method by name, private ones too; a numeric argument is converted to the
	// parameter's type. A script without the method is passed over.
	internal static void Call (MonoBehaviour behaviour, string name, object value = null) {
		Type type = behaviour.GetType();
		if (!methods.TryGetValue((type, name), out MethodInfo method)) {
			method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			methods[(type, name)] = method;
		}
		if (method == null) return;
		object[] args = null;
		ParameterInfo[] parameters = method.GetParameters();
		if (parameters.Length == 1) {
			Type wanted = parameters[0].ParameterType;
			args = new[] { value != null && !wanted.IsInstanceOfType(value) && value is IConvertible ? Convert.ChangeType(value, wanted) : value };
		}
		method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	// Awake once and OnEnable for scripts whose object has become active; scripts of an object
	// that has become inactive stop their coroutines.
	internal static void Refresh (GameObject go) {
		foreach (Component component in go.components.ToArray()) {
			if (!(component is MonoBehaviour behaviour)) continue;
			if (go.activeInHierarchy && !behaviour.awoken) {
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			bool wanted = go.activeInHierarchy && behaviour.enabled;
			if (wanted && !behaviour.live) {
				behaviour.live = true;
				Call(behaviour, "OnEnable");
			} else if (!wanted && behaviour.live) {
				behaviour.live = false;
				coroutines.RemoveAll(c => ReferenceEquals(c.Key, behaviour));
			}
		}
		foreach (Transform child in go.transform) Refresh(child.gameObject);
	}

	internal static void Later (MonoBehaviour owner, string method, Object target, float delay, float repeat) {
		timers.Add(new Timer { owner = owner, method = method, target = target, due = Time.time + delay, repeat = repeat });
	}

	internal static void Cancel (MonoBehaviour owner, string method) {
		timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && (method == null || t.method == method));
	}

	// Invoke and Destroy run on scaled time, so they wait while timeScale is 0.
	static void RunTimers () {
		foreach (Timer timer in timers.ToArray()) {
			while (timers.Contains(timer) && timer.due <= Time.time) {
				if (timer.repeat < 0) timers.Remove(timer);
				else timer.due += timer.repeat;
				if (timer.method == null) DestroyNow(timer.target as GameObject);
				else Call(timer.owner, timer.method);
			}
		}
	}

	internal static void DestroyNow (GameObject go) {
		if (!go) return;
		foreach (Transform child in go.transform) DestroyNow(child.gameObject);
		go.transform.Attach(null);
		objects.Remove(go);
		kept.Remove(go);
		foreach (Component component in go.components) Forget(component);
		go.destroyed = true;
	}

	static void Forget (Component component) {
		component.destroyed = true;
		component.live = false;
		timers.RemoveAll(t => ReferenceEquals(t.owner, component));
		coroutines.RemoveAll(c => ReferenceEquals(c.Key, component));
	}
}

public static class Time {
	public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
	public static float timeScale = 1;
	public static float fixedDeltaTime = 1 / 60f;
}

public static class Application {
	public static int targetFrameRate;
	// Set by Quit; the host ends when it is set.
	public static bool quit;
	// The scenes that LoadLevel builds, registered by the host under their names.
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

	public static void LoadLevel (string name) {
		if (!levels.TryGetValue(name, out Action build)) {
			Debug.Log("Level '" + name + "' is not registered");
			return;
		}
		foreach (GameObject go in Engine.objects.ToArray()) {
			if (go.transform.parent == null && !Engine.kept.Contains(go)) Engine.DestroyNow(go);
		}
		build();
	}

	public static void Quit () {
		Debug.Log("Application.Quit");
		quit = true;
	}

	public static void OpenURL (string url) {
		Debug.Log("OpenURL: " + url);
	}
}

}
