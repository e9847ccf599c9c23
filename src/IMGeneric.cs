/*
 * Inspector-configured interaction handler. On awake it pushes stare time and readiness to its
 * manager; afterwards it runs the assigned ScriptAction for a stare, a left tilt or a right tilt.
 * A side's hint is reported only when that side has an action, so an action set without a hint
 * draws a warning at awake.
 */
using UnityEngine;

public class IMGeneric : InteractionManager
{
    [Header("Generic Interation Manager", order = 1)]
    public ScriptAction onstare;

    [Header("Trigger - Secondary/Inspect/Look")]
    public string lefthint;
    public ScriptAction onstareleft;
    
    [Header("Trigger - Tertiary/Take")]
    public string righthint;
    public ScriptAction onstareright;

    public bool ready = true;

    [Range(0,30)]
    public float distance = 3f;
    public InteractiveObject.STARE_TIME staretime = InteractiveObject.STARE_TIME.MED;

    // override - oAwake
    protected override void onAwake()
    {
        this.manager.setStareTime(this.staretime);
        this.manager.setReady(this.ready);
        
        if ( string.IsNullOrEmpty(this.lefthint) & this.onstareleft != null)
        {
            Debug.LogWarning("Left hint is missing.");
        }
        if ( string.IsNullOrEmpty(this.righthint) & this.onstareright != null)
        {
            Debug.LogWarning("Right hint is missing.");
        }
    }



    public override string getLeftHint()
    {
        // Returns null, not the stored text, when there is no left action, even if lefthint is
        // filled in.
        return this.onstareleft != null ? lefthint : null;
    }

    public override string getRightHint()
    {
        return this.onstareright != null ? righthint : null;
    }

    public override void onStared()
    {
        if (this.onstare != null) this.onstare.Do();
    }

    public override void onLeftTilt()
    {
        if (this.onstareleft != null) this.onstareleft.Do();
    }

    public override void onRightTilt()
    {
        if (this.onstareright != null) this.onstareright.Do();
    }

}
