/*
 * Declares delegates for SDK functions taking no argument or one argument, a manager interface
 * that calls functions by name and plugs them in under an SDK name, and a base class tracking one
 * SDK's initialisation state.
 */
using GFramework;
using UnityEngine;
using Framework;
namespace SDKPlatForm
{
    //自动注册功能定义
    public delegate void SDKFunc();
    public delegate void SDKFunc<T>(T obj);

    internal interface IPlatformSDKManager
    {
        void Call(string functionName);
        void Call<T>(string functionName, T obj);
        void PlugInFunc(string sdkName, string functionName, SDKFunc func);
        void PlugInFunc<T>(string sdkName, string functionName, SDKFunc<T> func);
    }

    #region//单个SDK初始化基类

    class SDKBaseComponent
    {
        public enum SDKInitState
        {
            InitNo,
            Initing,
            InitOver
        }

        protected string m_SDKName = "";
        protected SDKInitState CurrentState = SDKInitState.InitNo;

        protected IPlatformSDKManager m_sdkManager;
        protected MonoBehaviour GameObj;

        //初始化SDK
        public virtual void Init(MonoBehaviour gameobj, IPlatformSDKManager sdkManager)
        {
            // Init acts only from InitNo, so repeated calls while initialising or after success do
            // nothing.
            if (CurrentState != SDKInitState.InitNo)
                return;
            CurrentState = SDKInitState.Initing;
            m_sdkManager = sdkManager;
            GameObj = gameobj;
        }
        //初始化结果
        public virtual void InitResult(bool bSuccess)
        {
            // Success enables AddCallFunc; failure resets the state to InitNo and calls the
            // virtual Init again with the stored objects.
            if (bSuccess)
            {
                CurrentState = SDKInitState.InitOver;
                AddCallFunc();
            }
            else
            {
                CurrentState = SDKInitState.InitNo;
                Init(GameObj, m_sdkManager);
            }
        }
        //添加方法
        public virtual void AddCallFunc()
        {
        }


    }
    #endregion
}
