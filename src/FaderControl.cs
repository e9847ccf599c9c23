using UnityEngine;

/// <summary>
/// The full-screen black fade in front of the camera: the alpha of its renderer's material goes
/// to 1 for black and back to 0. The static calls work on the scene's instance.
/// </summary>
public class FaderControl : MonoBehaviour {

	private static FaderControl _this;

	/// <summary>
	/// Alpha per second for the next fades; 0 or less jumps at once.
	/// </summary>
	private static float speed = 1f;

	private Renderer r;
	private float alpha = 0f;
	private float target = 0f;
	private bool running = false;
	private bool back = false;
	private System.Action onblack;

	void Awake() {
		_this = this;
		r = GetComponent<Renderer>();
		show();
	}

	/// <summary>
	/// On reaching black the action runs, then a fade that goes back turns to clear.
	/// </summary>
	void Update() {
		if (!running)
			return;
		alpha = speed <= 0f ? target : Mathf.MoveTowards(alpha, target, speed * Time.deltaTime);
		show();
		if (alpha != target)
			return;
		if (target == 1f && onblack != null) {
			System.Action a = onblack;
			onblack = null;
			a();
		}
		if (target == 1f && back) {
			back = false;
			target = 0f;
			return;
		}
		running = false;
	}

	private void show() {
		r.material.color = UTILS.cloneWithAlpha(r.material.color, alpha);
		r.enabled = alpha > 0f;
	}

	/// <summary>
	/// Only one fade at a time: a second one is refused.
	/// </summary>
	private static bool start(bool black, float to, bool andback, System.Action a) {
		if (!exists() || _this.running)
			return false;
		if (black)
			_this.alpha = 1f;
		_this.target = to;
		_this.back = andback;
		_this.onblack = a;
		_this.running = true;
		_this.show();
		return true;
	}

	public static bool exists() {
		return _this != null;
	}

	public static void setSpeed(float s) {
		speed = s;
	}

	/// <summary>
	/// The screen goes to black.
	/// </summary>
	public static bool fadeIn() {
		return start(false, 1f, false, null);
	}

	/// <summary>
	/// The screen goes from black back to the scene.
	/// </summary>
	public static bool fadeOut() {
		return start(false, 0f, false, null);
	}

	/// <summary>
	/// To black, the action while black, then back to the scene.
	/// </summary>
	public static bool crossFade(System.Action a) {
		return start(false, 1f, true, a);
	}

	/// <summary>
	/// Black at once, the action, then back to the scene.
	/// </summary>
	public static bool fadeOutFromBlack(System.Action a) {
		return start(true, 1f, true, a);
	}

	public static bool inProgress() {
		return exists() && _this.running;
	}
}
