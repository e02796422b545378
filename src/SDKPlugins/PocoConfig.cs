/*
 * Stores a config string as the static integer nRegisterPoco: null or empty input leaves it
 * unchanged, and unparsable text sets it to 0.
 */
using System;

namespace SDKPlugins
{
    class PocoConfig
    {
        public static int nRegisterPoco;

        public static void ParseData(string strConfig)
        {
            if (System.String.IsNullOrEmpty(strConfig))
                return;

            int.TryParse(strConfig , out nRegisterPoco);
        }
    }
}
