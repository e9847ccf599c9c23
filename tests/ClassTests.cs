// SceneUtils and FaderControl through their game callers.
using UnityEngine;
using Xunit;

public class ClassTests
{
    [Fact]
    public void Logic_delay_runs_its_block_later()
    {
        Isolated.Run(() =>
        {
            Play.Empty("lab");
            Play.Asset("logic_lab", "%later\ndelay 1.5 {store _x 1;inc _n}\n");
            // On a device whose locale has a decimal comma, "1.5" is still a second and a half.
            Play.WithDecimalComma(() => { LogicFileReader.INIT(); LogicItem.process(LogicItem.at("%later")); });
            // At 1.4 s nothing is stored; by 1.6 s the block has run both statements, with inc
            // taking the unset _n to 1.
            Host.Wait(1.4f);
            Assert.Null(GameState.retr("_x"));
            Host.Wait(0.2f);
            Assert.Equal("1", GameState.retr("_x"));
            Assert.Equal("1", GameState.retr("_n"));
        });
    }

    [Fact]
    public void One_fade_at_a_time()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Transform floor = GameObject.Find("marker-floor").transform;
            // The first teleport starts a fade and returns true; a second one while the fade runs
            // returns false.
            Assert.True(Control.teleport(floor));
            Assert.True(FaderControl.inProgress());
            Assert.False(Control.teleport(GameObject.Find("marker-desk").transform));
            // The move happens mid-fade: the player is still at the start at 0.5 s and at the
            // marker by 1.1 s, with the fader drawn; by 2.2 s the fade is over and the fader is
            // hidden.
            Host.Wait(0.5f);
            Assert.Equal(new Vector3(0, 0.8f, 0), Controller.getPosition());
            Host.Wait(0.6f);
            Assert.Equal(floor.position, Controller.getPosition());
            Assert.True(GameObject.Find("Fader").GetComponent<Renderer>().enabled);
            Host.Wait(1.1f);
            Assert.False(FaderControl.inProgress());
            Assert.False(GameObject.Find("Fader").GetComponent<Renderer>().enabled);
        });
    }
}
