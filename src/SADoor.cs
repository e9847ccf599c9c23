using System;
using UnityEngine;

/*!
 * \class SADoor
 * \brief Move a Transform between two vectors
 */
public class SADoor : ScriptAction {
    [Range(0, 10)] public float autoclosetime = 1f;
    [Range(0.2f, 5)] public float ratio = 1f;

    private Vector3 vopen;
    private Vector3 vclose;

    private Vector3 target;

    private bool open;
    private CardboardAudioSource audiosrc;
    private Projector _p;

    public AudioClip opensound;
    public AudioClip closesound;

    private void Awake() {
        vclose = transform.localPosition;
        // The open position is always 1.15 units along local x from the closed position.
        vopen = vclose + new Vector3(1.15f, 0f, 0f);
        target = transform.localPosition;
        audiosrc = GetComponent<CardboardAudioSource>();
        _p = transform.FindChild("door-light").GetComponent<Projector>();
    }

    /// <summary>
    /// Each call toggles; an opening also schedules one more call that closes the door after
    /// autoclosetime seconds if it is still open, or never when it is 0.
    /// </summary>
    public override void Do(params object[] args) {
        open = !open;
        target = open ? vopen : vclose;
        if (open && autoclosetime > 0) {
            SceneUtils.instance.runIn(autoclosetime, delegate {
                if (open) Do(args);
            });
        }
        audiosrc.PlayOneShot(open ? opensound : closesound);
    }

    private void Update() {
        // Moves at one unit per second, so a full opening takes about 1.15 seconds.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, Time.deltaTime);
        Vector3 v = transform.localPosition;
        // The light's aspect ratio tracks how far the door is open, e.g. 0.5 units open with ratio
        // 2 gives 1, and the light turns off when closed.
        float r = (v.x - vclose.x)*ratio;
        _p.aspectRatio = r;
        if (r > 0.00001f) {
            _p.enabled = true;
        } else {
            _p.enabled = false;
        }
    }
}
