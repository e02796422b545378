// Stand-in for the channel aggregator SDK's Unity wrapper and its native plugins. Nothing reaches
// a native plugin: each call is recorded for the host side, which also sets what is supported,
// what string calls answer, and delivers native results to the listener.
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace game
{
    /// <summary>
    /// One call that would go to the native plugin: the function name and the GameParam's value.
    /// </summary>
    public class NativeCall
    {
        public string function;
        public object value;
        public string pluginId;
    }

    public class GameModule<T> where T : GameModule<T>, new()
    {
        private static T instance;

        // Host side: the calls made, the functions supported and the answers of string calls.
        public readonly List<NativeCall> calls = new List<NativeCall>();
        public readonly HashSet<string> supported = new HashSet<string>();
        public readonly Dictionary<string, string> answers = new Dictionary<string, string>();

        private MonoBehaviour listener;
        private string listenerMethod;

        public static T getInstance()
        {
            if (instance == null)
                instance = new T();
            return instance;
        }

        /// <summary>
        /// Host side: forgets the plugin's state, as on a new start of the app.
        /// </summary>
        public static void reset()
        {
            instance = null;
        }

        public void setListener(MonoBehaviour listener, string method)
        {
            this.listener = listener;
            this.listenerMethod = method;
        }

        /// <summary>
        /// Host side: the native plugin reports a result to the listener.
        /// </summary>
        public void deliver(int code, string msg)
        {
            JsonData result = new JsonData();
            result["code"] = code;
            result["msg"] = msg;
            listener.gameObject.SendMessage(listenerMethod, result.ToJson());
        }

        public bool isFunctionSupported(string functionName, string pluginId = "")
        {
            return supported.Contains(functionName);
        }

        public void callFuncWithParam(string functionName, GameParam param, string pluginId = null)
        {
            record(functionName, param == null ? null : param.value, pluginId);
        }

        public string callStringFuncWithParam(string functionName, GameParam param)
        {
            record(functionName, param == null ? null : param.value);
            answers.TryGetValue(functionName, out string answer);
            return answer;
        }

        protected void record(string function, object value, string pluginId = null)
        {
            calls.Add(new NativeCall { function = function, value = value, pluginId = pluginId });
        }
    }

    public class GameParam
    {
        public readonly object value;

        public GameParam(string value)
        {
            this.value = value;
        }

        public GameParam(int value)
        {
            this.value = value;
        }

        public GameParam(Dictionary<string, string> value)
        {
            this.value = value;
        }

        public Dictionary<string, string> getStrMapValue()
        {
            return value as Dictionary<string, string>;
        }
    }

    public static class GameUtil
    {
        /// <summary>
        /// A JSON object to a string map: string members as they are, others as their JSON text.
        /// </summary>
        public static Dictionary<string, string> stringToDictionary(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (string key in data.Keys)
            {
                JsonData member = data[key];
                map[key] = member == null ? null : member.IsString ? (string)member : member.ToJson();
            }
            return map;
        }
    }
}
