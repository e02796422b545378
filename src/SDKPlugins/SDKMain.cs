/*
 * Sets up the SDK components at startup in a fixed order and parses the SDK configuration strings.
 * Components are shared through GetSDKComponent, which finds or creates a GameObject named after
 * the component type. Each init step and later caller therefore uses one instance per type.
 * InitAnySDK must come first: it stores the AFID in SDKConfig, which InitSdkDeviceIds reads, and
 * fills SDKConfig.dictParams from the custom parameter string.
 */
using System;
using UnityEngine;
using SDKPlatForm;
using GFramework;
using LitJson;

namespace SDKPlugins
{
    public class SDKMain
    {
        /// <summary>
        /// Several steps only create their component. Unity lifecycle methods, such as
        /// GVoiceComponent.Start, then do the real setup.
        /// </summary>
        public void Initialization()
        {
            InitAnySDK();
            InitIxvovelSdkParam();
            InitBugly();
            InitGamePush();
            InitNetAnalysis();
            InitGVoice();
            InitPerfSight();
            InitUWAGPM();
            InitSdkDeviceIds();
            ParsePocoConfig();
        }

        // 初始化Any SDK
        private void InitAnySDK()
        {
            string strSDKConfigContent = GameUtils.ReadResourceText("sdkConfig");
            JsonData jsonRoot = JsonMapper.ToObject(strSDKConfigContent);
            // Reads the section for the current nation under ConfigAny, keyed by the enum value's
            // name.
            JsonData jsonAnyConfig = jsonRoot["ConfigAny"][GameConfig.nation.ToString()];
            string appKey = jsonAnyConfig["AppKey"].ToString();
            string appSecret = jsonAnyConfig["AppSecret"].ToString();
            string privatekey = jsonAnyConfig["PrivateKey"].ToString();

            AnySDKComponent anysdk = GetSDKComponent<AnySDKComponent>();
            anysdk.appKey = appKey;
            anysdk.strAppPS = appSecret;
            anysdk.strPK = privatekey;
            // The three credentials are set on the component before Init is called.
            anysdk.Init();

            SDKConfig.strAFID = anysdk.GetAFID();
            string paramContent = SDKInterface.Instance.GetCustomParam();
            ParseSDKCustomConfig(paramContent);
        }

        // 将游戏数据传递给Ixvovel天眼
        private void InitIxvovelSdkParam()
        {
            string strDeviceID = "";
            string strIDFA = "";
            string strAFID = "";
            string strKO = "";

            AnySDKComponent anysdk = GetSDKComponent<AnySDKComponent>();

            if (anysdk != null)
            {
                strDeviceID = GameConfig.strDeviceId;
                strIDFA = IOSUtils.GetiOSIDFA();
                strAFID = anysdk.GetAFID();
                strKO = SystemInfo.deviceUniqueIdentifier;

                SDKGameEventParam gameEventParam = new SDKGameEventParam();
                gameEventParam.eventType = "setDeviceInfo";
                // Four values joined by commas in the order device id, IDFA, AFID and Unity device
                // identifier, e.g. "d1,i1,a1,k1". An empty value still keeps its comma.
                gameEventParam.eventData = String.Format("{0},{1},{2},{3}", strDeviceID, strIDFA, strAFID, strKO);
                anysdk.submitGameEvent(gameEventParam);
            }
        }

        // 初始化Bugly
        private void InitBugly()
        {
            GetSDKComponent<BuglyCompnent>();
        }

        // 初始化推送
        private void InitGamePush()
        {
            GetSDKComponent<GamePushComponent>();
        }

        // 初始化网络监测
        private void InitNetAnalysis()
        {
            GetSDKComponent<NetAnalysisComponent>();
        }

        // 初始化文本聊天
        private void InitGVoice()
        {
            Debug.Log("InitGvoice");
            // Creating the component is enough, because its Start registers the Voice_ calls.
            GetSDKComponent<GVoiceComponent>();
        }

        /// <summary>
        /// 初始化监控
        /// </summary>
        private void InitPerfSight()
        {
            PerfSightComponent perfSightComponent = GetSDKComponent<PerfSightComponent>();
            // This component's calls are registered explicitly here, unlike the other components
            // created above.
            perfSightComponent.RegisterCallFunc();
        }

