/*
 * Drives on-screen dialog playback. A Dialog handed to sendDialog is stored in static state, and a
 * throttled Update pulls its sentences one by one. Text sentences are shown with a speaker sprite
 * and background, and logic sentences run their actions with the display hidden. Sending takes
 * interaction control and locks the avatar; when the dialog reports it is over, the display is
 * hidden, the avatar unlocked, the dialog reset and control released. The first instance to run
 * Start becomes the static target, so sendDialog fails until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DialogControl : InteractiveObject
{

    /**
	 * ___________________________________________
	 * 
	 *  Behaviour part
	 * ___________________________________________
	 * 
	 * 
	 * 
	 */
    private long _ms = 0;
    /// <summary>
    /// Renderer for sentences spoken by CHAR.SELF; charsprite shows every other speaker, and
    /// exactly one of the two is enabled while a text sentence is up.
    /// </summary>
    private SpriteRenderer charspriteself;
    private SpriteRenderer charsprite;
    /// <summary>
    /// Static so the static releaseDialog can reach the text zone; it is assigned in Start.
    /// </summary>
    private static TextControlTimed tc;
    private Renderer bgsprite;

    private DialogControl() { }

    private static readonly bool trace = true;

    /// <summary>
    /// The first instance to run Start; it is the object passed to requestControl and
    /// releaseControl.
    /// </summary>
    private static DialogControl _this;
    /// <summary>
    /// The dialog now playing. Null means idle, which sendDialog requires before it accepts
    /// another.
    /// </summary>
    private static Dialog dialog = null;


    public static bool hasDialog()
    {
        return dialog != null;
    }

    public static bool isInstanciated()
    {
        return DialogControl._this != null;
    }

    /// <summary>
    /// Minimum gap between Update passes as measured by UTILS.getMS; with the last pass at 1000,
    /// the next one runs at 1031 or later.
    /// </summary>
    static long sampdelay = 30L;

    private static Dictionary<string, Sprite> cs = new Dictionary<string, Sprite>();

    private void Awake()
    {
        // Loads every Sprite in the Resources folder charsprites. A repeated name replaces the
        // earlier entry, so Add never throws on duplicates, and the static table outlives this
        // instance.
        UnityEngine.Object[] l = Resources.LoadAll("charsprites", typeof(Sprite));
        foreach (Sprite s in l) {
            if (cs.ContainsKey(s.name))
            {
                cs.Remove(s.name);
            }
            cs.Add(s.name, s);
        }
    }

    void Start()
    {
        // from scene
        charsprite = GameObject.Find("CharSprite").GetComponent<SpriteRenderer>();
        charspriteself = GameObject.Find("CharSpriteSelf").GetComponent<SpriteRenderer>();
        tc = GameObject.Find("TextZone").GetComponent<TextControlTimed>();
        bgsprite = GameObject.Find("DialogBG").GetComponent<Renderer>();

        // disabled
        this.charsprite.enabled = false;
        this.charspriteself.enabled = false;
        this.bgsprite.enabled = false;
        tc.disable();
        setDisplayCube(false);

        // Only the first instance to start becomes the target of the static API, but any later
        // instance still steps the shared static dialog in its own Update.
        if (DialogControl._this == null)
        {
            DialogControl._this = this;
        }
    }

    void Update()
    {
        if (UTILS.getMS() - _ms <= DialogControl.sampdelay) return;
        _ms = UTILS.getMS();

        if (dialog != null)
        {
            if (dialog.hasNext())
            {
                // Each pass shows at most one sentence, and only once Dialog.isNextSentenceReady
                // allows it; the pacing decision belongs to Dialog.
                if (dialog.isNextSentenceReady())
                {
                    SentenceGeneric sg = dialog.getNextSentence();
                    // Records the playing dialog on the sentence before it is shown or called.
                    sg.onfocus(dialog);

                    if (sg is SentenceText)
                    {
                        SentenceText st = (sg as SentenceText);

                        // The sprite name is the speaker value, an underscore and the mood value.
                        // The dictionary indexer throws KeyNotFoundException if charsprites has no
                        // sprite by that name.
                        Sprite n = cs[st.who.Value + "_" + st.mood.Value];
                        who = st.who;
                        bgsprite.enabled = true;
                        tc.display(" ");
                        if (st.who.Value.Equals(CHAR.SELF.Value))
                        {
                            charsprite.enabled = false;
                            charspriteself.enabled = true;
                            charspriteself.sprite = n;
                        }
                        else
                        {
                            charsprite.enabled = true;
                            charspriteself.enabled = false;
                            charsprite.sprite = n;
                        }
                        tc.display(st.str);
                    }
                    else
                    {
                        // logic kind
                        charsprite.enabled = false;
                        charspriteself.enabled = false;
                        this.bgsprite.enabled = false;
                        tc.disable();

                        // Logic sentences run their Call action with all dialog visuals hidden.
                        // Call is invoked without a null check, so it must be set.
                        sg.Call();
                        who = null;
                    }
                }
                else
                {
                    // While waiting for the next sentence, the speaker is cleared once the text
                    // zone reports its text as displayed.
                    if (tc.isDisplayed())
                    {
                        who = null;
                    }
                }
            }
            else
            {
                // Without a next sentence the dialog may still be unfinished, and nothing changes
                // until isOver is true.
                if (dialog.isOver())
                {
                    // over
                    Controller.lockAvatar(false);
                    who = null;
                    charsprite.enabled = false;
                    charspriteself.enabled = false;
                    this.bgsprite.enabled = false;
                    tc.disable();
                    // The Dialog is reset first. releaseDialog then frees interaction control,
                    // blanks the text and clears the static reference so sendDialog will accept a
                    // new dialog.
                    dialog.reset();
                    releaseDialog();
                }
            }
        }
    }

    /// <summary>
    /// Speaker of the sentence on screen, or null when none; exposed through getWho.
    /// </summary>
    private static CHAR who = null;

    private static void releaseDialog()
    {
        InteractiveObject.releaseControl(DialogControl._this);
        tc.display(" ");
        dialog = null;
    }

    public static CHAR getWho()
    {
        return who;
    }


    [System.Obsolete]
    public static bool sendDialogById(string id)
    {
        return sendDialog(new Dialog(DialogReader.get(id)));
    }

    [System.Obsolete]
    public static bool sendDialog(SentenceGeneric[] d)
    {
        return sendDialog(new Dialog(d));
    }

    /// <summary>
    /// Returns false when no instance has started, when d is null, when a dialog is already
    /// playing, or when requestControl refuses. Only on success is the avatar locked and d stored.
    /// </summary>
    public static bool sendDialog(Dialog d)
    {
        if (!isInstanciated())
        {
            Debug.LogWarning("Dialog system not ready. cannot send " + d.getSource());
            return false;
        }
        if (d == null)
        {
            Debug.LogWarning("Dialog null");
            return false;
        }
        if (dialog == null && InteractiveObject.requestControl(DialogControl._this))
        {
            Controller.lockAvatar(true);
            dialog = d;
            return true;
        }
        Debug.LogWarning("Dialog concurrency");
        return false;
    }

    public static void jump(Dialog p, Dialog n)
    {
        if (trace) Debug.Log("Dialog jump request");
        // Swaps in dialog n only if p is still the playing dialog, so a request from a dialog that
        // has ended or been replaced is ignored.
        if (p == dialog)
        {
            dialog = n;
        }
        else {
            Debug.Log("Dialog concurrency: jump ignored");
        }
    }

    /**
	 * ___________________________________________
	 * 
	 *  Parent interface implementation
	 * ___________________________________________
	 * 
	 * 
	 * 
	 */

    public override void onLook(long ms)
    {
    }

    // interface
    public override string getIOId()
    {
        return "_DIALOGCONTROL";
    }

    public override string getLeftHint()
    {
        return string.Empty;
    }

    public override string getRightHint()
    {
        return string.Empty;
    }

    public override string getTopHint()
    {
        return string.Empty;
    }

    public override string getBottomHint()
    {
        return string.Empty;
    }

    public override string getSightHint()
    {
        return string.Empty;
    }

    public override void onControl()
    {
    }
    

    public override void onRelease()
    {
    }

    public override void ioStart()
    {
        // Starts not ready as an interactive object; it takes control only through sendDialog.
        setReady(false);
    }

    public override void ioUpdate()
    {
    }

    public override void onRightTilt()
    {
    }

    public override void onLeftTilt()
    {
    }

}
