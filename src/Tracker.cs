/*
 * Copies the target's local position, rotation and scale onto this object just before the camera
 * it sits on renders.
 */
using UnityEngine;

public class Tracker : MonoBehaviour {

		[Tooltip("Transform to copy locally")]
		public Transform target;

		// Use this for initialization
		void Start () {
	
		}
	
		void OnPreRender() {
				Debug.Log("XXX");
				transform.localPosition = target.transform.localPosition;
				transform.localRotation = target.transform.localRotation;
				transform.localScale = target.transform.localScale;
		}
}
