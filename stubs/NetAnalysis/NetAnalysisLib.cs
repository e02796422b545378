// Stand-in for the network analyser SDK: nothing is measured. It keeps the registration and
// whether detection runs, for the host side to read.
public static class NetAnalysisLib
{
    // Host side: the five registration values, and whether detection runs.
    public static string[] registration;
    public static bool detecting;

    public static void RegistSDK(string appId, string appKey, string openId, string appType, string sdkVersion)
    {
        registration = new[] { appId, appKey, openId, appType, sdkVersion };
    }

    public static void StartDetectNet()
    {
        detecting = true;
    }

    public static void StopDataCollection()
    {
        detecting = false;
    }
}
