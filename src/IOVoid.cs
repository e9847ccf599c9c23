/*
 * Interactive object with no id and no hints. It still takes gaze control within its distance, but
 * it shows no sight cube and reacts to nothing.
 */
using UnityEngine;

public class IOVoid : InteractiveObject {
    [Tooltip("Trigger distance")]
    public float _distance = 4f;

    public override string getIOId() {
        return string.Empty;
    }

    public override string getLeftHint() {
        return string.Empty;
    }

    public override string getRightHint() {
        return string.Empty;
    }

    public override string getTopHint() {
        return string.Empty;
    }

    public override string getBottomHint() {
        return string.Empty;
    }

    public override string getSightHint() {
        return getIOId();
    }

    public override void onControl() {
    }

    public override void onRelease() {
    }

    public override void ioStart() {
        setDistance(_distance);
        // With the cube off, DeferredUpdate skips both the stare progress bar and the sight label,
        // and _release does not call disableCube.
        setDisplayCube(false);
        setReady(true);
    }

    public override void onLook(long ms) {
    }

    public override void ioUpdate() {
    }

    public override void onLeftTilt() {
    }

    public override void onRightTilt() {
    }
}
