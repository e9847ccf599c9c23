using UnityEngine;

/// <summary>
/// Get-up point; indexid is set per instance, and it starts not ready.
/// </summary>
public class IOGetUp : SimpleInteractiveObject
{
	public string indexid = string.Empty;
	
	public override string getIOId()
	{
		return indexid;
	}
	
	public override string getSightHint()
	{
		return "Get Up";
	}
	
	public override string getRightHint()
	{
		return getSightHint();
	}
	
	public override void ioStart()
	{
		setReady(false);
	}
	
	public override void ioUpdate()
	{
	}
	
	/// <summary>
	/// Returns the player to the position saved before sitting.
	/// </summary>
	public override void onRightTilt()
	{
		Control.restorePosition();
	}
}
