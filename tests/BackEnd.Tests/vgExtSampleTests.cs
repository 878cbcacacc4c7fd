using Xunit;

namespace BackEnd.Tests
{
    // vgExtSample/Simple and vgExtSample/Threaded: the program the engine starts hands its sum back
    // over PortCommandLink.
    [Collection("engine")]
    public class vgExtSampleTests
    {
        [Theory]
        [InlineData("vgExtSample/Simple", 5)]
        [InlineData("vgExtSample/Threaded", 6)]
        public void ResultReturnsToTheEngineAsTheSum(string sPart, int iPort)
        {
            // The arguments are the port and then the two addends, so 3 and 4 must come back as
            // "7" once the program has exited.
            using (RunningProgram program = new RunningProgram(RunningProgram.BuiltExe(sPart, "vgExtSample.exe"), iPort + " 3 4"))
                Assert.True(program.Process.WaitForExit(30000), program.Text());

            VoiceGuide.Activity.Client.CommandLink link = new VoiceGuide.Activity.Client.CommandLink();
            Assert.Equal("7", link.RvGet(iPort, "vgExtSampleResult"));
        }
    }
}
