// Stand-in for the Cardboard SDK (the headset's SDK, a device): the headset settings the game
// sets and reads back, the magnet trigger, and a head pose that the host sets as the phone's
// sensors would.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    private static Cardboard sdk;

    /// <summary>The one headset, made on first use; it outlives scene loads.</summary>
    public static Cardboard SDK
    {
        get
        {
            if (sdk == null)
            {
                GameObject go = new GameObject("Cardboard");
                DontDestroyOnLoad(go);
                sdk = go.AddComponent<Cardboard>();
            }
            return sdk;
        }
    }

    public string Profile = "Default Cardboard";

    public bool VRModeEnabled;
    public bool FixDrift;
    public bool DistortionCorrection;
    public bool NativeDistortionCorrection;
    public bool HighRes;
    public bool EE;

    private int triggerFrame = -1;
    private Quaternion sensorRotation = Quaternion.identity;
    private Vector3 sensorPosition = Vector3.zero;
    private float recenterYaw;

    /// <summary>The pose read by the last UpdateState.</summary>
    public Quaternion HeadRotation { get; private set; }
    public Vector3 HeadPosition { get; private set; }

    /// <summary>True during the frame the magnet is pulled.</summary>
    public bool Triggered { get { return triggerFrame == Time.frameCount; } }

    /// <summary>Reads the sensors; the heading saved by Recenter counts as straight ahead.</summary>
    public void UpdateState()
    {
        HeadRotation = Quaternion.Euler(0, -recenterYaw, 0) * sensorRotation;
        HeadPosition = sensorPosition;
    }

    public void Recenter() { recenterYaw = sensorRotation.eulerAngles.y; }

    /// <summary>Host-only: what the phone's sensors read now.</summary>
    public void SetSensors(Quaternion rotation, Vector3 position)
    {
        sensorRotation = Quaternion.Normalize(rotation);
        sensorPosition = position;
    }

    /// <summary>Host-only: the sensors' current rotation.</summary>
    public Quaternion SensorRotation { get { return sensorRotation; } }

    /// <summary>Host-only: the magnet is pulled during the next frame.</summary>
    public void PullTrigger() { triggerFrame = Time.frameCount + 1; }
}

/// <summary>The SDK's spatial audio source; nothing is heard, what plays is recorded with AudioSource.played.</summary>
public class CardboardAudioSource : MonoBehaviour
{
    public AudioClip clip;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        if (clip != null) AudioSource.played.Add(clip.name);
    }

    public void Pause() { isPlaying = false; }

    public void PlayOneShot(AudioClip clip)
    {
        if (clip != null) AudioSource.played.Add(clip.name);
    }
}
