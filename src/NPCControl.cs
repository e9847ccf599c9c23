/*
 * Runs NPC gaze and talk animation, a gaze-driven fast-access bar, and a stacked 3D menu. CHAR and
 * MOOD are string-keyed sets of fixed instances, looked up through a static dictionary.
 * NPCController smooths a look-at weight on each physics step and applies it in the IK pass, and
 * NPCInteractionManager nudges it when the player targets the NPC. FastAccessBarControl keeps all
 * bar state in statics; the FABIOBase buttons poll isOn or isReady every update to become
 * selectable, and most call SwitchOFF after acting. WEMenuControl holds the top WEMenuScreen, each
 * screen links to the previous one, and redraws are delayed 0.2 s while a "360" animation plays.
 */
using UnityEngine;
using System;
using Battlehub.Utils;

public sealed class CHAR
{
	/// <summary>
	/// Each instance adds itself to index, so a repeated value would make Dictionary.Add throw
	/// while the static fields are being initialised.
	/// </summary>
	private CHAR (string value) 
	{
		Value = value;
		index.Add (value, this);
	}

	public string Value { get; private set; }

	/// <summary>
	/// Static initializers run in textual order, so index must stay above the instances; if it were
	/// declared after them, the constructor would call Add on a null dictionary.
	/// </summary>
	static System.Collections.Generic.Dictionary<string, CHAR> index = new System.Collections.Generic.Dictionary<string, CHAR>();

	public static readonly CHAR SELF = new CHAR("self");
	public static readonly CHAR EDEN = new CHAR("eden");
	public static readonly CHAR MICK = new CHAR("ms");
	public static readonly CHAR REI = new CHAR("rei");

	/// <summary>
	/// Throws KeyNotFoundException for an unregistered string; for example, Key("ms") returns MICK.
	/// </summary>
	public static CHAR Key(string s) {
		return index[s];
	}

}


public class Eden : MonoBehaviour
{
	Animation anim;

	void Awake()
	{
		anim = GetComponent<Animation>();
	}

	void Update()
	{
		// CHAR does not override Equals, so this is a reference check that only matches the single
		// EDEN instance.
		if(CHAR.EDEN.Equals(DialogControl.getWho())) 
		{
			// Blending only when the clip is not already playing keeps each frame from
			// re-requesting the blend while Eden speaks.
			if(!anim.IsPlaying("edentalk"))
				anim.Blend("edentalk");
		}
	}
}

public sealed class MOOD
{
	private MOOD (string value) 
	{
		Value = value;
		index.Add (value, this);
	}

	public string Value { get; private set; }

	/// <summary>
	/// As in CHAR, index must be initialised before the instances below register themselves.
	/// </summary>
	static System.Collections.Generic.Dictionary<string, MOOD> index = new System.Collections.Generic.Dictionary<string, MOOD>();

	public static readonly MOOD NEUTRAL = new MOOD("neutral");
	public static readonly MOOD SMILE = new MOOD("smile");
	public static readonly MOOD SLEEP = new MOOD("sleep");
	public static readonly MOOD FEAR = new MOOD("fear");
	public static readonly MOOD DOUBT = new MOOD("doubt");
	public static readonly MOOD SLEEPY = new MOOD("sleepy");
	public static readonly MOOD SAD = new MOOD("sad");

	public static MOOD Key(string s) {
		return index[s];
	}

}

public class NPCController : MonoBehaviour
{
	protected static readonly bool trace = false;
	protected Animator animator;
	protected Vector3 startposition;
	
	public bool enforceposition;
	public Transform IKRightTarget;
	/// <summary>
	/// x is the dice argument for starting to look when the weight is at 0, y is the dice argument
	/// for stopping when it is at 1, and z is the weight change per second.
	/// </summary>
	public Vector3 starep;

	public bool ready = true;

