/*
 * Gives a plain interactive object a name, top text and reach set in the inspector. The name
 * serves as both its id and its sight hint, and the object ignores every input.
 */
using UnityEngine;
using System;

/*!
 * \class IOCustom
 * \brief Custom IO with a configurable name, top text and trigger distance.
 */
public class IOCustom : InteractiveObject {
    [Tooltip("Object name")]
    public string _displayname = "NaN";
    [Tooltip("Top text")]
    public string toptext = string.Empty;
    [Tooltip("Trigger distance")]
    public float _distance = 4f;

    /// <summary>
    /// When indexed is set, this name is the store key, so two indexed objects with the same name
    /// replace each other.
    /// </summary>
    public override string getIOId() {
        return _displayname;
    }

    public override string getLeftHint() {
        return string.Empty;
    }

    public override string getRightHint() {
        return string.Empty;
    }

    public override string getTopHint() {
        return toptext;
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

    /// <summary>
    /// Applies the inspector distance, which the base raycast uses as the gaze range, and marks the
    /// object ready at start.
    /// </summary>
    public override void ioStart() {
        setDistance(_distance);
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
