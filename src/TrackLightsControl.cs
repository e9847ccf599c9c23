/*
 * Lines up x_repeat copies of the source renderer along local forward, x_offset apart, and lights
 * them one after another. Each stays on for ttl seconds, with duration seconds between lights.
 * After the last light it waits 60/tempo seconds and starts over, so the defaults give a sweep of
 * about 5 s followed by a 1 s pause.
 */
using UnityEngine;

public class TrackLightsControl : MonoBehaviour {
	public int x_repeat = 50;
	public float x_offset = 10;
	public float duration = 0.1f;
	public float ttl = 0.1f;
	public float tempo = 60f;

	public Transform source;

	Renderer[] children;
	
	void Awake () {
		children = new Renderer[x_repeat];
		source.SetParent(transform);
		children[0] = source.GetComponent<Renderer>();
		children[0].enabled = false;
		
		for(int i=1;i<x_repeat;i++){
			Transform t = Object.Instantiate(source);
			t.SetParent(transform);
			t.localPosition = Vector3.forward * i * x_offset;
			t.localRotation = source.localRotation;
			children[i] = t.GetComponent<Renderer>();
			children[i].enabled = false;
		}
	}
	
	int i = 0;
	void Start () {
		__switch();
	}
	
	void __switch() {
		if(i>=x_repeat){
			i=0;
			SceneUtils.instance.runIn(60f/tempo, __switch);
			return;
		}
		if(!children[i].enabled){
			children[i].enabled = true;
			__switchoff(i);
		}
		SceneUtils.instance.runIn(duration, __switch);
		
		i++;
	}
	
	
	
	void __switchoff(int j)
	{
		// j is a parameter, so each callback switches off its own light even though i keeps
		// advancing.
		SceneUtils.instance.runIn(ttl, () => {
			children[j].enabled = false;
		});
	}
}
