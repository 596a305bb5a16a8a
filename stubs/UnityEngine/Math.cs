// Stand-in for Unity's maths (the host, not rebuilt): vectors, colours and the functions that the game calls.
namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public Vector2 normalized {
			get {
				float length = Mathf.Sqrt(x * x + y * y);
				return length == 0 ? zero : new Vector2(x / length, y / length);
			}
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator *(float d, Vector2 a) {
			return a * d;
		}

		/// <summary>
		/// This stub compares exactly, unlike Unity, where vectors that differ only very slightly
		/// also count as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) {
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b) {
			return ! (a == b);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Sqrt(float f) {
			return (float)System.Math.Sqrt(f);
		}

		public static float Abs(float f) {
			return System.Math.Abs(f);
		}

		public static float Round(float f) {
			return (float)System.Math.Round(f);
		}

		public static float Min(float a, float b) {
			return System.Math.Min(a, b);
		}
	}

	public static class Random {
		static System.Random _random = new System.Random();

		public static float Range(float min, float max) {
			return min + (float)_random.NextDouble() * (max - min);
		}
	}
}