	/// <summary>
	/// Current look-at weight, kept in the range 0 to 1 by Mathf.MoveTowards.
	/// </summary>
	float starew;
	bool lookat;
	bool talk;
	bool _forcelookat = false;
	
	void forcelookat(bool b)
	{
		_forcelookat = b;
	}
	
	/// <summary>
	/// Being targeted forces the gaze only when UTILS.dice(0.5f) passes, while release always
	/// clears the force.
	/// </summary>
	public void islookedat(bool b)
	{
		if(b)
		{
			if(UTILS.dice(0.5f))
				forcelookat(true);
		}
		else
		{
			forcelookat(false);
		}
	}
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		// The local position is captured once, so enforceposition snaps back to the spawn spot on
		// every physics step.
		startposition = transform.localPosition;
	}
	
	void FixedUpdate()
	{
		if(!ready)
			return;
		
		//please game designers
		if(enforceposition)
			transform.localPosition = startposition;
		
		// Talking is true only while REI is the current dialog speaker; the value also drives the
		// animator's TALK bool.
		talk = CHAR.REI.Equals(DialogControl.getWho());
		animator.SetBool("TALK",talk);
		
		if(UTILS.dice(0.99f))
			animator.SetTrigger("BLINK");
		
		// decision
		if(starew<=0 || talk)
		{
			// A new look can only begin once the weight has fully returned to 0, or at any time
			// while talking.
			if(talk || _forcelookat || UTILS.dice(starep.x))
			{
				lookat = true;
				if(trace)
					Debug.LogFormat("NPCController:FixedUpdate[{0}]:lookat={1}",name,true);
			}
		}
		else if(starew >= 1 && UTILS.dice(starep.y) && !_forcelookat)
		{
			// Looking stops only when the weight has reached 1, dice(starep.y) passes and the gaze
			// is not forced, so a turn in progress always completes. For example, with z = 0.5 and
			// a 0.02 s step the weight moves 0.01 per step and takes 100 steps to go from 0 to 1.
			lookat = false;
			if(trace)
				Debug.LogFormat("NPCController:FixedUpdate[{0}]:lookat={1}",name,false);
		}
		
		// motion
		starew = Mathf.MoveTowards(starew,lookat?1:0, Time.fixedDeltaTime*starep.z);
		
	}

	void OnAnimatorIK()
	{
		
		// A missing Animator clears ready, which also stops FixedUpdate from running its logic.
		if(!animator)
			ready = false;
			
		if(!ready)
			return;
		
		if(animator)
		{
			
			// The head aims at the camera, scaled by the smoothed weight; a weight of 0 ignores
			// the target.
			animator.SetLookAtPosition(Controller.getCameraTransform().position);
			animator.SetLookAtWeight(starew);
			
			// When a target is assigned, the right hand is pinned fully (weight 1) to its position
			// and rotation.
			if(IKRightTarget!=null)
			{
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
				animator.SetIKPosition(AvatarIKGoal.RightHand, IKRightTarget.position);
				animator.SetIKRotation(AvatarIKGoal.RightHand, IKRightTarget.rotation);
			}

		}
	}
	
}

/// <summary>
/// Forwards being targeted and released to the NPCController on target.
/// </summary>
public class NPCInteractionManager : IMScripted
{

	[Header("NPC Properties", order = 10)]
	public string CharacterName;

	public Transform target;
	
	NPCController controller;
	
	protected override void onAwake()
	{
		base.onAwake();
		// target must carry an NPCController; otherwise controller stays null and onControl throws
		// NullReferenceException.
		controller = target.GetComponent<NPCController>();
	}
	
	public override string getName()
	{
		return CharacterName;
	}

	public override void onControl()
	{
		controller.islookedat(true);
	}
	
	public override void onRelease()
	{
		controller.islookedat(false);
	}
}

/// <summary>
/// Base for the bar buttons: the left, right and top hints are empty, the bottom and sight hints
/// show getIOId, targeting plays the hover clip, and bip plays the activate clip.
/// </summary>
public abstract class FABIOBase : InteractiveObject
{
	protected bool TRACE = false;

