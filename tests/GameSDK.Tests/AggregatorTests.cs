/*
 * Drives the SDK layer through Layer.Call with the names the game uses and checks what each native
 * plugin module records, by turning its recorded calls into strings such as "login=k:v" or
 * "getRegion@". A second path goes the other way: deliver hands a result code to a module, and the
 * messages the game hears are compared in the order Layer.Heard collected them. Bridge queries are
 * checked through the SDKBridge static fields they fill. Every test begins with Layer.Start, which
 * resets the shared static state, so any support granted afterwards applies to the freshly started
 * plugins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using game;
using GFramework;
using Global;
using SDKPlatForm;
using SDKPlugins;
using UnityEngine;
using Xunit;

namespace GameSDK.Tests
{
    public class AggregatorTests
    {
        /// <summary>
        /// Every map the tests expect from a Role is RoleMap: the RoleID field followed by the
        /// entries of extra, so extra is expected to be flattened into the same map.
        /// </summary>
        class Role
        {
            public string RoleID = "r1";
            public Dictionary<string, string> extra = new Dictionary<string, string> { { "x", "1" }, { "y", "2" }, { "w", "3" }, { "h", "4" }, { "eventID", "e1" } };
            /// <summary>
            /// RoleMap has x:1, so the layer is expected to take x from extra and not this
            /// property's value.
            /// </summary>
            public string x { get { return "shadowed"; } }
        }

        /// <summary>
        /// An Item argument is expected to arrive as the map k:v, the same as passing Map itself.
        /// </summary>
        class Item
        {
            public string k = "v";
        }

        /// <summary>
        /// Only yapplugid is set; the purchase test expects it back both as the map yapplugid:p1
        /// and as the plugin id of the call.
        /// </summary>
        class Product
        {
            public string yapplugid;
        }

        static readonly Dictionary<string, string> Map = new Dictionary<string, string> { { "k", "v" } };

        /// <summary>
        /// Renders each recorded call as the function name, then the formatted value, then "@" and
        /// the plugin id when one was given. For example a purchase recorded with the map
        /// yapplugid:p1 and plugin id p1 gives "yapForProduct=yapplugid:p1@p1", while a plugin id
        /// of "" still adds a bare "@".
        /// </summary>
        static string[] Calls<T>(GameModule<T> module) where T : GameModule<T>, new()
        {
            return module.calls.Select(c => c.function + Format(c.value) + (c.pluginId == null ? "" : "@" + c.pluginId)).ToArray();
        }

        /// <summary>
        /// Maps become "=key:value" pairs joined by ";" in enumeration order, and lists become
        /// items joined by ","; null adds nothing and any other value goes through ToString, so 42
        /// gives "=42".
        /// </summary>
        static string Format(object value)
        {
            if (value is Dictionary<string, string> map)
                return "=" + string.Join(";", map.Select(p => p.Key + ":" + p.Value));
            if (value is List<string> list)
                return "=" + string.Join(",", list);
            return value == null ? "" : "=" + value;
        }

        const string RoleMap = "RoleID:r1;x:1;y:2;w:3;h:4;eventID:e1";

        [Fact]
        public void AccountCallsReachTheUserPluginWhereSupported()
        {
            // names[i] is called with args[i], so the two arrays must stay the same length and in
            // step.
            string[] names = { "login", "loginWithParam", "switchLanguage", "setAddictionSwitch", "antiAddictionQuery", "logout", "enterPlatForm", "showToolBar", "hideToolBar", "accountSwitch", "pause", "realNameRegister", "submitLoginGameRole", "setDeviceUniqueIdentifier", "submitGameEvent", "bindAccount", "getBindInfo", "userCenter", "getRegion" };
            object[] args = { null, Map, "en", Map, null, null, null, null, null, null, null, null, new Role(), new Role(), new Role(), null, null, null, null };

            Layer.Start();
            // Clears anything start-up may have recorded, so only the loop's calls are compared.
            GameUser.getInstance().calls.Clear();
            for (int i = 0; i < names.Length; i++)
                Layer.Call(names[i], args[i]);
            // With nothing marked supported, only these five calls reach the user plugin, and
            // getRegion does not reach billing.
            Assert.Equal(new[] { "login", "login=k:v", "switchLanguage=en", "bindAccount", "getBindInfo" }, Calls(GameUser.getInstance()));
            Assert.Empty(GameYAP.getInstance().calls);

            Layer.Start();
            // The support set uses the plugin's function names: enterPlatform here, while the game
            // calls enterPlatForm.
            GameUser.getInstance().supported.UnionWith(new[] { "switchLanguage", "setAddictionSwitch", "antiAddictionQuery", "logout", "enterPlatform", "showToolBar", "hideToolBar", "accountSwitch", "pause", "realNameRegister", "submitLoginGameRole", "setDeviceUniqueIdentifier", "submitGameEvent", "userCenter" });
            GameYAP.getInstance().supported.Add("getRegion");
            GameUser.getInstance().calls.Clear();
            for (int i = 0; i < names.Length; i++)
                Layer.Call(names[i], args[i]);
            // showToolBar is expected to pass 3 although its argument was null; getRegion is
            // absent here because it goes to billing.
            Assert.Equal(new[] { "login", "login=k:v", "switchLanguage=en", "setAddictionSwitch=k:v", "antiAddictionQuery", "logout", "enterPlatform", "showToolBar=3", "hideToolBar", "accountSwitch", "pause", "realNameRegister", "submitLoginGameRole=" + RoleMap, "setDeviceUniqueIdentifier=" + RoleMap, "submitGameEvent=" + RoleMap, "bindAccount", "getBindInfo", "userCenter" }, Calls(GameUser.getInstance()));
            // The trailing "@" means billing got an empty plugin id rather than none.
            Assert.Equal(new[] { "getRegion@" }, Calls(GameYAP.getInstance()));
        }

        [Fact]
        public void ExitQuitsTheApplicationWhenThePluginHasNoExit()
        {
            Layer.Start();
            int quits = 0;
            Action quit = () => quits++;
            // Removed again below so later tests do not add to quits.
            Application.quitting += quit;
            Layer.Call("exit");
            GameUser.getInstance().supported.Add("exit");
            Layer.Call("exit");
            Application.quitting -= quit;

            // Only the first exit, made before exit was supported, quits the application; the
            // second goes to the plugin instead.
            Assert.Equal(1, quits);
            Assert.Equal("exit", GameUser.getInstance().calls.Last().function);
        }

        [Fact]
        public void CustomCallsReachTheCustomPluginWhereSupported()
        {
            Layer.Start();
            Layer.Call("onCustomEvent", Map);
            Layer.Call("syncGameUserId", 42);
            Layer.Call("startHome");
            // Custom calls without support are dropped, not recorded.
            Assert.Empty(GameCustom.getInstance().calls);

            GameCustom.getInstance().supported.UnionWith(new[] { "onCustomEvent", "syncGameUserId", "startHome" });
            Layer.Call("onCustomEvent", Map);
            Layer.Call("syncGameUserId", 42);
            Layer.Call("startHome");
            // The int 42 reaches the plugin as it was passed and prints through ToString.
            Assert.Equal(new[] { "onCustomEvent=k:v", "syncGameUserId=42", "startHome" }, Calls(GameCustom.getInstance()));
        }

        [Fact]
        public void PurchaseCallsReachTheBillingPlugin()
        {
            Layer.Start();
            // Makes p1 a known billing plugin; p2 stays unknown.
            GameYAP.getInstance().pluginIds.Add("p1");
            Product known = new Product { yapplugid = "p1" };
            Product unknown = new Product { yapplugid = "p2" };

            // All flags false: the Item goes through as k:v with no plugin id, so no "@" follows.
            Layer.Call("yapForProduct", new object[] { false, false, false, new Item() });
            Layer.Call("yapForProduct", new object[] { true, true, false, known });
            // Flags given as strings are expected to give the same record as the call above,
            // although the second flag differs.
            Layer.Call("yapForProduct", new object[] { "True", "False", "False", known });
            // A product whose plugin id is not in pluginIds records nothing.
            Layer.Call("yapForProduct", new object[] { true, true, false, unknown });
            // getOrderId only reads orderIds in the module and records nothing.
            Layer.Call("getOrderId", "p1");
            Layer.Call("resetYapState");
            // These three are recorded without any support granted, each with an empty plugin id.
            Layer.Call("getProductDetails", "prod");
            Layer.Call("finishTranscationById", "t1");
            Layer.Call("getSkuDetails", "sku");

            Assert.Equal(new[] { "yapForProduct=k:v", "yapForProduct=yapplugid:p1@p1", "yapForProduct=yapplugid:p1@p1", "resetYapState", "getProductDetails=prod@", "finishTranscationById=t1@", "getSkuDetails=sku@" }, Calls(GameYAP.getInstance()));
        }

        [Fact]
        public void AdTrackingCallsReachTheTrackingPlugin()
        {
            Layer.Start();
            // Only these three need support; onRegister, onLogin and onPay reach the plugin
            // without it.
            GameAdTracking.getInstance().supported.UnionWith(new[] { "onLevelUp", "onStartToPay", "onCreateRole" });
            Layer.Call("onRegister", "u1");
            Layer.Call("onLogin", new Item());
            // onPay is expected to reach the plugin as onYap.
            Layer.Call("onPay", new Item());
            Layer.Call("onLevelUp", new Item());
            Layer.Call("onStartToPay", new Item());
            // A bare int is expected to arrive wrapped in a map under the key Role.
            Layer.Call("onCreateRole", 7);
            // Three tracking event calls follow, of which two are expected to be recorded, each as
            // an event named by the Role's eventID e1 and carrying its whole map.
            Layer.Call("OnAdTrackingEvent", new Role());
            Layer.Call("OnOverseaTrackingEvent", new Role());
            // Not restored here; the next Layer.Start sets the nation again.
            GameConfig.nation = eNation.OVERSEA;
            Layer.Call("OnOverseaTrackingEvent", new Role());

            Assert.Equal(new[] { "onRegister=u1", "onLogin=k:v", "onYap=k:v", "onLevelUp=k:v", "onStartToPay=k:v", "onCreateRole=Role:7", "e1=" + RoleMap, "e1=" + RoleMap }, Calls(GameAdTracking.getInstance()));
        }

        [Fact]
        public void ShareSocialAndAnalyticsCallsReachTheirPlugins()
        {
            Layer.Start();
            // The support set holds the plugin's webview names, which the game calls internal
            // panel.
            GameSocial.getInstance().supported.UnionWith(new[] { "facebookInvite", "setWebviewFrame", "closeFloatWebview", "openFloatWebview" });
            Layer.Call("share", new Role());
            Layer.Call("facebookInvite", new Item());
            // Only x, y, w and h of the Role's map are expected to reach setWebviewFrame.
            Layer.Call("setInternalPanelFrame", new Role());
            Layer.Call("closeFloatInternalPanel");
            Layer.Call("openFloatInternalPanel", "http://x");
            // Drops anything start-up may have recorded in analytics.
            GameAnalytics.getInstance().calls.Clear();
            // An object array is expected to split into the event name and its properties.
            Layer.Call("logEvent", new object[] { "ev", Map });
            Layer.Call("setUserId", "u1");
            // A user id given as an int is expected to be rejected: nothing is recorded and the
            // console gets a not Support message, which Log captures.
            string log = Layer.Log(() => Layer.Call("setUserId", 5));
            Layer.Call("setSuperProperties", Map);
            Layer.Call("setUser", new Item());

            Assert.Equal(new[] { "share=" + RoleMap }, Calls(GameShare.getInstance()));
            Assert.Equal(new[] { "facebookInvite=k:v", "setWebviewFrame=x:1;y:2;w:3;h:4", "closeFloatWebview", "openFloatWebview=http://x" }, Calls(GameSocial.getInstance()));
            Assert.Equal(new[] { "ev=k:v", "setUserId=u1", "setSuperProperties=k:v", "setUser=k:v" }, Calls(GameAnalytics.getInstance()));
            Assert.Contains("not Support setUserId", log);
        }

        [Fact]
        public void NativeResultsReachTheGameAsEvents()
        {
            Layer.Start();
            // Listens with one string argument on every GMsgID whose name starts with k;
            // kOppoActionLustenerResult is left out here because it carries an int and a string.
            foreach (GMsgID id in Enum.GetValues<GMsgID>().Where(id => id.ToString().StartsWith("k") && id != GMsgID.kOppoActionLustenerResult))
                Layer.Hear<string>(id);
            Layer.Hear<int, string>(GMsgID.kOppoActionLustenerResult);

            GameUser.getInstance().deliver((int)UserActionResultCode.kLoginSuccess, "{\"t\":\"x\"}");
            GameUser.getInstance().deliver(2001, "bind");
            // A user code with no mapping, 99, is expected to raise no message at all.
            GameUser.getInstance().deliver(99, "none");
            GameAnalytics.getInstance().deliver(1, "a");
            // One billing result raises three messages in order: the listener result with the raw
            // code (0 for InitSuccess), then a message for that code, then kOppoShowNtfAction; the
            // unknown code 99 gives kOppoShowNtfOrder instead.
            GameYAP.getInstance().deliver((int)OPPOAction.InitSuccess, "y");
            GameYAP.getInstance().deliver(99, "z");
            GameYAP.getInstance().deliver((int)OPPOAction.DarenCPSuccess, "d");
            GameShare.getInstance().deliver((int)ShareResultCode.kShareCancel, "s");
            // An unknown share code is expected to be reported as a share failure.
            GameShare.getInstance().deliver(99, "s2");
            // kSocialScores is expected to raise kSDKSocialFriendScore, and the unknown code 99
            // kSDKSocialReportScore.
            GameSocial.getInstance().deliver((int)SocialResultCode.kSocialScores, "o");
            GameSocial.getInstance().deliver(99, "o2");

            Assert.Equal(new[] { "kSDKLoginSucceed:{\"t\":\"x\"}", "kSDKBindInfoNtf:bind", "kSDKAnalyticsLoginFail:a",
                "kOppoActionLustenerResult:0,y", "kYAPOppoInitSucceed:y", "kOppoShowNtfAction:y", "kOppoActionLustenerResult:99,z", "kOppoShowNtfOrder:z",
                "kOppoActionLustenerResult:2,d", "kYAPOppoDarenCPSucceed:d", "kOppoShowNtfAction:d",
                "kSDKShareCancel:s", "kSDKShareFail:s2", "kSDKSocialFriendScore:o", "kSDKSocialReportScore:o2" }, Layer.Heard);

            // The callback component is found by name after start-up; a message carrying only msg
            // is expected to throw KeyNotFoundException.
            AnySDKCallback callback = GameObject.Find("GameSDKComponent").GetComponent<AnySDKCallback>();
            Assert.Throws<KeyNotFoundException>(() => callback.UserExternalCall("{\"msg\":\"m\"}"));
        }

        [Fact]
        public void BridgeQueriesStoreTheirResultsInSDKBridge()
        {
            // Host values go in hostSide because Layer.Start resets Game before calling it and
            // creates the start-up object after it; set before Start, Game.reset would drop them.
            Layer.Start(eNation.Nation_CN, () =>
            {
                Game.getInstance().customParam = "android|[NetAnalysis][pkg]";
                Game.getInstance().channelId = "ch1";
            });
            // The empty key is the default plugin, whose order id GetPayOrderID is expected to
            // read.
            GameYAP.getInstance().orderIds[""] = "o1";
            GameYAP.getInstance().supported.Add("getRegion");
            GameUser.getInstance().supported.UnionWith(new[] { "getToken", "getFacebookToken", "getFbID" });
            GameUser.getInstance().answers["getToken"] = "tok";
            GameUser.getInstance().answers["getFacebookToken"] = "fbtok";
            GameUser.getInstance().answers["getFbID"] = "fb1";
            // Sets the tag that GetGamePushTagState is expected to find; sports below is never
            // set.
            Layer.Call("GamePushSetTag", "news");

            // Each bridge query writes its answer into an SDKBridge static field, checked below.
            Bridger.Call("GetPayOrderID", null);
            Bridger.Call("GetUserToken", null);
            Bridger.Call("GetFaceBookToken", null);
            Bridger.Call("GetI17FacebookID", null);
            Bridger.Call("IsGameUserSupport", "getToken");
            Bridger.Call("IsGameIAPSupport", "getRegion");
            Bridger.Call("GetNetAnalysisPackageName", null);
            Bridger.Call("GetGamePushTagState", "news");

            Assert.Equal(("o1", "tok", "fbtok", "fb1"), (SDKBridge.strPayOrderID, SDKBridge.strUserToken, SDKBridge.strFacebookToken, SDKBridge.strI17FacebookID));
            Assert.True(SDKBridge.bIsGameUserSupport && SDKBridge.bIsGameIAPSupport && SDKBridge.bGamePushTagState);
            // From the custom param "android|[NetAnalysis][pkg]" the package name is expected to
            // be the part before "|" joined by "_" to the bracketed name after [NetAnalysis]:
            // android_pkg.
            Assert.Equal("android_pkg", SDKBridge.strtNetAnalysisPackageName);
            Assert.Equal(("ch1", "android|[NetAnalysis][pkg]"), (SDKInterface.Instance.GetChannelID(), SDKInterface.Instance.GetCustomParam()));

            // getRegion was supported but pay was not, and sports was never tagged.
            Bridger.Call("IsGameIAPSupport", "pay");
            Bridger.Call("GetGamePushTagState", "sports");
            Assert.False(SDKBridge.bIsGameIAPSupport || SDKBridge.bGamePushTagState);
        }

        [Fact]
        public void PushCallsKeepTagsAndReachThePushPlugin()
        {
            Layer.Start();
            // Start-up is expected to have created the push component and called startPush, so the
            // calls are not cleared here.
            GamePushComponent push = SDKMain.GetSDKComponent<GamePushComponent>();
            GamePush.getInstance().supported.Add("getRefreshToken");
            GamePush.getInstance().answers["getRefreshToken"] = "t1";

            Layer.Call("GamePushSetTag", "a");
            Layer.Call("GamePushDelTags", "b");
            Layer.Call("GamePushSetAlias", "me");
            // The native tag calls reach the plugin as setTags and delTags but are expected not to
            // change the kept tag state, so c reads false below.
            Layer.Call("GamePushSetTagNative", "c");
            Layer.Call("GamePushDelTagNative", "d");
            GamePush.getInstance().deliver((int)GamePush.GamePushMsgCode.MSG_RECV, "{\"title\":\"t\"}");

            // GetToken is expected to answer from getRefreshToken, which needs the support and the
            // answer set above.
            Assert.Equal("t1", push.GetToken());
            Assert.Equal(new[] { "startPush", "setTags=a", "delTags=b", "setAlias=me", "setTags=c", "delTags=d", "getRefreshToken" }, Calls(GamePush.getInstance()));
            Assert.True(push.GetTagState("a"));
            // b was only deleted and c was set only through the native call, so neither is kept as
            // set.
            Assert.False(push.GetTagState("b") || push.GetTagState("c"));
        }
    }
}
