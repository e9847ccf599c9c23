using UnityEngine;

/// <summary>
/// Poster; its extra lines need both rockethought and expeditionalpha. cnt is static and cycles 0,
/// 1, 2.
/// </summary>
public class IOPosterWE : SimpleInteractiveObject
{
	public static int cnt = 0;
	
	public override string getIOId()
	{
		return "Poster";
	}
	
	public override void ioStart()
	{
		setDistance(2f);
	}
	
	public override void onRightTilt()
	{
		if(GameStatus.rockethought && GameStatus.expeditionalpha)
		{
			switch (cnt) {
			case 0:
				Control.sendDialog(
					new Dialog(
					new SentenceText("The game takes place on an inhabitable planet!"),
					new SentenceText(MOOD.DOUBT,
						"Who believes that!? An inhabitable planet!"),
					new SentenceText(MOOD.DOUBT,
						"Only moons can be!")
					)
				);
				cnt = 1;
				break;
				
			case 1:
				Control.sendDialog(
					new Dialog(
					new SentenceText("Traveling to another star system..."),
					new SentenceText("That would be the ultimate expedition!"),
					new SentenceText("In the mean time I have to go\nto visit Rick tomorrow."),
					new SentenceText(MOOD.SMILE,"That is enough for now!"),
					new SentenceText(MOOD.SMILE,"New Gaia, here I am!"),
					new SentenceText(MOOD.DOUBT,"...")
					)
				);
				// This flag is only set here.
				GameStatus.journeysthough = true;
				cnt = 2;
				break;
				
			case 2:
				Control.sendDialog(
					new Dialog(
					new SentenceText("I hope my cyber plane access\nwill be granted soon!")
					)
				);
				cnt = 0;
				break;
			}
		}
		else
		{
		Control.sendDialog(
			new Dialog(
				new SentenceText("It's a poster of what they call a game."),
				new SentenceText("You connect to the cyber plane and then\nit's like you were someone else.")
			)
		);
		}
	}
}