        /// <summary>
        /// 初始化监控
        /// </summary>
        private void InitUWAGPM()
        {
        }

        /// <summary>
        /// 初始化小鸡
        /// </summary>
        private void InitXiaoJi()
        {

        }

        /// <summary>
        /// 告诉sdk设备唯一标识
        /// </summary>
        private void InitSdkDeviceIds()
        {
            string tdid = GameConfig.strDeviceId;
            string idfa = GameConfig.strIDFA;
            // Reads the AFID cached by InitAnySDK, so this step must run after it.
            string afid = SDKConfig.strAFID;
            Debug.Log("InitSdkDeviceIds  tdid:" + tdid + " idfa:" + idfa + " afid:" + afid);

            SDKDeviceIdentifierParam deviceIdsParam = new SDKDeviceIdentifierParam();
            deviceIdsParam.tdid = tdid;
            deviceIdsParam.idfa = idfa;
            deviceIdsParam.afid = afid;
            // deviceid comes from Unity's identifier, while tdid comes from GameConfig.
            deviceIdsParam.deviceid = SystemInfo.deviceUniqueIdentifier;
            GetSDKComponent<AnySDKComponent>().setDeviceUniqueIdentifier(deviceIdsParam);
        }


        /// <summary>
        /// 执行Poco
        /// </summary>
        public void ParsePocoConfig()
        {
            string pocoConfig = GameUtils.ReadResourceText("pococonfig");
            PocoConfig.ParseData(pocoConfig);

            // The Poco object is created only when the config flag is exactly 1.
            if (PocoConfig.nRegisterPoco == 1)
            {
                GameObject goPoco = new GameObject("Poco");
                goPoco.AddComponent<PocoManager>();
            }
        }

        /// <summary>
        /// 解析sdk配置参数
        /// </summary>
        public void ParseSDKCustomConfig(string paramContent)
        {
            // Cleared first, so an empty string leaves no params, while strGameSDKConfigPlatForm
            // keeps its earlier value.
            SDKConfig.dictParams.Clear();
            if (!String.IsNullOrEmpty(paramContent))
            {
                // Worked example: "plat|[a][1][-][b][2]" gives platform "plat", then the pieces
                // "[a][1]" and "[b][2]", which become a=1 and b=2. Text after a second '|' is
                // ignored.
                string[] strAllParam = paramContent.Split(new char[] { '|' });
                if (strAllParam != null && strAllParam.Length > 0)
                {
                    SDKConfig.strGameSDKConfigPlatForm = strAllParam[0];
                    if (strAllParam.Length > 1)
                    {
                        string strParams = strAllParam[1];
                        string[] strEveryParam = strParams.Split(new string[] { "[-]" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int iParam = 0; iParam < strEveryParam.Length; iParam++)
                        {
                            string strOneParam = strEveryParam[iParam];
                            if (!String.IsNullOrEmpty(strOneParam))
                            {
                                // Empty pieces are dropped, so "[k][v]" yields {"k","v"}. A third
                                // piece is ignored and a lone piece is skipped. Keys and values
                                // therefore cannot contain '[', ']' or '|'.
                                string[] strOneParamKeyValue = strOneParam.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                                if (strOneParamKeyValue.Length >= 2)
                                {
                                    // A repeated key keeps its first value and only logs the
                                    // duplicate.
                                    if (!SDKConfig.dictParams.ContainsKey(strOneParamKeyValue[0]))
                                    {
                                        SDKConfig.dictParams.Add(strOneParamKeyValue[0], strOneParamKeyValue[1]);
                                    }
                                    else
                                    {
                                        Debug.Log("SDKConfig 配置了重复参数 : " + strOneParamKeyValue[0]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
            }
        }

        public static T GetSDKComponent<T>() where T : Component
        {
            Type type = typeof(T);
            // GameObject.Find matches active objects by name, e.g.
            // GetSDKComponent<GVoiceComponent>() looks for "GVoiceComponent". A found object
            // lacking the component gets it added.
            GameObject go = GameObject.Find(type.Name);
            if (go == null)
                go = new GameObject(type.Name);

            T t = go.GetComponent<T>();
            if (t == null)
            {
                t = go.AddComponent<T>();
            }
            return t;
        }

        public void OnApplicationPause(bool bPause)
        {
        }
    }
}
