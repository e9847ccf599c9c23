using UnityEngine;

/// <summary>
/// The window view of New Gaia; it starts not ready and uses a 3 m distance.
/// </summary>
public class IONGaia : SimpleInteractiveObject
{
	private static int cnt = 0;
	
	public override string getIOId()
	{
		return "newgaea";
	}
	
	public override string getSightHint()
	{
		return "New Gaia";
	}

	public override void ioStart()
	{
		setReady(false);
		setDistance(3f);
	}
	
	public override void ioUpdate()
	{
		
	}
	
	/// <summary>
	/// cnt%3 rotates the three lines 0,1,2; cnt stops growing at 6, so the rotation freezes on the
	/// first line.
	/// </summary>
	public override void onRightTilt()
	{
		if(cnt%3==1)
		{
			Control.sendDialog(
				new Dialog(
				new SentenceText(
					2.5f,"It's wonderful to see Gaia and new Gaia\nso close of each other."),
				new SentenceText(
					3.5f,"Too bad such an event occurs only\nevery 2 years.")));
		}
		else if(cnt%3==2)
		{
			// The first time the second line plays it adds "Brother..." and sets brothought, which
			// unlocks plants and changes Ryan's water book.
			if(!GameStatus.brothought){
			Control.sendDialog(
			new Dialog(
				new SentenceText(
					3.5f,"In its early history our species\nwas used to call it Hesiod."),
				new SentenceText(
					3.5f,"Then we found our way to her and\ngave her a goddess name."),
				new SentenceText(
					3.5f,"I can't believe it's been 26 years."),
				new SentenceText(
					3.5f,"Brother...")
			)
			);
				GameStatus.brothought = true;}
			else
			{
				Control.sendDialog(
				new Dialog(
					new SentenceText(
						3.5f,"In its early history our species\nwas used to call it Hesiod."),
					new SentenceText(
						3.5f,"Then we found our way to her and\ngave her a goddess name."),
					new SentenceText(
						3.5f,"I can't believe it's been 26 years.")
				)
				);
			}
		}
		else
		{
			Control.sendDialog(
				new Dialog(
					new SentenceText(
						2.5f,"New Gaia..."),
					new SentenceText(
						3.5f,"Our first new Home.\nIt's like I could touch it.")
				)
			);
		}
		
		if(cnt<=5) cnt++;
	}
}
