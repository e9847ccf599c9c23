/*
 * Sets the fader speed, then starts a cross-fade whose callback teleports the controller to span's
 * position.
 */
using UnityEngine;

public class SATeleport: ScriptAction
{
	public Transform span;
	
	[UnityEngine.Range( 0, 10 )]
	public float speed = 1;

	public SATeleport()
	{
	}

	public override void Do(object[] args)
	{
		FaderControl.setSpeed( speed );
		FaderControl.crossFade( delegate { 
			// span.position is read when the callback runs, not when Do is called.
			Controller.teleport( span.position );
		});
	}
}
