/// <summary>
/// Wall; after three plain lines the fourth tilt plays the joke and resets the count. cnt is
/// static.
/// </summary>
public class IOWall : SimpleInteractiveObject
{
    private static int cnt = 0;

    public override string getIOId()
    {
        return "Wall";
    }

    public override void ioStart()
    {
        setDistance(1.5f);
    }

    public override void ioUpdate()
    {
        // Ready only with the camera on the head and the tutorial over; re-checked every update.
        setReady(Controller.isCameraOnHead() && Tutorial.isTutoOver());
    }

    public override void onRightTilt()
    {
        if (cnt > 2)
        {
            cnt = 0;
            Control.sendDialog(
                new Dialog(
                new SentenceText(MOOD.FEAR, 1.5f, "Oh my god !"),
                new SentenceText(MOOD.SMILE, 2.5f, "A wall!")));
            return;
        }

        Control.sendDialog(
            new Dialog(
            new SentenceText(MOOD.SLEEPY, 2.5f, "It's a wall...")));
        cnt++;
    }
}
