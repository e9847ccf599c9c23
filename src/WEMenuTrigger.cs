/*
 * Menu item that runs the action given to setAction when it is stared at or tilted right. It first
 * plays the activate clip and releases control. The hover clip plays on control, and two optional
 * sibling cubes named Cube-stare1 and Cube-stare2 show while looked at and hide on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WEMenuTrigger : SimpleInteractiveObject
{
    System.Action c;

	public AudioClip hover;
	public AudioClip activate;

	public void setAction(System.Action action){
		c = action;
	}
	Renderer c1r;
	Renderer c2r;
	
	override public string getIOId(){
		return this.ToString();
	}
	
	override public void ioStart(){
		// Only Cube-stare1 is checked; when it exists, Cube-stare2 is expected beside it.
		if(transform.parent.FindChild("Cube-stare1")!=null){
			c1r = transform.parent.FindChild("Cube-stare1").GetComponent<Renderer>();
			c2r = transform.parent.FindChild("Cube-stare2").GetComponent<Renderer>();
		}
		setDistance(1.5f);
		setStareTime(InteractiveObject.STARE_TIME.FAST);
	}
	
	override public string getSightHint(){	return string.Empty;}
	override public void onRelease(){
		if(c1r!=null)
			c1r.enabled = false;
		if(c2r!=null)
			c2r.enabled = false;
	}
	
	override public void onControl(){
		APIGateway.menuplay(hover);
	}
    override public void onLeftTilt()
    {
    }
    override public void onLook(long ms)
    {
		if(c1r!=null)
			c1r.enabled = true;
		if(c2r!=null)
			c2r.enabled = true;
    }
    override public void onStared()
    {
        onRightTilt();
    }
    override public void onRightTilt()
    {
        trigger();
    }
	/// <summary>
	/// setAction must have been called first, since c is invoked directly.
	/// </summary>
	public void trigger(){
		APIGateway.menuplay(activate);
		releaseControl(this);
		c();
	}
	
	void OnDestroy(){
		releaseControl(this);
		unregister();
	}
	
	
	public override string getLeftHint(){	return null;	}
	public override string getRightHint(){	return null;	}
}
