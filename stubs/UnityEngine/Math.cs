// Stand-in for the Unity engine (no rendering, physics or sound): its vector, rotation and colour values.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Tan(float f) => MathF.Tan(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Max(float a, float b) => MathF.Max(a, b);
		/// <summary>
		/// Math.Clamp throws ArgumentException when min exceeds max, while Unity's Mathf.Clamp
		/// returns a value without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		internal N.Vector3 n => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	/// <summary>Euler angles as the engine takes them: z, then x, then y, in degrees.</summary>
	public struct Quaternion
	{
		N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion Euler(Vector3 euler) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad) };
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.n, rotation.q));

		// Forward is +z and up is +y, as in the engine.
		internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			N.Vector3 f = N.Vector3.Normalize(forward.n), r = N.Vector3.Normalize(N.Vector3.Cross(upwards.n, f)), u = N.Vector3.Cross(f, r);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)) };
		}

		public Vector3 eulerAngles
		{
			get
			{
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	/// <summary>Only made for ReadPixels, which reads no pixels here.</summary>
	public struct Rect
	{
		/// <summary>
		/// The body is empty, so position and size are dropped, while Unity's Rect keeps them in
		/// its x, y, width and height.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}
}
