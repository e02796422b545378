/*
 * Holds process-wide SDK settings in static fields: the nation, a platform name, an AF ID and a
 * string-to-string parameter map that other components read by key, such as NetAnalysisComponent's
 * package-name lookup. CONFIG_TEST writes each field and every map entry to the default log tag.
 */
using System.Collections.Generic;

namespace SDKPlugins
{
	public class SDKConfig 
    {
        public static eNation GameNation;

        public static string strGameSDKConfigPlatForm = null;  //igg ==> IGG,nearme ==> OPPO,360 ==> 360,nubiya ==> ZTE,
        public static Dictionary<string,string> dictParams = new Dictionary<string,string>();

        public static string strAFID;

        public static void CONFIG_TEST()
        {
            LSLog.Log(LSLogTag.LogDefault, "------------------[SDKConfig]-------------------");
            LSLog.Log(LSLogTag.LogDefault, "[SDKConfig] GameNation:" + GameNation.ToString());
            LSLog.Log(LSLogTag.LogDefault, "[SDKConfig] strAFID:" + strAFID);
            LSLog.Log(LSLogTag.LogDefault, "[SDKConfig] strGameSDKConfigPlatForm:" + strGameSDKConfigPlatForm);
            foreach (var pair in dictParams)
            {
                LSLog.Log(LSLogTag.LogDefault, string.Format("[SDKConfig] dictParams->{0}:{1}",pair.Key,pair.Value));
            }
            LSLog.Log(LSLogTag.LogDefault, "-----------------------------------------------------");
        }
    }
}
