using UnityEngine;

/// <summary>
/// Empty behaviour. Attaching it to an object has no effect.
/// </summary>
public class TESTS : MonoBehaviour {


		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
}
