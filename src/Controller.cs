/*
 * Turns head-tracking and input signals into player actions. Each frame Update copies gaze and
 * tilt flags from the AxisProcessor into static fields. It maps the tilt axis, the Cardboard
 * trigger and the on-screen buttons onto InteractiveObject's left or right triggers, and it fires
 * one flick per head tilt when stereo rendering is on. It also stops walking when the view leaves
 * the horizon, sets the walk speed from the status, and every DEFERRED_RATIO frames runs the
 * registered DeferredBehaviour updates. LateUpdate reopens the trigger and flick gates, and static
 * methods move the player and camera through the instance and player found in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * the Controller-Emulator
 */
public class Controller : MonoBehaviour
{
    private static Controller _this = null;

    
    private static Vector3 camero_offset;

    private static GameObject player;
    private static Camera playercamera;
    private static AxisProcessor aproc;
	private static Transform head;
	private static WEFPSController playerInput;
	
	private static CharacterMotor cm;
	
	
	void Start(){
		LogicItem.process(LogicItem.at("%startup"));
	}

    void Update()
    {
        hgazing = aproc.islookinghorizon;
		islookinghorizonstricly = aproc.islookinghorizonstrictly;
		rtilt = aproc.isrighttilt;
		ltilt = aproc.islefttilt;
		// World velocity combines the motor's own movement with the moving platform's velocity.
		velocity = cm.movement.velocity + cm.movingPlatform.platformVelocity;
		
		// A Cardboard trigger press is kept in magnet until the trigger gate is open, and it then
		// counts as a left trigger.
		if(APIGateway.CardboardTriggered()){
			magnet = true;
		}
		
		// Only one trigger fires per opening of the gate, checked in this order: negative tilt
		// axis, positive tilt axis, Cardboard press, left button, right button. Pending press and
		// button flags stay set until handled. LateUpdate reopens the gate 400 ms after the last
		// trigger, so a trigger at 1000 ms blocks others until after 1400 ms.
		if (!this.trig)
        {
            if (Input.GetAxis("Tilting") < 0)
            {
                this.trig = true;
                this.lasttilt = UTILS.getMS();
				InteractiveObject.leftTrig();
            } else if (Input.GetAxis("Tilting") > 0)
            {
                this.trig = true;
                this.lasttilt = UTILS.getMS();
				InteractiveObject.rightTrig();
            }else if (magnet)
            {
                this.trig = true;
                this.lasttilt = UTILS.getMS();

				magnet = false;
				InteractiveObject.leftTrig();
            }else if(onsbtn_l)
			{
                this.trig = true;
                this.onsbtn_l = false;
                this.lasttilt = UTILS.getMS();
				InteractiveObject.leftTrig();	
			}
			else if(onsbtn_r)
			{
                this.trig = true;
                this.onsbtn_r = false;
                this.lasttilt = UTILS.getMS();
				InteractiveObject.rightTrig();			
			}
			
        }
        // flicktrig makes each tilt produce one flick, and LateUpdate clears it only once both
        // tilt flags are false.
        if (ltilt || rtilt)
        {
			if(!flicktrig)
			{
				flicktrig = true;
				if(!GameSettings.isStereoRender())
				{
					if(ltilt){
						Debug.LogWarning("Left-Flick detected but stereo rendering is disabled");	
					}
					if(rtilt){
						Debug.LogWarning("Right-Flick detected but stereo rendering is disabled");	
					}
					// Returning here also skips the staring flags, halt, walking and the deferred
					// updates for this frame.
					return;
				}
				if(ltilt){
					InteractiveObject.leftFlick();
				}
				if(rtilt){
					InteractiveObject.rightFlick();			
				}	
			}        
        }

        staring = aproc.isstarring;
		lhead = aproc.islhead;
		rhead = aproc.isrhead;
        // Looking away from the horizon drops WALKING or WALKING_FAST back to STILL.
        if (!hgazing)
			halt();

        // Walk input is 0.7 for WALKING, 0.95 for WALKING_FAST and 0 when STILL.
        if(playerInput) playerInput.walk(Controller.status == Controller.Status.WALKING ? 0.7f : Controller.status == Controller.Status.WALKING_FAST ? 0.95f : 0f);

		// deferred behaviors
		iframe ++;
		// With DEFERRED_RATIO 3 the counter reaches 3 on every third frame, runs the list and
		// resets. A ratio of 1 or less runs it every frame.
		if(iframe>=DEFERRED_RATIO){
			for(int i=0;i<dfs.Count;i++) {
				DeferredBehaviour d = dfs[i];
				// Null or unregistered entries are removed here. i is decremented so the next
				// entry, now shifted into slot i, is not skipped.
				if(d == null || d.unregistered()) {
					dfs.RemoveAt(i);
					i--;
					continue;
				}
				
				// Inactive objects stay registered but are not updated.
				if(d.gameObject.activeInHierarchy)
					d.DeferredUpdate();
			}
			iframe = 0;
		}
    }

	#region deferred behaviours
	private static int DEFERRED_RATIO = 3;
	
	private int iframe;
	
