// Stand-in for the Unity engine (not Unity's code): the value types and maths the game's scripts use.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The value types and maths use plain float arithmetic, with System.Math for trigonometry and
	/// System.Random for random numbers. Quaternion.AngleAxis, Euler and the quaternion products
	/// underpin Vector3.RotateTowards, LookRotation and the columns of Matrix4x4.TRS.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0) return target;
			return current + d / m * maxDistanceDelta;
		}
		/// <summary>Turns current towards target by at most maxRadiansDelta; lengths move by at most maxMagnitudeDelta.</summary>
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float lc = current.magnitude, lt = target.magnitude;
			if (lc < 1e-6f || lt < 1e-6f) return Vector3.MoveTowards(current, target, maxMagnitudeDelta);
			Vector3 a = current / lc, b = target / lt;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(a, b), -1, 1));
			float len = lc + Mathf.Clamp(lt - lc, -maxMagnitudeDelta, maxMagnitudeDelta);
			if (angle <= maxRadiansDelta) return b * len;
			Vector3 axis = Cross(a, b);
			// Opposite vectors: any axis at right angles will do; a level vector turns about the vertical.
			if (axis.sqrMagnitude < 1e-12f) axis = Math.Abs(a.z) > 0.7071f ? new Vector3(0, -a.z, a.y) : new Vector3(-a.y, a.x, 0);
			return (Quaternion.AngleAxis(maxRadiansDelta * Mathf.Rad2Deg, axis.normalized) * a) * len;
		}
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public void Set(float newX, float newY, float newZ, float newW) { x = newX; y = newY; z = newZ; w = newW; }
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		/// <summary>Rotation by z, then x, then y degrees, as Unity composes Euler angles.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalize(this);
				float sinx = 2 * (q.w * q.x - q.y * q.z);
				float ex = Math.Abs(sinx) >= 1 ? 90f * Math.Sign(sinx) : (float)Math.Asin(sinx) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y)) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg;
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}
		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }
		static Quaternion Normalize(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-6f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.sqrMagnitude < 1e-10f) return identity;
			Vector3 f = forward.normalized;
			float yaw = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0);
		}
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		/// <summary>
		/// This normalizes q first, so a scaled quaternion still only rotates v. Unity's operator
		/// uses q as given, without normalizing it.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			q = Normalize(q);
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) { q = Normalize(q); return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		/// <summary>
		/// The absolute dot product makes q and -q, which are the same rotation, compare equal
		/// here. Unity's operator compares the signed dot product with 0.999999 and calls them
		/// unequal.
		/// </summary>
		public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		/// <summary>Translation, rotation and scale in one matrix.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 cx = q * new Vector3(s.x, 0, 0), cy = q * new Vector3(0, s.y, 0), cz = q * new Vector3(0, 0, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = cx.x; m.m10 = cx.y; m.m20 = cx.z;
			m.m01 = cy.x; m.m11 = cy.y; m.m21 = cy.z;
			m.m02 = cz.x; m.m12 = cz.y; m.m22 = cz.z;
			m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z; m.m33 = 1;
			return m;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color32 Lerp(Color32 a, Color32 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}
		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)Math.Round(Mathf.Clamp01(c.r) * 255), (byte)Math.Round(Mathf.Clamp01(c.g) * 255), (byte)Math.Round(Mathf.Clamp01(c.b) * 255), (byte)Math.Round(Mathf.Clamp01(c.a) * 255));
		}
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0, length); }
		public static float PingPong(float t, float length) { t = Repeat(t, length * 2); return length - Abs(t - length); }
	}

	/// <summary>Unity's random numbers; the host seeds them with InitState.</summary>
	public static class Random
	{
		static System.Random rnd = new System.Random();
		public static void InitState(int seed) { rnd = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned here. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}
}
