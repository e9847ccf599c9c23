/*
 * Gaze-driven objects compete for one static control slot, cio. At most once per sampdelay ms,
 * each object checks whether the camera gaze hits its collider within its distance, and a hit
 * object requests the slot. A released slot falls back to the default object. While an object
 * holds control, staring with unchanged head tilt builds up time until stareTime, which fires one
 * left-tilt, right-tilt or onStared action per stare. The same loop drives a progress bar and a
 * sight cube through AugmentedPlayerManager. Objects marked indexed are kept in a static store
 * keyed by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*!
 * \class InteractiveObject
 * \brief Main class for all objects that can receive input from the client using dynamic 3D/2D augmented reality components
 */
public abstract class InteractiveObject : DeferredBehaviour {
    /// <summary>
    /// Stare thresholds in milliseconds, the same unit as msstared. A stareTime of VFAST or less
    /// also hides the progress bar.
    /// </summary>
    public enum STARE_TIME {
        MED = 666,
        FAST = 333,
        VFAST = 20,
        LONG = 3000
    }

    [Tooltip("Prevent the player from running when this is activated")]
    public bool stoprush = true;

    [Tooltip("Run ioUpdate() even if not ready")]
    public bool alwaysUpdate = true;

    [Tooltip("Add to index to make scriptable")]
    public bool indexed;

    [Tooltip("Immediate VRUI activation")]
    public bool alwaysUI;

    private bool forceHUD;
    /// <summary>
    /// Gaze reach in world units. raycast uses it directly, and objects without an enabled renderer
    /// skip the raycast once the camera is more than 10% beyond it.
    /// </summary>
    private float distance = 3f;
    private bool displayCube = true;

    private GameObject _gazesrc;
    /// <summary>
    /// Time of the last gaze sample, used to throttle DeferredUpdate to one sample per sampdelay.
    /// </summary>
    private long ms;
    /// <summary>
    /// Stare time built up in steps of sampdelay while control is held, and compared against
    /// stareTime.
    /// </summary>
    private long msstared;
    /// <summary>
    /// Time under control, passed to onLook on each sample.
    /// </summary>
    private long mslook;
    private long stareTime = 750L;
    private bool ready = true;
    /// <summary>
    /// Lets setReady fire onReady or onUnready only when readiness actually changes.
    /// </summary>
    private bool wasReady = true;

    #region misc

    /// <summary>
    /// Holds indexed objects keyed by getIOId. It is shared by all instances and is not cleared
    /// here.
    /// </summary>
    private static readonly Dictionary<string, InteractiveObject> STORE =
        new Dictionary<string, InteractiveObject>();

    [Obsolete] public static long DEFAULT_STARE_TIME = 750L;
    [Obsolete] public static long MED_STARE_TIME = 666L;
    [Obsolete] public static long FAST_STARE_TIME = 333L;
    [Obsolete] public static long VFAST_STARE_TIME = 20L;
    protected static readonly bool tracecontrol = false;

    /// <summary>
    /// Serves as both the sampling interval and the step added to msstared and mslook, so stare
    /// time is counted in samples. For example, with 60 and MED (666), the action fires on the
    /// twelfth consecutive staring sample (720 &gt;= 666, while 660 &lt; 666).
    /// </summary>
    private static long sampdelay = 60L;
    /// <summary>
    /// When set, a looked-at object only takes control while the player is staring or its alwaysUI
    /// is on.
    /// </summary>
    private static bool latelock = false;
    private static bool useflick = false;
    private static InteractiveObject _default;
    /// <summary>
    /// The object currently holding control; _default is the fallback the slot returns to.
    /// </summary>
    private static InteractiveObject cio;

    #endregion

    public void setDistance(float f) {
        distance = f;
    }

    /// <summary>
    /// Set whether or not this is clickable and visible to the client
    /// </summary>
    /// <param name="b">To set clickable</param>
    public void setReady(bool b) {
        ready = b;
        // Repeated calls with the same value fire no callback.
        if (wasReady != ready) {
            if (tracecontrol)
                Debug.Log($"{this} state changed to ready={ready}");
            if (ready)
                onReady();
            else onUnready();
        }
        wasReady = ready;
    }

    public bool isReady() {
        return ready;
    }

