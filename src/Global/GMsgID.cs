/*
 * Names the events that Messenger keys its listener table on, so a broadcaster and its listeners
 * must use the same id and the same argument types. The values are implicit and run from 0 to 44
 * in declaration order, so inserting an id renumbers every id after it.
 */
namespace Global
{
    /// <summary>
    /// Ids of the messages the SDK layer broadcasts through Messenger.
    /// </summary>
    public enum GMsgID
    {
        // aggregator: user, analytics
        kSDKInitSucceed,
        kSDKInitFail,
        kSDKLoginSucceed,
        kSDKLoginError,
        kSDKLoginCancel,
        kSDKLoginFail,
        kSDKLogoutSucceed,
        kSDKLogoutFail,
        kSDKPlatformEnter,
        kSDKPlatformBack,
        kSDKPausePage,
        kSDKExitPage,
        kSDKAntiAddictionQuery,
        kSDKRealNameRegister,
        kSDKAccountSwitchSucceed,
        kSDKAccountSwitchFail,
        kSDKBindInfoNtf,
        kSDKAnalyticsLoginSucceed,
        kSDKAnalyticsLoginFail,

        // aggregator: purchase
        kOppoActionLustenerResult,
        /// <summary>
        /// The numbering carries on across groups: the purchase group runs from 19,
        /// kOppoActionLustenerResult, to 28, kOppoShowNtfOrder, so this id is 20.
        /// </summary>
        kYAPOppoInitSucceed,
        kYAPOppoInitFail,
        kYAPOppoDarenCPSucceed,
        kYAPOppoDarenCPFail,
        kYAPOppoTodayOrdersSucceed,
        kYAPOppoShareActionClick,
        kOppoShowNtfAction,
        kOppoShowNtfErrorAction,
        kOppoShowNtfOrder,

        // aggregator: share, social
        kSDKShareSucceed,
        kSDKShareFail,
        kSDKShareCancel,
        kSDKShareWithOutMessenger,
        kSDKSocialFriendInfo,
        kSDKSocialFriendScore,
        kSDKSocialReportScore,

        // voice
        SDKMsg_VoiceStartRecord,
        /// <summary>
        /// The voice group runs from 36 to 44, which makes SDKMsg_VoiceErr the last id.
        /// </summary>
        SDKMsg_VoiceUploadComplete,
        SDKMsg_VoiceSpeechComplete,
        SDKMsg_VoiceStartPlay,
        SDKMsg_VoiceEndPlay,
        SDKMsg_VoiceSetMic,
        SDKMsg_VoiceSetSpeaker,
        SDKMsg_VoiceJoinRoomDone,
        SDKMsg_VoiceErr
    }
}
