/*
 * Receives encoded result strings, one method per SDK area (analytics, user account, YAP actions,
 * sharing, social), and turns each into Messenger broadcasts. Every method parses the string with
 * GameUtil.stringToDictionary and reads an integer "code" and a text "msg" entry. It chooses the
 * GMsgID to broadcast from the code and passes msg along as the payload. The class holds no state,
 * so calls can arrive in any order, and Messenger listeners decide what happens next. SDKLoginData
 * and SDKAntiData at the end are plain string-field holders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Global;
using game;

namespace SDKPlatForm
{
    /// <summary>
    /// A MonoBehaviour, so its public methods can be called by name on the GameObject it is
    /// attached to; each expects a string carrying both a "code" and a "msg" key.
    /// </summary>
    class AnySDKCallback : MonoBehaviour
    {
        //判断是否有用户信息更新返回
        /// <summary>
        /// 自定义回调CODE
        /// </summary>
        private enum CustomResultCode
        {
            //绑定信息状态更变
            kBindInfoNtf = 2001
        }

        public void AnalyticsExternalCall(string msg)
        {
            // Carriage returns and newlines are removed before parsing so a multi-line payload is
            // parsed as one line; ShareExternalCall and SocialExternalCall skip this step.
            msg = msg.Replace("\r", "");
            msg = msg.Replace("\n", "");

            Dictionary<string, string> kv = GameUtil.stringToDictionary(msg);

            // Both keys must be present: the Dictionary indexer throws KeyNotFoundException if
            // either is missing, and Convert.ToInt32 throws on non-numeric text, so a malformed
            // message ends the method before any broadcast.
            int code = Convert.ToInt32(kv["code"]);
            string result = kv["msg"];

            // Only 0 and 1 are handled: 0 broadcasts login success, 1 login failure, and any other
            // code is dropped silently.
            switch (code)
            {
                case 0:
                    Messenger.Broadcast<string>(GMsgID.kSDKAnalyticsLoginSucceed, result);
                    break;
                case 1:
                    Messenger.Broadcast<string>(GMsgID.kSDKAnalyticsLoginFail, result);
                    break;
            }
        }

        public void UserExternalCall(string msg)
        {
            msg = msg.Replace("\r", "");
            msg = msg.Replace("\n", "");

            Dictionary<string, string> kv = GameUtil.stringToDictionary(msg);

            int code = Convert.ToInt32(kv["code"]);
            string result = kv["msg"];

            // Casting to the enum makes the log show the member name when the code matches one,
            // and the bare number otherwise.
            Debug.Log("UserExternalCall code : " + (game.UserActionResultCode)code);
            // Codes that match no case broadcast nothing.
            switch (code)
            {
                case (int)UserActionResultCode.kInitSuccess:
                    Messenger.Broadcast<string>(GMsgID.kSDKInitSucceed, result);
                    break;
                case (int)UserActionResultCode.kInitFail:
                    Messenger.Broadcast<string>(GMsgID.kSDKInitFail, result);
                    break;
                case (int)UserActionResultCode.kLoginSuccess:
                    Messenger.Broadcast<string>(GMsgID.kSDKLoginSucceed, result);
                    break;
                case (int)UserActionResultCode.kLoginNetworkError:
                    Messenger.Broadcast<string>(GMsgID.kSDKLoginError, result);
                    break;
                case (int)UserActionResultCode.kLoginCancel:
                    Messenger.Broadcast<string>(GMsgID.kSDKLoginCancel, result);
                    break;
                case (int)UserActionResultCode.kLoginFail:
                    Messenger.Broadcast<string>(GMsgID.kSDKLoginFail, result);
                    break;
                case (int)UserActionResultCode.kLogoutSuccess:
                    Messenger.Broadcast<string>(GMsgID.kSDKLogoutSucceed, result);
                    break;
                case (int)UserActionResultCode.kLogoutFail:
                    Messenger.Broadcast<string>(GMsgID.kSDKLogoutFail, result);
                    break;
                case (int)UserActionResultCode.kPlatformEnter:
                    Messenger.Broadcast<string>(GMsgID.kSDKPlatformEnter, result);
                    break;
                case (int)UserActionResultCode.kPlatformBack:
                    Messenger.Broadcast<string>(GMsgID.kSDKPlatformBack, result);
                    break;
                case (int)UserActionResultCode.kPausePage:
                    Messenger.Broadcast<string>(GMsgID.kSDKPausePage, result);
                    break;
                case (int)UserActionResultCode.kExitPage:
                    Messenger.Broadcast<string>(GMsgID.kSDKExitPage, result);
                    break;
                case (int)UserActionResultCode.kAntiAddictionQuery:
                    Messenger.Broadcast<string>(GMsgID.kSDKAntiAddictionQuery, result);
                    break;
                case (int)UserActionResultCode.kRealNameRegister:
                    Messenger.Broadcast<string>(GMsgID.kSDKRealNameRegister, result);
                    break;
                case (int)UserActionResultCode.kAccountSwitchSuccess:
                    Messenger.Broadcast<string>(GMsgID.kSDKAccountSwitchSucceed, result);
                    break;
                case (int)UserActionResultCode.kAccountSwitchFail:
                    Messenger.Broadcast<string>(GMsgID.kSDKAccountSwitchFail, result);
                    break;
                // 2001 comes from the local CustomResultCode enum rather than
                // UserActionResultCode; a message with code 2001 broadcasts kSDKBindInfoNtf.
                case (int)CustomResultCode.kBindInfoNtf:
                    Messenger.Broadcast<string>(GMsgID.kSDKBindInfoNtf, result);
                    break;
            }

        }

        /// <summary>
        /// Unlike the other handlers, this one sends two or three broadcasts per message: first a
        /// (code, msg) pair with the raw result, then one or two code-specific string messages.
        /// </summary>
        public void YAPExternalCall(string msg)
        {
            msg = msg.Replace("\r", "");
            msg = msg.Replace("\n", "");

            Dictionary<string, string> kv = GameUtil.stringToDictionary(msg);
            // The raw broadcast that follows comes before the switch, so it goes out for every
            // code, recognized or not.
            int code = Convert.ToInt32(kv["code"]);
            string result = kv["msg"];

            //通知oppoCb获取结果
            Messenger.Broadcast<int, string>(GMsgID.kOppoActionLustenerResult, code, result);

            // Each named case sends a specific YAP message plus one of three kOppoShowNtf
            // messages; DarenCPFail pairs with kOppoShowNtfOrder, while InitFail uses the error
            // variant.
            switch (code)
            {
                case (int)SDKPlatForm.OPPOAction.InitSuccess:
                    Messenger.Broadcast<string>(GMsgID.kYAPOppoInitSucceed, result);
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfAction, result);
                    break;
                case (int)SDKPlatForm.OPPOAction.InitFail:
                    Messenger.Broadcast<string>(GMsgID.kYAPOppoInitFail, result);
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfErrorAction, result);
                    break;
                case (int)SDKPlatForm.OPPOAction.DarenCPSuccess:
                    Messenger.Broadcast<string>(GMsgID.kYAPOppoDarenCPSucceed, result);
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfAction, result);
                    break;
                case (int)SDKPlatForm.OPPOAction.DarenCPFail:
                    Messenger.Broadcast<string>(GMsgID.kYAPOppoDarenCPFail, result);
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfOrder, result);
                    break;
                case (int)SDKPlatForm.OPPOAction.TodayOrdersSucceed:
                    Messenger.Broadcast<string>(GMsgID.kYAPOppoTodayOrdersSucceed, result);
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfOrder, result);
                    break;
                case (int)SDKPlatForm.OPPOAction.ShareActionClick:
                    Messenger.Broadcast<string>(GMsgID.kYAPOppoShareActionClick, result);
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfOrder, result);
                    break;
                // Unrecognized codes still trigger kOppoShowNtfOrder.
                default:
                    Messenger.Broadcast<string>(GMsgID.kOppoShowNtfOrder, result);
                    break;
            }
        }

        public void ShareExternalCall(string msg)
        {
			Debug.Log("ShareExternalCall(" + msg + ")");
            // There is no CR/LF stripping here, so any line breaks reach stringToDictionary
            // unchanged.
            Dictionary<string, string> kv = GameUtil.stringToDictionary(msg);
            int code = Convert.ToInt32(kv["code"]);
            string result = kv["msg"];

            Debug.Log("\nXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX 分享返回调用的code = " + code + "result = " + result + "\n");

            switch (code)
            {
                case (int)ShareResultCode.kShareSucceed:
                    Messenger.Broadcast<string>(GMsgID.kSDKShareSucceed, result);
                    break;

                case (int)ShareResultCode.kShareFail:
                    Messenger.Broadcast<string>(GMsgID.kSDKShareFail, result);
                    break;
                case (int)ShareResultCode.kShareCancel:
                    Messenger.Broadcast<string>(GMsgID.kSDKShareCancel, result);
                    break;
                case (int)ShareResultCode.kFaceBookWithOutMessenger:
                    Messenger.Broadcast<string>(GMsgID.kSDKShareWithOutMessenger, result);
                    break;
                // Any code outside the four known share results is treated as a failure and
                // broadcasts kSDKShareFail.
                default:
                    Messenger.Broadcast<string>(GMsgID.kSDKShareFail, result);
                    break;
            }
        }

        /// <summary>
        /// Friend info and scores have their own messages.
        /// </summary>
        public void SocialExternalCall(string msg)
        {
            Dictionary<string, string> kv = GameUtil.stringToDictionary(msg);
            int code = Convert.ToInt32(kv["code"]);
            string result = kv["msg"];
            switch (code)
            {
                case (int)SocialResultCode.kSocialFriendsInfo:
                    Messenger.Broadcast<string>(GMsgID.kSDKSocialFriendInfo, result);
                    break;
                case (int)SocialResultCode.kSocialScores:
                    Messenger.Broadcast<string>(GMsgID.kSDKSocialFriendScore, result);
                    break;
                // Every other code, not only a report-score result, broadcasts
                // kSDKSocialReportScore.
                default:
                    Messenger.Broadcast<string>(GMsgID.kSDKSocialReportScore, result);
                    break;
            }
        }
    }
    /// <summary>
    /// Plain string fields marked [Serializable] so Unity's serializer can fill them by field name;
    /// nothing here checks the values.
    /// </summary>
    [Serializable]
    class SDKLoginData
    {
        public string uid;
        public string token;
        public string channel;
    }
    /// <summary>
    /// Every field is a string, so flags such as adult ("0" or "1") and the age arrive as text and
    /// must be parsed before numeric use.
    /// </summary>
    [Serializable]
    class SDKAntiData
    {
        public string getState;
        public string result;
        //0 未成年人
        //1 成年人
        public string adult;
        public string age;
        public string guest;
        public string birthday;
    }
}
