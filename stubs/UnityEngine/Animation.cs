// Stand-in for the Unity engine: legacy Animation, AnimationClip and Animator. Nothing moves;
// clips play by name on the simulated clock, and the Animator stores what the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>Seconds; set by the host that registers the clip.</summary>
        public float length;
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal double started = double.NegativeInfinity;

        public float speed = 1f;

        public string name { get; internal set; }

        public float length { get { return clip == null ? 0f : clip.length; } }

        internal bool playing
        {
            get { return speed != 0f && (Time.time - started) * Math.Abs(speed) < length; }
        }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool playAutomatically = true;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                return states.TryGetValue(name, out s) ? s : null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = new AnimationState();
            s.clip = clip;
            s.name = newName;
            states[newName] = s;
        }

        /// <summary>Plays that clip from its start and stops the others.</summary>
        public bool Play(string animation)
        {
            if (this[animation] == null) return false;
            foreach (AnimationState s in states.Values) s.started = double.NegativeInfinity;
            states[animation].started = Time.time;
            return true;
        }

        /// <summary>Plays that clip alongside the others.</summary>
        public void Blend(string animation)
        {
            if (this[animation] != null && !IsPlaying(animation)) states[animation].started = Time.time;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    /// <summary>Parameters and IK targets as the scripts set them.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();

        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>Host-only: the IK calls, as last set.</summary>
        public Vector3 lookAtPosition;
        public float lookAtWeight;
        public readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        public readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        public readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();

        /// <summary>Host-only: an animation event; when the parameter turns to that value, the message goes to this object's scripts.</summary>
        public void AddEvent(string parameter, bool value, string message)
        {
            events.Add(new KeyValuePair<string, string>(parameter + "=" + value, message));
        }

        public void SetBool(string name, bool value)
        {
            bool was;
            bool changed = !bools.TryGetValue(name, out was) || was != value;
            bools[name] = value;
            if (!changed) return;
            foreach (KeyValuePair<string, string> e in events.ToArray())
                if (e.Key == name + "=" + value) gameObject.SendMessage(e.Value);
        }

        /// <summary>Reads a bool, or whether a trigger was set.</summary>
        public bool GetBool(string name)
        {
            bool b;
            return bools.TryGetValue(name, out b) && b;
        }

        public void SetTrigger(string name) { bools[name] = true; }

        public void SetLookAtPosition(Vector3 lookAt) { lookAtPosition = lookAt; }

        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = value; }

        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = value; }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }

        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[goal] = goalRotation; }
    }
}
