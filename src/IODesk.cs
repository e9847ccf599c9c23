using UnityEngine;

/// <summary>
/// first is static, so the intro line plays once for all desk instances.
/// </summary>
public class IODesk : SimpleInteractiveObject
{
	private static bool first = true;
	
	public override string getIOId()
	{
		return "desk-chair";
	}
	
	public override string getRightHint()
	{
		return "Sit there";
	}
	
	public override void ioStart()
	{
		setReady(true);
	}
	
	public override void ioUpdate()
	{
	}
	
	public override void onRightTilt()
	{
		if(first)
		{
			// Zero duration moves the player immediately, then a 2 second pause comes before the
			// line.
			Control.sendDialog(
				new Dialog(
					new SentenceGeneric(0f)
					{
						Call = delegate {
							move();
						}
					},
					new SentenceGeneric(2f)
					{
						Call = delegate {
							UTILS.nothing();
						}
					},
					new SentenceText(MOOD.SMILE, "What a wonderful view!")
				)
			);
			first = false;
		}else
			move();
	}
	
	private static void move()
	{
		Control.setPosition(GameObject.Find("marker-desk"));
	}
}