	private static List<DeferredBehaviour> dfs = new List<DeferredBehaviour>();
	#endregion
	
    void Awake()
    {
        if (_this != null)
        {
            Debug.LogError(this + " should be a singleton!");
        }
        _this = this;

        aproc = GetComponent<AxisProcessor>();

        // Requires an object tagged Player. Its CharacterMotor and child Camera are read every
        // frame by Update and triggerUpdate.
        player = GameObject.FindWithTag("Player");
        playerInput = player.GetComponent<WEFPSController>();
        playercamera = player.GetComponentInChildren<Camera>();
        cm = player.GetComponent<CharacterMotor>();


        if (trace)
        {
            Debug.Log("Connected controller to " + player + "." + playercamera);
        }
        transform.position = Vector3.zero;


        // The inspector offset becomes the static offset that restoreCamera and getHeadPosition
        // use.
        Controller.camero_offset = cameraOffset;

		// When walkmode is false this locks the avatar, and lockAvatar then disables walking.
		lockAvatar(!walkmode);
		
		InteractiveObject.setDefaultIO(this.GetComponent<IODefault>());
    }
    
    public Vector3 cameraOffset = new Vector3(0f, 0.85f, 0f);

    private bool onsbtn_r = false;
	
	private bool onsbtn_l = false;
	
	/// <summary>
	/// These only set flags, and Update turns them into a trigger when the gate is open.
	/// </summary>
	public static void btnL(){
		_this.onsbtn_l = true;
	}
	public static void btnR(){
		_this.onsbtn_r = true;
	}
	
	#region tilt
    private bool trig = false;

    private bool flicktrig = false;
    public enum FLICK_SENS:int {VLOW=-2, LOW=-1, MED=0, HIGH=1};
    static public float zsensitivity = 10f;

    static public float zback = 9.9f;
    static public int tiltlatency = 600, tiltlatencymin = 200;
    #endregion

	private static bool staring = false, 
		lhead = false, 
		rhead = false, 
		hgazing = false;
	
	private static bool rtilt, ltilt;
	 
	private static bool islookinghorizonstricly;
	
	private static Vector3 velocity;
	
	private long lasttilt;
    private long ms;


    public enum Status { WALKING = 1, STILL = 0, WALKING_FAST = 2 };
    private static Controller.Status status = Controller.Status.STILL;
    private static float xcamrot = 0, zcamrot = 0, ycamrot = 0;
	
	private static bool magnet;
	
	
	
	
	public static void setDeferredRatio(int r) {
		if(trace) Debug.LogWarning("Setting deffered VRUI ratio to  1/" + r);
		DEFERRED_RATIO = r;
	}
#region Deferred behaviours balance
	/// <summary>
	/// Registered behaviours run in Controller.Update. A behaviour can be added more than once, and
	/// Remove drops only the first match.
	/// </summary>
	public static void register(DeferredBehaviour db)
	{
		dfs.Add(db);
	}
	
	public static void unregister(DeferredBehaviour db) {
		dfs.Remove(db);
	}
#endregion
#region Misc
	
	public static Vector3 getWorldVelocity() {
		return velocity;
	}
	
	public static float distanceFromPlayer(Vector3 position) {
		return Vector3.Distance(position, getPlayerTransform().position);
	}
	public static float distanceFromCamera(Vector3 position) {
		return Vector3.Distance(position, getCameraTransform().position);
	}
	
	static bool trace = false;
	
#endregion
#region Debug
	
	public static string getAxisProcessDebug(){
		return aproc.getDebug();
	}	
#endregion

    #region Player

    static public void Recenter() {
		APIGateway.CardboardRecenter();
		UnityControl.Recenter();
	}
	
	/// <summary>
	/// The teleport runs inside FaderControl.crossFade's callback rather than immediately.
	/// </summary>
	static public void fadedteleport(Vector3 t){
		FaderControl.crossFade(()=>{	teleport(t);	});
	}
	static public void fadedteleport(Transform t){
		FaderControl.crossFade(()=>{	teleport(t);	});
	}
		
    static public void teleport(Vector3 t) {
        if (trace) {
            Debug.Log("Teleport to:" + t);
        }
        Controller.player.transform.position = t;
    }
    /// <summary>
    /// The player's parent moves under t's parent with its local rotation cleared, and head
    /// tracking is recentred. Then the view is turned by t's local yaw, and only after that is the
    /// player placed at t's position.
    /// </summary>
    static public void teleport(Transform t)
    {
        if (trace)
        {
            Debug.Log("Teleport to:" + t.name);
        }
		
        Controller.player.transform.parent.SetParent(t.parent);
        Controller.player.transform.parent.localRotation = Quaternion.identity;
        Controller.Recenter();
        RotateView(0, t.localEulerAngles.y);
        Controller.player.transform.position = t.position;
    }

