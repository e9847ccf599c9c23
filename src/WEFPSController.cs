using UnityEngine;

/// <summary>
/// Moves the character forward through CharacterMotor from a stick axis or a scripted walk speed.
/// </summary>
[RequireComponent (typeof(CharacterMotor))]
public class WEFPSController : MonoBehaviour {

	private static bool trace = false;

	private static bool _canwalk = true;

	/// <summary>
	/// Reports locked until canwalk(true) has been received.
	/// </summary>
	public static bool isLocked() {
        return !lastcanwalk;
	}

	private static bool notified = false;
	private static float lastspeed;
	private static bool lastcanwalk;
    private static float walkaxis = 0;

	/// <summary>
	/// Repeated identical values are dropped; only a change is forwarded.
	/// </summary>
	public void walk(float f) {
		if (f != lastspeed)
			notified = false;
		if (!notified) {
            if (trace) Debug.Log ("walk:" + f);
            jswalk (f);
			lastspeed = f;
			notified = true;
		}
	}

	/// <summary>
	/// Shares the notified flag with walk, so a call to one can let the other's next identical
	/// value through.
	/// </summary>
	public void canwalk(bool b) {
		if (b != lastcanwalk)
			notified = false;
		if (!notified) {
            if (trace) Debug.Log ("canwalk:" + b);
            jscanwalk(b);
			lastcanwalk = b;
			notified = true;
		}
	}

	public static void primary() {
		if (Controller.isStill())
			Controller.WalkFast();
		else if (Controller.isWalking())
			Controller.WalkFast();
		else if (Controller.isWalkingFast())
			Controller.halt();
	}

	public static void secondary() {
		if (Controller.isStill())
			Controller.Walk();
		else if (Controller.isWalking())
			Controller.halt();
		else if (Controller.isWalkingFast())
			Controller.Walk ();
	}

    private static void jswalk(float speed) {
        walkaxis = speed;
    }

    private static void jscanwalk(bool b) {
        if (trace && _canwalk != b)
            Debug.LogFormat ("WEFPSController:jscanwalk:{0}", b);
        _canwalk = b;
    }




    
	private static CharacterMotor motor;
	
	void Awake() {
		motor = GetComponent<CharacterMotor>();
		// Reapplies the last values, since the statics outlive a scene reload.
		jswalk (lastspeed);
		jscanwalk (lastcanwalk);
	}
	
	void Update() {
		// Get the input vector from keyboard or analog stick
		Vector3 directionVector = Vector3.zero;

		float vertical = Input.GetAxis("Vertical");
		// A positive scripted speed overrides the stick; zero or negative leaves the stick input.
		if (walkaxis > 0)
			vertical = walkaxis;
		if (!_canwalk)
			vertical = 0;

		directionVector = new Vector3(0, 0, vertical);
		
		if (directionVector != Vector3.zero) {
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			float directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;
		}
		
		// Apply the direction to the CharacterMotor
		motor.inputMoveDirection = transform.rotation * directionVector;
	}
}
