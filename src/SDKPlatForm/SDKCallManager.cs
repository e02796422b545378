/*
 * Keeps a static name-to-handler table so SDK functions can be invoked by string; a handler must
 * be registered with RegisterCall before Call can reach it, and the table lasts for the whole
 * process.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SDKPlatForm
{
    class SDKCallManager
    {

        static Dictionary< string, Action<object> > m_dictSDKCall = new Dictionary<string, Action<object>>();

        /// <summary>
        /// The first registration for a name wins; a later one with the same name is logged as an
        /// error and dropped.
        /// </summary>
        public static void RegisterCall(string functionName, Action<object> func)
        {
            if (!m_dictSDKCall.ContainsKey(functionName))
            {
                m_dictSDKCall.Add(functionName, func);
            }
            else
            {
                Debug.LogErrorFormat("SDKPlatFormManager RegisterCall:{0} error function has exist", functionName);
            }
        }

        /// <summary>
        /// Unknown names and null handlers do nothing; a handler's exception is logged, not
        /// rethrown.
        /// </summary>
        public static void Call(string functionName, object arg = null)
        {
            if(m_dictSDKCall.ContainsKey(functionName))
            {
                Action<object> func = m_dictSDKCall[functionName];
                try
                {
                    if (func != null)
                        func(arg);
                }
                catch(Exception e)
                {
                    Debug.LogException(e);
                }
                
            }
        }
    }
}
