// GameState's key rules and the story flags (GameStatus) that live in it.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Tests GameState's key prefixes, its counters and conditions, and the GameStatus flags that are
/// read and written as GameState keys. Several tests pass Isolated.Run more than one body; each
/// later body is a new launch that reads the prefs file the earlier bodies left. Level registers
/// its scenes so that indices 0, 1 and 2 are boot, apartment and the named level, and
/// GameSettings.hasSceneChanged then tells whether the level differs from the previous launch's.
/// That answer decides which stored keys are restored.
/// </summary>
public class StateTests
{
    /// <summary>Boots, then loads the level as scene 2: scenes 0 and 1 never count as a scene change.</summary>
    private static void Level(string name)
    {
        // Begin comes first so that the log and the prefs path are in place before any scene
        // loads.
        Play.Begin();
        // Boot and the level get a GameSettings object; the apartment scene stays empty and is
        // only there to hold index 1.
        System.Action settings = () => new GameObject("GameSettings").AddComponent<GameSettings>();
        SceneManager.Register("boot", settings);
        SceneManager.Register("apartment", () => { });
        SceneManager.Register(name, settings);
        SceneManager.LoadScene(0);
        SceneManager.LoadScene(2);
    }

    [Fact]
    public void Keys_are_kept_by_their_prefix()
    {
        Isolated.Run(() =>
        {
            Level("level2");
            GameState.store("plain", 5);
            GameState.store("_transient", 1);
            GameState.store("#saved", 7);
            Assert.Equal("1", GameState.retr("_transient"));
            // Stored keys go under "_GAMESAVE0_" plus the key, so this shows that a "_" key,
            // though readable at once, is never written out.
            Assert.False(PlayerPrefs.HasKey("_GAMESAVE0__transient"));
        }, () =>
        {
            // The same scene restarts: stored keys come back, "_" keys do not.
            Level("level2");
            Assert.False(GameSettings.hasSceneChanged());
            Assert.Equal("5", GameState.retr("plain"));
            Assert.Equal("7", GameState.retr("#saved"));
            Assert.Null(GameState.retr("_transient"));
        }, () =>
        {
            // Another scene: only "#" keys are read from storage.
            Level("level3");
            Assert.True(GameSettings.hasSceneChanged());
            Assert.Null(GameState.retr("plain"));
            Assert.Equal("7", GameState.retr("#saved"));
        });
    }

    [Fact]
    public void Counters_conditions_and_reset()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            // A missing counter counts from 0: incr gives 1, then 2, and decr brings it back to 1.
            Assert.Equal(1, GameState.incr("n"));
            Assert.Equal(2, GameState.incr("n"));
            Assert.Equal(1, GameState.decr("n"));
            Assert.True(GameState.retrb("n"));
            Assert.True(GameState.greater("n", "0"));
            Assert.False(GameState.greater("n", "1"));
            // A missing key is never greater, even than "0".
            Assert.False(GameState.greater("missing", "0"));
            Assert.True(GameState.equals("n", "1"));
            // A missing key equals null.
            Assert.True(GameState.equals("_missing", null));
            GameState.store("zero", 0);
            // A stored 0 reads as false.
            Assert.False(GameState.retrb("zero"));
            GameState.reset("n");
            Assert.False(GameState.retrb("n"));
            // reset also removes the key's stored copy.
            Assert.False(PlayerPrefs.HasKey("_GAMESAVE0_n"));
            // A second argument of "100" always sets the key and "0" never does.
            GameState.random("always", "100");
            GameState.random("never", "0");
            Assert.True(GameState.retrb("always"));
            Assert.False(GameState.retrb("never"));
        });
    }

    [Fact]
    public void Story_flags_are_game_state_keys()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            // "%tickets" writes the flag by its key name; "%brother" reads another flag in an if
            // block.
            Play.Asset("logic_lab", "%tickets\nstore ticketsthough 1\n\n%brother\nif brothought {store _seen 1}\n");
            LogicFileReader.INIT();
            Assert.False(GameStatus.ticketsthough);
            LogicItem.process(LogicItem.at("%tickets"));
            Assert.True(GameStatus.ticketsthough);
            // A flag set through GameStatus is seen by the logic's condition.
            GameStatus.brothought = true;
            LogicItem.process(LogicItem.at("%brother"));
            Assert.Equal("1", GameState.retr("_seen"));
            GameStatus.brothought = false;
            // A false flag is stored as "0".
            Assert.Equal("0", GameState.retr("brothought"));
        });
    }

    [Fact]
    public void Story_flags_last_to_the_next_launch()
    {
        Isolated.Run(() =>
        {
            Play.Apartment();
            GameStatus.ticketsthough = true;
        }, () =>
        {
            // Boot then apartment is no scene change: the saved flag comes back.
            Play.Apartment();
            // A flag never set in the first launch is still false.
            Assert.True(GameStatus.ticketsthough);
            Assert.False(GameStatus.journeysthough);
        });
    }
}
