/*
 * Shows a floating cube with a text label, which eases toward a target between the player's gaze
 * source and that target, plus a four-segment progress ring. All static methods work through the
 * single instance stored in Awake. setTarget names what to follow, enableCube shows text, and
 * disableCube shrinks the cube and hides it half a second later. Update moves the cube each frame
 * while its target is active, and it drives the shrink.
 */
using UnityEngine;

public class AugmentedPlayerManager : MonoBehaviour {
	Transform icube, icuberoot, icubetext, _gazesrc;
	Renderer icubrenderer;
	Renderer icubetextrender;
	
	TextControl icubetextctrl;
	
	Transform _target;
	
	private bool shutdowninprogress = false;
	
	
	// progressbar
	Transform r0, r1, r2, r3;
	 
	static AugmentedPlayerManager _this;
	
	void Awake(){
		if(_this != null) {
			Debug.LogError(this + " should be a singleton!");
		}
		_this = this;
		
		r0 = transform.Find("ICubeRoot/timer-right/rt0");
		r1 = transform.Find("ICubeRoot/timer-right/rt1");
		r2 = transform.Find("ICubeRoot/timer-right/rt2");
		r3 = transform.Find("ICubeRoot/timer-right/rt3");
		
		icuberoot = transform.FindChild("ICubeRoot").transform;
		icube = icuberoot.FindChild("ICube");
		icubetext = icuberoot.FindChild("ICubeText");
		_gazesrc = GameObject.Find("ICubeGazeSrc").transform;
		// If any of the four transforms is missing, iscubeinitialized stays false, and enableCube,
		// disableCube and the cube movement do nothing.
		if(icube == null || icuberoot == null || icubetext == null || _gazesrc == null) {
			Debug.LogWarningFormat("Error initializing augmented player {0}, {1}, {2}, {3}",icube,icuberoot,icubetext, _gazesrc);
			return; 
		}
			
		icubrenderer = icube.GetComponent<Renderer>();
		icubrenderer.enabled = false;
		
		icubetextrender = icubetext.GetComponent<Renderer>();
		icubetextrender.enabled = false;
		
		icubetextctrl = icubetext.GetComponent<TextControl>();
		
		iscubeinitialized = true;
	}
	
	[System.Obsolete]
	static public void setTarget(Vector3 _target){}
	
	static public void setTarget(Transform t){
		_this._target = t;
	}
	
	static bool iscubeinitialized = false;
	
    void Update()
    {
     	if(_target != null && _target.gameObject.activeInHierarchy) {
			lerpCubePosition(_target.position);
		}
		
		if(shutdowninprogress) {
			// The cube shrinks by 1/30 per frame, so a full-size cube reaches zero after about 30
			// frames.
			if(icubrenderer.transform.localScale.x > 0) {
				icubrenderer.transform.localScale -= Vector3.one/30;
			}
		}
    }

    void lerpCubePosition(Vector3 target)
    {
		if(shutdowninprogress)
			return;
		if(!iscubeinitialized)
			return;
		// The cube only follows its target while it is shown and not shrinking.
		if(!_this.icubrenderer.enabled)
			return;
		
        // The new position is 3/4 of the old one plus 1/4 of a point weighted 6:1 toward the gaze
        // source. In one axis, old 0, gaze 7 and target 14 give (0 + (42 + 14) / 7) / 4 = 2.
        _this.icuberoot.position = (_this.icuberoot.position * 3 + (_this._gazesrc.position * 6 + target) / 7)/4;
        _this.icuberoot.rotation = CameraGaze.instance().transform.rotation;
    }
    
    static public void  enableCube(string m) {	
		if(!iscubeinitialized)
			return;
		
		// A pending hide is cancelled, and the new text shows at full scale.
		_this.shutdowninprogress = false;
		
		_this.icubrenderer.transform.localScale = Vector3.one;
		
		_this.icubetextctrl.display(m);
		
		// A hidden cube is placed straight on its target before it is shown, instead of easing in
		// from where it was last left.
		if(!_this.icubrenderer.enabled && _this._target != null && _this._target.gameObject.activeInHierarchy) {
			_this.icuberoot.position = _this._target.position;
		}
		if(!_this.icubrenderer.enabled) 			
			_this.icubrenderer.enabled = true;
		if(!_this.icubetextrender.enabled) 			
			_this.icubetextrender.enabled = true;
	}
    
    static public void disableCube() {
		if(!iscubeinitialized)
			return;
		_this.shutdowninprogress = true;
		_this.icubetextctrl.display(string.Empty);
		// The hide only happens if no enableCube call cleared the flag during the half second.
		SceneUtils.instance.runIn(0.5f, ()=>{
			if(_this.shutdowninprogress) {
				_this.icubrenderer.enabled = false;
				_this.icubetextrender.enabled = false;
				_this.shutdowninprogress = false;
			}
		});
	}
	
	/// <summary>
	/// Segments light at fractions above 1/6, 1/3, 1/2 and 2/3, so f = 0.4 shows r0 and r1 only. At
	/// f &gt;= 1 all four show, and they are switched off 0.25 s later.
	/// </summary>
	static public void RProgress(float f) {
		_this.r0.gameObject.SetActive(f>1f/6);
		_this.r1.gameObject.SetActive(f>1f/3);
		_this.r2.gameObject.SetActive(f>1f/2);
		_this.r3.gameObject.SetActive(f>2f/3);
		
		if(f >= 1)
			SceneUtils.instance.runIn(0.25f, ()=>{ 
				RProgressOff(); 
			});
	}
	
	static public void RProgressOff() {
		RProgress(0f);
	}
	
	static public bool isAvailable() {
		return _this != null;
	}
}
