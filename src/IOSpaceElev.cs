using System;

using UnityEngine;

/// <summary>
/// Space elevator; each branch alternates cnt between 0 and 1. Which branch runs depends on
/// expeditionalpha, then crewthought.
/// </summary>
public class IOSpaceElev : SimpleInteractiveObject
{
	public static int cnt = 0;
	
	public override string getIOId()
	{
		return "space-elevator";
	}
	
	public override string getSightHint()
	{
		return "Space Elevator";
	}
	
	public override void ioStart()
	{
		setReady(false);
	}
	
	public override void ioUpdate()
	{
	}
	
	public override void onRightTilt()
	{
		if(!GameStatus.expeditionalpha){
		switch (cnt) {
		case 0:
			Control.sendDialog(
				new Dialog(
					new SentenceText(MOOD.SMILE, "The Space Elevator!"),
					new SentenceText("The last time I took it\nit was 4 years ago."),
					new SentenceText("I usually travel there at every conjunction but..."),
					new SentenceText("...I had to stay here on Ares to pass my exams."),
					new SentenceText(MOOD.SMILE, "Do you believe that? Not obliged\nto work for Global Control anymore!")
				)
			);
			cnt = 1;
			break;
		
		case 1:
			Control.sendDialog(
				new Dialog(
					new SentenceText(
						"Firsts interplanetary transits were\nnot as confortable!"),
					new SentenceText("You can trust me! I was on the first one!\nExpedition Alpha!")
				)
			);
			// This branch can run only once, since it sets the flag that selects the other
			// branches.
			GameStatus.expeditionalpha = true;
			cnt = 0;
			break;
		}
		}else if(GameStatus.crewthought)
		{
		switch (cnt) {
		case 0:
			Control.sendDialog(
				new Dialog(
					new SentenceText("It's really great.\nStill, it does not compare with Atlantis."),
					new SentenceText("Atlantis...\nThe second rocket we ever built."),
					new SentenceText(MOOD.SMILE, "Rick and I were excited to hell!"),
					new SentenceText(MOOD.SMILE,
						"\"Ares Pride\" was great also.\nShe flew us to space for the first time!"),
					new SentenceText(MOOD.SMILE,
						"But being sat down in that bas ass Atlantis!"),
					new SentenceText(MOOD.SMILE,
						"Preparing to be the firsts to land on New Gaia!"),
					new SentenceText(MOOD.SMILE,
						"...")
			)
		);
			// Together with expeditionalpha this unlocks the poster's extra lines.
			GameStatus.rockethought = true;
			cnt = 1;
			break;
		
		case 1:
			Control.sendDialog(
				new Dialog(
				new SentenceText(
					"Firsts interplanetary transits were\nnot as confortable!"),
				new SentenceText("You can trust me! I was on the first one!")
			)
		);
			cnt = 0;
			break;
		}
		}
		else{
				switch (cnt) {
		case 0:
			Control.sendDialog(
				new Dialog(
					new SentenceText("It's unbelievable the tons of stuff going\nup and down during conjunctions."),
					new SentenceText("The rest of the time,\nthe space elevator is quite unused."),
					new SentenceText("A journey too new Gaia is too expensive\nwhen she is too far away.")
				)
			);
			cnt = 1;
			break;
		
		case 1:
			Control.sendDialog(
				new Dialog(
					new SentenceText("Building such a monster was not easy."),
					new SentenceText("Global Control first ordered\nthe creation of Miles High City."),
					new SentenceText(MOOD.FEAR,"Then, thousands of people were moved here."),
					new SentenceText("But although the work was hard they were\nhappy to live in the towers."),
					new SentenceText("A standard GC House cannot compete\nwith the towers' appartments.")
				)
			);
			cnt = 0;
			break;
		}
		}
	}
	
}
