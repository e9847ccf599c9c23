// The tutorial: walk, run, stop, lamp off, then moving ends it; skipped at the next launch.
using UnityEngine;
using Xunit;

/// <summary>
/// Follows the tutorial from the apartment through its prompts in "hud-top", its sprites and its
/// two walls, TW0 and TW1, whose colliders stay on until it ends. Each step is taken with head
/// rolls, a downward look, the stick or the lamp. The second test's later bodies are new launches:
/// the next one starts with the tutorial skipped, and the last one switches it back on from the
/// start menu, which resets "bypasstuto" to 0.
/// </summary>
public class TutorialTests
{
    private static string Top()
    {
        return Play.Text("hud-top");
    }

    private static bool On(string name)
    {
        return GameObject.Find(name).GetComponent<Renderer>().enabled;
    }

    private static bool Wall(string name)
    {
        return GameObject.Find(name).GetComponent<Collider>().enabled;
    }

    /// <summary>A level head tilted that way (roll &lt; 0 right) for a second, then level again.</summary>
    private static void Tilt(float roll)
    {
        // Host.Head takes the roll as its third argument.
        Host.Head(0, 0, roll);
        Host.Wait(1f);
        Host.Head(0, 0, 0);
        Host.Wait(0.5f);
    }

    private static void LampOff()
    {
        // The lamp is put off with the head rolled left to 15.
        Host.Look("lamp", 15);
        Host.Wait(2f);
        Assert.False(GameObject.Find("lamplight").GetComponent<Light>().enabled);
    }

    [Fact]
    public void Walk_run_stop_and_lamp_off_teach_the_player()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // At the first step both sprites show and both walls block.
            Assert.Equal("Keep your head tilted ~15° right as shown", Top());
            Assert.True(On("TutorialSprite") && On("TutorialSpriteB"));
            Assert.True(Wall("TW0") && Wall("TW1"));
            Tilt(-15);
            Assert.True(Controller.isWalking());
            Assert.Equal("OK! Try to walk faster now (tilt on the left)", Top());
            // After the right tilt, the first sprite is turned half round, 180°, to show the next
            // move.
            Assert.Equal(180f, GameObject.Find("TutorialSprite").transform.localEulerAngles.y, 1);
            Tilt(15);
            Assert.True(Controller.isWalkingFast());
            Assert.Equal("Can you stop? (flick left or watch your feet)", Top());
            // Running hides both sprites.
            Assert.False(On("TutorialSprite") || On("TutorialSpriteB"));
            // A 45° look down stops the run, as the prompt's "watch your feet" asks.
            Host.Head(0, 45, 0);
            Host.Wait(0.5f);
            Host.Head(0, 0, 0);
            Host.Wait(0.5f);
            Assert.True(Controller.isStill());
            Assert.Equal("You're a boss! But can you switch off the light ?", Top());
            LampOff();
            Host.Head(0, 0, 0);
            Host.Wait(0.5f);
            Assert.Equal("You are ready to explore your flat now.", Top());
            // Until the final move the walls still block.
            Assert.True(Wall("TW0"));
            Tilt(-15);
            Assert.Contains("Tutorial completed", Play.Log);
            // The move that ends the tutorial turns both walls off.
            Assert.False(Wall("TW0") || Wall("TW1"));
        });
    }

    [Fact]
    public void Stick_skips_to_the_lamp_and_the_next_launch_skips_it_all()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // At step 0 a left tilt does not run.
            Tilt(15);
            Assert.True(Controller.isStill());
            // Holding the stick forward for 1.3 s skips straight to the lamp step.
            Host.Axis("Vertical", 1);
            Host.Wait(1.3f);
            Host.Axis("Vertical", 0);
            Host.Wait(0.2f);
            Assert.Equal("You're a boss! But can you switch off the light ?", Top());
            Assert.False(On("TutorialSprite"));
            LampOff();
            // A short push on the stick after the lamp is enough to finish.
            Host.Axis("Vertical", 1);
            Host.Wait(0.1f);
            Assert.Contains("Tutorial completed", Play.Log);
        }, () =>
        {
            Play.Exploring();
            // A finished tutorial starts the next launch with no sprite, a menu button, no walls
            // and no prompt.
            Assert.Null(GameObject.Find("TutorialSprite"));
            Assert.NotNull(GameObject.Find("MenuButton"));
            Assert.False(Wall("TW0") || Wall("TW1"));
            Assert.True(string.IsNullOrEmpty(Top()));
        }, () =>
        {
            // The taught player's start menu switches the tutorial back on.
            Play.Apartment();
            // A stared entry fires again and again: look away once it has.
            Assert.True(Host.Look("Tutorial"));
            Host.Wait(1f);
            // Picking "Tutorial" turns the walls on at once and stores 0 for "bypasstuto".
            Assert.True(Wall("TW0") && Wall("TW1"));
            Assert.Equal(0, PlayerPrefs.GetInt("bypasstuto"));
            Host.Look("Close menu");
            Host.Wait(1.5f);
            // The sprites come back only after the menu is closed.
            Assert.True(On("TutorialSprite") && On("TutorialSpriteB"));
        });
    }
}