	protected AudioSource audiosrc;
	public AudioClip hover;
	public AudioClip activate;
	
	public override string getLeftHint (){ return String.Empty;}
	public override string getRightHint (){ return String.Empty;}
	public override string getTopHint (){ return String.Empty;}
	public override string getBottomHint (){ return getIOId();}
	public override string getSightHint (){ return getIOId();}
	
	public override void onControl() { APIGateway.menuplay(hover); }
	public void bip(){ APIGateway.menuplay(activate); }
	public override void onLook(long ms) { }
	public override void onRelease() { }
	/// <summary>
	/// Subclasses call base.ioStart so that audiosrc is still fetched.
	/// </summary>
	public override void ioStart() { audiosrc = GetComponent<AudioSource>(); }
	public override void ioUpdate() { }
	public override void onLeftTilt() { }

}


/// <summary>
/// All state is static, so one bar exists per scene; the static methods rely on a, t and _btn,
/// which are set in Awake.
/// </summary>
public class FastAccessBarControl : MonoBehaviour
{
	static bool tracecontrol = false;
	static bool on = false;
	static bool ready = false;
	
	static Animator a;
	static Transform t;
	static Transform bartransform;
	static Transform _btn;
	static Vector3 rroot = Vector3.zero;
	static bool attached=false;
	static float _y;
	static bool suspended = false;
	
	void Awake()
	{
		// Requires a child named "fast-access-bar" that holds an Animator and a "MenuButton"
		// child.
		Transform bt =transform.FindChild("fast-access-bar");
		a = bt.GetComponent<Animator>();
		t = transform;
		_btn = bt.FindChild("MenuButton");
	}
	
	void Start()
	{
		setReady(false);
		// Attachment is delayed 0.1 s after Start; then the animator is synced to the current open
		// state.
		SceneUtils.instance.runIn(0.1f,()=>{
			_attach();
			a.SetBool("OPEN",on);
		});
	}

	void Update()
	{
		// While the player moves, the bar is suspended: setReady(false) hides the button and
		// closes the bar. When the player is still again, only a suspended bar is re-enabled, so a
		// bar made unready elsewhere stays off.
		if(Controller.isStill() == false && isReady())
		{
			suspended =true;
			setReady(false);
			
		}
		else
		if(isReady() == false && Controller.isStill() && suspended)
		{
			suspended = false;
			setReady(true);
		}
		
		if(on)
		{
			// _y is the parent yaw when the bar opened. Subtracting the current parent yaw keeps
			// the bar fixed in world yaw; for example, opened at 30 with the parent now at 50
			// gives a local yaw of -20, stored as 340.
			rroot.y = _y - t.parent.localEulerAngles.y;
			t.localEulerAngles = rroot;
			
			// An open bar closes when the camera leaves the head, when elevation drops below 20,
			// when it is more than 33 degrees off axis, or when it is more than 1.3 away.
			if(Controller.isCameraOnHead() == false)
			{
				SwitchOFF();
			}

			// better work-around is to check against head tilt
			else if(AxisManager.getElevation() < 20)
			{
				SwitchOFF();
			}
			else if(Mathf.Abs(UTILS.eulerDeltaFixed(t.localEulerAngles.y,0)) > 33)
			{
				// Off axis means the bar's local yaw is more than 33 degrees from 0 as measured by
				// UTILS.eulerDeltaFixed, that is, the player turned away from where the bar was
				// opened.
				SwitchOFF();
				if(tracecontrol)
					Debug.LogFormat ("fabar::off-axis:{0}",Mathf.Abs(UTILS.eulerDeltaFixed(t.localEulerAngles.y,0)));
			}
			else if(distance()>1.3f)
			{
				if(tracecontrol)
					Debug.Log("fabar::off-distance:"+distance());
				
				SwitchOFF();
			}
		}
		else
		{
			// A closed bar that is still detached is re-attached on the next frame, without
			// waiting for SwitchOFF's delayed call.
			if(!attached)
				_attach();
		}
	}
	
