// Dialog timing and the UTILS helpers.
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void Dialog_waits_each_sentence_its_duration()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            Dialog d = new Dialog(new SentenceText(1f, "a"), new SentenceText("one two three four"));
            Assert.Equal(2f, new SentenceText("one two three four").duration);
            Assert.True(d.isNextSentenceReady());
            d.getNextSentence();
            Host.Wait(0.9f);
            Assert.False(d.isNextSentenceReady());
            Host.Wait(0.2f);
            Assert.True(d.isNextSentenceReady());
            d.getNextSentence();
            Assert.False(d.hasNext());
            Host.Wait(1.9f);
            Assert.False(d.isOver());
            Host.Wait(0.2f);
            Assert.True(d.isOver());
            d.reset();
            Assert.True(d.hasNext());
        });
    }

    [Fact]
    public void Hsv_and_rgb_convert_both_ways()
    {
        Assert.Equal(new Color(0, 1, 0), UTILS.HSVToRGB(1f / 3, 1, 1));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), UTILS.HSVToRGB(0.7f, 0, 0.5f));
        Assert.Equal(Color.black, UTILS.HSVToRGB(0.7f, 1, 0));
        float h, s, v;
        UTILS.RGBToHSV(UTILS.HSVToRGB(0.9f, 0.5f, 0.8f), out h, out s, out v);
        Assert.Equal(0.9f, h, 4);
        Assert.Equal(0.5f, s, 4);
        Assert.Equal(0.8f, v, 4);
        UTILS.RGBToHSV(new Color(0, 0, 1), out h, out s, out v);
        Assert.Equal(2f / 3, h, 4);
    }

    [Fact]
    public void Euler_delta_is_the_shortest_angle()
    {
        Assert.Equal(20f, UTILS.eulerDeltaFixed(350, 10));
        Assert.Equal(20f, UTILS.eulerDeltaFixed(10, 350));
        Assert.Equal(180f, UTILS.eulerDeltaFixed(270, 90));
        Assert.Equal(33f, UTILS.eulerDeltaFixed(327, 0), 3);
    }
}
