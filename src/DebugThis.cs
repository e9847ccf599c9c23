using UnityEngine;

public class DebugThis : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    int calls = 0;
	void Update (){
        // Post-increment skips 50 frames, so logging runs on every 51st Update.
        if (calls++ < 50) return;
        foreach (Component c in this.GetComponents<Component>())
        {
            // The activity flag is the same for every component here.
            Debug.Log(c.GetType() + "/" + c.gameObject.activeInHierarchy);
        }
        calls = 0;
    }
}
