// Ambient effects: moonlight and aurora drift, track lights, ship lights, cull distance.
using System;
using UnityEngine;
using Xunit;

public class AmbientTests
{
    /// <summary>
    /// Splits a colour into hue, saturation and value through UTILS.RGBToHSV so that single
    /// components can be compared by index.
    /// </summary>
    private static float[] Hsv(Color c)
    {
        float h, s, v;
        UTILS.RGBToHSV(c, out h, out s, out v);
        return new[] { h, s, v };
    }

    [Fact]
    public void Moonlight_and_aurora_drift_a_step_each_fixed_update()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Light moon = GameObject.Find("moonlight").GetComponent<Light>();
            Material aurora = GameObject.Find("aurora").GetComponent<Projector>().material;
            float[] m0 = Hsv(moon.color), a0 = Hsv(aurora.color);
            float i0 = moon.intensity;
            // Nearly black at first; then 20 fixed steps of 0.0009 toward each target.
            Assert.InRange(a0[2], 0.01f, 0.03f);
            // 0.4 s over 20 steps means one step per 0.02 s, and 20 × 0.0009 gives the 0.018
            // change checked below; a precision of 4 means four decimal places.
            Host.Wait(0.4f);
            float[] m1 = Hsv(moon.color), a1 = Hsv(aurora.color), glow = Hsv(MoonProjControl.getAuroraColor());
            Assert.Equal(i0 - 0.018f, moon.intensity, 4);
            // The moon's hue is compared by absolute change, so a drift in either direction
            // passes, while its saturation stays at 0.8.
            Assert.Equal(0.018f, Math.Abs(m1[0] - m0[0]), 4);
            Assert.Equal(0.8f, m1[1], 4);
            Assert.Equal(a0[0] + 0.018f, a1[0], 4);
            Assert.Equal(a0[2] + 0.018f, a1[2], 4);
            // The glow colour from MoonProjControl has saturation 0.35 and the aurora's current
            // value.
            Assert.Equal(0.35f, glow[1], 4);
            Assert.Equal(a1[2], glow[2], 4);
            // The gaze camera culls layer 11 at a distance of 200.
            Assert.Equal(200f, CameraGaze.instance().GetComponent<Camera>().layerCullDistances[11]);
        });
    }

    [Fact]
    public void Track_lights_run_one_after_another_then_pause()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Renderer[] lights = GameObject.Find("tracklights").GetComponentsInChildren<Renderer>();
            Assert.Equal(new Vector3(0, 0, 490), lights[49].transform.localPosition);
            // Runs of "light:frames" ("-": none): each lit 0.1 s, one at a time, then a 1 s pause.
            string runs = string.Empty;
            // last starts at -2, which no light has and which differs from the -1 FindIndex gives
            // when all lights are off, and frames starts at 0, so nothing is written on the first
            // step; the run still going at the end is never written.
            int last = -2, frames = 0;
            for (int f = 0; f < 400; f++)
            {
                int on = Array.FindIndex(lights, r => r.enabled);
                // The first and last lit index agree only when at most one light is on.
                Assert.Equal(on, Array.FindLastIndex(lights, r => r.enabled));
                if (on != last && frames > 0) runs += (last < 0 ? "-" : last.ToString()) + ":" + frames + " ";
                frames = on == last ? frames + 1 : 1;
                last = on;
                Host.Wait(0.02f);
            }
            // At 0.02 s a step, 0.1 s is 5 steps and the 1 s pause is 50; over 400 steps (8 s) the
            // string must show the end of one sweep, the pause and the start of the next.
            Assert.Contains(" 47:5 48:5 49:5 -:50 0:5 1:5 2:5 ", runs);
        });
    }

    [Fact]
    public void Ship_lights_move_at_random_and_are_never_restarted()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            Animation ship0 = GameObject.Find("shiplight0").GetComponent<Animation>(), ship1 = GameObject.Find("shiplight1").GetComponent<Animation>();
            // Seed 84671 draws 2.1e-5 first, just above the chance of 1/60000.
            UnityEngine.Random.InitState(84671);
            Host.Wait(0.02f);
            Assert.False(ship0.IsPlaying("lightmove"));
            // Seed 7749 draws 2.9e-6 first: ship 0 moves; while it moves only ship 1 draws.
            UnityEngine.Random.InitState(7749);
            Host.Wait(0.02f);
            Assert.True(ship0.IsPlaying("lightmove") && !ship1.IsPlaying("lightmove2"));
            // Reseeding before each of the 240 steps (4.8 s) makes every step's first draw that
            // same low value; ship 1 must be moving by the end.
            for (int i = 0; i < 240; i++)
            {
                UnityEngine.Random.InitState(7749);
                Host.Wait(0.02f);
            }
            Assert.True(ship1.IsPlaying("lightmove2"));
            // Ship 0 must have stopped 0.3 s on, despite the low draws the loop fed in; this is
            // what the test name means by never restarted.
            Host.Wait(0.3f);
            Assert.False(ship0.IsPlaying("lightmove"));
        });
    }
}
