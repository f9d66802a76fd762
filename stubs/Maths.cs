// Stand-in for Unity's maths (UnityEngine), not Unity: vectors, quaternions, Mathf and Random.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public Vector3 normalized {
			get {
				float m = (float)Math.Sqrt(x * x + y * y + z * z);
				// Only a zero-length vector comes back as it is here. Unity returns the zero
				// vector for any magnitude below a small epsilon, so very short vectors are
				// normalized in this stub but not in Unity.
				return m > 0 ? this * (1 / m) : this;
			}
		}

		public static Vector3 Cross(Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/** Turns z degrees about z, then x about x, then y about y */
		public static Quaternion Euler(Vector3 angles){
			Vector3 h = angles * (Mathf.Deg2Rad / 2);
			return new Quaternion(0, (float)Math.Sin(h.y), 0, (float)Math.Cos(h.y))
				* new Quaternion((float)Math.Sin(h.x), 0, 0, (float)Math.Cos(h.x))
				* new Quaternion(0, 0, (float)Math.Sin(h.z), (float)Math.Cos(h.z));
		}

		/** The Euler angles, each from 0 to 360, read off the rotation matrix */
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				Vector3 a = new Vector3(Mathf.Asin(Math.Max(-1, Math.Min(1, -m12))), Mathf.Atan2(m02, m22), Mathf.Atan2(m10, m11)) * Mathf.Rad2Deg;
				return new Vector3((a.x + 360) % 360, (a.y + 360) % 360, (a.z + 360) % 360);
			}
			set { this = Euler(value); }
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Min(float a, float b){
			return Math.Min(a, b);
		}

		public static float Asin(float f){
			return (float)Math.Asin(f);
		}

		public static float Atan2(float y, float x){
			return (float)Math.Atan2(y, x);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static float Range(float min, float max){
			// This never returns max, while Unity's float Range can return max itself.
			return min + (float)random.NextDouble() * (max - min);
		}

		/** The upper bound is left out */
		public static int Range(int min, int max){
			return max > min ? random.Next(min, max) : min;
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while(v.x * v.x + v.y * v.y + v.z * v.z > 1);
				return v;
			}
		}
	}
}