	static void detach()
	{
		if(tracecontrol)
			Debug.LogFormat("fabar:detach:{0}",t.parent.localEulerAngles.y);
		
		// detach does not reparent; it only records the yaw that Update counter-rotates against.
		_y = t.parent.localEulerAngles.y;
		
		attached=false;
	}
	
	static void _attach()
	{
		// Parents the bar to the camera parent at the camera's local position with no rotation, so
		// it follows the head until it opens.
		t.SetParent(Controller.getCameraParent());
		t.localPosition = Controller.getCameraTransform().localPosition;
		t.localRotation = Quaternion.identity;
		
		attached=true;
	}
	
	public static bool isOn()
	{
		return on;
	}
	
	public static bool isReady()
	{
		return ready;
	}
	
	public static void setReady(bool b)
	{
		ready = b;
		// The menu button is visible only while ready, and becoming unready also closes an open
		// bar.
		_btn.gameObject.SetActive(ready);
		if(!ready)
		{
			if(isOn())
				FastAccessBarControl.SwitchOFF();
		}
	}
	
	public static void Switch()
	{
		if(on)
			SwitchOFF();
		else
			SwitchON();
	}
	
	public static void SwitchOFF()
	{
		on = false;
		a.SetBool("OPEN",on);
		
		// Re-attachment happens 0.1 s after the close animation is triggered.
		SceneUtils.instance.runIn(0.1f,_attach);
		
	}
	
	public static void SwitchON()
	{
		// detach runs before on becomes true, so the first counter-rotating Update already has _y.
		detach();
		
		on = true;
		a.SetBool("OPEN",on);
	}
	
	float distance()
	{
		return Controller.distanceFromPlayer(transform.position);
	}
}

/// <summary>
/// Button that opens and closes the bar, and also switches the debug display on a long look.
/// </summary>
public class IOFAB : FABIOBase
{
	bool dbtriggered;
	
	public override string getIOId()
	{
		return String.Empty;
	}
	
	bool trig ;
	Renderer r;
	Animator a;
	
	public override void ioStart()
	{
		base.ioStart();
		
		setStareTime(InteractiveObject.STARE_TIME.VFAST);
		r = GetComponent<Renderer>();
		setDistance(2f);
	}
	
	public override void ioUpdate()
	{
		// This button is visible and selectable only while the bar is ready and the camera is on
		// the head.
		bool b = FastAccessBarControl.isReady() && Controller.isCameraOnHead();
		r.enabled = b;
		setReady(b);
	}
	
	public override void onLeftTilt() { }
	public override void onRightTilt(){ }
	
	public override void onRelease()
	{
		dbtriggered = false;
	}
	
	public override void onControl()
	{
		// Clearing trig on each new targeting lets one stare toggle the bar once per gaze.
		trig = false;
		APIGateway.menuplay(hover);
	}

	public override void onLook(long ms)
	{
		// A look held for 2000 ms or more switches the debug display once; dbtriggered is reset
		// only by onRelease.
		if(ms<2000 || dbtriggered)
			return;
		
		DebugDisplayController.Switch();
		
		dbtriggered = true;
		
		bip();
		
	}
	
	public override void onStared()
	{
		if(trig)
			return;
		
		FastAccessBarControl.Switch();
		trig = true;
	}
	
