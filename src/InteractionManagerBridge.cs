/*
 * Interactive object that forwards input events, side hints and its name to the InteractionManager
 * on the same GameObject. The RequireComponent on InteractionManager ensures this bridge is
 * present wherever a manager is added.
 */
using UnityEngine;

/*!
 * \class InteractionManagerBridge
 * \brief Bridge between various InteractionManagers and the InteractiveObject
 */
public class InteractionManagerBridge : InteractiveObject {
    protected InteractionManager _im;

    /// <summary>
    /// Runs from Start before indexing, so _im is set by the time getIOId is read for the store.
    /// The manager's onAwake runs inside attach.
    /// </summary>
    public override void ioStart() {
        _im = GetComponent<InteractionManager>();
        _im.attach(this);
    }

    public override string getLeftHint() {
        return _im.getLeftHint();
    }

    public override string getRightHint() {
        return _im.getRightHint();
    }

    public override string getTopHint() {
        return string.Empty;
    }

    public override string getBottomHint() {
        // The bottom hint repeats the manager's name, so while the object is ready, hasContent is
        // true whenever that name is non-empty.
        return getIOId();
    }

    public override string getSightHint() {
        return _im.getName();
    }

    public override void onControl() {
        _im.onControl();
    }

    public override void onLook(long ms) {
        _im.onLook(ms);
    }

    public override void onRelease() {
        _im.onRelease();
    }

    public override void onVisible() {
        _im.onVisible();
    }

    public override void onStared() {
        _im.onStared();
    }

    /// <summary>
    /// Nothing runs per frame here; managers see only the forwarded events.
    /// </summary>
    public override void ioUpdate() {
    }

    public override void onLeftTilt() {
        _im.onLeftTilt();
    }

    public override void onRightTilt() {
        _im.onRightTilt();
    }

    public override string getIOId() {
        return _im.getName();
    }
}
