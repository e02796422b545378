/*
 * Exposes SDK queries to the framework bridge under string names. Register binds each name to the
 * method of the same name, and most methods store their answer in a static SDKBridge field instead
 * of returning it, so the caller reads that field after the call. Values come from components
 * obtained through SDKMain.GetSDKComponent or from the game singletons. SDKCall forwards named
 * calls to SDKCallManager, where components such as GVoiceComponent register their handlers.
 */
using System;
using SDKPlatForm;

namespace SDKPlugins
{
    public class SDKInterface
    {
        private static SDKInterface instance;

        public static SDKInterface Instance
        {
            get
            {
                // Created on first access and reused afterwards.
                if (instance == null)
                {
                    instance = new SDKInterface();
                }

                return instance;
            }
        }

        public void Register()
        {
            // Every bound method takes one object argument. Only IsGameUserSupport,
            // GetGamePushTagState and IsGameIAPSupport read it, as a name via ToString.
            GFramework.Bridger.RegisterCall("GetPayOrderID", this.GetPayOrderID);
            GFramework.Bridger.RegisterCall("GetUserToken", this.GetUserToken);
            GFramework.Bridger.RegisterCall("GetFaceBookToken", this.GetFaceBookToken);
            GFramework.Bridger.RegisterCall("GetI17FacebookID", this.GetI17FacebookID);
            GFramework.Bridger.RegisterCall("IsGameUserSupport", this.IsGameUserSupport);
            GFramework.Bridger.RegisterCall("GetNetAnalysisPackageName", this.GetNetAnalysisPackageName);
            GFramework.Bridger.RegisterCall("GetGamePushTagState", this.GetGamePushTagState);
            GFramework.Bridger.RegisterCall("IsGameIAPSupport", this.IsGameIAPSupport);
        }

        // 获取渠道ID 
        public string GetChannelID()
        {
            return game.Game.getInstance().getChannelId();
        }

        // 获取PayOrderID的值
        public void GetPayOrderID(object arg)
        {
            // GetSDKComponent finds or creates the component, so the value comes from the same
            // shared instance that SDKMain initialized.
            SDKBridge.strPayOrderID = SDKMain.GetSDKComponent<AnySDKComponent>().GetPayOrderID();
        }

        // 获取用户Token 
        public void GetUserToken(object arg)
        {
            SDKBridge.strUserToken = SDKMain.GetSDKComponent<AnySDKComponent>().getToken();
        }


        //获取用户FaceBook Token
        public void GetFaceBookToken(object arg)
        {
            SDKBridge.strFacebookToken = SDKMain.GetSDKComponent<AnySDKComponent>().getFacebookToken();
        }

        // 获取用户facebookID
        public void GetI17FacebookID(object arg)
        {
            SDKBridge.strI17FacebookID = SDKMain.GetSDKComponent<AnySDKComponent>().GetI17FacebookID();
        }

        /// <summary>
        /// 检查GameUser是否支持
        /// </summary>
        /// <param name="arg">Func name.</param>
        public void IsGameUserSupport(object arg)
        {
            // arg names the function to check, e.g. "login" asks whether that function is
            // supported. The answer is left in SDKBridge.bIsGameUserSupport.
            SDKBridge.bIsGameUserSupport = game.GameUser.getInstance().isFunctionSupported(arg.ToString());
        }

        /// <summary>
        /// 检查GameIAP是否支持
        /// </summary>
        /// <param name="arg">Argument.</param>
        public void IsGameIAPSupport(object arg)
        {
            SDKBridge.bIsGameIAPSupport = game.GameYAP.getInstance().isFunctionSupported(arg.ToString());
        }

        // 获取网络监测包名
        public void GetNetAnalysisPackageName(object arg)
        {
            SDKBridge.strtNetAnalysisPackageName = SDKMain.GetSDKComponent<NetAnalysisComponent>().GetNetAnalysisPackageName();
        }

        /// <summary>
        /// 获取sdk的自定义参数
        /// </summary>
        public string GetCustomParam()
        {
            // Unlike the bridge methods, this returns its value directly. SDKMain.InitAnySDK reads
            // it to fill SDKConfig.dictParams.
            return game.Game.getInstance().getCustomParam();
        }

        // 获取推送的状态
        public void GetGamePushTagState(object arg)
        {
            // arg is the tag name, converted with ToString.
            SDKBridge.bGamePushTagState = SDKMain.GetSDKComponent<GamePushComponent>().GetTagState(arg.ToString());
        }

        /// <summary>
        /// 调用原生sdk方法
        /// </summary>
        public void SDKCall(string functionName, object arg)
        {
            // Example: SDKCall("Voice_StartRecord", 1) reaches GVoiceComponent.StartRecord with
            // channel 1.
            SDKCallManager.Call(functionName, arg);
        }
    }
}
