using UnityEngine;

/// <summary>
/// Tilting either way teleports to marker-floor.
/// </summary>
public class IODebug : SimpleInteractiveObject
{
	public override string getRightHint()
	{
		return "Activate";
	}
	
	public override string getIOId()
	{
		return "DEBUG_TRIGGER";
	}
	
	/// <summary>
	/// Clears the menu state when this object starts.
	/// </summary>
	public override void ioStart()
	{
		WEMenuControl.clear();
		setStareTilt(true);
	}
	
	public override void onLeftTilt()
	{
		onRightTilt();
	}
	
	public override void onRightTilt()
	{
		Control.teleport(
			GameObject.Find("marker-floor").transform);
	}
}
