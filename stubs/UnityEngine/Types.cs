// Stand-in for the Unity engine's value types (Vector2, Vector3, Quaternion, Color, Rect).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Plain field holders: unlike Unity's, which have +, - and * operators, these structs have
	/// none, so sums and scalings are written out per field.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

		// Turns a towards b as directions and moves its length linearly; t is clamped to 0..1.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			float la = Length(a), lb = Length(b);
			float length = la + (lb - la) * t;
			if (la == 0 || lb == 0)
				return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
			Vector3 da = Scale(a, 1 / la), db = Scale(b, 1 / lb);
			float dot = Math.Clamp(da.x * db.x + da.y * db.y + da.z * db.z, -1f, 1f);
			Vector3 across = new Vector3(db.x - da.x * dot, db.y - da.y * dot, db.z - da.z * dot);
			float acrossLength = Length(across);
			if (acrossLength < 1e-6f)
				return Scale(t < 1 ? da : db, length);
			float angle = (float)Math.Acos(dot) * t, cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle) / acrossLength;
			return Scale(new Vector3(da.x * cos + across.x * sin, da.y * cos + across.y * sin, da.z * cos + across.z * sin), length);
		}

		static float Length(Vector3 v) { return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }
		static Vector3 Scale(Vector3 v, float s) { return new Vector3(v.x * s, v.y * s, v.z * s); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
