/*
 * Runs the scene's timed events. Every sampdelay ms of fixed time it refreshes the clock text and
 * checks story flags. When the journey and tickets flags are set and the search has not started,
 * it sends a dialog. While GameState reports "_inbed", IOLightGen.hue is at least 0.9 and
 * IOEden.cnt is positive, it counts time, and after more than 20 s it plays a scripted hidden
 * scene once.
 */
using UnityEngine;

public class WorldControl : MonoBehaviour {
    private long ms;
    private long msinbed;
    private bool edenscenetrig;
    [Range(20, 200), Tooltip("Delay between timed code execs")]
    public int sampdelay = 240;

    private GameObject eden;
    private GameObject sheets;
    private GameObject sheets_flat;

    // Use this for initialization
    static GameObject clock = null;
	/// <summary>
	/// These objects are looked up by name and used later without null checks, so they must exist.
	/// clock is static, so the last Awake sets it for every instance.
	/// </summary>
	void Awake () {
		clock = GameObject.Find ("clock-digits");
		this.eden = GameObject.Find ("Hips");
        this.sheets = GameObject.Find("sheets");
        this.sheets_flat = GameObject.Find("sheets-flat");
    }

    void Update()
    {
        // Throttle: the body runs at most once per sampdelay ms of fixed time.
        if (UTILS.getMS() - this.ms > this.sampdelay)
        {
            this.ms = UTILS.getMS();
            // Because && short-circuits, sendDialog is only tried when the flags hold. Its result
            // gates the flag, so a refused dialog is retried on the next sample.
            if (GameStatus.journeysthough && GameStatus.ticketsthough && GameStatus.ticketssearch == false
                && Control.sendDialog(new Dialog(
                new SentenceText(MOOD.FEAR, 3.0f, "Journey!?"),
                new SentenceText(MOOD.FEAR, 3.0f, "Tickets!?"),
                new SentenceText(MOOD.FEAR, 3.0f, "Where is my boarding pass!?"),
                new SentenceText(CHAR.MICK, "Congrats you beat the first mini-game!"),
                new SentenceText(CHAR.MICK, "Ryan must find his boarding pass\nbefore leaving Ares!"),
                new SentenceText(CHAR.MICK, "Help Ryan find it in a\nnext demo update!"),
                new SentenceText(CHAR.MICK, "And do not forget to search for\nthe hidden scene!")
                )))
            {
                GameStatus.ticketssearch = true;
            }
            clock.GetComponent<TextControl>().display(getAresTime2());
            if (GameState.retrb("_inbed"))
            {
                
                if (!edenscenetrig && IOLightGen.hue >= 0.9 && IOEden.cnt > 0)
                {
                    // Each pass adds sampdelay rather than the real elapsed time. At the default
                    // 240 it takes 84 passes (20160 > 20000).
                    this.msinbed += sampdelay;
                    if (this.msinbed > 20000 && InteractiveObject.isDefaultIOActive())
                    {
                        Debug.Log("sending hiden scene");
                        // SentenceGeneric entries carry callbacks between the lines: a fade, then
                        // the scene swap, Eden's lines, a fade back, a pause, and the revert.
                        // State resets only if the dialog is accepted, and edenscenetrig then
                        // blocks any repeat.
                        if (Control.sendDialog(new Dialog(
                            new SentenceGeneric(2.0f) { Call = () =>
                            {
                                Control.fadeIn();
                            } },
                            new SentenceGeneric(0f) { Call = () =>
                            {
                                this.setHidScene();
                            } },
                            new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, 1.0f, "Ryan?"),
                            new SentenceText(CHAR.EDEN, MOOD.NEUTRAL, 1.0f, "Ryan?..."),
                            new SentenceGeneric(1.0f) { Call = () =>
                            {
                                Control.fadeOut();
                            } },
                            new SentenceGeneric(5.0f) { Call = () =>
                            {
                                UTILS.nothing();
                            } },
                            new SentenceText(MOOD.SLEEPY, 1.0f, "Eden?"),
                            new SentenceText(MOOD.SLEEPY, 2.0f, "Ed..."),
                            new SentenceGeneric(2.0f){Call = () =>
                            {
                                Control.fadeIn();
                            } },
                            new SentenceGeneric(2.0f) { Call = () =>
                            {
                                this.endHidScene();
                            } },
                            new SentenceGeneric(2.0f) { Call = () =>
                            {
                                Control.fadeOut();
                            } }, 
                            new SentenceText(MOOD.DOUBT, 2.0f, "Was it a dream?!")
                        ))){
                            IOEden.cnt = 0;
                            this.edenscenetrig = true;
                            this.msinbed = 0;
                        }
                    }
                }
            }
            else
            {
                // Leaving "_inbed" drops the count, so the 20 s must build up within one stay.
                this.msinbed = 0;
            }
        }
    }


	private static string getAresTime2()
	{
		// Milliseconds since local midnight, divided by 8640, map a day onto 0..9999 with 1000
		// units per shown hour. At 12:00:00 this gives 43,200,000 / 8640 = 5000, shown as 5:0.00.
		long ms = System.DateTime.Now.Hour * 60 * 60 * 1000 + System.DateTime.Now.Minute * 1000 * 60 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;
		ms = ms / 8640;
		// Output is the hour, one tenths digit, then a two-digit part from ms % 100, zero padded;
		// rich-text size tag shrinks the second part.
		return "" + ms/1000L + ":" + ((ms % 1000)/100) + "<size=20>."+(ms % 100).ToString("00") + "\n32584-4.48 </size>";
	}

	public static string getAresTime()
	{
	    long ms = System.DateTime.Now.Hour * 60 * 60 * 1000 + System.DateTime.Now.Minute * 1000 * 60 + System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;
	    ms = ms / 8640;
	    return ""+ ms / 1000 + ":" + ((ms % 1000)/100) + "." +(ms % 100).ToString("00") + "\n32584-4.48";
	}

    private void setHidScene()
    {
        // Speed 1 plays the eden clip forward and endHidScene replays it at -1; the two also swap
        // which sheets renderer is visible.
        eden.GetComponent<Animation>()["eden"].speed = 1;
        this.eden.GetComponent<Animation>().Play("eden");
        this.sheets.GetComponent<Renderer>().enabled = false;
        this.sheets_flat.GetComponent<Renderer>().enabled = true;
    }
    private void endHidScene()
    {
        this.eden.GetComponent<Animation>()["eden"].speed = -1;
        this.eden.GetComponent<Animation>().Play("eden");
        this.sheets.GetComponent<Renderer>().enabled = true;
        this.sheets_flat.GetComponent<Renderer>().enabled = false;
    }

}
