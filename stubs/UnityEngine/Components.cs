// Stand-in for the Unity engine's built-in components and assets that the scripts use: a plain
// 2D body (velocity and gravity into position, no collisions), sound, sprites, particles, the
// camera, and the data types of collisions. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float angularVelocity;
	public bool isKinematic;
	public float gravityScale = 1;
	public float mass = 1;

	public void AddForce (Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
	public void AddTorque (float torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }

	internal void Step (float deltaTime) {
		// Only gravity and velocity move the body; unlike Unity, nothing collides and no collision
		// messages are sent.
		if (isKinematic) return;
		velocity += new Vector2(0, -9.81f * gravityScale * deltaTime);
		transform.position += (Vector3)(velocity * deltaTime);
		transform.localRotation.eulerAngles.z += angularVelocity * deltaTime;
	}
}

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
	public float volume = 1;

	/// <summary>
	/// The body is empty, so nothing is heard; Unity plays the clip.
	/// </summary>
	public void PlayOneShot (AudioClip clip) {
	}
}

public class Renderer : Component {
	public string sortingLayerName = "Default";
	public int sortingOrder;
}

public class SpriteRenderer : Renderer {
	public Color color = Color.white;
}

public class Animator : Behaviour {
	readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

	public void SetBool (string name, bool value) { bools[name] = value; }
}

public class ParticleSystem : Component {
	public float emissionRate = 10;
	public bool enableEmission = true;
}

public class Camera : Behaviour {
	public static Camera main {
		get {
			GameObject go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>());
			return go ? go.GetComponent<Camera>() : null;
		}
	}
}

public class Collider2D : Component {
}

public class Collision2D {
	public readonly GameObject gameObject;
	public readonly Transform transform;

	public Collision2D (GameObject other) {
		gameObject = other;
		transform = other.transform;
	}
}

public class TextAsset : Object {
	public string text;
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class HideInInspector : Attribute {
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public readonly Type type;

	public RequireComponent (Type type) { this.type = type; }
}

}
