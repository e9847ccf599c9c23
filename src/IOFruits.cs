using UnityEngine;

/// <summary>
/// One fixed line.
/// </summary>
public class IOFruits : SimpleInteractiveObject
{
	public override string getIOId()
	{
		return "Fruits";
	}
	
	public override void onRightTilt()
	{
		Control.sendDialog(
			new Dialog(
			new SentenceText(MOOD.SMILE, "They're defintely not coming from here!")));
	}
}
