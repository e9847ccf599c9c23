using UnityEngine;
using System;
using Battlehub.Utils;
using Rei;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Saved under "tutowasdone" once the tutorial ends; isPlayerTeached compares against it, so
	/// changing this value makes every device run the tutorial again.
	/// </summary>
	const string _TUTOSTRID = "tutov20160323";

	static Transform t;

	public static int tutoi = 0;

	static GameObject llight;
	static bool walkedfast = false;
	static bool wasstill=true;
	static bool walked=false;
	
	void Awake()
	{
		t = transform; 
	}
	
	void Start ()
	{
		_attach();
		// The tutorial is skipped only when both the stored id matches and the bypass flag is 1;
		// setTuto clears the flag, so a replay request holds even for a player who has finished
		// before.
		if(isPlayerTeached() && PlayerPrefs.GetInt("bypasstuto")==1)
			terminateTuto();
		else
			setTuto();
		GameObject.Find("TutorialSprite").GetComponent<Renderer>().enabled=false;
		GameObject.Find("TutorialSpriteB").GetComponent<Renderer>().enabled=false;
 		llight = GameObject.Find("lamplight");

	}
	
	void Update ()
	{
		// Steps advance one way, 0 -> 1 -> 2 -> 3 -> 4 -> 5, where 5 means finished; each check
		// tests the exact step so that a single frame moves at most one stage forward.
		if(tutoi==0 && !walked && Controller.isWalking())
		{
			GameObject.Find("TutorialSprite").transform.Rotate(0,180,0);
			tutoi=1;
			walked=true;
		}
		
		if(tutoi==1 && !walkedfast && Controller.isWalkingFast())
		{
			walkedfast=true;
			tutoi=2;
			GameObject.Find("TutorialSprite").GetComponent<Renderer>().enabled = false;
			GameObject.Find("TutorialSpriteB").GetComponent<Renderer>().enabled = false;
		}
		// Step 3 needs a change from moving to still, so the previous frame's isStill is kept in
		// wasstill and must be updated after this check.
		if(tutoi==2 && Controller.isStill() && wasstill==false)
		{
			tutoi=3;
		}
		wasstill=Controller.isStill();
		
		// for the moment the tuto is the same scene as the lamp - the poor's man way
		if(llight.GetComponent<Light>().enabled == false && tutoi==3)
		{
			tutoi=4;

		}

		// user has moved after light off -> so tuto is not needed
		if(tutoi==4 && !Controller.isStill())
		{
			// user initiative - tuto rites
			terminateTuto();
		}
		
		
		// In the cardboard sdk 0.5.1, the player starts to turn around as soon as he starts walking
		// force-cancelling tutorial as soon as forward-vertical-axis is pressed
		if(tutoi<2 && Input.GetAxis("Vertical")>0)
		{
			GameObject.Find("TutorialSprite").GetComponent<Renderer>().enabled = false;
			GameObject.Find("TutorialSpriteB").GetComponent<Renderer>().enabled = false;
			// Jumping to 3 skips the walk and run steps; the lamp check that follows can then take
			// the player to step 4.
			tutoi=3;
		}

		// force-cancelling tutorial as soon as forward-vertical-axis is pressed
		if(tutoi==4 && Input.GetAxis("Vertical")>0)
		{
			// user initiative - tuto rites
			terminateTuto();
		}
	}
	
	public static void startTutorial()
	{
		if(tutoi==0)
		{
			//init tuto param and display 1st tuto msg (walk)
			GameObject.Find("TutorialSprite").GetComponent<Renderer>().enabled=true;
			GameObject.Find("TutorialSpriteB").GetComponent<Renderer>().enabled=true;
			
			Control.setShowhud(true);
		}
		else
		{
			// A nonzero step here means the player arrived past the start, so the sprites are
			// removed for good and the quick bar is made usable.
			GameObject.Find("TutorialSprite").SetActive(false);
			GameObject.Find("TutorialSpriteB").SetActive(false);
			
			// user has tuto-teleported
			FastAccessBarControl.setReady(true);
			Control.setShowhud(GameParameter.INPUT_SHOWHUD.isEnabled());
		}
	}
	
    public static void terminateTuto()
    {
       UnityEngine.Debug.Log("Tutorial completed");
        // While Control reports the post-menu first pass, the bar stays unready here and is left
        // for later code to enable.
        if(!Control.isPostMenuFirstPass())
			FastAccessBarControl.setReady(true);
		
		GameObject.Find("TW0").GetComponent<Collider>().enabled = false;
		GameObject.Find("TW1").GetComponent<Collider>().enabled = false;
		
		PlayerPrefs.SetString("tutowasdone",_TUTOSTRID);
		PlayerPrefs.SetInt("bypasstuto",1);
		PlayerPrefs.Save();
		tutoi=5;
    }
    
    public static bool isPlayerTeached()
	{
		return _TUTOSTRID.Equals(PlayerPrefs.GetString("tutowasdone"));
	}
    
    public static bool isTuto()
    {
    	return tutoi==0;
    }
    
    public static void switchTutorial()
    {
		// toggle tutorial
		if(tutoi==0)
		{
			// Toggling from the first step ends the tutorial and saves it; any later step restarts
			// it from 0.
			terminateTuto();
    	}
		else
			if(tutoi>0)
				setTuto();
    }
    
    public static void setTuto()
    {
		GameObject.Find("TW0").GetComponent<Collider>().enabled = true;
		GameObject.Find("TW1").GetComponent<Collider>().enabled = true;
		
		PlayerPrefs.SetInt("bypasstuto",0);
		PlayerPrefs.Save();
		tutoi=0;
    }
    
	public static bool isTutoOver()
	{
		// isTutoOver is true from step 4, isTutoLampOK from step 3, and isTutoHint until step 5,
		// so the three can be true together.
		return tutoi>=4;
	}
    
    public static bool isTutoHint()
    {
    	return tutoi<5;
    }

    public static bool isTutoLampOK()
    {
    	return tutoi>=3;
    }

	static void _attach()
	{
		// Parented to the camera with zeroed offsets so the tutorial sprites follow the head.
		t.SetParent(Controller.getCameraTransform());
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
	}
}