    public void setDisplayCube(bool b) {
        displayCube = b;
    }

    public void setForceHUD(bool f) {
        forceHUD = f;
    }

    [Obsolete]
    public void setStareTilt(bool b) {
        // noop
    }

    public void setStareTime(long i) {
        stareTime = i;
    }

    public void setStareTime(STARE_TIME i) {
        setStareTime((long)i);
    }

    /// <summary>
    /// True only while ready and when at least one of the four side hints is non-empty; the sight
    /// hint is not considered.
    /// </summary>
    public bool hasContent() {
        if (!ready)
            return false;
        if (string.IsNullOrEmpty(getTopHint()) && string.IsNullOrEmpty(getBottomHint()) &&
            string.IsNullOrEmpty(getLeftHint()) && string.IsNullOrEmpty(getRightHint()))
            return false;
        return true;
    }

    public bool getForceHud() {
        return forceHUD;
    }

    private Collider _collider;
    private Renderer _renderer;

    /// <summary>
    /// Head tilt state from the previous sample; a change resets the stare count.
    /// </summary>
    private bool lhead;
    private bool rhead;

    private bool isLookedAt;
    private bool control;
    private bool stared;
    protected RaycastHit hit;

    /// <summary>
    /// Falls back to a child renderer so visibility checks still work when the mesh sits on a child
    /// object.
    /// </summary>
    private void Awake() {
        _collider = GetComponent<Collider>();
        _renderer = GetComponent<Renderer>();
        if (_renderer == null) {
            _renderer = GetComponentInChildren<Renderer>();
            if (tracecontrol && _renderer != null)
                Debug.LogFormat("[{0}] uses child renderer [{1}]",
                    transform.name, _renderer.name);
        }
    }

    /// <summary>
    /// ioStart runs before indexing so getIOId can use fields it sets; an id already stored is
    /// taken over, so a reloaded scene's object replaces the destroyed one.
    /// </summary>
    private void Start() {
        register();
        ioStart();
        if (indexed) STORE[getIOId()] = this;
        // Reports the start state even when ioStart leaves readiness at its default true, which
        // setReady alone would not announce.
        if (ready)
            onReady();
        else onUnready();
    }

    #region io

    public abstract void ioStart();
    public abstract void ioUpdate();

    public abstract string getLeftHint();
    public abstract string getRightHint();
    public abstract string getTopHint();
    public abstract string getBottomHint();
    public abstract string getSightHint();

    public abstract void onLeftTilt();
    public abstract void onRightTilt();

    public abstract void onLook(long ms);
    public abstract void onControl();
    public abstract void onRelease();

    public abstract string getIOId();

    public virtual void onReady() {
    }

    public virtual void onUnready() {
    }

    /// <summary>
    /// The default stare action is the right-tilt action. It runs when no head tilt points to a
    /// side with a non-empty hint.
    /// </summary>
    public virtual void onStared() {
        if (tracecontrol) {
            Debug.LogWarningFormat("{0} is using tertary action on primary trigger", gameObject.name);
        }
        onRightTilt();
        return;
    }

    public virtual void onVisible() {
    }

    #endregion

    #region logic

    /// <summary>
    /// Casts the camera's gaze ray against this collider only and stores the result in hit, whose
    /// distance requestControl compares between objects.
    /// </summary>
    private bool raycast() {
        if (tracecontrol) Debug.DrawLine(_collider.transform.position, CameraGaze.instance().transform.position, Color.blue);
        return _collider.Raycast(CameraGaze.instance().Gaze, out hit, distance);
    }

