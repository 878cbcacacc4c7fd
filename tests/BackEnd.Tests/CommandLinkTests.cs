/*
 * xUnit tests that drive both command-link clients against the engine that EngineFixture holds for
 * the "engine" collection. Each test works on its own line number. The tests check that values and
 * sums come back, that a logged command answers an empty string or 0, and that WaitForLine sees
 * the printed command. The last test pins how a client built with "WCF" behaves.
 */
using System;
using Xunit;

namespace BackEnd.Tests
{
    [Collection("engine")]
    public class CommandLinkTests
    {
        private readonly EngineFixture engine;

        public CommandLinkTests(EngineFixture engine)
        {
            this.engine = engine;
        }

        [Fact]
        public void ComClient_CommandsReachTheEngineAndComeBack()
        {
            vgServices.vgServices_CommandLink link = new vgServices.vgServices_CommandLink();

            link.RvSet(11, "Colour", "blue");

            Assert.Equal("blue", link.RvGet(11, "Colour"));
            Assert.Equal(7, link.Test_AddNumbers(3, 4));
            Assert.Equal("", link.Play_Start(11, "a.wav,b.wav"));
            // The expected text is the command, then its arguments joined by ", " in brackets: 11
            // and "a.wav,b.wav" give Play_Start(11, a.wav,b.wav).
            Assert.True(engine.Engine.WaitForLine("Play_Start(11, a.wav,b.wav)", 5000));
        }

        [Fact]
        public void NetClient_CommandsReachTheEngineAndComeBack()
        {
            VoiceGuide.Activity.Client.CommandLink link = new VoiceGuide.Activity.Client.CommandLink();

            link.RvSet_RvList(12, "[a]{1}[b]{two}");

            Assert.Equal("two", link.RvGet(12, "b"));
            Assert.Equal("[a]{1}[b]{two}", link.RvGet_All(12));
            Assert.Equal(12, link.Port_To_LineId(12));
            Assert.Equal(0, link.conf_remove("12", ""));
            Assert.True(engine.Engine.WaitForLine("conf_remove(12, )", 5000));
        }

        [Fact]
        public void NetClient_WcfConnectionIsNotSetUp()
        {
            VoiceGuide.Activity.Client.CommandLink link = new VoiceGuide.Activity.Client.CommandLink("WCF");

            Assert.Throws<NullReferenceException>(() => link.Version());
            Assert.Equal(-1, link.Events_Subscribe(1, "me", "all"));
        }
    }
}
