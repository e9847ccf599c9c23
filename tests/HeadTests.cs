// The head's gestures (AxisProcessor) as Controller reads them, from the headset's pose.
using Xunit;

public class HeadTests
{
    /// <summary>A roll to that side and back after that many seconds, looking a little down so
    /// that the gaze bridge in front of the eyes stays out of it.</summary>
    private static void Flick(float roll, float seconds)
    {
        Host.Head(0, 12, roll);
        Host.Wait(seconds);
        Host.Head(0, 12, 0);
        Host.Wait(0.3f);
    }

    private static int Count(string s, string part)
    {
        return (s.Length - s.Replace(part, string.Empty).Length) / part.Length;
    }

    [Fact]
    public void Rolls_stares_and_flicks()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Head(0, 0, -15);
            Host.Wait(0.1f);
            Assert.True(Controller.isRHead());
            Assert.False(Controller.isLHead());
            Host.Head(0, 0, -9.95f);
            Host.Wait(0.1f);
            Assert.True(Controller.isRHead());
            Host.Head(0, 0, 0);
            Host.Wait(0.5f);
            Assert.False(Controller.isRHead());
            Assert.True(Controller.isStaring());
            Assert.True(Controller.isLookH());
            Host.Head(0, 45, 0);
            Host.Wait(0.5f);
            Assert.False(Controller.isLookH());
            Host.Head(0, 0, 0);
            Host.Wait(0.1f);
            Assert.False(Controller.isStaring());

            int before = Count(Play.Log, "SEC_ACTION::");
            Flick(-15, 0.3f);
            Assert.Equal(before + 1, Count(Play.Log, "SEC_ACTION::"));
            Flick(-15, 0.1f);
            Flick(-15, 0.8f);
            Assert.Equal(before + 1, Count(Play.Log, "SEC_ACTION::"));
            int left = Count(Play.Log, "PRI_ACTION::");
            Flick(15, 0.3f);
            Assert.Equal(left + 1, Count(Play.Log, "PRI_ACTION::"));

            AxisProcessor.setDetectflick(false);
            Flick(-15, 0.3f);
            Assert.Equal(before + 1, Count(Play.Log, "SEC_ACTION::"));
        });
    }
}