    static public bool moveCamera(string name)
    {
		GameObject go = GameObject.Find(name);
		return moveCamera(go == null ? null : go.transform);
    }
    /// <summary>
    /// Attaches the camera to t at zero local position and rotation. It returns false for null,
    /// which the string overload passes when no object has that name.
    /// </summary>
    static public bool moveCamera(Transform t)
    {
        if (t == null){
            Debug.LogWarning("moveCamera:null transform");
            return false;
        }

        Controller.getCameraTransform().SetParent(t);
        Controller.getCameraTransform().localPosition = Vector3.zero;
        Controller.getCameraTransform().localRotation = Quaternion.identity;
        return true;
    }
    /// <summary>
    /// Reverses moveCamera by putting the camera back under the player at camero_offset.
    /// </summary>
    static public void restoreCamera()
    {
        Controller.getCameraTransform().SetParent(Controller.getPlayerTransform());
        Controller.getCameraTransform().localRotation = Quaternion.identity;
        Controller.getCameraTransform().localPosition = camero_offset;
    }

	/// <summary>
	/// Always halts first. With walkmode on, b = true disables walking and b = false enables it;
	/// with walkmode off, walking is disabled either way.
	/// </summary>
	static public void lockAvatar(bool b) {
		if(trace) Debug.Log("lockAvatar:"+b);
		halt();
		if (!playerInput)
		{
			Debug.LogWarning("No FPSInput");
			return;
		}
			
		if(_this.walkmode)
			playerInput.canwalk(!b);
		else {
			playerInput.canwalk(false);
		}
	}
	
	static public void halt()
	{
		if(status == Controller.Status.WALKING || status == Controller.Status.WALKING_FAST){
			status = Controller.Status.STILL;
		}
	}

    static public void RotateView(float down, float right)
    {
		// Inputs are scaled by 0.25, and down is negated, so RotateView(0, 90) passes 22.5 to
		// UnityControl.dy.
		UnityControl.dx(-down * 0.25f);
        UnityControl.dy(right * 0.25f);
        
    }
    
    static public void StopRush()
    {
        // Fast walking drops to normal walking, and other states stay unchanged.
        if(Controller.isWalkingFast()) Controller.status = Controller.Status.WALKING;
    }

    #endregion

    #region Utils
    static public bool isInstanciated()
    {
        return _this != null;
    }

    
    static public bool isStill() { return Controller.status == Controller.Status.STILL; }
    static public bool isWalking() { return Controller.status == Controller.Status.WALKING; }
    static public bool isWalkingFast() { return Controller.status == Controller.Status.WALKING_FAST; }
	
    static public bool isCameraOnHead() {	return Controller.getCameraParent() == getPlayerTransform();	}
	
    static public bool isTiltAvailable() { return hgazing; }
    static public bool isStaring() { return staring; }
	
    static public bool isLHead() { return lhead; }
    static public bool isRHead() { return rhead; }
    static public bool isLookH() { return hgazing; }
	
	static public bool isLookingHorizonStricly(){ return islookinghorizonstricly; }
	
    static void setStatus(Controller.Status s) {
        Controller.status = s;
    }

    #endregion
	
	/// <summary>
	/// Called from CardboardControl after each head update. Yaw goes on the camera's parent, pitch
	/// and roll go on the camera, and the camera is placed at the head position.
	/// </summary>
	public static void triggerUpdate() {
		playercamera.transform.parent.localEulerAngles = new Vector3(0, getAzimuth(), 0);
		playercamera.transform.localEulerAngles = new Vector3(getElevation(), 0, getTilt());
		
		playercamera.transform.localPosition = Controller.getHeadPosition();
	}
	
    #region Transforms

    static public Vector3 getPosition()
    {
        return player.transform.position;
    }
    
    static private float getAzimuth()
    {
        return AxisManager.getAzimuth();
    }
    static private float getElevation()
    {
        return AxisManager.getElevation();
    }
    
    static private float getTilt()
    {
        return AxisManager.getTilt();
    }
    
    static public Vector3 getHeadPosition()
    {
        Vector3 a = CardboardControl.getHeadPosition();
        // The offset is added only while the camera is parented to the player, not after
        // moveCamera has attached it elsewhere.
        if (isCameraOnHead())
        {
            a += Controller.camero_offset;
        }
        return a;
    }

    static public Transform getPlayerTransform()
    {
        return Controller.player.transform;
    }
    static public Transform getCameraTransform()
    {
        return playercamera.transform;
    }
    static public Transform getCameraParent()
    {
        return Controller.getCameraTransform().parent;
    }
    #endregion


    /*
     * Movement functions
     */

    static public void Walk()
    {
		// Walking statuses are only set when the scene is navigable.
		if(_this.walkmode)
        Controller.setStatus(Controller.Status.WALKING);
    }
    static public void WalkFast()
    {
		if(_this.walkmode)
        Controller.setStatus(Controller.Status.WALKING_FAST);
    }
	public static bool isWalkEnabled(){
		return _this.walkmode;
	}
   
	
	[Tooltip("Is the scene navigable?")]
	public bool walkmode = true;
	void LateUpdate(){
		// Reopens the trigger gate 400 ms after the last trigger, and the flick gate once neither
		// tilt flag is set.
		if (this.trig && UTILS.getMS() - this.lasttilt > 400)
        {
            this.trig = false;
        }
		if(this.flicktrig && !ltilt && !rtilt){
            this.flicktrig = false;
		}
	}
}
