/*
 * Connects the game's push service to SDKCallManager commands and keeps a local record of which
 * tags are subscribed. Start sets this component as the native listener, starts push and only then
 * registers five commands, so nothing is registered when GamePush has no instance. The tag
 * commands save a 1 or 0 under "pushTag_<tag>" in PlayerPrefs before forwarding to the native
 * calls, and GetTagState reads that record back. The native calls run only while anyValid holds,
 * and incoming push data arrives through PushExternalCall, whose name Start hands to the listener.
 */
using UnityEngine;

namespace SDKPlugins
{
    class GamePushComponent : MonoBehaviour
    {
        private bool isAnyInitOK = false;
        /// <summary>
        /// Evaluated on every call rather than cached, so commands are dropped if the instance has
        /// gone or Start has not reached the point of setting isAnyInitOK.
        /// </summary>
        private bool anyValid { get { return game.GamePush.getInstance() != null && isAnyInitOK; } }

        void Start ()
        {
            if (game.GamePush.getInstance() == null) return;
            game.GamePush.getInstance().setListener(this, "PushExternalCall");
            game.GamePush.getInstance().startPush();
            isAnyInitOK = true;

            SDKPlatForm.SDKCallManager.RegisterCall("GamePushSetTag", SetTag);
            SDKPlatForm.SDKCallManager.RegisterCall("GamePushSetAlias", SetAlias);
            SDKPlatForm.SDKCallManager.RegisterCall("GamePushDelTags", DelTags);
            SDKPlatForm.SDKCallManager.RegisterCall("GamePushSetTagNative", SetTagNative);
            SDKPlatForm.SDKCallManager.RegisterCall("GamePushDelTagNative", DelTagNative);
        }

        #region sdk命令接口
        public void SetAlias(object arg)
        {
            // ToString runs before the anyValid check, so a null argument throws even when push is
            // inactive.
            string alias = arg.ToString();
            if (anyValid)
            {
                game.GamePush.getInstance().setAlias(alias);
            }

        }

        public void SetTag(object arg)
        {
            string tag = arg.ToString();
            // The flag is saved even when anyValid is false, so GetTagState reports the tag as
            // subscribed although the native call was skipped.
            PlayerPrefs.SetInt("pushTag_" + tag,1);

            SetTagNative(tag);
        }

        public void DelTags(object arg)
        {
            string tag = arg.ToString();
            PlayerPrefs.SetInt("pushTag_" + tag, 0);

            DelTagNative(tag);
        }
        #endregion

        private void SetTagNative(object arg)
        {
            string tag = arg.ToString();
            // setTags and delTags take a list, so the single tag is wrapped in a one-element list.
            System.Collections.Generic.List<string> mTags = new System.Collections.Generic.List<string>();
            mTags.Add(tag);
            if(anyValid)
                game.GamePush.getInstance().setTags(mTags);
        }

        private void DelTagNative(object arg)
        {
            string tag = arg.ToString();
            System.Collections.Generic.List<string> mTags = new System.Collections.Generic.List<string>();
            mTags.Add(tag);
            if (anyValid)
                game.GamePush.getInstance().delTags(mTags);
        }

        /// <summary>
        /// 获取设备token（用于第三方向设备推送消息），Android无此接口
        /// </summary>
        /// <returns></returns>
        public string GetToken()
        {
            if (anyValid)
            {
                string funcname = "getRefreshToken";

                if (game.GamePush.getInstance().isFunctionSupported(funcname))
                {
                    return game.GamePush.getInstance().callStringFuncWithParam(funcname, null);
                }
                else
                {
                    UnityEngine.Debug.Log("GetToken() error : not supported");
                }
            }
            // Returns an empty string, not null, both when push is inactive and when
            // getRefreshToken is unsupported.
            return "";
        }

        /// <summary>
        /// 获取标签状态
        /// </summary>
        /// <param name="tagName">标签名称</param>
        /// <returns>标签状态  true:订阅； false：未订阅</returns>
        public bool GetTagState(string tagName)
        {
            // GetInt returns 0 for a missing key, so a tag that was never set reads as false, the
            // same as one cleared by DelTags.
            return PlayerPrefs.GetInt("pushTag_" + tagName)==1;
        }

        /// <summary>
        /// 服务器push内容回传
        /// </summary>
        /// <param name="msg">消息类型</param>
        public void PushExternalCall(string msg)
        {
            //实现类似jsonstr = { "code" : 1 , "msg" : "{\"title\":\"消息title\",\"content\":\"自定义消息内容\",\"extras\":{\"helloaa\":\"testaa\"}}"} 的数据

            System.Collections.Generic.Dictionary<string, string> dictRecv = game.GameUtil.stringToDictionary(msg);

            // The dictionary indexer throws if "code" or "msg" is missing, and Convert.ToInt32
            // throws when the code text is not numeric.
            int code = System.Convert.ToInt32(dictRecv["code"]);
            string content = dictRecv["msg"];

            switch (code)
            {
                case (int)game.GamePush.GamePushMsgCode.MSG_RECV:
                    {//接收到自定义消息事件
                        break;
                    }
                default:
                    {//其它事件
                        break;
                    }
            }
        }
    }
}
