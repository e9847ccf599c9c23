using UnityEngine;

/// <summary>
/// Eden sleeps; cnt is static and capped at 2, so only the very first talk plays the longer
/// exchange.
/// </summary>
public class IOEden : InteractiveObject
{
	public static int cnt = 0;
	
	public override string getIOId()
	{
		return "eden";
	}
	
	public override string getLeftHint()
	{
		return string.Empty;
	}
	
	public override string getRightHint()
	{
		return "Talk";
	}
	
	public override string getTopHint()
	{
		return string.Empty;
	}
	
	public override string getBottomHint()
	{
		return getSightHint();
	}
	
	public override string getSightHint()
	{
		return "Eden";
	}
	
	public override void onControl()
	{
	}
	
	public override void onRelease()
	{
	}
	
	public override void ioStart()
	{
	}
	
	public override void ioUpdate()
	{
	}
	
	public override void onLook(long ms)
	{
	}
	
	public override void onRightTilt()
	{
		if(cnt>0)
			Control.sendDialog(
				new Dialog(
					new SentenceText(CHAR.EDEN, MOOD.SLEEP, 
					                 2f, "Zzzzz....")));
		else
			Control.sendDialog(
				new Dialog(
					new SentenceText(2f, "Eden?"),
					new SentenceText(2f, "Eden?..."),
					new SentenceText(CHAR.EDEN, MOOD.SLEEP, 
						2f, "Zzzzz...."),
					new SentenceText(2f, "Nope...")));
		
		// The cap keeps cnt from growing without limit; any value above 0 selects the short reply.
		if(cnt<2) cnt++;
	}

	public override void onLeftTilt()
	{
	}
}
