// The host's commands: what the headset, the player's hands and the screen give the engine, and
// what the screen shows. The example's input lines and the tests both come through here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Reads the prefs from that file, registers the scenes and prefabs, and loads scene 0.</summary>
    public static void Start(string prefsFile)
    {
        PlayerPrefs.FilePath = prefsFile;
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    /// <summary>The headset's pose in degrees, with Unity's signs: pitch positive looks down, roll negative tilts right.</summary>
    public static void Head(float yaw, float pitch, float roll)
    {
        Cardboard.SDK.SetSensors(Quaternion.Euler(pitch, yaw, roll), Vector3.zero);
    }

    /// <summary>Turns the headset so the camera looks at that object (or menu entry); the roll stays unless given.</summary>
    public static bool Look(string name, float? roll = null)
    {
        GameObject target = Find(name);
        CameraGaze gaze = CameraGaze.instance();
        if (target == null || gaze == null) return false;
        Transform cam = gaze.transform, head = UnityEngine.Object.FindObjectsOfType<CardboardControl>()[0].transform;
        Vector3 d = target.transform.position - cam.position;
        float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
        float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        Quaternion frame = cam.parent.parent == null ? Quaternion.identity : cam.parent.parent.rotation;
        Quaternion wanted = Quaternion.Inverse(frame) * Quaternion.Euler(pitch, yaw, roll ?? AxisManager.getTilt());
        // The head as the sensors read now, which a pose set since the last frame may have changed.
        Cardboard.SDK.UpdateState();
        Quaternion now = head.parent.rotation * Cardboard.SDK.HeadRotation;
        Quaternion sensors = Cardboard.SDK.SensorRotation * Quaternion.Inverse(now) * wanted;
        Cardboard.SDK.SetSensors(sensors, Vector3.zero);
        return true;
    }

    /// <summary>The activator of the open menu's entry with that title, else an active object by name
    /// (the entry first: "Tutorial" names both an entry and the tutorial's object).</summary>
    private static GameObject Find(string name)
    {
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (t.name == "Text-title" && t.text == name) return t.transform.parent.Find("Activator").gameObject;
        return GameObject.Find(name);
    }

    public static void Trigger() { Cardboard.SDK.PullTrigger(); }

    /// <summary>Clicks a UI button that is on screen.</summary>
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Button b = go == null ? null : go.GetComponent<Button>();
        if (b == null) return false;
        b.onClick.Invoke();
        return true;
    }

    /// <summary>A touch drag on the on-screen overlay, in pixels.</summary>
    public static bool Drag(float dx, float dy)
    {
        GameObject overlay = GameObject.Find("Overlay");
        if (overlay == null) return false;
        PointerEventData e = new PointerEventData();
        e.delta = new Vector2(dx, dy);
        overlay.transform.parent.GetComponent<UIControls>().OnDrag(e);
        return true;
    }

    public static void Axis(string name, float value) { Input.SetAxis(name, value); }

    public static void Key(string name) { Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>What is on screen: texts by object name, portraits and sprites, the open menu, the player.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        Scene scene = SceneManager.GetActiveScene();
        sb.AppendFormat(Inv, "time {0:F2}s, scene {1}\n", Time.time, scene.name);
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            sb.AppendFormat("  {0}: {1}\n", t.name, t.text);
        List<string> menu = new List<string>();
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
        {
            Renderer r = t.GetComponent<Renderer>();
            if (t.name == "Text-title") menu.Add(t.text);
            else if (t.name != "Text-description" && r != null && r.enabled && t.color.a > 0 && t.text.Trim().Length > 0)
                sb.AppendFormat("  {0}: \"{1}\"\n", t.name, t.text.Replace("\n", "\\n"));
        }
        foreach (SpriteRenderer s in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            if (s.enabled && s.sprite != null) sb.AppendFormat("  {0}: [{1}]\n", s.name, s.sprite.name);
        if (menu.Count > 0) sb.AppendFormat("  menu: {0}\n", string.Join(" | ", menu));
        if (!Controller.isInstanciated()) return sb.ToString();
        Vector3 p = Controller.getPosition();
        sb.AppendFormat(Inv, "  player: ({0:F2}, {1:F2}, {2:F2}) {3}{4}{5}\n", p.x, p.y, p.z,
            Controller.isWalkingFast() ? "running" : Controller.isWalking() ? "walking" : "still",
            WEFPSController.isLocked() ? ", locked" : string.Empty,
            Controller.isCameraOnHead() ? string.Empty : ", seated at " + Controller.getCameraParent().name);
        sb.AppendFormat(Inv, "  head: yaw {0:F0} pitch {1:F0} roll {2:F0}; {3}\n", AxisManager.getAzimuth(), AxisManager.getElevation(), AxisManager.getTilt(), Controller.getAxisProcessDebug());
        InteractiveObject cio = InteractiveObject.getCio();
        if (cio != null) sb.AppendFormat("  control: {0}\n", cio.name);
        if (FaderControl.inProgress()) sb.Append("  fading\n");
        return sb.ToString();
    }
}
