using UnityEngine;

/// <summary>
/// Applies keyboard, mouse and touchpad look to this transform once per frame.
/// </summary>
public class UnityControl : MonoBehaviour {
	
	private static UnityControl _this;
	
	void Awake() {
		// The first instance wins; later ones only warn and stay inactive for Recenter.
		if (_this == null)
			_this = this;
		if (_this != this) {
			Debug.LogWarning ("this should be a singleton.");
			return;
		}
	}
	
	//organizational variables for the editor
	[Header("Mouse/Keyboard")]
	//look sensitivity
	public float sensitivityX = 4F;
	public float sensitivityY = 4F;
	public float sensitivityZ = 45F;

	[Header("Clamps")]
	//clamping values
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float minimumZ = -45f;
	public float maximumZ = 45f;

	
	public bool captureMouseInEditor = true;
	
	float rotationY =0f;
	float rotationZ = 0f;

	private static float y = 0;
	private static float x = 0;

	float rotationX = 0;

	private static bool _Y_LOCK = false;
	
	void LateUpdate(){
		//This is because the Alt key doubles as a Unity navigation feature when in the Editor
		//and an interactive control. This will bypass the interactive control.
		if(Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) {
			return;
		}

		// With the lock on, keyboard yaw is ignored and only touchpad input turns the view.
		rotationX = _Y_LOCK ? y : Input.GetAxis("Horizontal") + y;

		//mouse
		if (!GameSettings.isAndroid() && captureMouseInEditor){
			rotationX += Input.GetAxis("Mouse X");
			rotationY +=  Input.GetAxis("Mouse Y") *sensitivityY;
			rotationZ = Input.GetAxis("Mouse Z") * sensitivityZ;
		}

		//apply x and y from touchpad
		rotationY += x * sensitivityY;

		//clamp values
		rotationY = Mathf.Clamp (rotationY, minimumY,maximumY);
		rotationZ = Mathf.Clamp (rotationZ, minimumZ,maximumZ);
			
		//apply
		transform.Rotate(0f, rotationX * sensitivityX, 0f);
		transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, rotationZ);

		Controller.triggerUpdate ();

		// Touch deltas are consumed once; dx and dy add to them until the next LateUpdate.
		x = y = 0;
	}

	public static void dy(float y) { UnityControl.y += y; }

	public static void dx(float x) { UnityControl.x += x; }

	public static void Recenter() {
		// Throws if no instance has woken yet.
		_this.transform.localRotation = Quaternion.identity;
	}

	public static void setYLock(bool b) {
		_Y_LOCK = b;
	}

}
