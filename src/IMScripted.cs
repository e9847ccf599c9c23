/*
 * Interaction handler driven by logic-file event ids instead of inspector actions. onAwake
 * resolves the stare, left and right ids into LogicItem arrays once, and the gaze callbacks just
 * process them. An empty stare id defaults to % plus getName(), the header form LogicFileReader
 * keys events by. LogicFileReader.INIT must have run before onAwake, or % ids resolve to null and
 * those callbacks do nothing.
 */
using UnityEngine;

public class IMScripted : InteractionManager
{
    [Header("Scripted Interation Manager", order =0)]

    public string onstare;

    [Header("Trigger - Secondary/Inspect/Look")]
    public bool enableL;
    public string lefthint;
    public string onstareleft;
    
    [Header("Trigger - Tertiary/Take")]
    public bool enableR;
    public string righthint;
    public string onstareright;

    private LogicItem[] primary;
    private LogicItem[] secondary;
    private LogicItem[] tertiary;

    [Header("Properties")]
    public bool ready = true;

    [Range(0, 30)]
    public float distance = 3f;
    public InteractiveObject.STARE_TIME staretime = InteractiveObject.STARE_TIME.MED;

    // override - oAwake
    protected override void onAwake()
    {
        this.manager.setStareTime(this.staretime);
        this.manager.setReady(this.ready);

        if (string.IsNullOrEmpty(onstare))
        {
            onstare = "%" + this.getName();
        }
        // These checks only warn; resolution below still runs with the empty id.
        if (string.IsNullOrEmpty(this.lefthint) & enableL)
        {
            Debug.LogWarning("Left/Sec hint is missing.");
        }
        if (string.IsNullOrEmpty(this.righthint) & enableR)
        {
            Debug.LogWarning("Right/Ter hint is missing.");
        }
        if (string.IsNullOrEmpty(this.onstareleft) & enableL)
        {
           Debug.LogWarning("Left/Sec event is missing.");
        }
        if (string.IsNullOrEmpty(this.onstareright) & enableR)
        {
            Debug.LogWarning("Right/Ter event is missing.");
        }
        if (!string.IsNullOrEmpty(onstare))
        {
            primary = LogicItem.at(this.onstare);
        }
        // Resolved only when enabled. With enableL set, onstareleft must not be null, because
        // LogicFileReader.get calls StartsWith on it; an unknown id leaves secondary null.
        if (enableL)
        {
            secondary = LogicItem.at(this.onstareleft);
        }
        if (enableR)
        {
            tertiary = LogicItem.at(this.onstareright);
        }

    }



    public override string getLeftHint()
    {
        return enableL ? this.lefthint : null;
    }

    public override string getRightHint()
    {
        return enableR ? this.righthint : null;
    }

    public override void onStared()
    {
        if (primary != null) LogicItem.process(primary);
    }

    public override void onLeftTilt()
    {
        if (secondary != null) LogicItem.process(secondary);
    }

    public override void onRightTilt()
    {
        if (tertiary != null) LogicItem.process(tertiary);
    }

}
