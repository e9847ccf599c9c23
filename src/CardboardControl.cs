/*
 * Applies the Cardboard head pose to this object once per frame and then has Controller re-pose
 * the player camera from it. The static methods reach the single instance.
 */
using UnityEngine;

public class CardboardControl : MonoBehaviour {
	private static CardboardControl _this = null;

	void Awake () {
		if(_this == null)		_this = this;
		if (_this != this) {
			Debug.LogWarning("this should be a singleton.");
			return;
		}
	}
	
	public static void RequestHeadUpdate() {
		_this.UpdateHead();
	}
	
	public static Vector3 getHeadPosition() {
		return _this.transform.position;
	}
	
	public bool updateEarly;
	
	void Update(){
		updated = false;
		if (updateEarly) UpdateHead();
	}

	private bool updated;

	public bool trackHeadPosition = true;
	
	void LateUpdate () {
		UpdateHead();
	}
	
	/// <summary>
	/// The updated flag, cleared in Update, limits this to one run per frame, whether the call
	/// comes from Update with updateEarly, from RequestHeadUpdate or from LateUpdate.
	/// </summary>
	private void UpdateHead() {
		if (updated) return;
		updated = true;
		
		APIGateway.CardboardUpdateState();
		
		transform.localRotation = APIGateway.CardboardRotation();
		if (trackHeadPosition) {
			transform.localPosition = APIGateway.CardboardPosition();
		}

		Controller.triggerUpdate();
	}
}
