namespace SDKPlugins
{
    /// <summary>
    /// Results of the calls SDKInterface registers with Bridger; the game reads them after a call.
    /// </summary>
    public class SDKBridge
    {
        public static string strPayOrderID;
        public static string strUserToken;
        public static string strFacebookToken;
        public static string strI17FacebookID;
        public static bool bIsGameUserSupport;
        public static bool bIsGameIAPSupport;
        public static string strtNetAnalysisPackageName;
        public static bool bGamePushTagState;
    }
}
