/*
 * Extends TextControl with a typewriter reveal and a one-shot color fade. display() resets the
 * reveal position, and each Update reveals delta/speed more characters. With speed 30 and 95 ms
 * elapsed, three characters appear. fade() lerps toward the target alpha over fadetime ms, then
 * clears the text with a single space.
 */
using UnityEngine;
public class TextControlTimed : TextControl {
	private int textpos;
	private Color to;
	long fadestartms;
	public int speed =30;
	public int fadetime = 600;
	private Color from = Color.clear;

	public void display(string text){
		base.display (text);
		textpos = 0;
		lastupdate = UTILS.getMS ();
	}



	public void fade(float alphato){
		// from doubles as the in-progress flag: Color.clear means no fade is running, so a fade
		// toward fully clear cannot be told apart from none.
		if (from != Color.clear) {
			Debug.LogWarning("TextFade already in progress");
			return;
		}
		from = getColor ();
		to =  UTILS.cloneWithAlpha(from, alphato);
		fadestartms = UTILS.getMS ();
	}

	public bool isDisplayed() {
		return uitext != null && uitext.Equals(tm.text);
	}
	// Update is called once per frame
	void Update () {
		long now = UTILS.getMS ();
		if (from != Color.clear) {
			if ((now - fadestartms) <= fadetime) {
				setColor( Color.Lerp (from, to, ((now - fadestartms) / (float)fadetime)));
			} else {
				from = Color.clear;
				fadestartms = 0;
				display(" ");
			}
		}
		
		long delta = now-lastupdate;
		if (textpos > uitext.Length) {
			return;
		}
		if (tm == null)
			return;
		if (delta < speed) {
			return;
		}
		if (_lock)
			return;
		if (!_dirty)
			return;
		try{
			textpos += (int)delta/speed;
			if (textpos > uitext.Length){
				textpos =  uitext.Length;
			}
			tm.text = uitext.Substring(0,textpos);
			state(true);
			if (uitext.Equals(tm.text)){
				_dirty=false;
			}
			lastupdate += delta;

		}catch(System.SystemException se){
			Debug.LogWarning("Cannot update dialog box:"+se);
		}
	}
}
