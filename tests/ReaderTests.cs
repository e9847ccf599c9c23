// The dialog and logic files: level file first, then common, and the warnings for bad lines.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the dialog and logic readers through text assets registered under a language or "logic"
/// prefix plus the scene name, with "_common" as the shared file. Each test runs in Isolated.Run on
/// an empty "lab" scene, initialises the reader, then checks both what was parsed and the warnings
/// captured in Play.Log. The expectations show a key's lines from the level file coming before its
/// lines from the common file. The last test plays the real apartment instead of the bare scene.
/// </summary>
public class ReaderTests
{
    [Fact]
    public void Dialog_file_lines_and_warnings()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            Play.Asset("English_lab", "# a comment\n@one\nself||smile||Hello there\nrei||sad||2.5||Two\\nlines\n\norphan line\n@two\nself||neutral\n$store a 1\nms||fear||" + new string('x', 37) + "\n");
            Play.Asset("English_common", "@one\neden||neutral||From common\n");
            // On a device whose locale has a decimal comma, "2.5" is still two and a half seconds.
            Play.WithDecimalComma(() => DialogReader.INIT(SystemLanguage.English));

            SentenceGeneric[] one = DialogReader.get("@one");
            Assert.Equal(3, one.Length);
            SentenceText a = (SentenceText)one[0], b = (SentenceText)one[1], c = (SentenceText)one[2];
            Assert.Same(CHAR.SELF, a.who);
            Assert.Same(MOOD.SMILE, a.mood);
            Assert.Equal("Hello there", a.str);
            // The first line gives no duration field, so 1.5 s is the expected default.
            Assert.Equal(1.5f, a.duration);
            Assert.Same(CHAR.REI, b.who);
            Assert.Equal(2.5f, b.duration);
            Assert.Equal("Two\nlines", b.str);
            // The third sentence of "@one" comes from the common file, appended after the level
            // file's two.
            Assert.Same(CHAR.EDEN, c.who);
            // Of the three lines under "@two", exactly one is expected to become a sentence.
            Assert.Single(DialogReader.get("@two"));
            Assert.Null(DialogReader.get("@none"));

            // Each warning is written as file name, line number and message, joined by colons.
            Assert.Contains("English_lab:6:orphan sentence: orphan line", Play.Log);
            Assert.Contains("English_lab:8:incomplete sentence: self||neutral", Play.Log);
            Assert.Contains("English_lab:9:files contains logic: $store a 1", Play.Log);
            Assert.Contains("too long (37)", Play.Log);
            Assert.Contains("Requested dialog not loaded:@none", Play.Log);
        });
    }

    [Fact]
    public void Logic_file_events_and_warnings()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            Play.Asset("logic_lab", "# a comment\n%go\nstore a 1\nbogus x\n\nstray\n");
            Play.Asset("logic_common", "%go\ninc a\n");
            LogicFileReader.INIT();

            // "a" starts from "store a 1" in the level file, and the common file's "inc a" then
            // makes it 2, so the level's commands run first.
            LogicItem.process(LogicItem.at("%go"));
            Assert.Equal("2", GameState.retr("a"));
            // An unknown command only logs a warning; the store before it still ran.
            Assert.Contains("unknown command: bogus", Play.Log);
            Assert.Contains("logic_lab:6:orphan event: stray", Play.Log);
            Assert.Null(LogicItem.at("%missing"));
            Assert.Contains("Event sequence does not exist:%missing", Play.Log);
        });
    }

    [Fact]
    public void Apartment_plays_lines_of_its_own_and_of_the_common_file()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // A stare at the bed with the head rolled right to -15.
            Host.Look("Bed", -15);
            Host.Wait(3f);
            Assert.Equal("I could sleep a little.", Play.Text("TextZone"));
            Host.Head(0, 0, 0);
            Host.Wait(2f);
            // An event the test name attributes to the common file.
            LogicItem.process(LogicItem.at("%unimpl"));
            Host.Wait(1f);
            Assert.Equal("Not available yet.", Play.Text("TextZone"));
        });
    }
}
