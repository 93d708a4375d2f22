// Stand-in for the Unity engine's value types and maths helpers (Vector2, Vector3, Quaternion,
// Color, Mathf, Random). Quaternion keeps only Euler angles, enough for a 2D scene.
using System;
using System.Globalization;

namespace UnityEngine {

/// <summary>
/// Plain value types and maths helpers; Quaternion holds only Euler angles and no rotation maths.
/// </summary>
public struct Vector2 {
	public float x, y;

	public Vector2 (float x, float y) { this.x = x; this.y = y; }

	/// <summary>
	/// Any index but 0 gives y and there is no setter, unlike Unity, which throws outside 0 and 1
	/// and lets components be set.
	/// </summary>
	public float this[int index] { get { return index == 0 ? x : y; } }

	public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	/// <summary>
	/// Prints three components, z as 0, unlike Unity's Vector2, which prints two.
	/// </summary>
	public override string ToString () { return ((Vector3)this).ToString(); }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
}

public struct Quaternion {
	public Vector3 eulerAngles;

	public static Quaternion identity { get { return new Quaternion(); } }
	/// <summary>
	/// Prints the Euler angles, unlike Unity, which prints the x, y, z and w components.
	/// </summary>
	public override string ToString () { return eulerAngles.ToString(); }
}

public struct Color {
	public float r, g, b, a;

	public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color white { get { return new Color(1, 1, 1, 1); } }

	public static Color operator - (Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
	/// <summary>
	/// Exact per-component equality, unlike Unity, whose Color == allows a small tolerance.
	/// </summary>
	public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
	public static bool operator != (Color x, Color y) { return !(x == y); }
	public override bool Equals (object o) { return o is Color c && this == c; }
	public override int GetHashCode () { return (r, g, b, a).GetHashCode(); }

	public static Color Lerp (Color x, Color y, float t) {
		t = Mathf.Clamp(t, 0, 1);
		return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}

	public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
}

public static class Mathf {
	public const float Deg2Rad = (float)Math.PI / 180;

	public static float Clamp (float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	public static int RoundToInt (float f) { return (int)Math.Round(f); }
	public static float Sin (float f) { return (float)Math.Sin(f); }
	public static float Cos (float f) { return (float)Math.Cos(f); }
}

public static class Random {
	static readonly System.Random random = new System.Random();

	public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }

	// The upper bound is left out; an empty range gives min.
	public static int Range (int min, int max) { return max <= min ? min : random.Next(min, max); }
}

}
