using UnityEngine;
using Color = UnityEngine.Color;

/*!
 * \class IMbuttoncommand
 * \brief manages a button that can grant or deny access
 */
public class IMbuttoncommand : InteractionManager {
    public string label = "Lock";
    public Material grantmat;
    public Material denymat;
    public AudioClip sound;
    public AudioClip grantsound;
    public AudioClip denysound;
    public bool forceaction = true;
    public bool granted;

    private ScriptAction action;
    private static readonly Color coff = new Color(0.3f, 0.3f, 0.3f);

    private Material _base;
    private Material _button;
    private Projector _p;

    private CardboardAudioSource audiosrc;
    private bool stared;

    /// <summary>
    /// Runs from attach(), so manager is already set; requires a ScriptAction-free child named
    /// "button" whose renderer has at least two materials, and a child Projector.
    /// </summary>
    protected override void onAwake() {
        action = manager.GetComponent<ScriptAction>();
        audiosrc = manager.GetComponent<CardboardAudioSource>();
        _p = manager.GetComponentInChildren<Projector>();
        _button = manager.transform.FindChild("button").GetComponent<Renderer>().materials[1];
        _base = _p.material;
        _p.enabled = false;
        _button.color = coff;
        manager.setStareTime(InteractiveObject.STARE_TIME.MED);
    }

    public override void onControl() {
        _p.enabled = true;
        _button.color = _p.material.color;
        audiosrc.PlayOneShot(sound);
    }

    /// <summary>
    /// Blocks further gaze until the reset runs; after a stare the reset waits one second so the
    /// grant or deny colour stays visible.
    /// </summary>
    public override void onRelease() {
        manager.setReady(false);
        SceneUtils.instance.runIn(stared ? 1 : 0, delegate {
            _p.material = _base;
            _button.color = coff;
            _p.enabled = false;
            // Clearing stared here lets the next stare play the sound and run the action again.
            stared = false;
            manager.setReady(true);
        });
    }

    /// <summary>
    /// Sound and action fire once per stare cycle; stared stays set until onRelease resets it.
    /// </summary>
    public override void onStared() {
        _p.material = granted ? grantmat : denymat;
        _button.color = _p.material.color;
        _p.enabled = true;
        if (!stared) {
            audiosrc.PlayOneShot(granted ? grantsound : denysound);
            if (action != null) {
                // With forceaction true the action runs even when access is denied, only the
                // material and sound differ.
                if (granted || forceaction)
                    action.Do();
            }
        }
        stared = true;
        // Not ready stops further stares until onRelease restores readiness.
        manager.setReady(false);
    }

    public override string getName() {
        return label;
    }
}
