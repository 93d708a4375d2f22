// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the scripts call, plus what the host needs. Positions
// compose by translation and rotations by their Euler angles, which is all a 2D scene needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string objectName = "";
	internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }

	// A destroyed object counts as null, as in the engine.
	public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
	public static bool operator == (Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public override bool Equals (object o) { return ReferenceEquals(this, o); }
	public override int GetHashCode () { return base.GetHashCode(); }
	public override string ToString () { return name; }

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		var copies = new Dictionary<Object, Object>();
		GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, copies);
		foreach (Object clone in copies.Values) {
			if (clone is Component component) Repoint(component, copies);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		// The copy is always activated here; Unity gives the clone the original's active state, so
		// an inactive template yields an inactive clone.
		copy.SetActive(true);
		return copies[original];
	}

	static GameObject Copy (GameObject source, Dictionary<Object, Object> copies) {
		// The copy keeps the source's name; Unity appends "(Clone)" to the name of the root copy.
		GameObject copy = new GameObject(source.name);
		copy.active = false;
		copy.tag = source.tag;
		copies[source] = copy;
		copies[source.transform] = copy.transform;
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.localRotation = source.transform.localRotation;
		copy.transform.localScale = source.transform.localScale;
		foreach (Component component in source.components) {
			if (component is Transform) continue;
			// Fields are copied shallowly, so a list or array is shared with the original; Unity's
			// clone gets its own copy of serialized lists and arrays.
			Component clone = (Component)component.MemberwiseClone();
			clone.gameObject = copy;
			clone.awoken = clone.started = clone.live = false;
			copy.components.Add(clone);
			copies[component] = clone;
		}
		foreach (Transform child in source.transform) {
			GameObject childCopy = Copy(child.gameObject, copies);
			childCopy.active = child.gameObject.active;
			childCopy.transform.Attach(copy.transform);
		}
		return copy;
	}

	// References from a copied script to objects inside the copied hierarchy point to the copies.
	static void Repoint (Component clone, Dictionary<Object, Object> copies) {
		for (Type type = clone.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (field.GetValue(clone) is Object value && copies.TryGetValue(value, out Object copy)) field.SetValue(clone, copy);
			}
		}
	}

	/// <summary>
	/// A component passed here is not removed, since the timer destroys only GameObjects; Unity's
	/// Destroy removes a component as well.
	/// </summary>
	public static void Destroy (Object obj, float t = 0) {
		Engine.Later(null, null, obj, t, -1);
	}

	public static void DontDestroyOnLoad (Object target) {
		Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
		while (root.parent != null) root = root.parent;
		Engine.kept.Add(root.gameObject);
	}

	public static Object FindObjectOfType (Type type) {
		Object[] found = FindObjectsOfType(type);
		return found.Length > 0 ? found[0] : null;
	}

	public static Object[] FindObjectsOfType (Type type) {
		var found = new List<Object>();
		foreach (GameObject go in Engine.objects.ToArray()) {
			if (go.activeInHierarchy) found.AddRange(go.components.FindAll(type.IsInstanceOfType));
		}
		return found.ToArray();
	}
}

public sealed class GameObject : Object {
	public string tag = "Untagged";
	internal bool active = true;
	internal List<Component> components = new List<Component>();
	public readonly Transform transform;

	public GameObject (string name) {
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Engine.objects.Add(this);
	}

	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive (bool value) {
		active = value;
		Engine.Refresh(this);
	}

	public static GameObject Find (string name) {
		return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
	}

	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent (Type type) {
		foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
			if (GetComponent(required.type) == null) AddComponent(required.type);
		}
		Component component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		// As the engine's serialiser does, public strings, lists and arrays start empty, not null.
		foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (field.GetValue(component) != null) continue;
			if (field.FieldType == typeof(string)) field.SetValue(component, "");
			else if (field.FieldType.IsArray) field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(component, Activator.CreateInstance(field.FieldType));
		}
		components.Add(component);
		Engine.Refresh(this);
		return component;
	}

	public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }
	public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }

	public T GetComponentInChildren<T> () where T : Component {
		T[] found = GetComponentsInChildren<T>();
		return found.Length > 0 ? found[0] : null;
	}

	public T[] GetComponentsInChildren<T> () where T : Component {
		var found = new List<T>();
		if (!activeInHierarchy) return found.ToArray();
		foreach (Component component in components) {
			if (component is T t) found.Add(t);
		}
		foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
		return found.ToArray();
	}

	public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

	/// <summary>
	/// The options are ignored: with RequireReceiver Unity logs an error when no script has the
	/// method, while here a missing method is passed over silently.
	/// </summary>
	public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		if (!activeInHierarchy) return;
		foreach (Component component in components.ToArray()) {
			if (component is MonoBehaviour behaviour) Engine.Call(behaviour, methodName, value);
		}
	}

	public void BroadcastMessage (string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

	public void BroadcastMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		SendMessage(methodName, value, options);
		foreach (Transform child in transform) {
			if (!child.gameObject.destroyed) child.gameObject.BroadcastMessage(methodName, value, options);
		}
	}
}

public class Component : Object {
	internal bool awoken, started, live;

	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	public bool useGUILayout = true;

	public void Invoke (string methodName, float time) { Engine.Later(this, methodName, null, time, -1); }
	public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.Later(this, methodName, null, time, repeatRate); }
	public void CancelInvoke () { Engine.Cancel(this, null); }
	public void CancelInvoke (string methodName) { Engine.Cancel(this, methodName); }

	public void StartCoroutine (string methodName) {
		StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
	}

	public void StartCoroutine (IEnumerator routine) {
		if (routine.MoveNext()) Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
	}

	public static void print (object message) { Debug.Log(message); }
}

public class Transform : Component, IEnumerable {
	Transform parentTransform;
	readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRotation : new Quaternion { eulerAngles = parentTransform.rotation.eulerAngles + localRotation.eulerAngles }; }
		set { localRotation = parentTransform == null ? value : new Quaternion { eulerAngles = value.eulerAngles - parentTransform.rotation.eulerAngles }; }
	}

	public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

	// A new parent keeps the world position and rotation.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Attach(value);
			position = worldPosition;
			rotation = worldRotation;
			Engine.Refresh(gameObject);
		}
	}

	internal void Attach (Transform newParent) {
		if (parentTransform != null) parentTransform.children.Remove(this);
		parentTransform = newParent;
		if (newParent != null) newParent.children.Add(this);
	}

	public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
}

}
