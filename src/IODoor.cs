using UnityEngine;

/// <summary>
/// Quits the application; usable only after the tutorial.
/// </summary>
public class IODoor : SimpleInteractiveObject
{
	
	public override string getIOId()
	{
		return "Quit?";
	}
	
	public override void ioStart()
	{
		setReady(false);
	}
	
	public override void ioUpdate()
	{
		if(!isReady()&&Tutorial.isTutoOver()) setReady(true);
	}
	
	public override void onRightTilt()
	{
		Application.Quit();
	}
}
