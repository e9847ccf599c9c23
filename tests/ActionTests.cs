// Interaction managers and script actions: lift panel, bed, door button.
using UnityEngine;
using Xunit;

public class ActionTests
{
    /// <summary>
    /// Steps the game in 0.02 s waits until done holds, giving up after 250 steps (5 s) without
    /// failing; the assertion that follows is what reports a timeout.
    /// </summary>
    private static void Until(System.Func<bool> done)
    {
        for (int i = 0; i < 250 && !done(); i++) Host.Wait(0.02f);
    }

    /// <summary>
    /// Looks at the named object with the given head roll for 3 s, which the tests rely on to
    /// trigger a stare, then levels the head and lets 0.5 s pass so the next look starts fresh.
    /// </summary>
    private static void Stare(string name, float roll)
    {
        Host.Look(name, roll);
        Host.Wait(3);
        Host.Head(0, 0, 0);
        Host.Wait(0.5f);
    }

    /// <summary>The sounds of a stare at the door button.</summary>
    private static string[] Push()
    {
        int n = AudioSource.played.Count;
        Host.Look("door-button");
        // Polling stops once at least two new sounds have played; any more played within that same
        // 0.02 s step are included too.
        Until(() => AudioSource.played.Count > n + 1);
        return AudioSource.played.GetRange(n, AudioSource.played.Count - n).ToArray();
    }

    [Fact]
    public void Lift_panel_moves_the_lift_calls_it_and_takes_down()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Transform lift = GameObject.Find("lift").transform;
            // A roll of 0 at the panel moves the lift to its destination and starts its hum; the
            // rolls of 15 and -15 below give the call and the ride down.
            Stare("lift-panel", 0);
            Assert.Equal(new Vector3(6, 1, 6), lift.position);
            Assert.Contains("lift-hum", AudioSource.played);
            int v = Handheld.vibrations;
            // This is a look, not a stare: time runs only until the log shows the call, and the
            // single extra vibration shows it triggered once.
            Host.Look("lift-panel", 15);
            Until(() => Play.Log.Contains("lift called"));
            Assert.Equal(v + 1, Handheld.vibrations);
            // The answering line comes after a delay: there is no dialog 0.9 s after the call, and
            // its text is showing by 2.2 s.
            Host.Wait(0.9f);
            Assert.False(DialogControl.hasDialog());
            Host.Wait(1.3f);
            Assert.Equal("The lift is on its way.", Play.Text("TextZone"));
            Host.Wait(2);
            Stare("lift-panel", -15);
            Assert.Equal(new Vector3(0, 0.8f, 4), Controller.getPosition());
        });
    }

    [Fact]
    public void Bed_runs_its_scripts()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Stare("Bed", 0);
            Assert.Equal("1", GameState.retr("_inbed"));
            Stare("Bed", 15);
            Assert.False(GameState.retrb("_inbed"));
            Stare("Bed", -15);
            Assert.Equal("I could sleep a little.", Play.Text("TextZone"));
        });
    }

    [Fact]
    public void Door_button_grants_or_denies_and_the_door_closes_itself()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Transform door = GameObject.Find("door").transform;
            Projector light = GameObject.Find("door-light").GetComponent<Projector>();
            // Reading materials makes the renderer's own copies first, so as long as nothing
            // replaces its materials, later reads return these same objects and lit sees the
            // colour the scripts set.
            Material lit = GameObject.Find("button").GetComponent<Renderer>().materials[1];
            // A granted push plays hover, grant and open in that order and lights the button
            // white.
            Assert.Equal(new[] { "button-hover", "button-grant", "door-open" }, Push());
            Assert.Equal(Color.white, lit.color);
            Host.Head(0, 0, 0);
            Host.Wait(0.5f);
            Assert.True(light.enabled);
            // While the door is open, the projected light's aspect ratio follows the door's x
            // position, compared to three decimals.
            Assert.Equal(door.position.x, light.aspectRatio, 3);
            // About 2.5 s after the head is levelled, the door has closed itself: it is back at
            // (0, 1, 6), its light is off and the close sound came last.
            Host.Wait(2);
            Assert.Equal(new Vector3(0, 1, 6), door.position);
            Assert.False(light.enabled);
            Assert.Equal("door-close", AudioSource.played[AudioSource.played.Count - 1]);
            // Closed before it closes itself, it stays closed.
            SADoor sadoor = door.GetComponent<SADoor>();
            sadoor.Do();
            sadoor.Do();
            Host.Wait(1.5f);
            Assert.Equal(new Vector3(0, 1, 6), door.position);
            Assert.Equal("door-close", AudioSource.played[AudioSource.played.Count - 1]);
            // Denied: red; the door opens only if forced.
            IMbuttoncommand button = GameObject.Find("door-button").GetComponent<IMbuttoncommand>();
            button.granted = false;
            Assert.Equal(new[] { "button-hover", "button-deny", "door-open" }, Push());
            Assert.Equal(new Color(1, 0.2f, 0.2f), lit.color);
            Host.Head(0, 0, 0);
            // The 3 s wait covers the forced door closing itself, as timed above, before
            // forceaction is cleared.
            Host.Wait(3);
            button.forceaction = false;
            // Without forceaction, a denied push stops at the deny sound.
            Assert.Equal(new[] { "button-hover", "button-deny" }, Push());
        });
    }
}
