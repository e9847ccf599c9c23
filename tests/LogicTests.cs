// Logic scripts: the level's logic file and each command and condition of LogicItem.
using UnityEngine;
using Xunit;

public class LogicTests
{
    /// <summary>
    /// Looks up a labelled block of the loaded logic and runs it at once.
    /// </summary>
    private static void Run(string id)
    {
        LogicItem.process(LogicItem.at(id));
    }

    [Fact]
    public void Staring_at_Rei_runs_her_event()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("Rei");
            Host.Wait(3f);
            Assert.Equal("Good evening, Ryan.", Play.Text("TextZone"));
            // Rei's event also sets a story flag in GameStatus.
            Assert.True(GameStatus.ticketsthough);
        });
    }

    [Fact]
    public void Conditions_counters_and_routes_without_a_scene()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            // The script uses every command and condition; a branch taken by mistake increments
            // bad.
            Play.Asset("logic_lab", "%go\nstore a 2\nstore b\nif a {inc n}\nif b {inc bad}\nifnot b {inc n}\nifnot a {inc bad}\n"
                + "ifeq a 2 {inc n}\nifeq a 3 {inc bad}\nifgt a 1 {inc n}\nifgt a 2 {inc bad}\nifgtelse a 2 {inc bad} {inc n}\n"
                + "ifgtelse a 1 {inc n} {inc bad}\nifelse a {inc n;inc n} {inc bad}\nifelse b {inc bad} {dec n;%sub}\n"
                + "%sub\nreset a\nrandom r 100\nvibrate\nfadein 1 {inc f}\ncrossfade 1 {inc f}\n@hi\nmanage x ready true\nmanage x open\n");
            // INIT has to come after Play.Asset, so that it reads the replaced logic file.
            LogicFileReader.INIT();
            Run("%go");
            // Trace of n: if a, ifnot b, ifeq, ifgt and ifgtelse a 1 add 1 each (5), the else of
            // ifgtelse a 2 adds 1 (6), ifelse a adds 2 (8), and the else of ifelse b subtracts 1
            // (7).
            Assert.Equal("7", GameState.retr("n"));
            Assert.False(GameState.retrb("bad"));
            // "store b" with no value leaves b false, and "reset a" clears a.
            Assert.False(GameState.retrb("a"));
            Assert.Equal("1", GameState.retr("r"));
            Assert.Equal(1, Handheld.vibrations);
            // With no fader in the scene both fades run their block at once.
            Assert.Equal("2", GameState.retr("f"));
            // A missing fader, dialog system, object or manage command is reported in the log
            // rather than stopping the script.
            Assert.Contains("FaderControl not initialized!", Play.Log);
            Assert.Contains("Dialog system not ready. cannot send @hi", Play.Log);
            Assert.Contains("unknown object: x", Play.Log);
            Assert.Contains("unknown manage command: open", Play.Log);
        });
    }

    [Fact]
    public void Commands_on_the_apartment()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Play.Asset("logic_common", "%to\nspanto marker-floor\n%at\nspanat marker-floor\n"
                + "%set\nfab true\nlock true\nmanage getup-desk ready true\n%cross\ncrossfade 2 {store _c 1}\n%in\nfadein 2 {store _i 1}\n");
            LogicFileReader.INIT();
            // spanto keeps where the marker stood when read, spanat follows it.
            Transform floor = GameObject.Find("marker-floor").transform;
            // The marker moves after INIT, so %to goes to the position read at INIT while %at goes
            // to the moved marker.
            floor.position = new Vector3(1, 0.8f, 1);
            Run("%to");
            Assert.Equal(new Vector3(0, 0.8f, 4), Controller.getPosition());
            Run("%at");
            Assert.Equal(floor.position, Controller.getPosition());

            Assert.Null(GameObject.Find("MenuButton"));
            Assert.False(InteractiveObject.getIo("getup-desk").isReady());
            // %set shows the bar's button, locks the controller and readies the get-up object.
            Run("%set");
            Assert.NotNull(GameObject.Find("MenuButton"));
            Assert.True(WEFPSController.isLocked());
            Assert.True(InteractiveObject.getIo("getup-desk").isReady());

            // A cross fade runs its block once black; fadein starts black.
            Run("%cross");
            // The cross fade's block has not run at 0.3 s, has run by 0.7 s, and the fade is over
            // by 1.3 s.
            Host.Wait(0.3f);
            Assert.Null(GameState.retr("_c"));
            Host.Wait(0.4f);
            Assert.Equal("1", GameState.retr("_c"));
            Host.Wait(0.6f);
            Assert.False(FaderControl.inProgress());
            Run("%in");
            // fadein shows the fader at once, runs its block within 0.1 s and hides the fader by
            // 0.7 s.
            Assert.True(GameObject.Find("Fader").GetComponent<Renderer>().enabled);
            Host.Wait(0.1f);
            Assert.Equal("1", GameState.retr("_i"));
            Host.Wait(0.6f);
            Assert.False(GameObject.Find("Fader").GetComponent<Renderer>().enabled);
        });
    }
}
