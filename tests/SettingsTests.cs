// The settings toggles of the menu screens: live, saved and restored at the next launch.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    /// <summary>Stares at a menu entry until it runs once.</summary>
    private static void Pick(string entry)
    {
        Assert.True(Host.Look(entry), entry);
        Host.Wait(1.2f);
    }

    /// <summary>A right head flick while looking at a menu entry.</summary>
    private static void Flick(string entry)
    {
        Host.Look(entry);
        Host.Wait(0.4f);
        Host.Look(entry, -15);
        Host.Wait(0.3f);
        Host.Look(entry, 0);
        Host.Wait(0.3f);
    }

    /// <summary>Whether a frame of keyboard turn turns the head (the menu follows a frame later).</summary>
    private static bool Turns()
    {
        float yaw = AxisManager.getAzimuth();
        Host.Axis("Horizontal", 1);
        Host.Wait(0.02f);
        Host.Axis("Horizontal", 0);
        Host.Wait(0.02f);
        return Mathf.Abs(AxisManager.getAzimuth() - yaw) > 1;
    }

    /// <summary>The titles on the open menu screen whose cube is lit.</summary>
    private static string Lit()
    {
        List<string> lit = new List<string>();
        foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>())
            if (t.name == "Text-title" && t.transform.parent.Find("Cube-active").GetComponent<Renderer>().enabled) lit.Add(t.text);
        return string.Join(" | ", lit);
    }

    private static bool Music()
    {
        return GameObject.Find("Music").GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void Toggles_act_at_once_and_come_back_at_the_next_launch()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Host.Wait(0.5f);
            Pick("Settings");
            Pick("Input");
            Assert.True(Turns());
            Pick("Flick UI");
            // With Flick UI on, a head flick runs the entry looked at: HUD goes off.
            Flick("HUD");
            Pick("Y-LOCK");
            Assert.False(Turns());
            Pick("Late lock");
            // Flick off hides "Flick UI".
            Pick("Flick");
            Assert.Equal("Input | Back | Y-LOCK | Late lock", Lit());
            Pick("Back");
            Pick("VR Mode");
            Pick("Stereo VR");
            Assert.False(Cardboard.SDK.VRModeEnabled);
            Pick("Fix drift");
            Pick("Fix distortion");
            Pick("High res");
            Assert.True(Cardboard.SDK.FixDrift && Cardboard.SDK.HighRes);
            Assert.False(Cardboard.SDK.DistortionCorrection);
            Pick("Back");
            Pick("Audio");
            Pick("Disabled");
            Assert.False(Music());
            Pick("Loud SFX");
            Assert.Equal(0.12f, GameSettings.getMenuSfxVolume());
        }, () =>
        {
            Play.Boot();
            Assert.False(Cardboard.SDK.VRModeEnabled);
            Assert.True(Cardboard.SDK.FixDrift && Cardboard.SDK.HighRes);
            Assert.False(Cardboard.SDK.DistortionCorrection);
            Assert.False(Music());
            Host.Click("ButtonSBS");
            Host.Wait(1f);
            Pick("Settings");
            Pick("Input");
            Assert.Equal("Input | Back | Y-LOCK | Late lock", Lit());
            Assert.False(Turns());
            // Flick detection is off: the flick does nothing.
            Flick("HUD");
            Assert.Equal("Input | Back | Y-LOCK | Late lock", Lit());
            // Late lock: a shaking head does not give the entry control (the menu turns back a frame late).
            for (int i = 0; i < 8; i++)
            {
                Host.Look("Y-LOCK", i % 2);
                Host.Wait(0.04f);
            }
            Assert.True(InteractiveObject.isDefaultIOActive());
            // Flick back on shows "Flick UI", still on.
            Pick("Flick");
            Host.Wait(0.3f);
            Assert.Equal("Input | Back | Y-LOCK | Late lock | Flick | Flick UI", Lit());
        });
    }
}
