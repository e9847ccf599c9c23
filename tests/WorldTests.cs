// World control (job 20): the clock, the tickets dialogue and the hidden bed scene.
using System;
using System.Text.RegularExpressions;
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
}
