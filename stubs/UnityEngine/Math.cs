// Stand-in for the Unity engine (not rebuilt): the value types and maths helpers that the game's
// scripts call, with Unity's documented conventions (left-handed axes, degrees, ZXY Euler order).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);

		/// <summary>As Unity: a vector too short to have a direction becomes zero.</summary>
		public void Normalize()
		{
			float m = magnitude;
			if (m > 1e-5f) { x /= m; y /= m; z /= m; }
			else { x = 0; y = 0; z = 0; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public override string ToString() => $"({x + 0f:0.##}, {y + 0f:0.##}, {z + 0f:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Rotation by z, then x, then y degrees, as Unity's Euler.</summary>
		public static Quaternion Euler(Vector3 e)
		{
			Quaternion Axis(float deg, Vector3 a)
			{
				double h = deg * Math.PI / 360;
				float s = (float)Math.Sin(h);
				return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
			}
			return Axis(e.y, Vector3.up) * Axis(e.x, Vector3.right) * Axis(e.z, Vector3.forward);
		}

		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

		/// <summary>Unit length; a zero quaternion becomes the identity.</summary>
		internal Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}

		/// <summary>Interpolates along the shorter way and normalises; t is clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			return new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
				a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t).Normalized();
		}

		internal static Quaternion LookRotation(Vector3 f)
		{
			f.Normalize();
			if (f.sqrMagnitude == 0) return identity;
			float yaw = (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(Mathf.Clamp(f.y, -1, 1)) * 180 / Math.PI);
			return Euler(pitch, yaw, 0);
		}

		/// <summary>Euler angles in degrees, each in 0..360, inverse of Euler.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalized();
				double m12 = 2 * (q.y * q.z - q.x * q.w), m02 = 2 * (q.x * q.z + q.y * q.w), m22 = 1 - 2 * (q.x * q.x + q.y * q.y);
				double m10 = 2 * (q.x * q.y + q.z * q.w), m11 = 1 - 2 * (q.x * q.x + q.z * q.z);
				double m00 = 1 - 2 * (q.y * q.y + q.z * q.z), m20 = 2 * (q.x * q.z - q.y * q.w);
				double ax = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ay, az;
				if (Math.Abs(m12) < 0.99999) { ay = Math.Atan2(m02, m22); az = Math.Atan2(m10, m11); }
				else { ay = Math.Atan2(-m20, m00); az = 0; }
				float Deg(double r) { float d = (float)(r * 180 / Math.PI) % 360; return d < 0 ? d + 360 : d; }
				return new Vector3(Deg(ax), Deg(ay), Deg(az));
			}
		}
	}

	/// <summary>Only what GUI.matrix needs: a scale and translation (the scripts pass no rotation).</summary>
	public struct Matrix4x4
	{
		internal Vector3 t, s;
		public static Matrix4x4 identity => new Matrix4x4 { s = Vector3.one };
		/// <summary>
		/// The rotation argument is ignored, unlike Unity's TRS, which builds it into the matrix;
		/// Apply and Unapply here only scale and translate.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 scale) => new Matrix4x4 { t = pos, s = scale };
		internal Vector2 Apply(Vector2 p) => new Vector2(p.x * s.x + t.x, p.y * s.y + t.y);
		internal Vector2 Unapply(Vector2 p) => new Vector2((p.x - t.x) / s.x, (p.y - t.y) / s.y);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color black => new Color(0, 0, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Abs(float v) => Math.Abs(v);
		public static int Abs(int v) => Math.Abs(v);
		public static float Round(float v) => (float)Math.Round(v, MidpointRounding.ToEven);
	}

	public static class Random
	{
		/// <summary>
		/// This generator starts from seed 1, and Host.Reset reseeds it, unlike Unity, which seeds
		/// its generator randomly at startup.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		/// <summary>Integer range: max excluded; with max not above min, min is returned.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