	/// <summary>
	/// Builds a one-pane screen; the pane's action unstacks, so selecting it returns to the
	/// previous screen.
	/// </summary>
	public static WEMenuScreen getDebugMenu()
	{
		return new WEMenuScreen(
			new WEMenuTitle("DEBUG","")
			,new WEMenuItem[]{
			
				new WEMenuPane("Debug",
				"<b>Scene</b>: " + APIGateway.UnityLevelName() + "\n\n" +
				"<b>VR SDK</b>: " + Cardboard.SDK.name + "\n" +
				"<b>VR mode</b>: " + APIGateway.isCardboardVREnabled() + "\n" +
				"<b>Profile</b>: " + Cardboard.SDK.Profile + "\n" +
				"<b>Distortion correction</b>: " + APIGateway.isCardboardDistCorrectionEnabled() + "\n" +
				"<b>Drift fix</b>: " + APIGateway.isCardboardFixDriftEnabled() + "\n\n" +
				"<b>Multisampling AA</b>: " + APIGateway.UnityHardwareAA() + "x\n\n" +
				"<b>Android: </b>: " + GameSettings.isAndroid() + "\n\n" +
				"<b>BG Music</b>: " + GameSettings.isBGMusicEnabled() + "\n\n")
			}
		);
	}
}

public class IOFABInventory : FABIOBase
{
	public override string getIOId()
	{
		return "Inventory";
	}
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.FAST);
	}
	
	public override void ioUpdate()
	{
		// This button is selectable only while the bar is open, and the same holds for the other
		// bar buttons below.
		setReady(FastAccessBarControl.isOn());
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
		if(TRACE)
			Debug.Log("FABAR::@");
		
		FastAccessBarControl.SwitchOFF();
		LogicItem.process(LogicItem.at("%unimpl"));

		bip();
	}
}

public class IOFABL : FABIOBase
{
	public override string getIOId()
	{
		return "< Turn";
	}
	
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.VFAST);
	}
	
	public override void ioUpdate()
	{
		setReady(FastAccessBarControl.isOn());
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
		// Turns the view by -120 in the second argument, the mirror of IOFABR's 120, then closes
		// the bar.
		Controller.RotateView(0,-120);
		if(TRACE)
			Debug.Log("FABAR::<<<");
		
		FastAccessBarControl.SwitchOFF();

		bip();
	}
}

public class IOFABMenu : FABIOBase
{
	public override string getIOId()
	{
		return (WEMenuControl.isActive() ? "Close menu" : "Open menu");
	}
	
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.FAST);
	}
	
	public override void ioUpdate()
	{
		setReady(FastAccessBarControl.isOn());
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
			// Toggles the menu: an active menu is cleared and Control.postMenu is called,
			// otherwise the start menu is stacked. The bar closes in both cases.
			if(WEMenuControl.isActive())
			{
				WEMenuControl.clear();
				Control.postMenu();				
			}
			else
			{
				WEMenuControl.stack(Menu.getStartMenu());
			}
		
		FastAccessBarControl.SwitchOFF();
		bip();
	}
}

public class IOFABR : FABIOBase
{
	public override string getIOId()
	{
		return "Turn >";
	}
	
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.VFAST);
	}
	
	public override void ioUpdate()
	{
		setReady(FastAccessBarControl.isOn());
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
		Controller.RotateView(0,120);
			if(TRACE)
					Debug.Log("FABAR::>>>");

		FastAccessBarControl.SwitchOFF();
		bip();
	}
}

public class IOFABRecenter : FABIOBase
{
	public override string getIOId()
	{
		return "Recenter view";
	}
	
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.FAST);
	}
	
	public override void ioUpdate()
	{
		setReady(FastAccessBarControl.isOn());
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
			// Unlike the other buttons, recentering leaves the bar open.
			if(TRACE)
					Debug.Log("FABAR::<>");

			Controller.Recenter();
		bip();
	}
}

