/*
 * Keeps one globally reachable camera component and turns its position and facing into a gaze ray,
 * requesting a head update before each read.
 */
using UnityEngine;

public class CameraGaze : MonoBehaviour {
    
    private static CameraGaze _this = null;
    void Awake()
    {
        if (_this != null)
        {
            Debug.LogError(this + " should be a singleton!");
        }
        // A later Awake logs an error but still replaces the stored instance.
        _this = this;
    }

    public static CameraGaze instance()
    {
        return _this;
    }

    public Ray Gaze
    {
        get
        {
            CardboardControl.RequestHeadUpdate();
            return new Ray(transform.position, transform.forward);
        }
    }
}
