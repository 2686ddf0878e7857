// Stand-in for the Unity engine's Vector3 and Transform: y up, left-handed, Euler angles applied
// in Unity's Z, X, Y order. Only what the game's scripts and the host program call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public enum Space
	{
		Self
	}

	public class Transform : Component
	{
		const double Deg = 180 / Math.PI;
		static readonly Vector3 right = new Vector3 (1, 0, 0);

		/// <summary>
		/// Assigning parent here leaves localPosition and localEulerAngles as they were, so the
		/// world position moves with the new parent, unlike Unity, whose parent setter keeps the
		/// world position and changes the local values.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform root { get { return (object)parent == null ? this : parent.root; } }

		public Vector3 position {
			get { return (object)parent == null ? localPosition : parent.position + parent.TransformDirection (localPosition); }
			set { localPosition = (object)parent == null ? value : parent.InverseTransformDirection (value - parent.position); }
		}

		/// <summary>
		/// The rotation in the world, read back within 0 to 360.
		/// </summary>
		public Vector3 eulerAngles {
			get { return ToEuler (TransformDirection (right), TransformDirection (Vector3.up), TransformDirection (Vector3.forward)); }
			set {
				localEulerAngles = (object)parent == null ? value : ToEuler (parent.InverseTransformDirection (Turn (value, right)),
					parent.InverseTransformDirection (Turn (value, Vector3.up)), parent.InverseTransformDirection (Turn (value, Vector3.forward)));
			}
		}

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position = position + TransformDirection (translation);
		}

		/// <summary>
		/// Turns +z towards the point, with no roll.
		/// </summary>
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			eulerAngles = new Vector3 ((float)(Math.Atan2 (-d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * Deg), (float)(Math.Atan2 (d.x, d.z) * Deg), 0);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		internal Vector3 TransformDirection (Vector3 v)
		{
			v = Turn (localEulerAngles, v);
			return (object)parent == null ? v : parent.TransformDirection (v);
		}

		internal Vector3 InverseTransformDirection (Vector3 v)
		{
			if ((object)parent != null) {
				v = parent.InverseTransformDirection (v);
			}
			return Spin (Spin (Spin (v, -localEulerAngles.y, 1), -localEulerAngles.x, 0), -localEulerAngles.z, 2);
		}

		static Vector3 Turn (Vector3 e, Vector3 v)
		{
			return Spin (Spin (Spin (v, e.z, 2), e.x, 0), e.y, 1);
		}

		// Positive turns: about x, +z towards -y; about y, +z towards +x; about z, +x towards +y.
		static Vector3 Spin (Vector3 v, float degrees, int axis)
		{
			double c = Math.Cos (degrees / Deg), s = Math.Sin (degrees / Deg);
			switch (axis) {
			case 0:
				return new Vector3 (v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
			case 1:
				return new Vector3 ((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
			default:
				return new Vector3 ((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
			}
		}

		static Vector3 ToEuler (Vector3 r, Vector3 u, Vector3 f)
		{
			return new Vector3 (Angle (Math.Asin (Math.Clamp (-f.y, -1f, 1f))), Angle (Math.Atan2 (f.x, f.z)), Angle (Math.Atan2 (r.y, u.y)));
		}

		static float Angle (double radians)
		{
			float a = (float)(radians * Deg % 360);
			return a < 0 ? a + 360 : a;
		}
	}
}
