using UnityEngine;

/// <summary>
/// Default control object that drives the tutorial prompts; tutom is indexed by Tutorial.tutoi, so
/// it needs one entry per tutorial step, with an empty last entry.
/// </summary>
public class IODefaultAA : IODefault
{
	private string[] tutom = new string[]{
		"Keep your head tilted ~15° right as shown",
		"OK! Try to walk faster now (tilt on the left)",
		"Can you stop? (flick left or watch your feet)",
		"You're a boss! But can you switch off the light ?",
		"You are ready to explore your flat now.",
		string.Empty
		};
	
	public override string getIOId()
	{
		return "_CONTROL";
	}
	
	/// <summary>
	/// At step 4, while still, both tilts offer to finish; at step 0 the left hint is blank because
	/// left tilt is ignored there.
	/// </summary>
	public override string getLeftHint()
	{
		if(Controller.isStill() && Tutorial.tutoi==4)
			return "Finish tutorial";
		
		return (Tutorial.tutoi==0)?string.Empty:
			(Controller.isCameraOnHead()?base.getLeftHint():null);
	}
	
	public override string getRightHint()
	{
		if(Controller.isStill() && Tutorial.tutoi==4)
			return "Finish tutorial";
			
		return Controller.isCameraOnHead()?base.getRightHint():null;
	}
	
	public override string getTopHint()
	{
		return DialogControl.hasDialog()?string.Empty:tutom[Tutorial.tutoi];
	}
	
	/// <summary>
	/// After 60000 ms still within steps 0..2, a pointer to the help screen replaces the step 0
	/// hint.
	/// </summary>
	public override string getBottomHint()
	{
		return UTILS.getMS()>60000 && Tutorial.tutoi<=2?"Seen help in the start menu?"
			:(Tutorial.tutoi==0?"or controller or 'feet' button":string.Empty);
	}
	
	public override void onLeftTilt()
	{
		// Tilts are ignored while the menu is open so they do not reach the base handler.
		if(WEMenuControl.isActive()) return;
		
		if(Tutorial.tutoi==0) 
		{
			return;
		}
		base.onLeftTilt();
	}
	
	public override void onRightTilt()
	{
		if(WEMenuControl.isActive()) return;
		
		if(!Controller.isCameraOnHead()) 
		{
			return;
		}
		
		base.onRightTilt();
	}
}
