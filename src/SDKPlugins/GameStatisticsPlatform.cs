/*
 * Names the statistics platforms; NetAnalysisComponent uses Platform_NetAnalysisSdk as its key
 * into SDKConfig.dictParams.
 */
namespace SDKPlugins
{
    class GameStatisticsPlatform
    {
        public static string Platform_TalkingDate = "TalkingDate";
        public static string Platform_TodayHeadLines = "TodayHeadLines";
        public static string Platform_NetAnalysisSdk = "NetAnalysis";
    }
}
