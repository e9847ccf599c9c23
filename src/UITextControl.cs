/*
 * Caches this object's Text component on Awake so setText can replace its displayed string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextControl : MonoBehaviour {

	private Text _text;

	void Awake(){
		_text = GetComponent<Text>();
	}

	public void setText(string s){
		_text.text = s;
	}
}
