using UnityEngine;

/// <summary>
/// Plants stay hidden until brothought is set.
/// </summary>
public class IOPlants : SimpleInteractiveObject
{
	public override string getIOId()
	{
		return "Plant";
	}

	public override void ioStart()
	{
		setReady(false);
	}
	
	public override void ioUpdate()
	{
		if(!isReady() && GameStatus.brothought) setReady(true);
	}

	/// <summary>
	/// When bronamed is set, this sets crewthought and expeditionalpha, which changes the space
	/// elevator and poster lines.
	/// </summary>
	public override void onRightTilt()
	{
		if(GameStatus.bronamed)
		{
			Control.sendDialog(
				new Dialog(
				new SentenceText(MOOD.SMILE,
					"All the crew of expediation alpha was stunned\nwhen we first saw them!"),
				new SentenceText(MOOD.SMILE,
					"Rick more than Anyone else.")
			)
			);
			GameStatus.crewthought = true;
			GameStatus.expeditionalpha = true;
		}
		else if(GameStatus.brothought)
		{
			Control.sendDialog(
				new Dialog(
				new SentenceText(MOOD.SMILE,
					"These are from New Gaea."),
				new SentenceText(MOOD.SMILE,
					"Eden loves them!")
			)
			);
		}
	}
}
