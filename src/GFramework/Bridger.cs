using System;
using System.Collections.Generic;

namespace GFramework
{
    /// <summary>
    /// Named calls between the game and the SDK layer: the layer registers, the game calls.
    /// </summary>
    public static class Bridger
    {
        static Dictionary<string, Action<object>> m_dictCall = new Dictionary<string, Action<object>>();

        public static void RegisterCall(string name, Action<object> func)
        {
            m_dictCall[name] = func;
        }

        // An unregistered name does nothing.
        public static void Call(string name, object arg)
        {
            Action<object> func;
            if (m_dictCall.TryGetValue(name, out func))
                func(arg);
        }
    }
}
