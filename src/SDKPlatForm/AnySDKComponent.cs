/*
 * Connects game code to a set of SDK module singletons. Init first initialises Game with the three
 * key fields and a login server address. It then creates a GameObject carrying an AnySDKCallback
 * and sets it as listener of the user, payment, share, social and analytics modules, registers
 * named handlers with SDKCallManager, and finally reports the device identifier to analytics. Each
 * handler takes one object argument, usually checks that its module supports the function, and
 * forwards the argument as a string map (often built by the reflection-based ObjectToMap) or a
 * single string inside a GameParam. The handlers are reachable by name only after Init has run.
 */
using game;
using GFramework;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace SDKPlatForm
{
    class AnySDKComponent : MonoBehaviour
    {
        /// <summary>
        /// These three values are read only inside Init, where they go to Game.init, so they must
        /// hold their values before Init is called.
        /// </summary>
        public string appKey;
        public string strAppPS;
        public string strPK;
		/// <summary>
		/// Passed to Game.init as its fourth argument, after the three key fields.
		/// </summary>
		string oauthLoginServer = "http://oauth.gamesdk.com/api/OauthLoginDemo/Login.php";
        bool bSoutheastAsiaChannel = false;

        #region res
        /// <summary>
        /// Only logs; none of the SDK setup happens here, so something must call Init explicitly.
        /// </summary>
        void Start()
        {
            Debug.Log("AnySDKComponent on start!");
        }


		public void Init()
		{
            Debug.LogFormat("AppKey:{0}", appKey);


            // Game.init runs first, then InitCallback sets the listeners and fills the name table,
            // and the device id is sent to analytics last.
            Game.getInstance().init(this.appKey, this.strAppPS, this.strPK, this.oauthLoginServer);
			this.InitCallback();

            //设备唯一ID
            string deviceID =  SystemInfo.deviceUniqueIdentifier;
            // The Unity device identifier is wrapped in a GameParam and passed to the analytics
            // module under the name setAnalyticsDeviceId.
            var param = new GameParam(deviceID);
            GameAnalytics.getInstance().callFuncWithParam("setAnalyticsDeviceId", param);
        }

        /// <summary>
        /// RegisterCallFunc runs on every call, while RegisterCallBack acts only on the first one,
        /// as described below.
        /// </summary>
        void InitCallback()
		{
			RegisterCallBack();
			RegisterCallFunc();
        }

        //关联 Callback 回调引擎用的代理
        public void RegisterCallBack()
        {
            // If an object named GameSDKComponent already exists, the method returns without
            // touching any listener, so listeners are set only by the call that creates the
            // object.
            var callBackObj = GameObject.Find("GameSDKComponent");
            if (callBackObj == null)
            {
                callBackObj = new GameObject("GameSDKComponent");
                // A freshly created GameObject carries no AnySDKCallback yet, so this lookup
                // returns null and the add branch below always runs.
                var AnySdkCallBack = callBackObj.GetComponent<AnySDKCallback>();

                if (AnySdkCallBack == null)
                {
                    AnySdkCallBack = callBackObj.AddComponent<AnySDKCallback>();

                    //设置到各模块listener
                    GameUser.getInstance().setListener(AnySdkCallBack, "UserExternalCall");     //设置登录SDK回调事件
                    // Every module shares the one AnySDKCallback, and each gets its own method
                    // name string so its callbacks arrive separately.
                    GameYAP.getInstance().setListener(AnySdkCallBack, "YAPExternalCall");           //设置支付SDK回调事件
                    GameShare.getInstance().setListener(AnySdkCallBack, "ShareExternalCall");       // 分享SDK
                    GameSocial.getInstance().setListener(AnySdkCallBack, "SocialExternalCall");
                    GameAnalytics.getInstance().setListener(AnySdkCallBack, "AnalyticsExternalCall");
                }
            }
        }


        //关联 Call 实际调用的函数
        public void RegisterCallFunc()
        {
			#region user login
			// Keys are the names callers pass to SDKCallManager, and several differ from the
			// handler names. For example, "bindAccount" runs OnBindAccount, and "onPay" runs
			// onPay, which reports through the tracker's onYap. Every handler takes a single
			// object argument.
			SDKCallManager.RegisterCall("login", login);
            SDKCallManager.RegisterCall("getRegion", GetRegion);
            SDKCallManager.RegisterCall("switchLanguage", switchLanguage);
            SDKCallManager.RegisterCall("setAddictionSwitch", SetAddictionSwitch);
            SDKCallManager.RegisterCall("antiAddictionQuery", AntiAddictionQuery);
            SDKCallManager.RegisterCall("loginWithParam", loginWithParam);
            SDKCallManager.RegisterCall("logout", logout);
            SDKCallManager.RegisterCall("enterPlatForm", enterPlatForm);
            SDKCallManager.RegisterCall("showToolBar", showToolBar);
            SDKCallManager.RegisterCall("hideToolBar", hideToolBar);
            SDKCallManager.RegisterCall("accountSwitch", accountSwitch);
            SDKCallManager.RegisterCall("exit", exit);
            SDKCallManager.RegisterCall("pause", pause);
            SDKCallManager.RegisterCall("realNameRegister", realNameRegister);
            SDKCallManager.RegisterCall("submitLoginGameRole", submitLoginGameRole);
            SDKCallManager.RegisterCall("setDeviceUniqueIdentifier", setDeviceUniqueIdentifier);
            SDKCallManager.RegisterCall("onCustomEvent", OnCustomEvent);
            SDKCallManager.RegisterCall("submitGameEvent", submitGameEvent);
            SDKCallManager.RegisterCall("bindAccount", OnBindAccount);
            SDKCallManager.RegisterCall("getBindInfo", getBindInfo);
            SDKCallManager.RegisterCall("syncGameUserId", OnSyncGameUserId);
            SDKCallManager.RegisterCall("startHome", OnStartHome);
            SDKCallManager.RegisterCall("yapForProduct", yapForProduct);
            SDKCallManager.RegisterCall("getOrderId", getOrderId);
            SDKCallManager.RegisterCall("resetYapState", resetYapState);
            SDKCallManager.RegisterCall("getProductDetails", getProductDetails);
            SDKCallManager.RegisterCall("finishTranscationById", OnFinishTranscationById);
            SDKCallManager.RegisterCall("getSkuDetails", OnGetSkuDetails);

            #endregion
            #region adtracking
            // Ad tracking events; most of these handlers wrap their body in try/catch and only log
            // failures.
            SDKCallManager.RegisterCall("onRegister", onRegister);
            SDKCallManager.RegisterCall("onLogin", onLogin);
            SDKCallManager.RegisterCall("onPay", onPay);
            SDKCallManager.RegisterCall("onLevelUp", onLevelUp);
            SDKCallManager.RegisterCall("onCreateRole", onCreateRole);
            SDKCallManager.RegisterCall("onStartToPay", onStartToPay);
            SDKCallManager.RegisterCall("OnAdTrackingEvent", OnAdTrackingEvent);        //WAP 调用上报接口
            SDKCallManager.RegisterCall("OnOverseaTrackingEvent", OnOverseaTrackingEvent);//海外渠道客户端统一上报接口
            #endregion
            #region social
            SDKCallManager.RegisterCall("share", share);
            SDKCallManager.RegisterCall("facebookInvite", facebookInvite);
            SDKCallManager.RegisterCall("userCenter", OnUserCenter);
            SDKCallManager.RegisterCall("setInternalPanelFrame", OnSetInternalPanelFrame);
            SDKCallManager.RegisterCall("closeFloatInternalPanel", OnCloseFloatInternalPanel);
            SDKCallManager.RegisterCall("openFloatInternalPanel", OnOpenFloatInternalPanel);


            #endregion
            #region ThinkingData
            // These four names route to the analytics module rather than to the user module.
            SDKCallManager.RegisterCall("logEvent", OnThinkData_logEvent);
            SDKCallManager.RegisterCall("setUserId", OnThinkData_setUserId);
            SDKCallManager.RegisterCall("setSuperProperties", OnThinkData_setSuperProperties);
            SDKCallManager.RegisterCall("setUser", OnThinkData_setUser);
            #endregion

        }

        /// <summary>
        /// The argument is ignored; the module receives a null parameter.
        /// </summary>
        public void OnCloseFloatInternalPanel(System.Object arg)
        {
            if (GameSocial.getInstance().isFunctionSupported("closeFloatWebview"))
            {

                GameSocial.getInstance().callFuncWithParam("closeFloatWebview",null);
            }
        }

        public void OnOpenFloatInternalPanel(System.Object arg)
        {
            if (arg == null)
                return;
            if (GameSocial.getInstance().isFunctionSupported("openFloatWebview"))
            {
                // The argument's ToString value becomes the single string parameter, so a string
                // URL passes through unchanged.
                string strUrl = arg.ToString();
                var p = new GameParam(strUrl);

                GameSocial.getInstance().callFuncWithParam("openFloatWebview", p);
            }
        }

        public void OnSetInternalPanelFrame(System.Object arg)
        {
            if (arg == null)
                return;

            if (GameSocial.getInstance().isFunctionSupported("setWebviewFrame"))
            {
                // ObjectToMap collects x, y, w and h from the argument's fields, properties or
                // nested string maps. If any of the four is missing, the indexer throws and
                // nothing is sent. Other keys are dropped; for example, {x=0, y=0, w=320, h=480,
                // z=1} forwards only the first four, as strings.
                Dictionary<string, string> data = this.ObjectToMap(arg);
                var datapair = new Dictionary<string, string>();
                datapair.Add("x", data["x"]);
                datapair.Add("y", data["y"]);
                datapair.Add("w", data["w"]);
                datapair.Add("h", data["h"]);
                var p = new GameParam(datapair);
                GameSocial.getInstance().callFuncWithParam("setWebviewFrame", p);
            }
        }

        public void share(System.Object arg)
        {

            if (arg == null)
                return ;
            // The whole reflected map goes to the share module with no support check or key
            // filtering.
            var dic = ObjectToMap(arg);
            GameShare.getInstance().share(dic);
        }

        public void facebookInvite(System.Object arg)
        {
            // Support is checked before the null test, so an unsupported module returns early even
            // for valid input.
            if (!GameSocial.getInstance().isFunctionSupported("facebookInvite"))
                return;
            if (arg == null)
                return ;
            Dictionary<string, string> dic = ObjectToMap(arg);
            var param = new GameParam(dic);
            GameSocial.getInstance().callFuncWithParam("facebookInvite", param);
        }

        #endregion
        public void OnThinkData_logEvent(System.Object arg)
        {
            if (arg == null)
                return;

            // The argument must be an object array with the event name string at index 0 and a
            // string map at index 1. A wrong cast or a short array throws here with no catch. A
            // second element that is not a Dictionary<string, string> becomes null properties
            // through the as cast.
            var param = (object[])arg;
            string eventName = (string)param[0];
            var properties =param[1] as Dictionary<string, string>;

            GameAnalytics.getInstance().logEvent(eventName, properties);
        }

        public void OnThinkData_setUserId(System.Object arg)
        {
            if (arg == null)
                return;
            try
            {
                // A non-string argument throws an invalid cast here; the catch logs it with the
                // same not-supported message as a real module failure.
                var param = new GameParam((string)arg);
                GameAnalytics.getInstance().callFuncWithParam("setUserId", param);

            }catch(Exception e)
            {
                LSLog.Log(LSLogTag.LOG_SDKCALL, "[SDKCALL] [ThinkingData] not Support setUserId");
                Debug.LogException(e);
            }
        }

        public void OnThinkData_setSuperProperties(System.Object arg)
        {
            if (arg == null)
                return;

            try
            {
                // Unlike setUser, this needs an actual Dictionary<string, string>; any other type
                // becomes null through as, rather than throwing.
                var param = arg as Dictionary<string, string>;
                var pa = new GameParam(param);
                GameAnalytics.getInstance().callFuncWithParam("setSuperProperties", pa);

            }
            catch (Exception e)
            {
                 LSLog.Log(LSLogTag.LOG_SDKCALL, "[SDKCALL] [ThinkingData] not Support  setSuperProperties");
                Debug.LogException(e);
            }
        }

        public void OnThinkData_setUser(System.Object arg)
        {
            if (arg == null)
                return;

            try
            {
                // Any object works here, since ObjectToMap turns its fields and properties into
                // string entries.
                var param = ObjectToMap(arg);
                var pa = new GameParam(param);
                GameAnalytics.getInstance().callFuncWithParam("setUser", pa);

            }
            catch (Exception e)
            {
                 LSLog.Log(LSLogTag.LOG_SDKCALL, "[SDKCALL] [ThinkingData] not Support  setUser");

                Debug.LogException(e);
            }
        }
        #region I17ID

        public string getFacebookToken()
        {
            
            // When the user module lacks the function, a fixed message string is returned in place
            // of a token, so callers cannot detect failure by checking for null or empty.
            if (GameUser.getInstance().isFunctionSupported("getFacebookToken"))
            {
                return GameUser.getInstance().callStringFuncWithParam("getFacebookToken", null);
            }
            else
                return "不支持getFacebookToken";
        }
        public string GetI17FacebookID()
        {
            // Same pattern as the method above: a fixed English message, not null, signals that
            // the function is unsupported.
            if (GameUser.getInstance().isFunctionSupported("getFbID"))
            {
                return GameUser.getInstance().callStringFuncWithParam("getFbID", null);
            }
            return "not support getFbID";
        }

        bool IsTaiwan()
        {
            return GameConfig.nation == eNation.JP;
        }

        bool IsOversea()
        {
            // Among the shown handlers, only OnOverseaTrackingEvent uses this check; it drops
            // events unless nation is OVERSEA.
            return GameConfig.nation == eNation.OVERSEA;
        }
        #endregion

        #region AdTracking 

        public void onRegister(System.Object userID)
        {
            try
            {
                // A null userID throws on ToString; the catch only logs, so the register event is
                // not reported.
                GameAdTracking.getInstance().onRegister(userID.ToString());
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

        }

        // arg : {level,uid}
        public void onLogin(System.Object arg)
        {
            try
            {
                // A null argument yields an empty map (with an error log), and the login event is
                // still reported.
                Dictionary<string, string> data = ObjectToMap(arg);
                GameAdTracking.getInstance().onLogin(data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // arg : {amount,paymethod}
        public void onPay(System.Object arg)
        {
            try
            {
                Dictionary<string, string> data = ObjectToMap(arg);
                // Pay events go to the tracker's onYap method.
                GameAdTracking.getInstance().onYap(data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // arg : {ServerID,RoleID,RoleName,RoleLevel}
        public void onLevelUp(System.Object arg)
        {
            try
            {
                // An unsupported tracker skips the event before the argument is converted; the
                // same check guards onStartToPay and onCreateRole.
                if (!GameAdTracking.getInstance().isFunctionSupported("onLevelUp"))
                    return;
                Dictionary<string, string> data = ObjectToMap(arg);
                GameAdTracking.getInstance().trackEvent("onLevelUp", data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // arg : {ProductName}
        public void onStartToPay(System.Object arg)
        {
            try
            {
                if (!GameAdTracking.getInstance().isFunctionSupported("onStartToPay"))
                    return;
                Dictionary<string, string> data = ObjectToMap(arg);
                GameAdTracking.getInstance().trackEvent("onStartToPay", data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // arg : roleID
        public void onCreateRole(System.Object arg)
        {
            try
            {
                if (!GameAdTracking.getInstance().isFunctionSupported("onCreateRole"))
                    return;
                Dictionary<string, string> data = new Dictionary<string, string>();
                // The argument's text becomes the single Role entry, so 1001 gives {Role: "1001"};
                // a null argument throws and is only logged.
                data["Role"] = arg.ToString();
                GameAdTracking.getInstance().trackEvent("onCreateRole", data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        
        public void OnAdTrackingEvent(System.Object arg)
        {
            if (arg == null)
                return;
            Dictionary<string, string> data = ObjectToMap(arg);
            // eventID names the event and also stays inside the map sent as its properties. For
            // example, {eventID: "buy", amount: "6"} calls trackEvent("buy") with both entries. A
            // missing eventID throws to the caller, since there is no catch here.
            GameAdTracking.getInstance().trackEvent(data["eventID"], data);
        }

        public void OnOverseaTrackingEvent(System.Object arg)
        {
            if (arg == null)
                return;
            // This behaves like OnAdTrackingEvent, except that events are dropped unless IsOversea
            // holds.
            if (IsOversea())
            {
                Dictionary<string, string> data = ObjectToMap(arg);
                GameAdTracking.getInstance().trackEvent(data["eventID"], data);
            }
        }

        public string GetAFID()
        {
            //只针对印尼使用
            string AFID = "";
            if (GameAdTracking.getInstance().isFunctionSupported("getAppsFlyerUID"))
            {
                AFID = GameAdTracking.getInstance().callStringFuncWithParam("getAppsFlyerUID", null);
            }
            // A null from the tracker is turned into an empty string, so callers always get a
            // non-null value.
            return string.IsNullOrEmpty(AFID) ? "" : AFID;
        }
        #endregion
        #region user
        // 登陆游戏
        public void login(System.Object arg)
        {

            // The argument is ignored; a login with a map goes through loginWithParam.
            GameUser.getInstance().login();
        }

        public void SetAddictionSwitch(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("setAddictionSwitch"))
            {
                // This requires an exact Dictionary<string, string>; a null or any other type only
                // logs an error. ObjectToMap is not used here.
                if (arg is Dictionary<string, string>)
                {
                    Dictionary<string, string> get = (Dictionary<string, string>)arg;
                    var param = new GameParam(get);
                    GameUser.getInstance().callFuncWithParam("setAddictionSwitch", param);
                }
                else
                {
                    Debug.LogError("SetAddictionSwitch 调用参数格式错误");
                }
            }
        }

        public void AntiAddictionQuery(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("antiAddictionQuery"))
            {

                // Null is a valid input and sends the query without a parameter; a map is
                // forwarded; anything else logs an error.
                if (arg == null)
                {
                    //不需要参数
                    GameUser.getInstance().callFuncWithParam("antiAddictionQuery", null);
                }

                else if (arg is Dictionary<string, string>)
                {
                    Dictionary<string, string> get = (Dictionary<string, string>)arg;
                    var param = new GameParam(get);
                    GameUser.getInstance().callFuncWithParam("antiAddictionQuery", param);
                }
                else
                {
                    Debug.LogError("[SDKCALL][AnySDK]AntiAddictionQuery 调用参数格式错误");
                }
            }
        }
               

        public void loginWithParam(System.Object arg)
        {

            if (arg != null)
            {
                // A non-null argument of another type is ignored without any log; only a null
                // argument logs.
                if (arg is Dictionary<string, string>)
                {
                    Dictionary<string, string> get = (Dictionary<string, string>)arg;
                    GameUser.getInstance().login(get);
                }
            }
            else
            {
                UnityEngine.Debug.Log("[SDKCALL][AnySDK]login param error : SDKLoginExtParam is null!");
            }
        }

        public void switchLanguage(System.Object arg)
        {

            if (arg != null)
            {
                // The cast requires a string; any other type throws to the caller.
                var param = new GameParam((string)arg);

                GameUser.getInstance().callFuncWithParam("switchLanguage", param);
            }
            else
            {
                UnityEngine.Debug.Log("[SDKCALL][AnySDK]switchLanguage error : switchLanguage params is null!");
            }
        }

        //under layer SDK like SEA,is not support
        public void GetRegion(System.Object arg)
        {
            // The payment module is queried with an empty string as the extra third argument;
            // nothing is returned to the caller here.
            if (GameYAP.getInstance().isFunctionSupported("getRegion", ""))
            {
                GameYAP.getInstance().callFuncWithParam("getRegion", null, "");
            }
            else
                UnityEngine.Debug.Log("GetRegion : Function is not support");

        }


        public void logout(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("logout"))
            {
                GameUser.getInstance().callFuncWithParam("logout", null);
            }
        }

        public void enterPlatForm(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("enterPlatform"))
            {
                GameUser.getInstance().callFuncWithParam("enterPlatform", null);
            }
        }

        public void showToolBar(System.Object arg)
        {
            // The argument is ignored; the module always gets GameParam(3), which is built even
            // when the call is then skipped.
            var param = new GameParam(3);

            if (GameUser.getInstance().isFunctionSupported("showToolBar"))
            {

                GameUser.getInstance().callFuncWithParam("showToolBar", param);
            }
        }

        public void hideToolBar(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("hideToolBar"))
            {
                GameUser.getInstance().callFuncWithParam("hideToolBar", null);
            }
        }

        public void accountSwitch(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("accountSwitch"))
            {
                GameUser.getInstance().callFuncWithParam("accountSwitch", null);
            }
        }
        public void OnUserCenter(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("userCenter"))
            {
                GameUtils.Log("[SDKCALL][AnySDK]userCenter");
                GameUser.getInstance().callFuncWithParam("userCenter", null);
            }
        }
        public void exit(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("exit"))
            {
                GameUser.getInstance().callFuncWithParam("exit", null);
            }
            else
            {
                // When the user module has no exit function, the application quits directly.
                Application.Quit();
            }
        }

        public void pause(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("pause"))
            {
                GameUser.getInstance().callFuncWithParam("pause", null);
            }
        }

        public void realNameRegister(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("realNameRegister"))
            {
                GameUser.getInstance().callFuncWithParam("realNameRegister", null);
            }
        }


        public void submitLoginGameRole(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("submitLoginGameRole"))
            {
                // A null argument is skipped silently instead of sending an empty map;
                // setDeviceUniqueIdentifier below does the same.
                if (arg != null)
                {
                    Dictionary<string, string> dic = ObjectToMap(arg);
                    var param = new GameParam(dic);
                    GameUser.getInstance().callFuncWithParam("submitLoginGameRole", param);
                }

            }
        }

        public void setDeviceUniqueIdentifier (System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("setDeviceUniqueIdentifier"))
            {
                if (arg != null)
                {
                    Dictionary<string, string> dic = ObjectToMap(arg);
                    var param = new GameParam(dic);
                    GameUser.getInstance().callFuncWithParam("setDeviceUniqueIdentifier", param);
                }
            }
        }

        public void submitGameEvent(System.Object arg)
        {
            if (GameUser.getInstance().isFunctionSupported("submitGameEvent"))
            {
                // A null arg gives an empty map, and the call still goes out.
                Dictionary<string, string> dic = this.ObjectToMap(arg);
                var param = new GameParam(dic);
                // The reflected map is logged before the call.
                LSLog.Log(LSLogTag.LOG_SDKCALL, "[SDKCALL][AnySDK]submitGameEvent" +param.getStrMapValue());
                GameUser.getInstance().callFuncWithParam("submitGameEvent",param);
            }
            else
            {
                LSLog.Log(LSLogTag.LOG_SDKCALL, "[SDKCALL][AnySDK]submitGameEvent Function is not support");
            }
        }

        public void OnBindAccount(System.Object arg)
        {
            // There is no support check, and the argument is ignored; getBindInfo below behaves
            // the same way.
            GameUser.getInstance().callFuncWithParam("bindAccount", null);
        }

        public void getBindInfo(System.Object arg)
        {
            GameUser.getInstance().callFuncWithParam("getBindInfo", null);

        }

        public void OnCustomEvent(System.Object arg)
        {
            if (GameCustom.getInstance().isFunctionSupported("onCustomEvent"))
            {
                // Hard cast: a non-map argument throws here, while a null casts to null and is
                // passed on.
                Dictionary<string, string> dic = (Dictionary<string, string>)arg;
                var param = new GameParam(dic);
                GameCustom.getInstance().callFuncWithParam("onCustomEvent", param);
            }
        }
        public void OnSyncGameUserId(System.Object arg)
        {
            // The parameter is built before the support check, so a null argument throws even when
            // the function is unsupported.
            var param = new GameParam(arg.ToString());
            if (GameCustom.getInstance().isFunctionSupported("syncGameUserId"))
            {
                GameCustom.getInstance().callFuncWithParam("syncGameUserId", param);
            }

        }
        public void OnStartHome(System.Object arg)
        {
            if (GameCustom.getInstance().isFunctionSupported("startHome"))
            {
                GameCustom.getInstance().callFuncWithParam("startHome", null);
            }
        }

        #endregion

        #region pay

        //arg : userConfirm, unityReady, switch, paurams

        public void yapForProduct(System.Object arg)
        {
            if (arg == null)
                return;

            // Expects four elements. The first three are userConfirm, unityReady and a third flag,
            // each a value whose text parses as a boolean ("True" or "false" in any case); the
            // fourth is the order object. Text that does not parse throws a FormatException, and
            // nothing here catches it.
            var parms = (object[])arg;

            bool userConfirm = Convert.ToBoolean(parms[0].ToString());
            bool unityReady = Convert.ToBoolean(parms[1].ToString());
            bool usedefpluginId = Convert.ToBoolean(parms[2].ToString());

            // The fourth element is flattened into the order map sent to the payment module.
            Dictionary<string, string> data = ObjectToMap(parms[3]);

            // AnysdK 支持的插件id
            List<string> pluginlist = GameYAP.getInstance().getPluginId();

            // Without user confirmation, the order goes to the default plugin. With confirmation,
            // the map needs a yapplugid entry naming a plugin listed by getPluginId; both inner
            // branches act the same. For example, {true, true, false, order with yapplugid "p1"}
            // pays through p1 only if p1 is listed. An unlisted id sends nothing, and a missing
            // key throws.
            if (!userConfirm)
            {
                GameYAP.getInstance().yapForProduct(data);
            }
            else
            {
                if (unityReady)
                {
                    //unity 显示弹窗选择的渠道

                    var plugid = data["yapplugid"];

                    if (plugid != null && pluginlist.Contains(plugid))
                    {
                        GameYAP.getInstance().yapForProduct(data, plugid);
                    }
                }
                else
                {
                    //unity 显示单一渠道

                    var plugid = data["yapplugid"];

                    if (plugid != null && pluginlist.Contains(plugid))
                    {
                        GameYAP.getInstance().yapForProduct(data, plugid);
                    }
                }
            }
        }

        public void getOrderId(System.Object pluginId)
        {
            string order = null;
            // A null id asks the default plugin; the order found is stored in SDKBridge.strPayOrderID.
            if (pluginId == null)
            {
                order = GameYAP.getInstance().getOrderId();
            }
            else
            {
                order = GameYAP.getInstance().getOrderId(pluginId.ToString());
            }
            // Overwritten on every call with whatever the payment module returned, including null.
            SDKPlugins.SDKBridge.strPayOrderID = order;

        }

        public string GetPayOrderID()
        {
            // Reads the default plugin's order id directly, without storing it in SDKBridge.
            return GameYAP.getInstance().getOrderId();
        }

        //不论是音速支付中断后续操作，还是闪电支付先走 fun status=0 回调后走的操作参数。
        //这个函数的作用是当前商品支付流程中支付事件结束（fun status = 1）商品的交易完成一个循环
        //可重新开始的支付商品发起请求。
        public void resetYapState(System.Object arg)
        {
            // The argument is ignored.
            GameYAP.getInstance().resetYapState();

        }

        private void getProductDetails(System.Object arg)
        {
            // These three private handlers are reached only through the delegates registered
            // above. Each sends arg.ToString() with an empty third argument, so a null argument
            // throws.
            GameYAP.getInstance().callFuncWithParam("getProductDetails", new GameParam(arg.ToString()), "");
        }

        private void OnFinishTranscationById(System.Object arg)
        {
            if (GameYAP.getInstance() != null)
            {
                GameYAP.getInstance().callFuncWithParam("finishTranscationById", new GameParam(arg.ToString()), "");
            }

        }

        private void OnGetSkuDetails(System.Object arg)
        {
            GameYAP.getInstance().callFuncWithParam("getSkuDetails", new GameParam(arg.ToString()), "");
        }


        #endregion

        #region userdata

        public string getToken()
        {
            if (GameUser.getInstance().isFunctionSupported("getToken"))
            {
                return GameUser.getInstance().callStringFuncWithParam("getToken", null);
            }
            else
            {
                // As in the other getters, a fixed message replaces the token when the function is
                // unsupported.
                return "not support getToken";
            }
        }

        #endregion

        #region ObjectToMap

        /// <summary>
        /// Flattens any object into a string map by reflection. Every field (public or not,
        /// instance or static) and then every property becomes an entry named after it, holding its
        /// ToString value or null. A member holding a Dictionary&lt;string, string&gt; is merged
        /// entry by entry instead of being added under its own name. The first value written for a
        /// key wins, and later duplicates are skipped. A null argument logs an error and returns an
        /// empty map.
        /// </summary>
        public Dictionary<string, string> ObjectToMap(System.Object o)
        {
            if (o == null)
            {
                Debug.LogError("ObjectToMap: object is null");
                return new Dictionary<string, string>();
            }
            Dictionary<string, string> data = new Dictionary<string, string>();
            var t = o.GetType();
            var fields = t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);

            foreach (var field in fields)
            {
                // For example, reading field level = 10 first and then field ext = {uid: 7, level:
                // 99} gives {level: 10, uid: 7}. Had ext come first, level would be 99 and the
                // level field would be skipped. Reflection gives no fixed field order, so the
                // result for overlapping keys depends on it.
                if (!data.ContainsKey(field.Name))
                {
                    var val = field.GetValue(o);
                    if (val != null && val is Dictionary<string, string>)
                    {
                        Dictionary<string, string> dic = val as Dictionary<string, string>;
                        foreach (KeyValuePair<string, string> keyValue in dic)
                        {
                            if (!data.ContainsKey(keyValue.Key))
                            {
                                data.Add(keyValue.Key, keyValue.Value);
                            }
                        }
                    }
                    else
                    {
                        string strVal = null;
                        if (val != null)
                            strVal = val.ToString();
                        // Null member values are stored as null entries, not skipped.
                        data.Add(field.Name, strVal);
                    }
                }
            }
            // Properties are read after all fields, so a property whose name is already a key is
            // skipped and its getter is never called.
            var properties = t.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            foreach (var property in properties)
            {
                if (!data.ContainsKey(property.Name))
                {
                    // No index arguments are passed, so an indexed property would throw here.
                    var val = property.GetValue(o, null);
                    if (val != null && val is Dictionary<string, string>)
                    {
                        Dictionary<string, string> dic = val as Dictionary<string, string>;
                        foreach (KeyValuePair<string, string> keyValue in dic)
                        {
                            if (!data.ContainsKey(keyValue.Key))
                            {
                                data.Add(keyValue.Key, keyValue.Value);
                            }
                        }
                    }
                    else
                    {
                        string strVal = null;
                        if (val != null)
                            strVal = val.ToString();
                        data.Add(property.Name, strVal);
                    }
                }
            }


            return data;
        }

        #endregion

    }
}
