// Stand-in for the Unity engine: vectors, rotations, matrices, rects, colours and number helpers.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude {
			get { return x * x + y * y + z * z; }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(sqrMagnitude); }
		}

		public Vector3 normalized {
			get {
				float length = magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		// Degrees, applied z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// Read back from the rotation matrix of Ry * Rx * Rz, written so that a quaternion slightly
		// off unit length reads the same.
		public Vector3 eulerAngles {
			get {
				double qx = x, qy = y, qz = z, qw = w;
				double xx = qx * qx, yy = qy * qy, zz = qz * qz, ww = qw * qw;
				double m02 = 2 * (qx * qz + qw * qy), m22 = ww - xx - yy + zz;
				double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
				double ex = Math.Atan2(2 * (qw * qx - qy * qz), cosX), ey, ez;
				if (cosX > 1e-7 * (xx + yy + zz + ww)) {
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(2 * (qx * qy + qw * qz), ww - xx + yy - zz);
				} else {
					// Looking straight up or down: only y + z or y - z is known, so z is taken as 0.
					ey = Math.Atan2(2 * (qw * qy - qx * qz), ww + xx - yy - zz);
					ez = 0;
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians) {
			double d = radians * 180.0 / Math.PI % 360.0;
			float f = (float)(d < 0 ? d + 360.0 : d);
			return f >= 360f || f == 0f ? 0f : f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Matrix4x4 {
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public static Matrix4x4 identity {
			get {
				Matrix4x4 m = new Matrix4x4();
				m.m00 = m.m11 = m.m22 = m.m33 = 1f;
				return m;
			}
		}

		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar) {
			Matrix4x4 m = identity;
			m.m00 = 2f / (right - left);
			m.m11 = 2f / (top - bottom);
			m.m22 = -2f / (zFar - zNear);
			m.m03 = -(right + left) / (right - left);
			m.m13 = -(top + bottom) / (top - bottom);
			m.m23 = -(zFar + zNear) / (zFar - zNear);
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
			float[] p = a.Values(), q = b.Values(), r = new float[16];
			for (int row = 0; row < 4; row++) {
				for (int col = 0; col < 4; col++) {
					for (int k = 0; k < 4; k++) {
						r[row * 4 + col] += p[row * 4 + k] * q[k * 4 + col];
					}
				}
			}
			Matrix4x4 m;
			m.m00 = r[0]; m.m01 = r[1]; m.m02 = r[2]; m.m03 = r[3];
			m.m10 = r[4]; m.m11 = r[5]; m.m12 = r[6]; m.m13 = r[7];
			m.m20 = r[8]; m.m21 = r[9]; m.m22 = r[10]; m.m23 = r[11];
			m.m30 = r[12]; m.m31 = r[13]; m.m32 = r[14]; m.m33 = r[15];
			return m;
		}

		float[] Values() {
			return new float[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public Vector2 center {
			get { return new Vector2(x + width / 2f, y + height / 2f); }
		}

		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static float Repeat(float t, float length) {
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}

		public static float PingPong(float t, float length) {
			t = Repeat(t, length * 2f);
			return length - Abs(t - length);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>
		/// Unity documents Random.value as inclusive of both 0 and 1; NextDouble never reaches 1,
		/// so this stub gives values in [0, 1).
		/// </summary>
		public static float value {
			get { return (float)generator.NextDouble(); }
		}

		/// <summary>
		/// Through value, max itself never comes back here, while Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		public static int Range(int min, int max) {
			return max > min ? generator.Next(min, max) : min;
		}

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}
	}
}
