// Stand-in for the Unity engine: its vector, rotation, rect and colour types and Mathf, computed for real.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector for one
		/// too small to normalize.
		/// </summary>
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		static N.Quaternion Q(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		static Quaternion U(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		const float Rad = (float)(Math.PI / 180);

		// Unity turns about z, then x, then y, as CreateFromYawPitchRoll does.
		public static Quaternion Euler(float x, float y, float z) => U(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		public static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
		public Vector3 eulerAngles {
			get {
				float ax = (float)Math.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1));
				float ay = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float az = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Angle(ax / Rad), Angle(ay / Rad), Angle(az / Rad));
			}
			set { this = Euler(value); }
		}
		static float Angle(float a) => (a % 360 + 360) % 360;
		public static Quaternion AngleAxis(float angle, Vector3 axis) => U(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Rad));
		public static Quaternion Inverse(Quaternion q) => U(N.Quaternion.Inverse(Q(q)));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => U(N.Quaternion.Slerp(Q(a), Q(b), Mathf.Clamp(t, 0, 1)));
		public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
			Vector3 f = from.normalized, t = to.normalized, c = Vector3.Cross(f, t);
			float d = Vector3.Dot(f, t);
			if (d < -0.999999f) return AngleAxis(180, Math.Abs(f.x) < 0.9f ? Vector3.Cross(new Vector3(1, 0, 0), f) : Vector3.Cross(Vector3.up, f));
			return U(N.Quaternion.Normalize(new N.Quaternion(c.x, c.y, c.z, 1 + d)));
		}
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f).normalized, u = Vector3.Cross(f, r);
			return U(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => U(Q(a) * Q(b));
		public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, Q(q));
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Min(float a, float b) => Math.Min(a, b);
		// Unity rounds halves to even, as Math.Round does.
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}
}
