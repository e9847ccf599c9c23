// Dialogs: portraits, the typed subtitle, timed and action sentences, the avatar lock.
using UnityEngine;
using Xunit;

public class DialogTests
{
    /// <summary>The portrait a renderer shows, or null when it is hidden.</summary>
    private static string Portrait(string name)
    {
        // Throws if the object or its SpriteRenderer is missing; a hidden renderer gives null even
        // when it still holds a sprite.
        SpriteRenderer r = GameObject.Find(name).GetComponent<SpriteRenderer>();
        return r.enabled ? r.sprite.name : null;
    }

    [Fact]
    public void Fruits_get_a_line_with_the_players_portrait()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("fruits", -15);
            Host.Wait(3.5f);
            Assert.Equal("They're defintely not coming from here!", Play.Text("TextZone"));
            Assert.Equal("self_smile", Portrait("CharSpriteSelf"));
            // The line also locks the player's controller.
            Assert.True(WEFPSController.isLocked());
        });
    }

    [Fact]
    public void One_dialog_at_a_time_sentence_by_sentence()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Dialog d = new Dialog(
                new SentenceText(CHAR.SELF, MOOD.SAD, 1f, "Hello there"),
                new SentenceText(CHAR.EDEN, MOOD.FEAR, 1f, "Ryan?"),
                new SentenceGeneric(1f) { Call = () => GameState.store("_called", 1) },
                new SentenceText(CHAR.MICK, MOOD.SMILE, 0.5f, "Bye"));
            // Only one dialog runs at a time: the second send is refused and logged.
            Assert.True(DialogControl.sendDialog(d));
            Assert.False(DialogControl.sendDialog(new Dialog(new SentenceText("No"))));
            Assert.Contains("Dialog concurrency", Play.Log);
            Host.Wait(0.1f);
            string typed = Play.Text("TextZone");
            // At 0.1 s the subtitle is still being typed: it is a prefix of the line, shorter than
            // six characters.
            Assert.True(typed.Length < 6 && "Hello there".StartsWith(typed), typed);
            Assert.Equal("self_sad", Portrait("CharSpriteSelf"));
            Assert.Null(Portrait("CharSprite"));
            Host.Wait(0.8f);
            Assert.Equal("Hello there", Play.Text("TextZone"));
            // The first sentence lasts 1 s, so at 1.5 s the second is showing, with the speaker on
            // CharSprite and the player's portrait hidden.
            Host.Wait(0.6f);
            Assert.Equal("Ryan?", Play.Text("TextZone"));
            Assert.Equal("eden_fear", Portrait("CharSprite"));
            Assert.Null(Portrait("CharSpriteSelf"));
            // The action sentence hides the whole dialog UI and runs its call.
            Host.Wait(1f);
            Assert.Equal("1", GameState.retr("_called"));
            Assert.Null(Play.Text("TextZone"));
            Assert.Null(Portrait("CharSprite"));
            Assert.False(GameObject.Find("DialogBG").GetComponent<Renderer>().enabled);
            Assert.True(WEFPSController.isLocked());
            // With sentences of 1, 1, 1 and 0.5 s, Mick's line is showing at 3.4 s, and by 4.0 s
            // the dialog is over, the player unlocked and the UI cleared.
            Host.Wait(0.9f);
            Assert.Equal("ms_smile", Portrait("CharSprite"));
            Host.Wait(0.6f);
            Assert.False(DialogControl.hasDialog());
            Assert.False(WEFPSController.isLocked());
            Assert.Null(Portrait("CharSprite"));
            Assert.True(string.IsNullOrWhiteSpace(Play.Text("TextZone")));

            // A jump from the running dialog replaces it; one from a dialog no longer running is ignored.
            Dialog next = new Dialog(new SentenceText(1f, "Second")), first = null;
            // first is assigned before its call runs, so the lambda sees the dialog itself; its 0
            // s action jumps at once and "Never" is not shown.
            first = new Dialog(new SentenceGeneric(0f) { Call = () => DialogControl.jump(first, next) }, new SentenceText("Never"));
            Assert.True(DialogControl.sendDialog(first));
            Host.Wait(0.5f);
            Assert.Equal("Second", Play.Text("TextZone"));
            // first is no longer running, so this jump is refused and logged and d does not start;
            // the 1 s "Second" sentence then ends the dialog.
            DialogControl.jump(first, d);
            Assert.Contains("Dialog concurrency: jump ignored", Play.Log);
            Host.Wait(1f);
            Assert.False(DialogControl.hasDialog());
        });
    }
}
