using UnityEngine;

/// <summary>
/// Book shelf that cycles through titles; index 0 is the shelf itself, 1..4 are individual books.
/// </summary>
public class IOBookEden : SimpleInteractiveObject
{
	private int cnt = 0;
	private bool haslooked = false;
	
	private string[] books = new string[]{
		"Eden's books", 
		"Our DNA: The legacy",
		"Species of new Gaea",
		"Low diversity: the atypism",
		"The Ares cycle"
	};
	
	/// <summary>
	/// The id follows the current index, so it changes as the player cycles.
	/// </summary>
	public override string getIOId()
	{
		return books[cnt];
	}
	
	public override void ioStart()
	{
	}
	
	/// <summary>
	/// "Next" only appears once the shelf has been looked at, matching the guard in onLeftTilt.
	/// </summary>
	public override string getLeftHint()
	{
		return haslooked ? "Next" : string.Empty;
	}
	
	public override string getRightHint()
	{
		return cnt>0?"More":"Look";
	}
	
	/// <summary>
	/// Advances to the next title and wraps to 0 after the last; landing on 0 shows no title, e.g.
	/// from 4 the next tilt returns to the shelf silently.
	/// </summary>
	public override void onLeftTilt()
	{
		if(!haslooked)
			return;
		
		if(++cnt>=books.Length) cnt = 0;
		
		if(cnt==0)
			return;
		
		Control.sendDialog(
			new Dialog(new SentenceText("\""+books[cnt]+"\"")));
	}
	
	/// <summary>
	/// The case numbers must match the positions in books; adding a title needs a matching case or
	/// the tilt does nothing.
	/// </summary>
	public override void onRightTilt()
	{
		switch (cnt) {
		case 0:
			Control.sendDialog(
				new Dialog(
					new SentenceText("There's no doubt..."),
					new SentenceText(MOOD.SMILE, "Eden MacKoy is a biologist!")
				)
			);
			// Unlocks cycling with a left tilt; before this, onLeftTilt returns early.
			haslooked = true;
			setStareTilt(true);
			break;
			
		case 1:
			Control.sendDialog(
				new Dialog(
					new SentenceText("All we can understand about\nlife genesis on Ares, "),
					new SentenceText("through the analysis of Ares species' DNA."),
					new SentenceText("Not much in the end.\nApart that all are very close."),
					new SentenceText(MOOD.DOUBT, "It's a pity Global Control keeps track records\nover just a millenia.")
				)
			);
			break;
			
		case 2:
			Control.sendDialog(
				new Dialog(
					new SentenceText(MOOD.SMILE, "This one is fascinating!"),
					new SentenceText(MOOD.SMILE, "It describes hundreds of species found\non new Gaea!"),
					new SentenceText(MOOD.SMILE, "And we all know that there are way more\nto discover!")
				)
			);
			break;
			
		case 3:
			Control.sendDialog(
				new Dialog(
					new SentenceText("It states that new Gaea is the norm, "),
					new SentenceText("and, that most planet hosting life\nin the universe encompass diversity."),
					new SentenceText("Very controversial.")
				)
			);
			break;
			
		case 4:
			Control.sendDialog(
				new Dialog(
					new SentenceText(MOOD.DOUBT, "A very very long and\nvery very detailed description "),
					new SentenceText(MOOD.DOUBT, "about resources consumption\nand Ares food chain.")
				)
			);
			break;
		}
	}
}