public class IOFABRun : FABIOBase
{
	public override string getIOId()
	{
		if(WEFPSController.isLocked())
			return "Locked";
		else
			return Controller.isWalkingFast()? "Halt" : "Run";
	}
	
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.FAST);
	}
	
	public override void ioUpdate()
	{
		// Movement buttons also require the controller to be unlocked and walking to be enabled.
		setReady(FastAccessBarControl.isOn() && WEFPSController.isLocked()==false && Controller.isWalkEnabled());
	}
	
	/// <summary>
	/// The renderer follows readiness, so the button is hidden while it cannot be selected.
	/// </summary>
	public override void onReady()
	{
		getIORenderer().enabled = true; 
	}
	
	public override void onUnready()
	{
		getIORenderer().enabled = false; 
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
		// The lock is checked again because it can change between readiness polls.
		if(WEFPSController.isLocked())
			return;
		
		if(Controller.isWalkingFast())
			Controller.halt();
		else
		Controller.WalkFast();
		
		FastAccessBarControl.SwitchOFF();
		bip();
	}
}

public class IOFABWalk : FABIOBase
{
	public override string getIOId()
	{
		if(WEFPSController.isLocked())
			return "Locked";
		else
			return Controller.isWalking()? "Halt" : "Walk";
	}
	
	
	public override void ioStart()
	{
		base.ioStart();
		setStareTime(InteractiveObject.STARE_TIME.FAST);
	}
	
	public override void ioUpdate()
	{
		setReady(FastAccessBarControl.isOn() && WEFPSController.isLocked()==false && Controller.isWalkEnabled());
	}
	
	public override void onReady()
	{
		getIORenderer().enabled = true; 
	}
	
	public override void onUnready()
	{
		getIORenderer().enabled = false; 
	}
	
	public override void onLeftTilt() {}
	public override void onRightTilt() {}
	public override void onStared()
	{
		if(WEFPSController.isLocked())
			return;
		
		if(Controller.isWalking())
			Controller.halt();
		else
			Controller.Walk();
		
		FastAccessBarControl.SwitchOFF();
		bip();
	}
}

/// <summary>
/// Static menu host created lazily by Init; _c is the top of a linked stack of screens.
/// </summary>
public class WEMenuControl : MonoBehaviour
{
	static WEMenuControl _this = null;
	static Animation _anim = null;
	
	static WEMenuScreen _c = null;
	static GameObject go  = null;
	static GameObject menuroot = null;
	static float _y;
	
	static Vector3 rroot = Vector3.zero;
	/// <summary>
	/// The menu sits 0.08 below the camera's local position.
	/// </summary>
	static Vector3 offset = new Vector3(0,-0.08f,0);
	
	public static void restack(WEMenuScreen ms)
	{
		unstack();
		stack(ms);
	}
	
	public static void stack(WEMenuScreen ms)
	{
		if(_this == null)
			Init();
		
		// Only the first screen parents the menu to the player and records the player yaw used by
		// Update's counter-rotation.
		if(Controller.isInstanciated() && _c == null)
		{
			go.transform.SetParent(Controller.getPlayerTransform());
			go.transform.localRotation = Quaternion.identity; 
			go.transform.localPosition =  Controller.getCameraTransform().localPosition + offset;

			_y = Controller.getPlayerTransform().localEulerAngles.y; 
			Controller.lockAvatar(true);
		}
			
		Controller.lockAvatar(true);
		
		// The swap is delayed 0.2 s: the old top's objects are removed and the new screen is
		// linked to it, so only the top screen ever has drawn objects.
		SceneUtils.instance.runIn(0.2f,()=>{
			if(_c!=null)
				_c.clear();
			_c = ms.stack(_c);
			_c.draw(_this);
		});
		
		// _c still holds the old top here, because the lambda has not run yet, so the animation
		// plays only when a menu was already open.
		if(_c!=null)
			_anim.Play("360");
		
	}
	
	public static bool isActive()
	{
		return _c != null;
	}
	
	/// <summary>
	/// When the top screen has no previous screen, the avatar is unlocked immediately; the delayed
	/// pop reads _c again in case it changed in the meantime.
	/// </summary>
	public static void unstack()
	{
		if(_c!=null)
		{
			if(_c.previous()==null)
				Controller.lockAvatar(false);

			SceneUtils.instance.runIn(0.2f,()=>{
				if(_c!=null)
				{
					_c.clear();
					_c=_c.previous();
					if(_c!=null)
						_c.draw(_this);
				}
			});
			
			_anim.Play("360");
		}
	}
	
