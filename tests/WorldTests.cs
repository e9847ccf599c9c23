// World control: the clock, the tickets dialogue and the hidden bed scene.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>The clock's units of the day (10000 a day) read back from its text.</summary>
    private static int Units()
    {
        Match m = Regex.Match(Play.Text("clock-digits"), @"^(\d+):(\d)<size=20>\.(\d+)\n32584-4.48 </size>$");
        Assert.True(m.Success, Play.Text("clock-digits"));
        return int.Parse(m.Groups[1].Value) * 1000 + int.Parse(m.Groups[2].Value) * 100 + int.Parse(m.Groups[3].Value);
    }

    /// <summary>The same moment in two time zones an hour apart is two times of day an hour apart.</summary>
    private static int UnitsInZone(string zone)
    {
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
        Host.Wait(0.5f);
        return Units();
    }

    [Fact]
    public void Clock_runs_a_day_in_ten_hours()
    {
        string tz = Environment.GetEnvironmentVariable("TZ");
        try
        {
            Isolated.Run(() =>
            {
                Play.Apartment();
                int early = UnitsInZone("Etc/GMT-1"), late = UnitsInZone("Etc/GMT-2");
                // An hour is 3600000 ms over 8640 ms a unit: 416.7 units later, at any time of day.
                Assert.InRange((late - early + 10000) % 10000, 416, 418);
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }
    }

    /// <summary>Stares at that object (if any) with that roll, looks ahead again and returns the
    /// dialog box's texts of the next seconds, one a line.</summary>
    private static string Stare(string name, float roll, float seconds)
    {
        if (name != null)
        {
            Host.Look(name, roll);
            Host.Wait(2f);
            Host.Head(0, 0, 0);
        }
        string seen = "\n";
        for (int i = 0; i < seconds * 10; i++)
        {
            Host.Wait(0.1f);
            seen += Play.Text("TextZone") + "\n";
        }
        return seen;
    }

    [Fact]
    public void Tickets_dialogue_plays_once_after_rei_and_the_journey()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            string seen = Stare("Rei", 0, 8);
            Assert.Contains("\nGood evening, Ryan.\n", seen);
            Assert.DoesNotContain("Journey", seen);
            GameStatus.rockethought = true;
            GameStatus.expeditionalpha = true;
            Stare("poster", -15, 9);
            seen = Stare("poster", -15, 45);
            // Refused while the poster's line runs, sent as soon as it ends, then never again.
            Assert.Matches(@"(?s)\nNew Gaia, here I am!\n.*\nJourney!\?\n.*\nthe hidden scene!\n", seen);
            Assert.False(DialogControl.hasDialog());
        });
    }

    [Fact]
    public void Hidden_bed_scene_plays_once_after_twenty_seconds_in_bed()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Stare("eden", -15, 9);
            Stare("Bed", 0, 1);
            // Not counted while the lamp's hue is below 0.9.
            Assert.True(IOLightGen.hue < 0.9f);
            Host.Wait(15f);
            IOLightGen lamp = GameObject.Find("lamp").GetComponent<IOLightGen>();
            for (int i = 0; i < 50 && IOLightGen.hue < 0.9f; i++) lamp.onRightTilt();
            Host.Wait(12f);
            Assert.False(DialogControl.hasDialog());
            // Getting up starts the count again.
            Stare("Bed", 15, 1);
            Assert.False(GameState.retrb("_inbed"));
            Stare("Bed", 0, 18);
            Assert.False(DialogControl.hasDialog());
            for (int i = 0; i < 50 && !FaderControl.inProgress(); i++) Host.Wait(0.1f);
            Renderer sheets = GameObject.Find("sheets").GetComponent<Renderer>(), flat = GameObject.Find("sheets-flat").GetComponent<Renderer>(), fader = GameObject.Find("Fader").GetComponent<Renderer>();
            Animation hips = GameObject.Find("Hips").GetComponent<Animation>();
            Host.Wait(2.5f);
            Assert.Equal("Ryan?", Play.Text("TextZone"));
            Assert.True(flat.enabled && !sheets.enabled && fader.enabled);
            Assert.True(hips.IsPlaying("eden") && hips["eden"].speed == 1);
            Host.Wait(3.5f);
            Assert.False(fader.enabled);
            Host.Wait(10f);
            Assert.True(sheets.enabled && !flat.enabled && fader.enabled);
            Assert.True(hips.IsPlaying("eden") && hips["eden"].speed == -1);
            Assert.Contains("\nWas it a dream?!\n", Stare(null, 0, 7));
            Stare("eden", -15, 9);
            Assert.Equal(1, IOEden.cnt);
            Host.Wait(25f);
            Assert.Single(Regex.Matches(Play.Log, "sending hiden scene"));
        });
    }
}
