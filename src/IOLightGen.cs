using System;

using UnityEngine;

/// <summary>
/// Floor lamp; part of the tutorial (switching it off) and can recolour.
/// </summary>
public class IOLightGen : InteractiveObject
{
	private GameObject lamplight;
	private GameObject lampbody;
	
	private static Color emcol = Color.Lerp(Color.black,Color.white, 0.1f);
	
	public override string getIOId()
	{
		return "lamp";
	}
	
	public override void onLook(long ms)
	{
	}
	
	public override string getLeftHint()
	{
		return lamplight.GetComponent<Light>().enabled?"Swith off":"Swith on";
	}
	
	public override string getRightHint()
	{
		return lamplight.GetComponent<Light>().enabled?"Change color":string.Empty;
	}
	
	/// <summary>
	/// Static, so the last random colour is shared by every lamp instance.
	/// </summary>
	public static float hue, sat, val;
	
	/// <summary>
	/// Tutorial sub-state: 0 prompts a switch-off, 1 confirms it, any other value (99) clears the
	/// message.
	/// </summary>
	private int sts = 0;
	private string mess = string.Empty;
	
	public override string getTopHint()
	{
		return mess;
	}
	
	public override string getBottomHint()
	{
		return getSightHint();
	}
	
	public override string getSightHint()
	{
		return "Floor lamp";
	}
	
	/// <summary>
	/// Outside the tutorial, taking control clears the prompt.
	/// </summary>
	public override void onControl()
	{
		if(Tutorial.isTutoOver())
			sts = 99;
	}
	
	public override void onRelease()
	{
	}
	
	/// <summary>
	/// lamplight and lampbody must be found here before any hint or tilt handler runs; the final
	/// call picks an initial colour while the object is not ready, so the nice-colour line stays
	/// silent.
	/// </summary>
	public override void ioStart()
	{
		lamplight = GameObject.Find("lamplight");
		lampbody = GameObject.Find("lampabj");
		lamplight.GetComponent<Light>().enabled = true;
		setDistance(2f);
		setReady(false);
		
		setStareTilt(true);
		onRightTilt();
	}
	
	public override void ioUpdate()
	{
		if(!isReady()&&Tutorial.isTutoLampOK())
			setReady(true);
		
		if(!isReady())
			return;
		
		switch (sts) {
		default:
			mess = string.Empty;
			break;
		case 0:
			mess = "Flick left or stare to switch off.";
			break;
			
		case 1 :
			mess = "Light has been swithed off!";
			break;
		}
	}
	
	public override void onRightTilt()
	{
		if(!lamplight.GetComponent<Light>().enabled)
			return;
		
		// Saturation 0.2..0.7 and value 0.5..0.9 keep the colour neither grey nor dark; the body
		// takes the same colour.
		hue = UnityEngine.Random.Range(0f,1f);
		sat = UnityEngine.Random.Range(0.2f,0.7f);
		val = UnityEngine.Random.Range(0.5f,0.9f);
		
		lamplight.GetComponent<Light>().color = UTILS.HSVToRGB(hue, sat, val);
		lampbody.GetComponent<Renderer>().material.color = lamplight.GetComponent<Light>().color;
		
		// A hue above 0.9 happens on about one tilt in ten.
		if(isReady()&&hue>0.9)
		Control.sendDialog(
			new Dialog(
				new SentenceText(MOOD.SMILE, "Now that's a nice color!")));
	}
	
	public override void onLeftTilt()
	{
		Light lg = lamplight.GetComponent<Light>();
		lg.enabled = !lg.enabled;
		lampbody.GetComponent<Renderer>().shadowCastingMode = lg.enabled?UnityEngine.Rendering.ShadowCastingMode.Off:UnityEngine.Rendering.ShadowCastingMode.On;
		
		if(!lg.enabled)
		{
			lampbody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			lampbody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		
		// A switch off at step 0 moves to 1, and switching back on at step 1 ends at 99.
		if(sts==0 && !lg.enabled) sts = 1;
		else if(sts==1 && lg.enabled) sts = 99;
		
		// When off, the body is darkened (value 0.05) and its emission removed; when on, it takes
		// the light colour and a faint 10% grey emission.
		if(!lamplight.GetComponent<Light>().enabled)
		{
			lampbody.GetComponent<Renderer>().material.color = UTILS.HSVToRGB(0,0,0.05f);
			lampbody.GetComponent<Renderer>().material.SetColor("_Emission" , Color.black);
		}
		else
		{
			lampbody.GetComponent<Renderer>().material.color = lamplight.GetComponent<Light>().color;
			lampbody.GetComponent<Renderer>().material.SetColor ("_Emission" , emcol);
		}
	}
}
