using System;
using UnityEngine;

/// <summary>
/// Same shelf pattern as IOBookEden, with two books after the shelf entry at index 0.
/// </summary>
public class IOBookMisc : SimpleInteractiveObject
{
	private int cnt = 0;
	private bool haslooked = false;
	
	private string[] books = new string[]{
		"Misc books", 
		"The Elevator. A story.",
		"Jack Bound: GC failure.",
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
	
	public override string getRightHint()
	{
		return cnt>0?"More":"Look";
	}
	
	public override void onLeftTilt()
	{
		if(!haslooked)
			return;
		
		// Wraps to 0 after index 2; index 0 shows no title dialog.
		if(++cnt>=books.Length) cnt = 0;
		
		if(cnt==0)
			return;
		
		Control.sendDialog(
			new Dialog(new SentenceText("\""+books[cnt]+"\"")));
	}
	
	public override void onRightTilt()
	{
		// Each case matches an index in books; index 0 unlocks cycling.
		switch (cnt) {
		case 0:
			Control.sendDialog(
				new Dialog(
					new SentenceText("Miscellaneous books.")
				)
			);
			// Enables "Next" and left-tilt cycling.
			haslooked = true;
			setStareTilt(true);
			break;
			
			
		case 1:
			Control.sendDialog(
				new Dialog(
					new SentenceText("How Global Control decided\nto slow down rocket program, "),
					new SentenceText("economics behind a space elevator, "),
					new SentenceText("and the engineering challenge it was.")
				)
			);
			break;
			
		case 2:
			Control.sendDialog(
				new Dialog(
					new SentenceText("Jack is send in a mission after\nGlobal Control failed to take a decision."),
					new SentenceText("World is in panic and Jack saves everyone\nbefore it's too late."),
					new SentenceText("A thriller. I like the genre.")
				)
			);
			break;
		}
	}
}