	/// <summary>
	/// Drops the whole stack after 0.2 s. Only the top screen needs clearing, since lower screens
	/// were cleared when covered; the avatar unlocks at once.
	/// </summary>
	public static void clear()
	{
		SceneUtils.instance.runIn(0.2f,()=>
		                          {
			clearFast();
		});
		
		if(_c!=null)
			_anim.Play("360");
		
		Controller.lockAvatar(false);
		
	}

	protected static void clearFast()
	{
		if(_c!=null)
		{
			_c.clear();
			_c=null;
		}
	}
	
	public Transform getMenuRoot()
	{
		return menuroot.transform;
	}
	
	static void Init()
	{
		// A second Init is refused and logged.
		if(_this != null)
		{
			Debug.LogError(_this + " must be a singleton!");
			return;
		}

		go = new GameObject("wemenu");
		menuroot = new GameObject("root");
		menuroot.transform.SetParent(go.transform);
		
		_this = go.AddComponent<WEMenuControl>();
		_anim = menuroot.AddComponent<Animation>();
		// The "360" clip is loaded through APIGateway and only played on demand.
		_anim.AddClip(APIGateway.UnityGetObject("360") as AnimationClip, "360");
		_anim.playAutomatically = false;
	}
	
	void OnDestroy()
	{
		clearFast();
	}
	
	void Update()
	{
		if(_c!=null)
		{
			_c.refresh();
			
			// Applies the same world-yaw counter-rotation as the fast-access bar.
			rroot.y = _y - transform.parent.localEulerAngles.y;
			transform.localEulerAngles = rroot;
		}
	}
	
}

public class WEMenuElement
{
	public virtual void refresh(){}
}

public class WEMenuItem : WEMenuElement
{
	TextMesh tm;
	
	protected System.Action a;
	protected GameObject go;
	
	WEMenuScreen _s;
	
	public string t;
	protected string d;
	
	public WEMenuItem(string title, string description, System.Action action) { t = title;a = action; d = description; }
	
	[System.Obsolete]
	public WEMenuItem(string title, string description, Callable action) { t = title; a = action.a; d = description; }
	protected WEMenuItem(string title, string description) { t = title; d = description; }
	
	/// <summary>
	/// The prefab must contain Text-title, Text-description and a WEMenuTrigger; the action may be
	/// null, as it is for titles.
	/// </summary>
	protected virtual void draw(string prefab, WEMenuScreen screen, Vector3 offset)
	{
		_s = screen;
		
		go = APIGateway.UnityGetInstance(prefab);
		go.transform.SetParent(_s.getScreenRoot());
		
		go.transform.localPosition = offset;
		go.transform.localRotation = Quaternion.identity;
		
		go.transform.FindChild("Text-title").GetComponent<TextMesh>().text = (t);
		go.transform.FindChild("Text-description").GetComponent<TextMesh>().text = (d);
		go.GetComponentInChildren<WEMenuTrigger>().setAction(a);
	}

	public virtual void draw(WEMenuScreen screen, Vector3 offset)
	{
		draw("MenuPanel",screen,offset);
	}
	
	/// <summary>
	/// Destroys the drawn object, so a later draw builds a fresh one.
	/// </summary>
	public void remove()
	{
		UnityEngine.Object.Destroy(go);
		_s = null;
		go = null;
	}
	
}

public class WEMenuPane: WEMenuItem
{
	/// <summary>
	/// Selecting a pane pops back one screen; panes are drawn 0.1 higher than panels.
	/// </summary>
	public WEMenuPane(string title, string description) : base(title, description, ()=>{WEMenuControl.unstack();}) { }

	public override void draw(WEMenuScreen screen, Vector3 offset)
	{
		draw("MenuPane",screen,offset + Vector3.up*0.1f);
	}
}

