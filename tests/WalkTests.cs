// Walking: the gaze bridge, the on-screen buttons, walk, run and stop, the horizon, a
// locked avatar and a scene without walking.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the Controller's walk, run and still states in the apartment. In stereo mode, head rolls
/// held level drive them; in 3D mode the on-screen buttons do. The last test checks the things that
/// keep the player in place: a look down, a locked avatar, and walkmode turned off on the
/// Controller component.
/// </summary>
public class WalkTests
{
    [Fact]
    public void Tilted_level_stare_walks_where_the_player_faces()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            // In stereo mode the on-screen button does not take a click.
            Assert.False(Host.Click("ButtonR"));
            // Facing yaw 90 with a right roll walks along +x, so z stays 0 to three decimals.
            Host.Head(90, 0, -15);
            Host.Wait(2f);
            Assert.True(Controller.isWalking());
            Assert.True(Controller.getPosition().x > 0.5f);
            Assert.Equal(0, Controller.getPosition().z, 3);
            // Left runs or stops a run, right walks or stops a walk: running, right walks.
            string states = string.Empty;
            // Traced from walking: left runs, left stops, right walks, left runs, right drops the
            // run to a walk, right stops.
            foreach (int roll in new[] { 15, 15, -15, 15, -15, -15 })
            {
                // The head is levelled for 0.5 s before each roll so that every roll counts as a
                // new one.
                Host.Head(90, 0, 0);
                Host.Wait(0.5f);
                Host.Head(90, 0, roll);
                Host.Wait(1.2f);
                states += Controller.isWalkingFast() ? "run " : Controller.isWalking() ? "walk " : "still ";
            }
            Assert.Equal("run still walk run walk still ", states);
        });
    }

    [Fact]
    public void Buttons_walk_run_and_stop_in_3d_mode()
    {
        Isolated.Run(() =>
        {
            Play.Exploring(false);
            // No gaze bridge outside stereo mode.
            Host.Head(0, 0, -15);
            Host.Wait(2f);
            Assert.True(Controller.isStill());
            Host.Head(0, 0, 0);
            // R is secondary (walk, stop), L primary (run, stop): every state change.
            string states = string.Empty;
            // Traced from still: R walks, L runs, R walks, R stops, L runs, L stops.
            foreach (string b in new[] { "ButtonR", "ButtonL", "ButtonR", "ButtonR", "ButtonL", "ButtonL" })
            {
                Assert.True(Host.Click(b));
                Host.Wait(0.5f);
                states += Controller.isWalkingFast() ? "run " : Controller.isWalking() ? "walk " : "still ";
            }
            Assert.Equal("walk run walk still run still ", states);
            // Facing yaw 0, the walking has moved the player past 1 on z.
            Assert.True(Controller.getPosition().z > 1f);
        });
    }

    [Fact]
    public void Horizon_lock_and_walk_mode_keep_the_player_in_place()
    {
        Isolated.Run(() =>
        {
            Play.Exploring(false);
            Host.Click("ButtonR");
            Host.Wait(0.5f);
            Assert.True(Controller.isWalking());
            // A 45° look down stops a walk within 0.1 s.
            Host.Head(0, 45, 0);
            Host.Wait(0.1f);
            Assert.True(Controller.isStill());
            Host.Head(0, 0, 0);
            Host.Wait(0.1f);
            Control.lockAvatar(true);
            Host.Click("ButtonR");
            Host.Wait(0.1f);
            // A locked avatar still enters the walking state, but its position does not change
            // over 0.5 s.
            Assert.True(Controller.isWalking());
            Vector3 at = Controller.getPosition();
            Host.Wait(0.5f);
            Assert.Equal(at, Controller.getPosition());
            Control.lockAvatar(false);
            // With walkmode off, the R button leaves the player still.
            GameObject.Find("Controller").GetComponent<Controller>().walkmode = false;
            Host.Click("ButtonR");
            Host.Wait(0.5f);
            Assert.True(Controller.isStill());
        });
    }
}
