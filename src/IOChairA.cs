using UnityEngine;

/// <summary>
/// Chair usable only after the tutorial; ready state is refreshed every update.
/// </summary>
public class IOChairA : SimpleInteractiveObject
{
	public override string getIOId()
	{
		return "Chair";
	}
	
	public override string getRightHint()
	{
		return "Sit down";
	}
	
	public override void ioStart()
	{
		setReady(false);
	}
	
	private bool tutoended = false;
	
	/// <summary>
	/// Resets the latch if the tutorial restarts, so setReady(true) runs once per completion
	/// instead of every frame.
	/// </summary>
	public override void ioUpdate()
	{
		if(!Tutorial.isTutoOver()) tutoended = false;
		
		if(!tutoended && Tutorial.isTutoOver())
		{
			setReady(true);
			tutoended = true;
		}
	}
	
	public override void onRightTilt()
	{
		// The generic sentence with a 1 second duration moves the player before the spoken line.
		Control.sendDialog(
			new Dialog(
				new SentenceGeneric(1f)
				{
					Call = delegate {
						Control.setPosition(
							GameObject.Find("marker-chair0"));
					}
				},
				new SentenceText(MOOD.SMILE, 1.5f, "My favorite place to eat!")
			)
		);
	}
}
