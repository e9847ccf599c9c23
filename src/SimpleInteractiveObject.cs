/*!
 * \class SimpleInteractiveObject
 * \brief IO with less functions
 */
public abstract class SimpleInteractiveObject : InteractiveObject {

    public override string getLeftHint() {
        return string.Empty;
    }

    /// <summary>
    /// Every subclass shows a right hint, so a stare with the head tilted right fires onRightTilt,
    /// which each subclass must still implement.
    /// </summary>
    public override string getRightHint() {
        return "Look";
    }

    public override string getTopHint() {
        return string.Empty;
    }

    public override string getBottomHint() {
        return string.Empty;
    }

    /// <summary>
    /// The sight hint is the id, which subclasses supply.
    /// </summary>
    public override string getSightHint() {
        return getIOId();
    }

    public override void onControl() {
    }

    public override void onLook(long ms) {
    }

    public override void onRelease() {
    }

    /// <summary>
    /// Leaves distance at 3 and readiness at its default true.
    /// </summary>
    public override void ioStart() {
    }

    public override void ioUpdate() {
    }

    public override void onLeftTilt() {
    }
}
