using UnityEngine;

public class IOSofa : SimpleInteractiveObject
{
	public override string getIOId()
	{
		return "Sofa";
	}
	
	public override string getRightHint()
	{
		return "Sit down";
	}
	
	public override void ioStart()
	{
	}
	
	public override void ioUpdate()
	{
	}
	
	public override void onRightTilt()
	{
		Control.sendDialog(
			new Dialog(
			new SentenceText(MOOD.SMILE, "New Gaea is splendid tonight!\nI'll take some time to stare at her."),
			new SentenceGeneric(0f)
			{
				Call = delegate {
					Control.setPosition(
						GameObject.Find("marker-sofa"));
				}
			}
		)
		);
	}
}
