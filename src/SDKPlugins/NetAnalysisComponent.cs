using UnityEngine;

namespace SDKPlugins
{
    class NetAnalysisComponent : MonoBehaviour
    {
        private bool isInitSdk = false;

        void Start ()
        {
			//初始化
            SDKPlatForm.SDKCallManager.RegisterCall("NetAnalysis_Regist", OnRegistSDK);
			//开始分析
			SDKPlatForm.SDKCallManager.RegisterCall("NetAnalysis_Analyse",OnAnalyse);
			//停止分析
	        SDKPlatForm.SDKCallManager.RegisterCall("NetAnalysis_Stop", OnStop);

        }

        public string GetNetAnalysisPackageName()
        {
            string strNetAnalysisPackageName = "";
            if(SDKConfig.dictParams.ContainsKey(GameStatisticsPlatform.Platform_NetAnalysisSdk))
            {
                strNetAnalysisPackageName = SDKConfig.dictParams[GameStatisticsPlatform.Platform_NetAnalysisSdk];
            }
            else
            {
                strNetAnalysisPackageName = "sgzj2-inland";
            }

            if (strNetAnalysisPackageName != null && strNetAnalysisPackageName != "")
            {
                string strpt = "android";
#if UNITY_IOS
                strpt = "iOS" ;
#endif
                return strpt + "_" + strNetAnalysisPackageName;
            }
            return null;
        }

        #region sdk命令接口
        private void OnRegistSDK(object arg)
		{
            object[] objArgs = (object[])arg;
            string appId		= objArgs[0].ToString();
			string appKey 		= objArgs[1].ToString();
			string openId 		= objArgs[2].ToString();
			string apptype 		= objArgs[3].ToString();
			string sdkVersion 	= objArgs[4].ToString();

            isInitSdk = true;
            NetAnalysisLib.RegistSDK(appId, appKey, openId, apptype, sdkVersion);
        }

		private void OnAnalyse(object arg)
		{
			if (isInitSdk) 
			{
				NetAnalysisLib.StartDetectNet();
			}
		}

		private void OnStop(object arg)
		{
			if (isInitSdk) 
			{
				NetAnalysisLib.StopDataCollection();
			}
		} 
        #endregion
    }
}
