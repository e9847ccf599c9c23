// The cyber cube at the desk.
using UnityEngine;
using Xunit;

public class CubeTests
{
    [Fact]
    public void Cube_turns_on_at_the_desk_and_off_on_getting_up()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            Animator cube = GameObject.Find("SphereCPU").GetComponent<Animator>();
            // The cube starts out not ready; an 8 s look at the desk comes first, and only then
            // does a 6 s look at the cube turn it on.
            Assert.False(InteractiveObject.getIo("cyber-cube").isReady());
            Host.Look("desk", -15);
            Host.Wait(8);
            int v = Handheld.vibrations;
            Host.Look("cyber-cube", -15);
            Host.Wait(6);
            Assert.True(cube.GetBool("CUBEON"));
            // Turning the cube on gives exactly one bip and one vibration; getting up adds a
            // second vibration and empties both cube text zones.
            Assert.Equal(new[] { "bip" }, AudioSource.played.FindAll(c => c == "bip"));
            Assert.Equal(v + 1, Handheld.vibrations);
            Assert.StartsWith("Connecting to Cyber network", Play.Text("CyberCubeTextZone"));
            Assert.NotEmpty(Play.Text("CyberCubeASCIILogo").Trim());
            Host.Look("getup-desk", -15);
            Host.Wait(4);
            Assert.False(cube.GetBool("CUBEON"));
            Assert.Equal(v + 2, Handheld.vibrations);
            Assert.Equal("", Play.Text("CyberCubeTextZone"));
            Assert.Equal("", Play.Text("CyberCubeASCIILogo"));
        });
    }
}
