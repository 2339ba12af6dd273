// Stand-in for the Unity engine: positions and angles, with only what the game's scripts call.
using static System.MathF;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 forward = new Vector3 (0f, 0f, 1f);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}
	}

	// Holds the Euler angles, in degrees.
	public struct Quaternion {
		internal Vector3 angles;

		public static Quaternion Euler (Vector3 angles) {
			return new Quaternion { angles = angles };
		}

		// Turns toward the target by at most maxDegreesDelta, each angle the short way round.
		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			Vector3 d = new Vector3 (Delta (from.angles.x, to.angles.x), Delta (from.angles.y, to.angles.y), Delta (from.angles.z, to.angles.z));
			float angle = Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			float k = angle > maxDegreesDelta ? maxDegreesDelta / angle : 1f;
			return Euler (new Vector3 (from.angles.x + d.x * k, from.angles.y + d.y * k, from.angles.z + d.z * k));
		}

		static float Delta (float from, float to) {
			return ((to - from) % 360f + 540f) % 360f - 180f;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localEulerAngles;

		public Quaternion rotation {
			get { return Quaternion.Euler (localEulerAngles); }
			set { localEulerAngles = value.angles; }
		}

		// Moves along v turned by the angles as the engine turns them (z, then x, then y), so a
		// negative x (nose up) climbs.
		public void Translate (Vector3 v) {
			Vector3 a = localEulerAngles * (PI / 180f);
			float x = v.x * Cos (a.z) - v.y * Sin (a.z);
			float y = v.x * Sin (a.z) + v.y * Cos (a.z);
			float z = y * Sin (a.x) + v.z * Cos (a.x);
			y = y * Cos (a.x) - v.z * Sin (a.x);
			position = new Vector3 (position.x + x * Cos (a.y) + z * Sin (a.y), position.y + y, position.z - x * Sin (a.y) + z * Cos (a.y));
		}
	}
}
