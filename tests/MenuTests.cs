// The start menu and the menu screens.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Each list gives a screen's title first, then its entries in order, joined by " | ".
    /// </summary>
    private const string Welcome = "Welcome | Settings | Help | Close menu", Input = "Input | Back | HUD | Y-LOCK | Late lock | Flick";

    /// <summary>The titles on the open menu screen, as the screen lists them.</summary>
    private static string Menu()
    {
        // With no "menu:" line, the failed match's group is the empty string, which is how a
        // closed menu shows.
        return Regex.Match(Host.Show(), "menu: (.*)").Groups[1].Value;
    }

    /// <summary>Stares at a menu entry until it runs once.</summary>
    private static void Pick(string entry)
    {
        // The entry's name is the failure message if there is nothing to look at, and 1.2 s of
        // gaze is long enough for the entry to run.
        Assert.True(Host.Look(entry), entry);
        Host.Wait(1.2f);
    }

    [Fact]
    public void Start_menu_opens_settings_and_close_starts_the_tutorial()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Host.Wait(0.5f);
            Assert.Equal(Welcome, Menu());
            // The start menu locks the controller; closing it unlocks the controller and shows the
            // tutorial sprite.
            Assert.True(WEFPSController.isLocked());
            Pick("Settings");
            Assert.Equal("Settings | Back | Audio | VR Mode | Input", Menu());
            Pick("Back");
            Pick("Close menu");
            Assert.Equal(string.Empty, Menu());
            Assert.False(WEFPSController.isLocked());
            Assert.Contains("TutorialSprite: [tutorial-tilt]", Host.Show());
        });
    }

    [Fact]
    public void Screens_stack_and_unstack_by_stare_and_right_trigger()
    {
        Isolated.Run(() =>
        {
            Play.Apartment(false);
            Host.Wait(0.5f);
            Pick("Help");
            Assert.Equal("Help | Help", Menu());
            // The pane's activator unstacks Help and returns to the welcome screen.
            Pick("MenuPane(Clone)/Activator");
            Assert.Equal(Welcome, Menu());
            // A left trigger (the magnet) does nothing on an entry; the on-screen right button runs it.
            Host.Look("Close menu");
            Host.Wait(0.3f);
            Host.Trigger();
            Host.Wait(0.3f);
            Assert.Equal(Welcome, Menu());
            Host.Look("Settings");
            Host.Wait(0.4f);
            // The on-screen right button runs the gazed Settings entry.
            Host.Click("ButtonR");
            Host.Wait(0.3f);
            Host.Look("Input");
            Host.Wait(0.4f);
            // A 0.02 s tilt runs Input; while flick is on, that screen lists Flick UI.
            Host.Axis("Tilting", 1);
            Host.Wait(0.02f);
            Host.Axis("Tilting", 0);
            Host.Wait(0.3f);
            Assert.Equal(Input + " | Flick UI", Menu());
            // Each pick of Flick toggles it, and Flick UI hides and shows with it.
            Pick("Flick");
            Assert.Equal(Input, Menu());
            Pick("Flick");
            Assert.Equal(Input + " | Flick UI", Menu());
            Pick("Back");
            Assert.Equal("Settings | Back | Audio | VR Mode | Input", Menu());
            Pick("Back");
            Assert.Equal(Welcome, Menu());
            Assert.True(WEFPSController.isLocked());
            Pick("Close menu");
            Assert.Equal(string.Empty, Menu());
            Assert.False(WEFPSController.isLocked());
        });
    }

    [Fact]
    public void Taught_player_gets_the_tutorial_entry_on_the_first_menu_only()
    {
        // The two launches share one prefs file, so the second one starts with the tutorial
        // already ended by the first.
        Isolated.Run(() =>
        {
            Play.Apartment();
            Tutorial.terminateTuto();
        }, () =>
        {
            Play.Apartment();
            Host.Wait(0.5f);
            Assert.Equal("Welcome | Tutorial | Settings | Help | Close menu", Menu());
            Pick("Close menu");
            Host.Look("MenuButton");
            Host.Wait(1f);
            Pick("fab-menu");
            // The menu opened from the bar lacks the Tutorial entry that the first menu had.
            Assert.Equal(Welcome, Menu());
        });
    }
}
