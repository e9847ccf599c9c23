/*
 * Switches rendering on and off: Show and Hide change this object's Renderer, while ShowChildren
 * and HideChildren change every Renderer GetComponentsInChildren returns, its own included.
 */
using UnityEngine;

public class samples : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Show(){
		GetComponent<Renderer>().enabled = true;
	}

	void Hide(){
		GetComponent<Renderer>().enabled = false;
	}

	void HideChildren(){
		Renderer[] tr = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in tr) {
			r.enabled = false;
		}
	}

	void ShowChildren(){
		Renderer[] tr = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in tr) {
			r.enabled = true;
		}
	}
	
}
