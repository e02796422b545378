/*
 * Puts the SDK layer back to a first start, then lets tests call it by function name, listen to
 * the messages it sends and capture its console output. Start must run first in each test: it
 * resets the engine, the two private static registries, every module and the voice engine, then
 * sets the nation and runs the host-side setup before creating the SDKStart object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Framework;
using game;
using gcloud_voice;
using Global;
using SDKPlatForm;
using UnityEngine;
using Xunit;

// The engine stand-in and the call registries are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameSDK.Tests
{
    /// <summary>
    /// Starts the SDK layer as the game does, on a fresh engine and fresh native plugins.
    /// </summary>
    static class Layer
    {
        public static readonly List<string> Heard = new List<string>();

        /// <summary>
        /// hostSide runs after every reset and before SDKStart is created, so values it sets
        /// survive the resets and are in place before start-up runs.
        /// </summary>
        public static void Start(eNation nation = eNation.Nation_CN, Action hostSide = null)
        {
            Engine.Reset();
            Clear(typeof(SDKCallManager), "m_dictSDKCall");
            Clear(typeof(Messenger), "m_dictListeners");
            Game.reset(); GameUser.reset(); GameYAP.reset(); GameShare.reset(); GameSocial.reset();
            GameAnalytics.reset(); GameAdTracking.reset(); GameCustom.reset(); GamePush.reset();
            IGCloudVoice.GCloudVoice.Reset();
            PerfSightAgent.calls.Clear();
            NetAnalysisLib.registration = null;
            NetAnalysisLib.detecting = false;
            GameConfig.nation = nation;
            GameConfig.strDeviceId = null;
            Heard.Clear();
            hostSide?.Invoke();

            new GameObject("SDKStart").AddComponent<SDKStart>();
            // Two frames run before Start returns; the tests expect start-up work such as
            // startPush to be done by then.
            Frames(2);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Engine.RunFrame();
        }

        public static void Call(string functionName, object arg = null)
        {
            SDKPlugins.SDKInterface.Instance.SDKCall(functionName, arg);
        }

        /// <summary>
        /// Each overload records id, id:a or id:a,b in Heard, the formats the tests compare
        /// against.
        /// </summary>
        public static void Hear(GMsgID id) { Messenger.AddListener(id, () => Heard.Add(id.ToString())); }
        public static void Hear<T>(GMsgID id) { Messenger.AddListener<T>(id, a => Heard.Add(id + ":" + a)); }
        public static void Hear<T, U>(GMsgID id) { Messenger.AddListener<T, U>(id, (a, b) => Heard.Add(id + ":" + a + "," + b)); }

        public static string Log(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            // Console.Out is restored in finally, so a throwing action does not leave output
            // redirected for later tests.
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        /// <summary>
        /// Reads a private static field by name and clears it as an IDictionary; a wrong field name
        /// makes GetField return null and the call throws.
        /// </summary>
        private static void Clear(Type type, string field)
        {
            ((IDictionary)type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        }
    }
}