    public override void DeferredUpdate() {
        // ioUpdate runs on every call regardless of the sampling throttle, and even while unready
        // unless alwaysUpdate is cleared.
        if (ready || alwaysUpdate) {
            ioUpdate();
        }

        // Without a collider the object never takes gaze. A ready, non-default object retries the
        // lookup and makes itself unready if there is still no collider.
        if (_collider == null) {
            if (ready && this != _default) {
                _collider = GetComponent<Collider>();
                if (_collider == null) {
                    Debug.LogWarning(this + ": IO without collider. setReady(false).");
                    setReady(false);
                }
            }
            return;
        }

        // An unready object gives up control at once, which hands the slot back to the default.
        if (!ready) {
            if (cio == this) { releaseControl(this); }
            return;
        }

        // The progress bar refreshes on every call, not only on samples, from the fraction of
        // stareTime built up so far.
        if (control && displayCube && Controller.isStaring()) {
            if (isLookedAt) {
                if (!stared) {
                    if (stareTime > (long)STARE_TIME.VFAST) {
                        AugmentedPlayerManager.RProgress(msstared / (float)stareTime);
                    }
                }
            }
        }

        // The rest runs only once more than sampdelay ms have passed since the last sample.
        if (UTILS.getMS() - ms <= sampdelay) return;
        ms = UTILS.getMS();

        // Visible renderers get a gaze raycast. Objects with no renderer or a disabled one first
        // get a distance check with a 10% margin: at distance 4, the raycast is skipped beyond 4.4
        // units.
        if (_renderer != null && _renderer.enabled) {
            if (_renderer.isVisible) {
                isLookedAt = raycast();
                onVisible();
            } else {
                if (tracecontrol)
                    Debug.DrawLine(_collider.transform.position, CameraGaze.instance().transform.position, Color.magenta);
                isLookedAt = false;
            }
        } else {
            if (Controller.distanceFromCamera(transform.position) > distance * 1.1f) {
                isLookedAt = false;
                if (tracecontrol) Debug.DrawLine(_collider.transform.position, CameraGaze.instance().transform.position, Color.red);
            } else {
                isLookedAt = raycast();
            }
        }

        if (isLookedAt) {
            // Only an object that does not already hold control asks for it, and requestControl
            // decides between it and the current holder.
            if (!latelock || Controller.isStaring() || alwaysUI) {
                if (!hasControl() && requestControl(this)) {
                    if (tracecontrol) Debug.Log(this + " got control");
                    _control();
                }
            }
        }
        // Looking away ends control, which hands the slot back to the default object.
        if (!isLookedAt && hasControl()) {
            releaseControl(this);
        }

        if (hasControl()) {
            // Stare time grows only while staring with both head tilts unchanged since the last
            // sample; a side with an empty hint is ignored. Any break resets the count and stared,
            // so a new stare can fire again.
            if (Controller.isStaring() &&
                (Controller.isLHead() == lhead || string.IsNullOrEmpty(getLeftHint())) &&
                (Controller.isRHead() == rhead || string.IsNullOrEmpty(getRightHint()))) {
                msstared += sampdelay;
            } else {
                stared = false;
                msstared = 0L;
                AugmentedPlayerManager.RProgress(0f);
            }
            mslook += sampdelay;
            onLook(mslook);
            lhead = Controller.isLHead();
            rhead = Controller.isRHead();
        }

        if (hasControl() && displayCube) {
            if (displayCube) {
                if (Controller.isLHead() && !string.IsNullOrEmpty(getLeftHint())) {
                    // When the head is tilted toward a side with a hint, the cube label is the
                    // sight hint followed by that hint in brackets.
                    AugmentedPlayerManager.enableCube(string.Format("{0} [{1}]", getSightHint(), getLeftHint()));
                } else if (Controller.isRHead() && !string.IsNullOrEmpty(getRightHint())) {
                    AugmentedPlayerManager.enableCube(string.Format("{0} [{1}]", getSightHint(), getRightHint()));
                } else {
                    AugmentedPlayerManager.enableCube(getSightHint());
                }
            }
        }

        // Fires at most once per stare: stared blocks repeats until the stare breaks or control is
        // released. A head tilt toward a side with a hint picks that side's action over onStared.
        if (hasControl() && msstared >= stareTime && !stared) {
            stared = true;
            msstared = 0L;
            if (tracecontrol) { Debug.Log("STR_ACTION::" + cio); }
            if (Controller.isLHead() && !string.IsNullOrEmpty(getLeftHint())) {
                onLeftTilt();
            } else if (Controller.isRHead() && !string.IsNullOrEmpty(getRightHint())) {
                onRightTilt();
            } else {
                onStared();
            }

            // Fills the bar when the action fires; stares of VFAST or shorter never show the bar.
            if (stareTime > (long)STARE_TIME.VFAST)
                AugmentedPlayerManager.RProgress(1f);
        }
    }

    public void forceRelease() {
        _release();
    }

    public bool hasControl() {
        return control;
    }

