using System;

using UnityEngine;

/// <summary>
/// Drifts the moonlight hue and intensity by STEP per fixed update toward random targets, with a
/// new target once within STEP.
/// </summary>
public class MoonLightControl : MonoBehaviour
{
	private static Light dlight;
	
	public bool vary_int =  true;
	public bool vary_hue =  true;

	private float thue = 0.368f;
	private float tint = 0.91f;
	
	private static float h,s,v;

	private static float STEP = 0.0009f;
	void Awake()
	{
		dlight = GetComponent<Light>();
	}
	
	void FixedUpdate()
	{
		// Hue is read back from the light each step, so s and v are reapplied at fixed values of
		// 0.8 and 0.4.
		UTILS.RGBToHSV(dlight.color, out h, out s, out v);
		
		h+= (h>thue)?-STEP:STEP;
		s = 0.8f;
		v = 0.4f;
		if(vary_hue) dlight.color = UTILS.HSVToRGB(h,s,v);
		
		if(vary_int) dlight.intensity += (dlight.intensity>tint)?-STEP:STEP;
		
		// Intensity targets are drawn from 0.15..1; the hue target changes on arrival.
		if(Mathf.Abs(tint-dlight.intensity)<=STEP) tint = UnityEngine.Random.Range(0.15f,1f);
		if(Mathf.Abs(thue-h)<=STEP) thue = UnityEngine.Random.Range(0f,1f);
	}
}
