/*
 * Shows the product name and version on a UI Text; a click turns on safe mode and reports it.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextVersion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Text> ().text = Application.productName +" " +Application.version;
	}

    public void OnClick()
    {
        GameSettings.safeMode();
        GetComponent<Text>().text = "SAFE MODE Activated"; 
    }


}
