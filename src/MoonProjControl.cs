using System;

using UnityEngine;

/// <summary>
/// Aurora projector colour drifts the same way; its static h and v feed getAuroraColor.
/// </summary>
public class MoonProjControl : MonoBehaviour
{
	private static Material dlight;
	
	public bool vary_int =  true;
	public bool vary_hue =  true;
	
	private static float h,s,v;
	
	private static float thue = 0.368f;
	private static float tint = 0.91f;
	
	private static float STEP = 0.0009f;
	
	void Awake()
	{
		dlight = GetComponent<Projector>().material;
		// Starts nearly black (value 0.01) so the aurora fades in, toward a first target in range.
		dlight.color = UTILS.HSVToRGB(h = 1f,s = 0.8f,v = 0.01f);
		tint = UnityEngine.Random.Range(0.01f,0.45f);
	}
	
	public static Color getAuroraColor()
	{
		return UTILS.HSVToRGB(h,0.35f,v);
	}
	
	void FixedUpdate()
	{
		UTILS.RGBToHSV(dlight.GetColor("_Color"), out h, out s, out v);
		
		h+= (h>thue)?-STEP:STEP;
		s = 0.8f;
		
		if(vary_int) v += (v>tint)?-STEP:STEP;
		if(vary_hue) dlight.color = UTILS.HSVToRGB(h,s,v);
		
		
		// The brightness target stays within 0.01..0.45.
		if(Mathf.Abs(tint-v)<=STEP) tint = UnityEngine.Random.Range(0.01f,0.45f);
		if(Mathf.Abs(thue-h)<=STEP) thue = UnityEngine.Random.Range(0f,1f);
	}
}