    /// <summary>
    /// Points the augmented display at this object, calls onControl while control is still false,
    /// then starts the look and stare counts from zero.
    /// </summary>
    private void _control() {
        if (AugmentedPlayerManager.isAvailable()) {
            AugmentedPlayerManager.setTarget(transform);
        }
        onControl();
        control = true;
        mslook = 0L;
        msstared = 0L;
    }

    /// <summary>
    /// Switches off the cube and bar and clears the counters and stared so the next control starts
    /// fresh. onRelease runs last.
    /// </summary>
    private void _release() {
        if (tracecontrol) { Debug.Log(this + " released"); }
        control = false;
        if (displayCube)
            AugmentedPlayerManager.disableCube();
        if (stareTime > (long)STARE_TIME.VFAST)
            AugmentedPlayerManager.RProgressOff();
        mslook = 0L;
        msstared = 0L;
        stared = false;
        onRelease();
    }

    /// <summary>
    /// Only the current holder can release. The slot passes to _default, which is given control
    /// again, so setDefaultIO must have run first.
    /// </summary>
    public static bool releaseControl(InteractiveObject io) {
        if (cio == io) {
            cio = _default;
            io.forceRelease();
            _default._control();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Dialogs take the slot unconditionally after releasing the current holder, so cio must
    /// already be set.
    /// </summary>
    public static bool requestControl(DialogControl io) {
        cio.forceRelease();
        cio = io;
        return true;
    }

    /// <summary>
    /// A free slot (held by the default, empty, or held by an inactive object) goes to the
    /// requester. Otherwise the requester wins only if its gaze hit is nearer than the holder's,
    /// for example 2.5 against 3.0, and the default never wins this way.
    /// </summary>
    public static bool requestControl(InteractiveObject io) {
        if (cio == _default || cio == null || !cio.isActiveAndEnabled) {
            if (cio == _default) cio._release();
            // stoprush stops the player running when this object takes over.
            if (io.stoprush) Controller.StopRush();
            cio = io;
            return true;
        } else if (cio.hit.distance > io.hit.distance && io != _default) {
            if (io.stoprush) Controller.StopRush();
            releaseControl(cio);
            cio = io;
            return true;
        }
        if (tracecontrol) { Debug.Log("Cannot give control to " + io.getIOId() + " " + cio.getIOId() + " has control"); }
        return false;
    }

    #endregion

    #region static

    /// <summary>
    /// Returns null for ids that were never indexed.
    /// </summary>
    public static InteractiveObject getIo(string id) {
        return !STORE.ContainsKey(id) ? null : STORE[id];
    }

    public static void setDefaultIO(InteractiveObject io) {
        if (tracecontrol) { Debug.Log("Default IO set to " + io); }
        _default = io;
        // The default takes control at once, but it fills the slot only when the slot is empty, so
        // an existing holder keeps it.
        _default._control();
        if (cio == null)
            cio = _default;
    }

    public static bool isDefaultIOActive() {
        if (_default == null)
            Debug.LogWarning("No default CIO set.");
        return cio == _default;
    }

    public static InteractiveObject getDefaultIo() {
        return _default;
    }

    public static InteractiveObject getCio() {
        return cio;
    }

    /// <summary>
    /// Subclasses may opt in regardless of the static setting.
    /// </summary>
    public virtual bool getUseFlick() {
        return useflick;
    }

    /// <summary>
    /// Flicks reach the holder's tilts only when the holder opts in; leftTrig and rightTrig skip
    /// that check.
    /// </summary>
    public static void leftFlick() {
        if (cio != null && cio.getUseFlick()) {
            leftTrig();
        }
    }

    public static void rightFlick() {
        if (cio != null && cio.getUseFlick()) {
            rightTrig();
        }
    }

    public static void leftTrig() {
        Debug.Log("PRI_ACTION::" + cio);
        if (cio != null) { cio.onLeftTilt(); }
    }

    public static void rightTrig() {
        Debug.Log("SEC_ACTION::" + cio);
        if (cio != null) { cio.onRightTilt(); }
    }

    public static void setLateLock(bool b) {
        latelock = b;
    }

    public static void setUseFlick(bool b) {
        useflick = b;
    }

    #endregion

    public Renderer getIORenderer() {
        return _renderer;
    }
}