public class WEMenuScreen
{
	WEMenuScreen _p;
	WEMenuTitle mt;
	WEMenuItem[] mi;
	
	Transform sc;
	
	public WEMenuScreen(WEMenuTitle menutitle, params WEMenuItem[] items) { mt = menutitle; mi = items; }
	
	static Vector3 tt_offset = new Vector3(-0.3f,0,0.8f);
	static Vector3 offset = new Vector3(0,0,0.8f);
	static Vector3 dyn_offset = Vector3.up;
	static float c_offset = 0.12f;
	
	/// <summary>
	/// Links this screen above ms and returns it as the new top.
	/// </summary>
	public WEMenuScreen stack(WEMenuScreen ms)
	{
		_p = ms;
		return this; 
	}
	
	public void draw(WEMenuControl control)
	{
		sc = control.getMenuRoot();
		
		mt.draw(this,tt_offset);
		for(int i=0;i<mi.Length;i++)
		{
			WEMenuItem item = mi[i];
			// Items are centred vertically, 0.12 apart and 0.8 forward. For example, with 3 items,
			// i = 0, 1, 2 give y = +0.12, 0 and -0.12, so the first item is on top.
			item.draw(this,offset - dyn_offset*c_offset*(-0.5f*(mi.Length-1)+i));
		}
	}
	
	public WEMenuScreen previous()
	{
		return _p;
	}
	
	public void clear()
	{
		mt.remove();
		for(int i=0;i<mi.Length;i++)
		{
			WEMenuItem item = mi[i];
			item.remove ();
		}
		
		// The screen root is dropped, so getScreenRoot returns null until the next draw.
		sc = null;
	}
	
	public Transform getScreenRoot()
	{
		return sc;
	}
	
	public void refresh()
	{
		for(int i=0;i<mi.Length;i++)
			mi[i].refresh();
	}
}

public class WEMenuTitle : WEMenuItem
{
	protected static Vector3 rot = new Vector3(0,0,90);
	/// <summary>
	/// A null action makes the title non-interactive; draw also disables its trigger.
	/// </summary>
	public WEMenuTitle(string title, string description) : base(title, description, (System.Action)null) {}
	
	public override void draw(WEMenuScreen screen, Vector3 offset)
	{
		base.draw(screen,offset);
		go.transform.Rotate(rot);
		go.GetComponentInChildren<WEMenuTrigger>().enabled = false;
		// Hides the activator so the title does not look selectable.
		go.transform.FindChild("Activator").GetComponent<Renderer>().enabled = false;
	}
}

public class WEMenuSelectableItem : WEMenuItem
{
	GameObject litcube;
	System.Func<bool> _test;
	
	public WEMenuSelectableItem(string title, string description, System.Action action, System.Func<bool> isactive) : base(title,description,action) { _test=isactive; }
	/// <summary>
	/// The indicator follows p.isEnabled, and selecting the item flips the parameter.
	/// </summary>
	public WEMenuSelectableItem(string title, string description, GameParameter.BoolGameParameter p) : base(title,description) { _test=p.isEnabled; a = p.switchValue; }
	
	public WEMenuSelectableItem(string title, string description, System.Action action, GameParameter.BoolGameParameter p) : base(title,description)
	{
		_test=p.isEnabled;
		// The parameter is flipped before action runs, so action sees the new value.
		a=()=>
		{
			p.switchValue();
			action();
		};
	}
	
	public override void draw(WEMenuScreen screen, Vector3 offset)
	{
		base.draw (screen, offset);
		go.transform.FindChild("Cube-active").GetComponent<MeshRenderer>().enabled = _test();
	}
	
	public override void refresh()
	{
		// Called every frame through WEMenuControl.Update and WEMenuScreen.refresh, so the
		// indicator tracks outside changes.
		go.transform.FindChild("Cube-active").GetComponent<MeshRenderer>().enabled = _test();
	}

}
