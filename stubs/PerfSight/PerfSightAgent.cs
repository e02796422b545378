// Stand-in for the performance monitor SDK: nothing is measured or sent. Each call is recorded
// with its values, in order, for the host side, and the level state is tracked.
using System.Collections.Generic;

public static class PerfSightAgent
{
    // Host side: each call as its name followed by its values.
    public static readonly List<object[]> calls = new List<object[]>();

    private static void Record(params object[] call)
    {
        calls.Add(call);
    }

    public static void EnableDebugMode() { Record("EnableDebugMode"); }
    public static void InitContext(string appId) { Record("InitContext", appId); }
    public static void SetVersionIden(string version) { Record("SetVersionIden", version); }
    public static void SetUserId(string userId) { Record("SetUserId", userId); }
    public static void PostValueI(string category, string key, int a) { Record("PostValueI", category, key, a); }
    public static void PostValueI(string category, string key, int a, int b) { Record("PostValueI", category, key, a, b); }
    public static void PostValueI(string category, string key, int a, int b, int c) { Record("PostValueI", category, key, a, b, c); }
    public static void PostValueF(string category, string key, float a) { Record("PostValueF", category, key, a); }
    public static void PostValueF(string category, string key, float a, float b) { Record("PostValueF", category, key, a, b); }
    public static void PostValueF(string category, string key, float a, float b, float c) { Record("PostValueF", category, key, a, b, c); }
    public static void PostValueS(string category, string key, string value) { Record("PostValueS", category, key, value); }
    public static void BeginTupleWrap(string category) { Record("BeginTupleWrap", category); }
    public static void EndTupleWrap() { Record("EndTupleWrap"); }
    public static void PostNetworkLatency(int latency, string area, string extra) { Record("PostNetworkLatency", latency, area, extra); }
    public static void MarkLoadlevelCompleted() { Record("MarkLoadlevelCompleted"); }
    public static void BeginTag(string tag) { Record("BeginTag", tag); }
    public static void EndTag() { Record("EndTag"); }
    public static void BeginExclude() { Record("BeginExclude"); }
    public static void EndExclude() { Record("EndExclude"); }
    public static void SetQuality(int quality) { Record("SetQuality", quality); }
    public static void SetCustomizedDeviceClass(int deviceClass) { Record("SetCustomizedDeviceClass", deviceClass); }
    public static void PostEvent(int key, string info) { Record("PostEvent", key, info); }

    public static void MarkLoadlevel(string sceneName)
    {
        Record("MarkLoadlevel", sceneName);
        PerfSight.ApmAgent.inLevel = true;
    }

    public static void MarkLevelFin()
    {
        Record("MarkLevelFin");
        PerfSight.ApmAgent.inLevel = false;
    }
}

namespace PerfSight
{
    public static class ApmAgent
    {
        internal static bool inLevel;

        public static bool IsInLevelState()
        {
            return inLevel;
        }
    }
}
