// The augmented cube: the label that follows the gazed object, and the progress ring.
using UnityEngine;
using Xunit;

public class AugmentedCubeTests
{
    /// <summary>The lit ring segments rt0..rt3, as "1100".</summary>
    private static string Ring()
    {
        // A segment counts as lit when GameObject.Find returns it, so each of the four characters
        // is independent and "1010" is representable even if the game never produces it.
        string s = string.Empty;
        for (int i = 0; i < 4; i++) s += GameObject.Find("rt" + i) == null ? "0" : "1";
        return s;
    }

    [Fact]
    public void Label_follows_the_gazed_object_and_hides_after_it()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("poster");
            Host.Wait(0.8f);
            Transform root = GameObject.Find("ICubeRoot").transform, cube = GameObject.Find("ICube").transform;
            // The expected spot is one seventh of the way from the gaze source to the poster: with
            // the source at 0 and the poster 7 m ahead, the label sits 1 m out.
            Vector3 goal = (GameObject.Find("ICubeGazeSrc").transform.position * 6 + GameObject.Find("poster").transform.position) / 7;
            Assert.Equal("Poster", Play.Text("ICubeText"));
            Assert.True(Vector3.Distance(goal, root.position) < 0.01f);
            Assert.Equal(CameraGaze.instance().transform.rotation, root.rotation);
            Assert.Equal(Vector3.one, cube.localScale);
            // Looking away empties and shrinks it, and hides it 0.5 s later.
            Host.Head(0, 0, 0);
            // At 0.3 s after looking away the label is already empty and shrinking; the second
            // wait brings the total to 0.6 s, past the 0.5 s hide delay.
            Host.Wait(0.3f);
            Assert.Equal(string.Empty, Play.Text("ICubeText"));
            Assert.InRange(cube.localScale.x, 0f, 0.9f);
            Host.Wait(0.3f);
            Assert.False(cube.GetComponent<Renderer>().enabled);
            // Looking back within 0.5 s keeps it shown.
            Host.Look("fruits");
            Host.Wait(0.8f);
            Assert.Equal("Fruits", Play.Text("ICubeText"));
            Host.Head(0, 0, 0);
            // 0.14 s away is well inside the 0.5 s delay; the loop then checks 40 steps of 0.02 s,
            // 0.8 s in all, so a late hide would show up.
            Host.Wait(0.14f);
            Host.Look("fruits");
            for (int i = 0; i < 40; i++)
            {
                Host.Wait(0.02f);
                Assert.True(cube.GetComponent<Renderer>().enabled);
            }
            Assert.Equal("Fruits", Play.Text("ICubeText"));
            // A new message while it shrinks shows at once, at full size.
            Host.Head(0, 0, 0);
            Host.Wait(0.14f);
            // Sent 0.14 s into the shrink, the new message must restore full scale within one 0.02
            // s step.
            AugmentedPlayerManager.enableCube("Note");
            Host.Wait(0.02f);
            Assert.Equal("Note", Play.Text("ICubeText"));
            Assert.Equal(Vector3.one, cube.localScale);
        });
    }

    [Fact]
    public void Ring_fills_by_fraction_while_staring_and_clears_when_looking_away()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("fruits");
            Host.Wait(1f);
            // One second into the stare the ring shows two of its four segments.
            Assert.Equal("1100", Ring());
            Host.Head(0, 0, 0);
            Host.Wait(0.3f);
            Assert.Equal("0000", Ring());
            Host.Look("fruits");
            // Each distinct ring state is appended once, giving the sequence over 125 steps of
            // 0.02 s, or 2.5 s.
            string seen = Ring();
            for (int i = 0; i < 125; i++)
            {
                Host.Wait(0.02f);
                if (!seen.EndsWith(Ring())) seen += " " + Ring();
            }
            // Full when the stare fires, cleared 0.25 s later.
            Assert.Equal("0000 1000 1100 1110 1111 0000", seen);
            // The expected rings fit four times the fraction, rounded: 1.33 lights one segment,
            // 2.67 lights three.
            AugmentedPlayerManager.RProgress(1f / 3);
            Assert.Equal("1000", Ring());
            AugmentedPlayerManager.RProgress(2f / 3);
            Assert.Equal("1110", Ring());
        });
    }
}
