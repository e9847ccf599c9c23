// Dialog timing, the UTILS helpers and the scene's helper scripts.
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void Dialog_waits_each_sentence_its_duration()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            Dialog d = new Dialog(new SentenceText(1f, "a"), new SentenceText("one two three four"));
            Assert.Equal(2f, new SentenceText("one two three four").duration);
            Assert.True(d.isNextSentenceReady());
            d.getNextSentence();
            // The first sentence lasts 1 s, so the next one is not ready at 0.9 s and is ready at
            // 1.1 s.
            Host.Wait(0.9f);
            Assert.False(d.isNextSentenceReady());
            Host.Wait(0.2f);
            Assert.True(d.isNextSentenceReady());
            d.getNextSentence();
            // Both sentences have been taken, yet the dialog is over only once the last one's 2 s
            // have passed: not at 1.9 s, but at 2.1 s.
            Assert.False(d.hasNext());
            Host.Wait(1.9f);
            Assert.False(d.isOver());
            Host.Wait(0.2f);
            Assert.True(d.isOver());
            // reset rewinds the dialog to its first sentence.
            d.reset();
            Assert.True(d.hasNext());
        });
    }

    [Fact]
    public void Hsv_and_rgb_convert_both_ways()
    {
        // A hue of 1/3 is pure green.
        Assert.Equal(new Color(0, 1, 0), UTILS.HSVToRGB(1f / 3, 1, 1));
        // A saturation of 0 gives a grey equal to the value, whatever the hue.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), UTILS.HSVToRGB(0.7f, 0, 0.5f));
        // A value of 0 gives black, whatever the hue and saturation.
        Assert.Equal(Color.black, UTILS.HSVToRGB(0.7f, 1, 0));
        float h, s, v;
        // A round trip from HSV to RGB and back must return the same three numbers to four decimal
        // places.
        UTILS.RGBToHSV(UTILS.HSVToRGB(0.9f, 0.5f, 0.8f), out h, out s, out v);
        Assert.Equal(0.9f, h, 4);
        Assert.Equal(0.5f, s, 4);
        Assert.Equal(0.8f, v, 4);
        UTILS.RGBToHSV(new Color(0, 0, 1), out h, out s, out v);
        // Pure blue has a hue of 2/3.
        Assert.Equal(2f / 3, h, 4);
    }

    [Fact]
    public void Euler_delta_is_the_shortest_angle()
    {
        // From 350 to 10 degrees the shortest turn is 20 degrees, not 340, and it is the same in
        // both directions.
        Assert.Equal(20f, UTILS.eulerDeltaFixed(350, 10));
        Assert.Equal(20f, UTILS.eulerDeltaFixed(10, 350));
        // Opposite angles give the maximum of 180 degrees.
        Assert.Equal(180f, UTILS.eulerDeltaFixed(270, 90));
        Assert.Equal(33f, UTILS.eulerDeltaFixed(327, 0), 3);
    }

    [Fact]
    public void Dice_and_standard_deviation()
    {
        // A fixed seed makes the 1000 dice throws repeatable, so the count stays inside its range
        // on every run.
        Random.InitState(1);
        int hits = 0;
        // With f = 0.25 the expected count of true results is 750.
        for (int i = 0; i < 1000; i++) if (UTILS.dice(0.25f)) hits++;
        // True with a chance of 1 - f; never at f = 1.
        Assert.InRange(hits, 700, 800);
        Assert.False(UTILS.dice(1f));
        // The standard deviation: the square root of the mean squared deviation.
        Assert.Equal(2f, UTILS.StdDev(new float[] { 2, 4, 4, 4, 5, 5, 7, 9 }));
    }

    [Fact]
    public void Scene_helpers_switch_renderers_find_clips_log_and_copy()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Renderer sheets = GameObject.Find("sheets").GetComponent<Renderer>(), flat = GameObject.Find("sheets-flat").GetComponent<Renderer>();
            // Renderers are switched by the name of their shader, so both sheet renderers follow
            // while the button's renderer does not.
            UTILS.setShaderRendererStatus("Custom/Sheets", true);
            Assert.True(sheets.enabled && flat.enabled);
            UTILS.setShaderRendererStatus("Custom/Sheets", false);
            Assert.False(sheets.enabled || flat.enabled);
            Assert.True(GameObject.Find("button").GetComponent<Renderer>().enabled);

            Animator an = new GameObject("anim").AddComponent<Animator>();
            AnimationClip clip = new AnimationClip();
            clip.name = "open";
            an.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
            // Clips are found by name; an unknown name or a null animator yields null.
            Assert.Same(clip, UTILS.GetAnimationClip(an, "open"));
            Assert.Null(UTILS.GetAnimationClip(an, "close"));
            Assert.Null(UTILS.GetAnimationClip(null, "open"));

            GameObject samples = GameObject.Find("samples");
            Renderer own = samples.GetComponent<Renderer>(), child = GameObject.Find("samples-child").GetComponent<Renderer>();
            // HideChildren and ShowChildren switch only the child's renderer, Hide and Show only
            // the object's own.
            samples.SendMessage("HideChildren");
            Assert.False(own.enabled || child.enabled);
            samples.SendMessage("Show");
            Assert.True(own.enabled && !child.enabled);
            samples.SendMessage("ShowChildren");
            Assert.True(own.enabled && child.enabled);
            samples.SendMessage("Hide");
            Assert.True(!own.enabled && child.enabled);

            // DebugThis logs every 51 frames; the tracker copies the camera.
            int logs = Play.Log.Split("DebugThis/True").Length;
            Host.Head(30, 10, 0);
            Host.Wait(5.1f);
            Assert.Equal(logs + 5, Play.Log.Split("DebugThis/True").Length);
            Assert.Contains("UnityEngine.Transform/True", Play.Log);
            Transform tracker = GameObject.Find("tracker-camera").transform, cam = CameraGaze.instance().transform;
            // The tracker's local pose must equal the camera's after the head moves.
            Assert.Equal(cam.localRotation, tracker.localRotation);
            Assert.Equal(cam.localPosition, tracker.localPosition);
        });
    }
}
