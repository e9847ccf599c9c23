// Apartment objects: lines, seats and get-up, story flags, lamp, quit door.
using UnityEngine;
using Xunit;

public class ObjectTests
{
    /// <summary>Stares until a line starting so shows, then looks ahead until the dialog and a
    /// seat's fade end.</summary>
    private static void Hear(string name, float roll, string line)
    {
        // Polls every 0.1 s for up to 8 s for the line; a missing text counts as empty.
        Host.Look(name, roll);
        for (int i = 0; i < 80 && !(Play.Text("TextZone") ?? "").StartsWith(line); i++) Host.Wait(0.1f);
        Assert.StartsWith(line, Play.Text("TextZone"));
        Host.Head(0, 0, 0);
        // After looking ahead, waits up to 30 s for the dialog to end, then 1.5 s more for a
        // seat's fade.
        for (int i = 0; i < 300 && DialogControl.hasDialog(); i++) Host.Wait(0.1f);
        Host.Wait(1.5f);
    }

    /// <summary>
    /// A right-tilted stare held for 3 s.
    /// </summary>
    private static void Stare(string name)
    {
        Host.Look(name, -15);
        Host.Wait(3);
    }

    [Fact]
    public void Objects_play_their_lines()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Hear("book", -15, "It's a Book");
            // Once looked at, a shelf's left tilt names the next book.
            Hear("books-misc", -15, "Miscellaneous books.");
            // The left tilt names the next book only after the shelf has been looked at.
            Hear("books-misc", 15, "\"The Elevator. A story.\"");
            Host.Look("debug-trigger", 15);
            Host.Wait(4);
            // The debug trigger moves the player to (0, 0.8, 4), the same point that %to reaches
            // in LogicTests.
            Assert.Equal(new Vector3(0, 0.8f, 4), Controller.getPosition());
        });
    }

    [Fact]
    public void Seats_hold_the_camera_until_getting_up()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Hear("sofa", -15, "New Gaea is splendid");
            // Sitting parents the camera to the seat's marker; getting up returns it to the head
            // and makes that get-up object unready.
            Assert.Equal("marker-sofa", Controller.getCameraParent().name);
            Stare("getup-sofa");
            Assert.True(Controller.isCameraOnHead());
            Assert.False(InteractiveObject.getIo("getup-sofa").isReady());
            // The desk speaks the first time only.
            Hear("desk", -15, "What a wonderful view!");
            Stare("getup-desk");
            // The second sit at the desk gives no dialog.
            Stare("desk");
            Assert.Equal("marker-desk", Controller.getCameraParent().name);
            Assert.False(DialogControl.hasDialog());
        });
    }

    [Fact]
    public void Story_flags_unlock_later_lines()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // The plants start unready; the lines before them in this order unlock them.
            Assert.False(GameObject.Find("plants").GetComponent<IOPlants>().isReady());
            Hear("sofa", -15, "New Gaea");
            Hear("window-gaia", -15, "New Gaia...");
            Hear("window-gaia", -15, "It's wonderful");
            Hear("window-gaia", -15, "In its early history");
            Stare("getup-sofa");
            Hear("books-ryan", -15, "These are my books.");
            // Each left-tilted stare at Ryan's shelf names the next book, in order.
            foreach (string book in new[] { "From Hesiod", "Piercing", "New Gaea: a water" })
                Hear("books-ryan", 15, "\"" + book);
            Hear("books-ryan", -15, "Possible explanations for all the water on\nNew Gaea.");
            Hear("plants", -15, "All the crew");
            Hear("poster", -15, "It's a poster");
            Hear("sofa", -15, "New Gaea");
            Hear("space-elevator", -15, "It's really great.");
            Stare("getup-sofa");
            // The poster's second line comes only after the flags set by the earlier lines.
            Hear("poster", -15, "The game takes place");
        });
    }

    [Fact]
    public void Lamp_chair_and_quit_door_wait_for_the_tutorial()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // Before the tutorial, neither the quit door nor the chair acts.
            Stare("door-quit");
            Stare("chair");
            Assert.False(Application.isQuitRequested);
            Assert.True(Controller.isCameraOnHead());
            // The stick skips the walk steps, up to the lamp.
            Host.Axis("Vertical", 1);
            Host.Wait(1);
            Host.Axis("Vertical", 0);
            Light light = GameObject.Find("lamplight").GetComponent<Light>();
            Color c = light.color;
            Stare("lamp");
            // Staring at the lamp changes the light's colour, and the lamp's material follows that
            // colour.
            Assert.NotEqual(c, light.color);
            Assert.Equal(light.color, GameObject.Find("lampabj").GetComponent<Renderer>().material.color);
            // A left-tilted stare switches the light off and reports it on the HUD.
            Host.Look("lamp", 15);
            Host.Wait(2);
            Assert.False(light.enabled);
            Assert.Equal("Light has been swithed off!", Play.Text("hud-top"));
            // The same nudge forward and longer pull back as EndTutorial returns the player.
            Host.Axis("Vertical", 1);
            Host.Wait(0.1f);
            Host.Axis("Vertical", -1);
            Host.Wait(1.1f);
            Host.Axis("Vertical", 0);
            Hear("paint", -15, "I love the way it shines.");
            // The wall repeats the same line three times, and the fourth stare gives a different
            // one.
            for (int i = 0; i < 3; i++) Hear("wall", -15, "It's a wall...");
            Hear("wall", -15, "Oh my god !");
            Hear("chair", -15, "My favorite place to eat!");
            // Once the tutorial is over, the chair seats the player, and after getting up the quit
            // door requests the quit.
            Assert.Equal("marker-chair0", Controller.getCameraParent().name);
            Stare("getup-chair0");
            Stare("door-quit");
            Assert.True(Application.isQuitRequested);
        });
    }
}
