// Gaze interaction: control hand-over, the cube label, the stare action, the nearer hit,
// late lock, unready objects and indexed ids. The stare ring is in AugmentedCubeTests.
using UnityEngine;
using Xunit;

public class GazeTests
{
    [Fact]
    public void Tilted_stare_plays_the_objects_line()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("fruits", -15);
            Host.Wait(0.4f);
            Assert.Equal("Fruits [Look]", Play.Text("ICubeText"));
            Host.Wait(2f);
            Assert.StartsWith("They're", Play.Text("TextZone"));
        });
    }

    [Fact]
    public void Control_goes_to_the_gazed_and_nearer_object_and_back()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Host.Look("lift-panel", 15);
            Host.Wait(0.4f);
            Assert.Equal("lift-panel [Call]", Play.Text("ICubeText"));
            Host.Look("lift-panel", -15);
            Host.Wait(0.4f);
            Assert.Equal("lift-panel [Go down]", Play.Text("ICubeText"));
            Host.Head(0, 0, 0);
            Host.Wait(0.6f);
            Assert.True(InteractiveObject.isDefaultIOActive());
            Assert.Null(Play.Text("ICubeText"));
            // The void, nearer, covers the globe's right side: it wins whichever asks first.
            Host.Look("void");
            Host.Wait(0.6f);
            Assert.Equal("void", InteractiveObject.getCio().name);
            Assert.Null(Play.Text("ICubeText"));
            Host.Look("globe");
            Host.Wait(0.4f);
            Assert.Equal("Globe", Play.Text("ICubeText"));
        });
    }

    [Fact]
    public void Late_lock_unready_holder_and_indexed_ids()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            InteractiveObject.setLateLock(true);
            // A head that keeps rolling a little never stares (it starts away from the fruits so the
            // stare has dropped before it reaches them): the fruits do not take control.
            for (int i = 0; i < 30; i++)
            {
                Host.Head(i < 5 ? 0 : 90, 12, i % 2);
                Host.Wait(0.02f);
            }
            Assert.True(InteractiveObject.isDefaultIOActive());
            Host.Wait(0.4f);
            Assert.Equal("fruits", InteractiveObject.getCio().name);

            Control.setPosition(GameObject.Find("marker-sofa"));
            Host.Wait(2f);
            Assert.Same(GameObject.Find("window-gaia").GetComponent<IONGaia>(), InteractiveObject.getIo("newgaea"));
            Host.Look("window-gaia");
            Host.Wait(0.6f);
            Assert.Equal("New Gaia", Play.Text("ICubeText"));
            // "%marker-sofa-exit" makes it unready by its id before the camera leaves the seat.
            Control.restorePosition();
            Host.Wait(0.2f);
            Assert.False(Controller.isCameraOnHead());
            Assert.True(InteractiveObject.isDefaultIOActive());
            // Reloaded, the scene's indexed objects take their ids over from the destroyed ones.
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            Host.Wait(0.5f);
            Assert.Same(GameObject.Find("window-gaia").GetComponent<IONGaia>(), InteractiveObject.getIo("newgaea"));
        });
    }
}
