// Triggers and flicks: the tilt axis, the magnet and head flicks through Controller.Update.
using Xunit;

public class TriggerTests
{
    private static int Count(string part)
    {
        return (Play.Log.Length - Play.Log.Replace(part, string.Empty).Length) / part.Length;
    }

    [Fact]
    public void Tilt_axis_fires_the_gazed_objects_right_action()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("fruits");
            Host.Wait(0.4f);
            Host.Axis("Tilting", 1);
            Host.Wait(0.2f);
            Assert.StartsWith("They", Play.Text("TextZone"));
        });
    }

    [Fact]
    public void One_trigger_each_400_ms_and_no_flicks_without_stereo()
    {
        Isolated.Run(() =>
        {
            Play.Exploring(false);
            Host.Head(0, 12, 0);
            // A held axis fires again each time the 400 ms window ends: at 0, 0.42 and 0.84 s.
            Host.Axis("Tilting", -1);
            Host.Wait(1f);
            Host.Axis("Tilting", 0);
            Assert.Equal(3, Count("PRI_ACTION::"));
            Host.Wait(0.5f);
            // The magnet is a left trigger; a second pull inside the window waits for its end.
            Host.Trigger();
            Host.Wait(0.1f);
            Host.Trigger();
            Host.Wait(0.1f);
            Assert.Equal(4, Count("PRI_ACTION::"));
            Host.Wait(0.4f);
            Assert.Equal(5, Count("PRI_ACTION::"));
            Host.Head(0, 12, -15);
            Host.Wait(0.3f);
            Host.Head(0, 12, 0);
            Host.Wait(0.3f);
            Assert.Contains("Right-Flick detected but stereo rendering is disabled", Play.Log);
            Assert.Equal(0, Count("SEC_ACTION::"));
        });
    }
}
