/*
 * Fallback interactive object whose side tilts drive walking. While walking is enabled, the left
 * and right hints show run, walk or stop labels, and the tilts call into the first-person
 * controller only while the object is ready. IODefaultVoid behaves the same but starts unready.
 */
using System;
using UnityEngine;

public class IODefault : InteractiveObject {

    public Transform span;

    private void openscene() {
    }

    private void spanplayer() {
        if (span) Controller.teleport(span.position);
    }

    public override string getIOId() {
        return ToString();
    }

    public override string getLeftHint() {
        // Hints are empty while walking is off, and InteractiveObject only fires a side tilt on
        // stare when the matching hint is non-empty.
        if (!Controller.isWalkEnabled()) return string.Empty;
        return Controller.isWalkingFast() ? "Stop" : "Run";
    }

    public override string getRightHint() {
        if (!Controller.isWalkEnabled()) return string.Empty;
        return Controller.isWalking() ? "Stop" : "Walk";
    }

    public override string getTopHint() {
        return null;
    }

    public override string getBottomHint() {
        return null;
    }

    public override string getSightHint() {
        return null;
    }

    public override void onControl() {
    }

    public override void onRelease() {
    }

    public override void ioStart() {
        // Readiness follows whether walking is enabled at start and is not rechecked later here.
        setReady(Controller.isWalkEnabled());
    }

    public override void onLook(long ms) {
    }

    public override void ioUpdate() {
    }

    public override void onLeftTilt() {
        // Tilts also arrive through the static leftTrig and rightTrig, which check neither
        // readiness nor hints, so the guard is repeated here.
        if (!isReady()) {
            if (tracecontrol) Debug.LogWarning("onLeftTilt() ignored");
            return;
        }
        WEFPSController.primary();
    }

    public override void onRightTilt() {
        if (!isReady()) {
            if (tracecontrol) Debug.LogWarning("onRightTilt() ignored");
            return;
        }
        WEFPSController.secondary();
    }

    /// <summary>
    /// Opting in lets leftFlick and rightFlick forward to these tilts while this object holds
    /// control.
    /// </summary>
    public override bool getUseFlick() {
        return true;
    }
}

/*!
 * \class IODefaultVoid
 * \brief Default IO that starts not ready
 */
[Obsolete]
public class IODefaultVoid : IODefault {
    public override void ioStart() {
        setReady(false);
    }
}
