// The fast access bar.
using UnityEngine;
using Xunit;

public class FastAccessBarTests
{
    /// <summary>The stick walks to the lamp, a left-tilted stare turns it off, the stick ends the
    /// tutorial and walks back.</summary>
    private static void EndTutorial()
    {
        Host.Axis("Vertical", 1);
        Host.Wait(1);
        Host.Axis("Vertical", 0);
        Host.Look("lamp", 15);
        Host.Wait(2);
        // Levelling the head drops the stare on the lamp before the stick moves the player again.
        Host.Head(0, 0, 0);
        Host.Axis("Vertical", 1);
        Host.Wait(0.1f);
        Host.Axis("Vertical", -1);
        Host.Wait(1.1f);
        Host.Axis("Vertical", 0);
        Host.Wait(0.5f);
    }

    /// <summary>
    /// Gazing at the bar's button for half a second opens the bar, and every caller relies on
    /// starting from an open bar.
    /// </summary>
    private static void Open()
    {
        Host.Look("MenuButton");
        Host.Wait(0.5f);
        Assert.True(FastAccessBarControl.isOn());
    }

    /// <summary>
    /// Each entry closes the bar once its gaze has run it, so a bar still open afterwards means the
    /// entry never fired.
    /// </summary>
    private static void Press(string name, float seconds)
    {
        Open();
        Host.Look(name);
        Host.Wait(seconds);
        Assert.False(FastAccessBarControl.isOn());
    }

    [Fact]
    public void Run_button_says_halt_only_while_running()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            IOFABRun run = GameObject.Find("fab-run").GetComponent<IOFABRun>();
            // The run entry keeps the id "Run" while the player stands or walks, and switches to
            // "Halt" only when walking fast.
            Assert.Equal("Run", run.getIOId());
            Controller.Walk();
            Assert.Equal("Run", run.getIOId());
            Controller.WalkFast();
            Assert.Equal("Halt", run.getIOId());
        });
    }

    [Fact]
    public void Bar_after_the_tutorial_turns_and_recenters_the_view()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // The bar's button does not exist until the tutorial ends.
            Assert.Null(GameObject.Find("MenuButton"));
            EndTutorial();
            Transform rig = GameObject.Find("HeadRig").transform;
            Press("fab-right", 0.5f);
            // One right press turns the head rig to a yaw of 120 degrees, checked to one decimal
            // place.
            Assert.Equal(120, rig.eulerAngles.y, 1);
            Press("fab-left", 0.5f);
            // Mathf.DeltaAngle folds the yaw into the -180 to 180 range, so a rig back at 360 or
            // at 359.96 degrees still reads as 0.
            Assert.Equal(0, Mathf.DeltaAngle(0, rig.eulerAngles.y), 1);
            Press("fab-right", 0.5f);
            Open();
            // Recenter is not checked through Press: the gaze is held for 1.5 s, and afterwards
            // both the rig yaw and the AxisManager azimuth must be back at 0.
            Host.Look("fab-recenter");
            Host.Wait(1.5f);
            Assert.Equal(0, Mathf.DeltaAngle(0, rig.eulerAngles.y), 1);
            Assert.Equal(0, AxisManager.getAzimuth(), 1);
        });
    }

    [Fact]
    public void Bar_opens_the_inventory_the_menu_and_the_debug_screen()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            EndTutorial();
            Press("fab-inventory", 2);
            // The inventory entry only prints a placeholder line in the text zone.
            Assert.Equal("Not available yet.", Play.Text("TextZone"));
            Host.Wait(2);
            Press("fab-walk", 1.5f);
            // The head stays on the bar, which is level enough to walk on; the feet are not.
            Vector3 from = Controller.getPosition();
            Host.Wait(0.5f);
            Assert.True(Controller.isWalking());
            // Half a second of walking must move the player more than 0.3 m forward along z.
            Assert.True(Controller.getPosition().z > from.z + 0.3f);
            // Looking 45 degrees down stops the walk that the bar started.
            Host.Head(0, 45, 0);
            Host.Wait(0.3f);
            Assert.True(Controller.isStill());
            Press("fab-menu", 1.5f);
            Assert.True(WEMenuControl.isActive());
            // The menu locks the avatar: walk and run hide.
            Open();
            // The walk entry is still in the scene, but its renderer is off while the menu is up.
            Assert.False(GameObject.Find("fab-walk").GetComponent<Renderer>().enabled);
            // Gazing at the menu entry a second time closes the menu.
            Host.Look("fab-menu");
            Host.Wait(1.5f);
            Assert.False(WEMenuControl.isActive());
            // A 2 s gaze shows the debug screen; closed by its own entry, the next gaze shows it
            // again and the one after removes it.
            Host.Look("MenuButton");
            Host.Wait(5);
            Assert.Contains("menu: DEBUG", Host.Show());
            Host.Look("Debug");
            Host.Wait(1.5f);
            Assert.False(WEMenuControl.isActive());
            Host.Look("MenuButton");
            Host.Wait(5);
            Assert.Contains("menu: DEBUG", Host.Show());
            // The head looks ahead for half a second before the third 5 s gaze, the one that
            // removes the debug screen.
            Host.Head(0, 0, 0);
            Host.Wait(0.5f);
            Host.Look("MenuButton");
            Host.Wait(5);
            Assert.DoesNotContain("DEBUG", Host.Show());
        });
    }

    [Fact]
    public void Bar_closes_off_axis_too_far_or_when_the_camera_leaves_the_head()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            EndTutorial();
            Open();
            // Pitching the head 15 degrees down with no yaw takes the gaze off the bar and closes
            // it.
            Host.Head(0, 15, 0);
            Host.Wait(0.2f);
            Assert.False(FastAccessBarControl.isOn());
            Open();
            // At 62 degrees of pitch, a yaw of 30 degrees keeps the bar open and a yaw of 40
            // degrees closes it, so the yaw limit lies between those two values.
            Host.Head(30, 62, 0);
            Host.Wait(0.1f);
            Assert.True(FastAccessBarControl.isOn());
            Host.Head(40, 62, 0);
            Host.Wait(0.1f);
            Assert.False(FastAccessBarControl.isOn());
            // 1.31 m from the player (as when left at a seat).
            Open();
            GameObject.Find("FastAccess").transform.localPosition = new Vector3(0, 0.85f, 1);
            Host.Wait(0.1f);
            Assert.False(FastAccessBarControl.isOn());
            // Sitting close to the desk with the bar open.
            Host.Head(60, 0, 0);
            Host.Axis("Vertical", 1);
            Host.Wait(0.6f);
            Host.Axis("Vertical", 0);
            Open();
            // A right-tilted stare at the desk seats the player; the bar survives the first second
            // and is closed once the camera has moved to the seat.
            Host.Look("desk", -15);
            Host.Wait(1);
            Assert.True(FastAccessBarControl.isOn());
            Host.Wait(5);
            Assert.False(Controller.isCameraOnHead());
            Assert.False(FastAccessBarControl.isOn());
            // The right-tilted stare at the desk's get-up object returns the camera to the head
            // before the next checks.
            Host.Look("getup-desk", -15);
            Host.Wait(3);
            Host.Head(0, 0, 0);
            Host.Wait(0.3f);
            // Walking hides the bar's button; stopping brings it back.
            Host.Head(0, 0, -15);
            Host.Wait(1.5f);
            Assert.True(Controller.isWalking());
            Assert.Null(GameObject.Find("MenuButton"));
            Host.Head(0, 45, 0);
            Host.Wait(0.3f);
            Assert.NotNull(GameObject.Find("MenuButton"));
        });
    }
}
