using UnityEngine;

/// <summary>
/// Painting, available only after the tutorial and while the menu is closed; checked every update.
/// </summary>
public class IOPaint : SimpleInteractiveObject
{
	public override string getIOId()
	{
		return "Paint";
	}
	
	public override void ioStart()
	{
		setReady(false);
		setDistance(5f);
	}
	
	public override void ioUpdate()
	{
		setReady(Tutorial.isTutoOver() && !WEMenuControl.isActive());
	}
	
	public override void onRightTilt()
	{
		Control.sendDialog(
			new Dialog(
				new SentenceText(
					"I love the way it shines.\nIt's a pity Eden says it gives her nightmares..."),
				new SentenceText(MOOD.SMILE,
					"By chance we will never move it.\nIt's too heavy!!!")
			)
		);
	}
}
