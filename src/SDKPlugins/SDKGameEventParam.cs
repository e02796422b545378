/*
 * Carries one game event as a type string and a data string. GetDictionaryInfo copies both into a
 * dictionary under keys matching the field names.
 */
using System.Collections.Generic;

namespace SDKPlugins
{
    /// <summary>
    /// 游戏事件参数
    /// </summary>
    public class SDKGameEventParam
    {
        public string eventType;
        public string eventData;
        
        public Dictionary<string, string> GetDictionaryInfo() {
            Dictionary<string, string> param = new Dictionary<string, string>();

            param["eventType"] = this.eventType;
            param["eventData"] = this.eventData;
            return param;
        }
    }
}
