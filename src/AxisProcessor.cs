using UnityEngine;

/// <summary>
/// Reads the head each frame and turns it into the gestures Controller reads: a level head, a
/// head rolled left or right, a still head (a stare) and head flicks.
/// </summary>
public class AxisProcessor : MonoBehaviour {

	/// <summary>
	/// Pitch bands in degrees: the HUD and walking want the wider one, the gaze bridge the narrower.
	/// The fast access bar is looked at more than 20 degrees down and its Walk and Run buttons walk,
	/// so the wide band takes it in; looking at the feet is beyond it and stops.
	/// </summary>
	private static readonly float HORIZON = 35f, HORIZON_STRICT = 10f;

	/// <summary>
	/// A stare is a head whose summed standard deviation of yaw, pitch and roll over the last
	/// frames stays under this, in degrees.
	/// </summary>
	private static readonly int STARE_FRAMES = 10;
	private static readonly float STARE_DEVIATION = 0.3f;

	private static bool detectflick = true;

	public bool islookinghorizon, islookinghorizonstrictly;
	public bool islhead, isrhead;
	public bool isstarring;
	public bool islefttilt, isrighttilt;

	private readonly float[] yaws = new float[STARE_FRAMES], pitches = new float[STARE_FRAMES], rolls = new float[STARE_FRAMES];
	private int samples = 0;
	private long lsince, rsince;

	public static void setDetectflick(bool b) {
		detectflick = b;
	}

	void Update() {
		float yaw = AxisManager.getAzimuth(), pitch = AxisManager.getElevation(), roll = AxisManager.getTilt();

		islookinghorizon = Mathf.Abs(pitch) < HORIZON;
		islookinghorizonstrictly = Mathf.Abs(pitch) < HORIZON_STRICT;

		// A roll past zsensitivity holds until it comes back within zback.
		bool l = roll > (islhead ? Controller.zback : Controller.zsensitivity);
		bool r = roll < -(isrhead ? Controller.zback : Controller.zsensitivity);
		islefttilt = flick(islhead, l, ref lsince);
		isrighttilt = flick(isrhead, r, ref rsince);
		islhead = l;
		isrhead = r;

		int i = samples++ % STARE_FRAMES;
		yaws[i] = yaw;
		pitches[i] = pitch;
		rolls[i] = roll;
		isstarring = samples >= STARE_FRAMES && spread(yaws, yaw) + spread(pitches, pitch) + spread(rolls, roll) < STARE_DEVIATION;
	}

	/// <summary>
	/// A flick is a roll that comes back within tiltlatencymin..tiltlatency ms; it counts for the
	/// frame it comes back.
	/// </summary>
	private static bool flick(bool was, bool now, ref long since) {
		if (!was && now)
			since = UTILS.getMS();
		if (!was || now || !detectflick)
			return false;
		long ms = UTILS.getMS() - since;
		return ms >= Controller.tiltlatencymin && ms <= Controller.tiltlatency;
	}

	/// <summary>
	/// The standard deviation of the angles around the latest one, so the wrap at 180 degrees does not count.
	/// </summary>
	private static float spread(float[] angles, float latest) {
		float[] d = new float[angles.Length];
		for (int i = 0; i < angles.Length; i++)
			d[i] = Mathf.DeltaAngle(latest, angles[i]);
		return UTILS.StdDev(d);
	}

	public string getDebug() {
		return string.Format("horizon:{0} strict:{1} lhead:{2} rhead:{3} staring:{4} lflick:{5} rflick:{6}",
			islookinghorizon, islookinghorizonstrictly, islhead, isrhead, isstarring, islefttilt, isrighttilt);
	}
}
