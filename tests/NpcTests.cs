// NPCs: Rei looks at the camera and talks while she speaks; Eden's talk animation.
using UnityEngine;
using Xunit;

public class NpcTests
{
    /// <summary>Waits for a line starting so.</summary>
    private static void Until(string line)
    {
        // Polls every 0.02 s for up to 8 s; a missing text counts as empty.
        for (int i = 0; i < 400 && !(Play.Text("TextZone") ?? "").StartsWith(line); i++) Host.Wait(0.02f);
        Assert.StartsWith(line, Play.Text("TextZone"));
    }

    [Fact]
    public void Rei_and_Eden_animate_while_they_speak()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Animator rei = GameObject.Find("Rei").GetComponent<Animator>();
            // Rei blinks while idle.
            Assert.True(rei.GetBool("BLINK"));
            Host.Look("Rei", 0);
            Until("Your journey");
            Host.Head(0, 0, 0);
            // While Rei speaks she is talking, and she looks at the camera with full weight.
            Assert.True(rei.GetBool("TALK"));
            Host.Wait(1);
            Assert.Equal(1, rei.lookAtWeight);
            Assert.Equal(Controller.getCameraTransform().position, rei.lookAtPosition);
            Host.Wait(2);
            // The talk flag is off once her line has ended.
            Assert.False(rei.GetBool("TALK"));
            Animation eden = GameObject.Find("Hips").GetComponent<Animation>();
            Host.Look("eden", -15);
            Until("Eden?");
            // Eden's talk animation starts with the "Zzzzz" line, not with the line before it.
            Assert.False(eden.IsPlaying("edentalk"));
            Until("Zzzzz");
            Assert.True(eden.IsPlaying("edentalk"));
            Host.Head(0, 0, 0);
            Host.Wait(4);
            // Only the first call is the long one.
            Host.Look("eden", -15);
            Host.Wait(2.5f);
            Assert.Equal("Zzzzz....", Play.Text("TextZone"));
        });
    }
}
