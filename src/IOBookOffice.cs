using UnityEngine;

/// <summary>
/// Single book with one fixed line.
/// </summary>
public class IOBookOffice : SimpleInteractiveObject
{
	public override string getIOId()
	{
		return "Book";
	}

	public override void onRightTilt()
	{
		Control.sendDialog(
			new Dialog(
				new SentenceText("It's a "+getIOId()))
		);
	}
}
