/*
 * Shows the touch overlay only outside VR mode, and turns button presses and drags into Controller
 * calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIControls : MonoBehaviour {
	
	private GameObject overlay;

	public bool showInUnity = true;

	private bool visible = true;

	void Awake() {
		overlay = transform.FindChild ("Overlay").gameObject;
	}

	void Update() {
		bool visible = !APIGateway.isCardboardVREnabled ();
		// With showInUnity off, the overlay is also hidden when isAndroid returns false; SetActive
		// runs only when visibility changes.
		if (visible && !showInUnity && !GameSettings.isAndroid())
			visible = false;
		if (visible != this.visible) {
			this.visible = visible;
			overlay.SetActive(this.visible);
		}
	}

	public void L() {
		Controller.btnL ();
	}

	public void R() {
		Controller.btnR ();
	}

	public void OnDrag(BaseEventData e) {
		Vector2 delta = (e as PointerEventData).delta;
		// Vertical drag pitches and horizontal drag yaws, each scaled by 0.2.
		Controller.RotateView (-delta.y * /*rotationSpeed */ 0.2f, delta.x * /*rotationSpeed */ 0.2f);
	}
	
}
