using UnityEngine;

public class ICubeGazeSrc : MonoBehaviour
{
    public bool AlwayOn = false;
    Renderer r;

    // Use this for initialization
    void Start () {
        r = this.gameObject.GetComponent<Renderer>() ;
	}
	
	// Update is called once per frame
	void Update () {
        // The cube is shown while a menu or the fast bar is active and no dialog runs, unless
        // AlwayOn forces it.
        r.enabled = AlwayOn || ((WEMenuControl.isActive() || FastAccessBarControl.isOn()) && !DialogControl.hasDialog());
	}
}
