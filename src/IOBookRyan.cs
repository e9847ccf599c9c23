using UnityEngine;

/// <summary>
/// Ryan's shelf; index 0 is the shelf, 1..5 are books, and the cases below must follow that order.
/// </summary>
public class IOBookRyan : SimpleInteractiveObject
{
	private int cnt = 0;
	private bool haslooked = false;
	
	private string[] books = new string[]{
		"Ryan's books", 
		"From Hesiod to new Gaea",
		"Piercing through Gaea",
		"New Gaea: a water journey",
		"Ares and New Gaia",
		"The Unfallen"
	};
	
	public override string getIOId()
	{
		return books[cnt];
	}
	
	public override void ioStart()
	{
	}
	
	public override string getLeftHint()
	{
		return haslooked ? "Next" : string.Empty;
	}
	
	/// <summary>
	/// Unlike the other shelves this shows "Next" rather than "More" once past the shelf.
	/// </summary>
	public override string getRightHint()
	{
		return cnt>0?"Next":"Look";
	}
	
	public override void onLeftTilt()
	{
		if(!haslooked)
			return;
		
		// Wraps from 5 back to 0, which is silent.
		if(++cnt>=books.Length) cnt = 0;
		
		if(cnt==0)
			return;
		
		Control.sendDialog(
			new Dialog(new SentenceText("\""+books[cnt]+"\"")));
	}
	
	public override void onRightTilt()
	{
		switch (cnt) {
		case 0:
			Control.sendDialog(
				new Dialog(
					new SentenceText("These are my books."),
					new SentenceText(MOOD.SMILE, "The typical books for an exo-geologist!\nAnd more.")
				)
			);
			// Unlocks left-tilt cycling and the "Next" hint.
			haslooked = true;
			setStareTilt(true);
			break;
			
		case 1:
			Control.sendDialog(
				new Dialog(
					new SentenceText("Everything about what we believed\nabout new Gaea, "),
					new SentenceText("and what we really discovered\nwhen we landed on her.")
				)
			);
			break;
			
		case 2:
			Control.sendDialog(
				new Dialog(
					new SentenceText("A tentative to explain the planet dynamics on\nnew Gaea."),
					new SentenceText(MOOD.DOUBT, "Alas it was already deprecated at the time\nit was printed !"),
					new SentenceText(MOOD.SMILE, "Still, there are some intersting parts like the\ndiscovery that lands are moving on new Gaea!")
				)
			);
			break;
		
		// The text depends on GameStatus.brothought, which IONGaia sets; only the later variant
		// sets bronamed, which IOPlants checks.
		case 3:
			if(!GameStatus.brothought)
			{
			Control.sendDialog(
				new Dialog(
					new SentenceText("Possible explanations for all the water on\nNew Gaea,"),
					new SentenceText("and why there is so little down here on Ares.")
				)
			);
			}
			else
			{
			Control.sendDialog(
				new Dialog(
					new SentenceText("Possible explanations for all the water on\nNew Gaea."),
					new SentenceText("This is one of the main reasons\nMy brother decided to settle down there."),
					new SentenceText(2.5f, "Rick...")
				)
			);GameStatus.bronamed = true;
			}
			break;
		
		case 4:
			Control.sendDialog(
				new Dialog(
					new SentenceText("A detailed study of differences in istotopes\nbetween Ares and New Gaea."),
					new SentenceText("Some people think both planet have not\noriginated in the same system."),
					new SentenceText(MOOD.DOUBT, "I cannot believe that..."),
					new SentenceText(MOOD.SMILE, "But I love the mistery all around\nthis topic.")
				)
			);
			break;
		
		case 5:
			Control.sendDialog(
				new Dialog(
					new SentenceText(MOOD.SMILE, "This one has nothing to do with my job."),
					new SentenceText("It's about Global Control."),
					new SentenceText("According to the authors it is thanks to\nthe very few resources here on Ares "),
					new SentenceText("and the lack of diversity that intelligent life\narose here and not on Hesiod."),
					new SentenceText("It is praising our regime and its competencies.")
				)
			);
			break;
		}
	}
}
