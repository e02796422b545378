/*
 * Holds the four device identifiers that SDKMain.InitSdkDeviceIds fills and passes to the SDK
 * component. GetDictionaryInfo copies them into a dictionary keyed by the field names.
 */
using System.Collections.Generic;

namespace SDKPlugins
{
    /// <summary>
    /// 唯一设备身份标识参数
    /// </summary>
    public class SDKDeviceIdentifierParam
    {
        public string deviceid;
        public string tdid;
        public string idfa;
        public string afid;

        public virtual Dictionary<string, string> GetDictionaryInfo() {
            Dictionary<string, string> param = new Dictionary<string, string>();

            param["tdid"] = this.tdid;
            param["idfa"] = this.idfa;
            param["afid"] = this.afid;
            param["deviceid"] = this.deviceid;
            return param;
        }
    }
}
