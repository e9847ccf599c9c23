/*
 * Shows text on a sibling TextMesh. display() only stages the string and marks it dirty, and
 * DoUpdate copies it to the mesh at most once every sampling milliseconds, then restores the base
 * color captured in Awake. disable() hides the mesh and writes a millisecond stamp as the text, so
 * displaying the earlier string again counts as new text.
 */
using UnityEngine;
public class TextControl : MonoBehaviour {
	protected bool _lock = false;
	protected bool _dirty = false;
	protected TextMesh tm;
	protected Color _c;
	protected long lastupdate;
	protected string uitext = "XXX";
	public string sortinglayer ="HUD";
	protected int sortingorder=9;
	protected int sampling = 30;
	public void display(string text){
		if (text == null) {
			return;
		}
		// The same text is already staged, so it is made visible again without being marked dirty.
		if (uitext.Equals (text)) {
			state(true);
			return;
		}
		_lock = true;
		uitext = text;
		_dirty = true;
		_lock = false;
	}

	protected void state(bool b){
		tm.color = b ? _c : Color.clear;
	}
	public void disable(){
		state (false);
		uitext = string.Empty + UTILS.getMS();
		tm.text = uitext;
	}
	public void enable(){
		state (true);
	}

	public void setAlpha(float a){
		setColor (UTILS.cloneWithAlpha (tm.color, a));
	}

	public Color getColor(){
		return _c;
	}
	void setBaseColor(Color c){
		_c = c;
		tm.color = c;
	}
	protected void setColor(Color c){
		tm.color = c;
	}

	// Use this for initialization
	void Awake () {
		tm = GetComponent<TextMesh> ();
		setBaseColor (tm.color);
		// With an empty sortinglayer the renderer's layer and order are both left as they are.
		if (!string.Empty.Equals (sortinglayer)) {
			GetComponent<Renderer> ().sortingLayerName = sortinglayer;
		}
		if (!string.Empty.Equals (sortinglayer)) {
			GetComponent<Renderer> ().sortingOrder = sortingorder;
		}
		disable ();
	}
	
	// Update is called once per frame
	void Update () {
		DoUpdate ();
	}

	protected void DoUpdate(){
		if (UTILS.getMS () - lastupdate < sampling)
			return;
		if (tm == null || uitext == null) {
			return;
		}
		if (!this._lock && this._dirty && !uitext.Equals(tm.text)) {
			tm.text = uitext;
			state(true);
			_dirty = false;
			lastupdate = UTILS.getMS();
		}
	}

}
