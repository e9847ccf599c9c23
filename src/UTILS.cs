/*
 * Static helpers for string parsing, random checks, switching renderers by shader, sprite and clip
 * lookup, timing, standard deviation, HSV/RGB conversion and angle differences. The private
 * constructor blocks instances. getMS comes from Time.fixedTime, so it moves only with Unity's
 * fixed timestep, and the text and world controllers time their sampling with it.
 */
using UnityEngine;

public sealed class UTILS  {
	private UTILS () {
	}

	//misc

	public static bool atob(string s){
		// Null or empty gives false; other text goes to bool.Parse, which throws unless it reads
		// as true or false.
		if (s == null || string.Empty.Equals(s)) {
			return false;
		} else {
			return bool.Parse(s);
		}
	}

	public static float atof(string s){
		// Null or empty gives 0; other text goes through float.Parse with a dot for the decimals,
		// whatever the device's locale.
		if (s == null || string.Empty.Equals(s)) {
			return 0f;
		} else {
			return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public static bool dice(float f) {
		// Returns true with a chance of about 1 - f: for f = 0.3, roughly 70% of draws are above
		// 0.3.
		return f < UnityEngine.Random.Range(0,1f);
	}


	public static void setShaderRendererStatus(string n, bool s){
		// Every MeshRenderer in the scene is scanned, and any whose shared materials use shader n
		// is set to s; null materials and shaders are skipped.
		MeshRenderer[] rendarr = MonoBehaviour.FindObjectsOfType<MeshRenderer>();
		for (int i=0;i<rendarr.Length;i++){
			Material[] mat = rendarr[i].sharedMaterials;
			for (int j=0;j<mat.Length;j++){
				if (mat[j] == null){continue;}
				if (mat[j].shader == null){continue;}

				if (n.Equals(mat[j].shader.name)){
					Debug.Log(rendarr[i].name + "<Renderer>.enabled=" + s );
					(rendarr[i]).enabled = s;
				}
			}
		}
	}

    /// <summary>
    /// No op
    /// </summary>
    public static void nothing() { }


	/// <summary>
	/// Gets the AnimationClip with that name or null
	/// </summary>
	/// <returns>The animation clip.</returns>
	/// <param name="an">An.</param>
	/// <param name="name">Name.</param>
	public static AnimationClip GetAnimationClip( Animator an, string name )
	{
		if(!an)return null;
		foreach( AnimationClip clip in an.runtimeAnimatorController.animationClips )
			if( clip.name == name )
				return clip;
		return null;
	}


	[System.Obsolete]
	public static Sprite getSprite(string name, int index){
		Debug.Log ("Loading sprite:" + name + "[" + index + "]");
		if (index == 0) {
			return getSprite2(name);
		}		
	    return Resources.LoadAll(name, typeof(Sprite))[index] as Sprite;
	}

	[System.Obsolete]
	public static Sprite getSprite2(string name){

		return Resources.Load(name, typeof(Sprite)) as Sprite;
	}

	//time
	public static long getMS(){
		// Rounded to whole milliseconds: a fixedTime of 1.2346 s gives 1235.
		return (long) Mathf.Round(Time.fixedTime * 1000f);//mS
	}

	public static long getRealWorldTimeMS(){
		return System.DateTime.Now.Ticks/10000;
	}

	public static float StdDev(float[] array)
	{
		float sum = 0f;
		float mean = 0f;
		for (int i=0;i<array.Length;i++){
			sum +=array[i]; 
		}
		mean =sum/array.Length; 
		sum =0;
		for (int i = 0; i < array.Length; i++) {
			sum += (array[i] - mean) * (array[i] - mean);
		}
		// The square root of the mean squared deviation.
		return Mathf.Sqrt(sum / array.Length);
	}
	
	public static Color cloneWithAlpha(Color c, float a) {
		return new Color(c.r,c.g,c.b,a);
	}  
	
	public 	static Color HSVToRGB(float H, float S, float V){
		return HSVToRGB (H, S, V, 1.0f);
	}
	
	public static Color HSVToRGB(float H, float S, float V, float alpha){
		if (S == 0f) {
			return new Color(V,V,V);
		} else if (V == 0f) {
			return Color.black;
		} else {
			Color c = Color.black;
			// H is taken as 0..1, and H*6 picks one of six hue sectors with fr as the position
			// inside it. For H = 0.25, Hval is 1.5, sel is 1 and fr is 0.5, so case 2 gives r =
			// ir2, g = V and b = ir1, a yellow-green.
			float 	Hval = H * 6f;
			int sel = Mathf.FloorToInt(Hval);
			float fr = Hval - sel;
			float ir1 = V * (1-S);
			float ir2 = V * (1-S * fr);
			float ir3 = V * (1 - S * (1 - fr));       
			// Switching on sel+1 accepts sel from -1 to 6, so an H slightly below 0 or up to just
			// above 1 still lands in a sector; results are clamped afterwards.
			switch (sel + 1) {
			case 0:
				c.r = V;
				c.g = ir1;
				c.b = ir2;
				break; 
			case 1:
				c.r = V;
				c.g = ir3;
				c.b = ir1;
				break;
			case 2:
				c.r = ir2;
				c.g = V;
				c.b = ir1;
				break;
			case 3:
				c.r = ir1;
				c.g = V;
				c.b = ir3;
				break;
			case 4:
				c.r = ir1;
				c.g = ir2;
				c.b = V;
				break;
			case 5:
				c.r = ir3;
				c.g = ir1;
				c.b = V;
				break;
			case 6:
				c.r = V;
				c.g = ir1;
				c.b = ir2;
				break;
			case 7:
				c.r = V;
				c.g = ir3;
				c.b = ir1;
				break;
			}
			
			c.r = Mathf.Clamp(c.r,0f,1f);
			c.g = Mathf.Clamp(c.g,0f,1f);
			c.b = Mathf.Clamp(c.b,0f,1f);
			return c;
		}
	}
	
	public 	static void RGBToHSV(Color rgbColor,out float H,out float S,out float V){
		// The largest channel picks the offset: 4 for blue, 2 for green, 0 for red. Pure green
		// (0,1,0) gives offset 2, H = 2/6 ≈ 0.333, S = 1 and V = 1.
		if (rgbColor.b > rgbColor.g && rgbColor.b> rgbColor.r) {
			RGBToHSVHelper(4f, rgbColor.b, rgbColor.r, rgbColor.g, out H, out S, out V);
		} else if (rgbColor.g > rgbColor.r) {
			RGBToHSVHelper(2f,rgbColor.g , rgbColor.b, rgbColor.r, out H, out S, out V);
		} else {
			RGBToHSVHelper(0f,rgbColor.r, rgbColor.g, rgbColor.b, out H, out S, out V);
		}
	}
	
	private static void RGBToHSVHelper(float offset, float dominantcolor, float colorone, float colortwo, out float H, out float S, out float V){
		V = dominantcolor;
		if (V != 0f) {
			float min = 0f;
			if (colorone > colortwo) {
				min= colortwo;
			} else {
				min = colorone;
			}
			float delta = V - min;
			if (delta != 0f) {
				S = (delta / V);
				H = offset + ((colorone - colortwo)/ delta);
			} else {
				S = 0f;
				H = offset + (colorone - colortwo);
			}
			
			H = H / 6f;
			// Red with more blue than green goes negative. For (1,0,0.5), H = -0.5/6 ≈ -0.083,
			// which wraps to 0.917.
			if (H < 0f) {
				H = H + 1f;
			}
		} else {
			S = 0f;
			H = 0f;
		}
	}
	
	[System.Obsolete]
	public static float eulerDelta(float before, float after){
		float delta = after - before;
		return (delta > 180f)? ( delta - 360f ): delta;
	}
	public static float eulerDeltaFixed(float before, float after){
		// The result is the unsigned smaller angle, from 0 to 180. Before 350 and after 10 gives
		// 20; before 10 and after 350 gives 340, which folds to 20.
		float delta = normalizeEuler (after + 360f - normalizeEuler (before));
		return (delta > 180f) ? (360f - delta) : delta;
	}
	
	private static float normalizeEuler(float f){
		// C# % keeps the sign of f, so multiplying by Sign makes the result non-negative: -30
		// gives 30.
		return Mathf.Sign (f) * (f % 360f);
	}

	
}
