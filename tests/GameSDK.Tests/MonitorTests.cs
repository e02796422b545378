/*
 * Drives the PerfSight and NetAnalysis calls by name through Layer.Call and checks what reaches
 * the recording fakes PerfSightAgent.calls and NetAnalysisLib. Each test starts the layer first.
 * PerfSightAgent.calls is cleared by hand wherever earlier posts would spoil an exact comparison.
 * Posted flattens the record so that a whole call sequence can be compared with one Assert.Equal.
 */
using System.Linq;
using SDKPlugins;
using Xunit;

namespace GameSDK.Tests
{
    public class MonitorTests
    {
        /// <summary>
        /// Joins the parts of each recorded call with spaces, so an InitContext call with its id
        /// becomes one string such as "InitContext YOUR_PERFSIGHT_APP_ID_INLAND".
        /// </summary>
        static string[] Posted()
        {
            return PerfSightAgent.calls.Select(call => string.Join(" ", call)).ToArray();
        }

        [Fact]
        public void PerfSightInitTakesTheContextOfTheNationAndDisabledPostsNothing()
        {
            Layer.Start();
            Layer.Call("PerfSight_Init", new object[] { true, false });
            GameConfig.nation = eNation.JP;
            // Once the nation is JP, the oversea context is used, and the strings "True" are
            // accepted like booleans. The expected order places EnableDebugMode between the two
            // InitContext posts.
            Layer.Call("PerfSight_Init", new object[] { "True", "True" });
            Assert.Equal(new[] { "InitContext YOUR_PERFSIGHT_APP_ID_INLAND", "EnableDebugMode", "InitContext YOUR_PERFSIGHT_APP_ID_OVERSEA" }, Posted());

            PerfSightAgent.calls.Clear();
            // Init with false turns the agent off, so the post and mark calls after it must leave
            // the record empty.
            Layer.Call("PerfSight_Init", new object[] { false, false });
            Layer.Call("PerfSight_PostValueI", new object[] { "p", "e", 1 });
            Layer.Call("PerfSight_MarkLoadLevel", "s");
            Assert.Empty(PerfSightAgent.calls);
        }

        [Fact]
        public void PerfSightCallsArePosted()
        {
            Layer.Start();
            Layer.Call("PerfSight_Init", new object[] { true, false });
            PerfSightAgent.calls.Clear();
            // Set before the calls because one of the header posts carries this player id.
            BuryPointManager.Instance().strPlayerId = "player1";

            Layer.Call("PerfSight_SetUserID", "u1");
            Layer.Call("PerfSight_SetVersion", "1.2");
            Layer.Call("PerfSight_MarkLevelFin");
            Layer.Call("PerfSight_MarkLoadLevel", "town");
            Layer.Call("PerfSight_MarkLoadLevelComplete");
            Layer.Call("PerfSight_MarkLevelFin");
            Layer.Call("PerfSight_BeginTag", "t");
            Layer.Call("PerfSight_EndTag");
            Layer.Call("PerfSight_BeginExclude");
            Layer.Call("PerfSight_EndExclude");
            Layer.Call("PerfSight_SetQuality", 2);
            Layer.Call("PerfSight_SetDeviceLevel", 3);
            Layer.Call("PerfSight_PostEvent", new object[] { 4, "info" });
            // The trailing space in the expected "PostNetworkLatency 50 cn " means the agent
            // records an empty or null fourth part.
            Layer.Call("PerfSight_PostNetLatency", new object[] { 50, "cn" });
            Layer.Call("PerfSight_PostValueI", new object[] { "p", "i", 1 });
            // Extra ints are appended in order, so "1, 2, 3" is posted as "PostValueI p i 1 2 3".
            Layer.Call("PerfSight_PostValueI", new object[] { "p", "i", 1, 2 });
            Layer.Call("PerfSight_PostValueI", new object[] { "p", "i", 1, 2, 3 });
            Layer.Call("PerfSight_PostValueF", new object[] { "p", "f", 1.5f });
            Layer.Call("PerfSight_PostValueF", new object[] { "p", "f", 1.5f, 2 });
            Layer.Call("PerfSight_PostValueF", new object[] { "p", "f", 1.5f, 2, 3 });
            Layer.Call("PerfSight_PostValueStr", new object[] { "p", "s", "v" });
            // A non-array argument posts nothing: in the expected list, PostValueS is followed
            // directly by BeginTupleWrap.
            Layer.Call("PerfSight_PostValueI", "not an array");
            Layer.Call("PerfSight_BeginTupleWrap", "w");
            Layer.Call("PerfSight_EndTupleWrap");

            string[] posted = Posted();
            Assert.Equal(new[] { "SetUserId u1", "SetVersionIden 1.2", "MarkLevelFin", "MarkLoadlevel town", "MarkLoadlevelCompleted" }, posted.Take(5));
            // Completing the level load emits 15 header PostValueS posts. Together with the first
            // five posts, this is why the remaining calls are checked from index 20 (5 + 15).
            Assert.Equal(15, posted.Count(p => p.StartsWith("PostValueS header ")));
            Assert.Contains("PostValueS header strPlayerId player1", posted);
            Assert.Equal(new[] { "MarkLevelFin", "BeginTag t", "EndTag", "BeginExclude", "EndExclude", "SetQuality 2", "SetCustomizedDeviceClass 3", "PostEvent 4 info", "PostNetworkLatency 50 cn ",
                "PostValueI p i 1", "PostValueI p i 1 2", "PostValueI p i 1 2 3", "PostValueF p f 1.5", "PostValueF p f 1.5 2", "PostValueF p f 1.5 2 3", "PostValueS p s v", "BeginTupleWrap w", "EndTupleWrap" }, posted.Skip(20));
        }

        [Fact]
        public void NetAnalysisRunsOnlyAfterRegistration()
        {
            Layer.Start();
            // Analysis asked for before registration must not start detecting.
            Layer.Call("NetAnalysis_Analyse");
            Assert.False(NetAnalysisLib.detecting);

            Layer.Call("NetAnalysis_Regist", new object[] { "id", "key", "open", "type", "1.0" });
            Layer.Call("NetAnalysis_Analyse");
            Assert.True(NetAnalysisLib.detecting);
            Layer.Call("NetAnalysis_Stop");
            Assert.False(NetAnalysisLib.detecting);
            Assert.Equal(new[] { "id", "key", "open", "type", "1.0" }, NetAnalysisLib.registration);
            Assert.Equal("android_sgzj2-inland", SDKMain.GetSDKComponent<NetAnalysisComponent>().GetNetAnalysisPackageName());
        }
    }
}
