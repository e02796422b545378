/*
 * Checks what start-up sends to the native fakes. Keys reads the expected key triple for a nation
 * from the same Resources/sdkConfig.json the layer uses. The second test passes a setup action to
 * Layer.Start that prepares device ids, supported functions and answers, and custom parameters
 * before start-up reads them. It then checks the init keys, the analytics and user calls, and the
 * parsed SDKConfig values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using game;
using LitJson;
using SDKPlugins;
using UnityEngine;
using Xunit;

namespace GameSDK.Tests
{
    public class StartTests
    {
        static string[] Keys(eNation nation)
        {
            JsonData entry = JsonMapper.ToObject(File.ReadAllText("Resources/sdkConfig.json"))["ConfigAny"][nation.ToString()];
            // Reads AppKey, AppSecret and PrivateKey in that order, which matches the first three
            // entries of the init call's string array.
            return new[] { (string)entry["AppKey"], (string)entry["AppSecret"], (string)entry["PrivateKey"] };
        }

        [Fact]
        public void SDKStartBringsTheLayerUpInTwoFrames()
        {
            Layer.Start();

            // Single also proves that init was called exactly once.
            string[] init = (string[])Game.getInstance().calls.Single(c => c.function == "init").value;
            Assert.Equal(Keys(eNation.Nation_CN), init.Take(3));
            // NetAnalysis_Regist is registered in NetAnalysisComponent.Start.
            Layer.Call("NetAnalysis_Regist", new object[] { "id", "key", "open", "type", "1.0" });
            Assert.Equal("id", NetAnalysisLib.registration[0]);
        }

        [Fact]
        public void StartSendsKeysDeviceIdsAndCustomParams()
        {
            Layer.Start(eNation.OVERSEA, () =>
            {
                GameConfig.strDeviceId = "td1";
                GameAdTracking.getInstance().supported.Add("getAppsFlyerUID");
                GameAdTracking.getInstance().answers["getAppsFlyerUID"] = "af1";
                GameUser.getInstance().supported.UnionWith(new[] { "submitGameEvent", "setDeviceUniqueIdentifier" });
                Game.getInstance().customParam = "ios|[a][1][-][b][2]";
            });
            string device = SystemInfo.deviceUniqueIdentifier;

            Assert.Equal(Keys(eNation.OVERSEA), ((string[])Game.getInstance().calls[0].value).Take(3));
            NativeCall analytics = GameAnalytics.getInstance().calls.Single();
            // Analytics gets exactly one call, and it carries the device's unique identifier.
            Assert.Equal(("setAnalyticsDeviceId", device), (analytics.function, analytics.value));
            Assert.Equal("af1", SDKConfig.strAFID);
            Assert.Equal("ios", SDKConfig.strGameSDKConfigPlatForm);
            // The platform prefix and the parameter pairs come from the custom parameter text set
            // in the setup action.
            Assert.Equal(new[] { "a", "b" }, SDKConfig.dictParams.Keys);
            Assert.Equal("2", SDKConfig.dictParams["b"]);

            NativeCall[] user = GameUser.getInstance().calls.ToArray();
            // Only the two functions marked as supported are called, in this order.
            Assert.Equal(new[] { "submitGameEvent", "setDeviceUniqueIdentifier" }, user.Select(c => c.function));
            Dictionary<string, string> gameEvent = (Dictionary<string, string>)user[0].value;
            // eventData joins the tdid, an empty field, the AppsFlyer id and the device id with
            // commas, which gives "td1,,af1," followed by the device id.
            Assert.Equal(("setDeviceInfo", "td1,,af1," + device), (gameEvent["eventType"], gameEvent["eventData"]));
            Dictionary<string, string> ids = (Dictionary<string, string>)user[1].value;
            Assert.Equal(("td1", "af1", device), (ids["tdid"], ids["afid"], ids["deviceid"]));
        }
    }
}
