using UnityEngine;

/// <summary>
/// The head's yaw, pitch and roll in degrees, each in -180..180 with Unity's signs: pitch is
/// positive looking down, roll positive with the head rolled left. The head is the object that
/// CardboardControl turns from the headset's pose, under the one UnityControl turns.
/// </summary>
public class AxisManager {

	private static Transform head;

	private static Vector3 angles() {
		if (head == null) {
			CardboardControl[] c = Object.FindObjectsOfType<CardboardControl>();
			if (c.Length == 0)
				return Vector3.zero;
			head = c[0].transform;
		}
		return head.rotation.eulerAngles;
	}

	private static float signed(float a) {
		return a > 180f ? a - 360f : a;
	}

	public static float getAzimuth() {
		return signed(angles().y);
	}

	public static float getElevation() {
		return signed(angles().x);
	}

	public static float getTilt() {
		return signed(angles().z);
	}
}
