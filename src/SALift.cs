/*
 * Each Do call toggles a transform between its starting local position and a point height units
 * above it. The transform moves toward the current target at speed units per second, with sound
 * while it moves.
 */
using System;
using UnityEngine;

/*!
 * \class SALift
 * \brief Move a Transform between two vectors
 */
public class SALift : ScriptAction {

    [Range(-50, 50)] public float height = 1f;
    [Range(0.1f, 20f)] public float speed = 1f;

    private Vector3 vfrom;
    private Vector3 vto;

    private Vector3 target;
    private bool moved;
    private CardboardAudioSource audiosrc;

    private void Awake() {
        vfrom = transform.localPosition;
        // Both ends are fixed in Awake, so later changes to height have no effect.
        vto = vfrom + new Vector3(0, height, 0);
        target = vfrom;
        audiosrc = GetComponent<CardboardAudioSource>();
    }

    public override void Do(params object[] args) {
        moved = !moved;
        target = moved ? vto : vfrom;
        audiosrc.Play();
    }

    private void Update() {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, Time.smoothDeltaTime * speed);
        // Pauses the sound once MoveTowards has landed exactly on the target.
        if (transform.localPosition == target) {
            audiosrc.Pause();
        }
    }
}
