// The fast access bar (job 16).
using UnityEngine;
using Xunit;

public class FastAccessBarTests
{
    [Fact]
    public void Run_button_says_halt_only_while_running()
    {
        Isolated.Run(() =>
        {
            Play.Exploring();
            IOFABRun run = GameObject.Find("fab-run").GetComponent<IOFABRun>();
            Assert.Equal("Run", run.getIOId());
            Controller.Walk();
            Assert.Equal("Run", run.getIOId());
            Controller.WalkFast();
            Assert.Equal("Halt", run.getIOId());
        });
    }
}
