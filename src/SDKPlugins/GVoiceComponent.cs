/*
 * Connects the game's voice features to the GCloud voice engine. Calls registered with
 * SDKCallManager arrive with an object argument and switch the engine into messages, real-time or
 * translation mode through SetMode. Their results come back later through the handlers subscribed
 * in Start. Recording needs a message key first, then stops, uploads and passes the returned file
 * id to speech-to-text. Playback uses a cached file or downloads it first. Rooms, mic and speaker
 * use real-time mode, and all outcomes reach the game as Messenger broadcasts.
 */
using System;
using System.IO;
using Global;
using gcloud_voice;
using SDKPlatForm;
using UnityEngine;

namespace SDKPlugins
{
    /// <summary>
    /// Lives on a GameObject named after this type, found or created by SDKMain.GetSDKComponent.
    /// Unity then runs Start, which registers the named calls and subscribes the engine handlers.
    /// </summary>
    class GVoiceComponent : MonoBehaviour
    {
        #region 语音状态
        /// <summary>
        /// Set only from the SetAppInfo result in VoiceInit. Until it is true, Update does not poll
        /// the engine.
        /// </summary>
        private bool m_isInitDone;
        /// <summary>
        /// Forces the first SetMode call through to the engine even when the requested mode equals
        /// m_curMode's initial value.
        /// </summary>
        private bool m_isFirstSetMode = true;
        /// <summary>
        /// Mode the engine last accepted. It changes only when SetMode succeeds.
        /// </summary>
        private GCloudVoiceMode m_curMode;
        /// <summary>
        /// These timeouts are passed unchanged to the engine calls that take one.
        /// </summary>
        private readonly int m_applyMessageTimeOut = 10000;
        private readonly int m_maxMessageLength = 35000;
        private readonly int m_uploadRecordedFileTimeOut = 10000;
        private readonly int m_downloadRecordedFileTimeOut = 10000;
        private readonly int m_joinTeamRoomTimeOut = 10000;
        private readonly int m_quitRoomTimeOut = 10000;
        /// <summary>
        /// Return code that QuitRoom treats as a finished quit, so it completes the quit locally
        /// instead of waiting for a callback.
        /// </summary>
        private const int m_quitRoomClearCode = (int)GCloudVoiceErr.GCLOUD_VOICE_ROOM_NOT_EXIST;

        /// <summary>
        /// True from a successful StartRecording until StopRecording succeeds. StopRecord does
        /// nothing while it is false.
        /// </summary>
        private bool m_isRecording;
        private bool m_isPlayingRecord;
        /// <summary>
        /// File id of the SpeechTranslate request in flight, or empty when there is none. The
        /// translate callback carries no usable id, so this tags its result and blocks a second
        /// request until that callback arrives.
        /// </summary>
        private string curTransFileid = "";
        #endregion
        
        #region GVoice相关
        /// <summary>
        /// Last mic and speaker states the engine accepted. ResetVoiceRoomState replays them.
        /// </summary>
        private bool m_micState;//Mic状态
        private bool m_speakerState;
        /// <summary>
        /// Non-empty only between a successful join callback and a successful quit. It stays empty
        /// while a join is still pending.
        /// </summary>
        private string m_teamRoomId;//记录房间信息
        /// <summary>
        /// Set by StartRecord and read when the upload completes. A second StartRecord before that
        /// upload finishes changes the channel reported for the first recording.
        /// </summary>
        private int m_recordChatChannel;//录音的频道

        private IGCloudVoice voiceEngine = null;//gcloud语音SDK借口
        /// <summary>
        /// Holds at most one action. ApplyMessageKey replaces it, and the key callback runs it on
        /// success.
        /// </summary>
        private Action onApplyOkAction;//某动作结束后需要执行的函数
        /// <summary>
        /// Queued by CheckToJoinRoom so the new room is joined once the quit from the old room
        /// completes.
        /// </summary>
        private Action onQuitRoomAction;//退出房间后需要执行的函数
        #endregion

        private void Start()
        {
            Debug.Log("GvoiceComponent Start");
            // Names are registered before the engine is obtained. The registered methods touch
            // voiceEngine only when they are invoked later.
            RegisterCallFunc();

            // Handlers are subscribed only when Start itself obtains the engine.
            if (voiceEngine == null)
            {
                //访问g-cloud语音SDK的接口
                voiceEngine = IGCloudVoice.GCloudVoice.GetEngine();
                //注册语音SDK内某函数完成之后调用的函数
                voiceEngine.OnApplyMessageKeyComplete += OnApplyMessageKeyComplete;
                voiceEngine.OnUploadReccordFileComplete += OnUploadReccordFileCompleteHandler;
                voiceEngine.OnDownloadRecordFileComplete += OnDownloadRecordFileCompleteHandler;
                voiceEngine.OnPlayRecordFilComplete += OnPlayRecordFilCompleteHandler;
                voiceEngine.OnSpeechToText += OnSpeechToTextHandler;
                voiceEngine.OnSpeechTranslate += OnSpeechTranslateHandler;
                voiceEngine.OnJoinRoomComplete += OnJoinRoomCompleteHandler;
                voiceEngine.OnQuitRoomComplete += OnQuitRoomCompleteHandler;
            }

        }

        private void RegisterCallFunc()
        {
            Debug.Log("GvoiceComponent RegisterCallFunc");
            // SDKInterface.SDKCall forwards a name such as "Voice_Init" through SDKCallManager to
            // the method bound here, passing its single object argument.
            SDKCallManager.RegisterCall("Voice_Init", VoiceInit);
            SDKCallManager.RegisterCall("Voice_StartRecord", StartRecord);
            SDKCallManager.RegisterCall("Voice_StopRecord", StopRecord);
            SDKCallManager.RegisterCall("Voice_PlayRecord", PlayRecord);
            SDKCallManager.RegisterCall("Voice_StopPlay", StopPlay);
            SDKCallManager.RegisterCall("Voice_Resume", Resume);
            SDKCallManager.RegisterCall("Voice_Pause", Pause);
            SDKCallManager.RegisterCall("Voice_CleanCache", DeleteFile);
            SDKCallManager.RegisterCall("Voice_SetMic", SetMic);
            SDKCallManager.RegisterCall("Voice_SetSpeaker", SetSpeaker);
            SDKCallManager.RegisterCall("Voice_JoinRoom", CheckToJoinRoom);
            SDKCallManager.RegisterCall("Voice_QuitRoom", QuitRoom);
            SDKCallManager.RegisterCall("Voice_ResetRoomState", ResetVoiceRoomState);
        }

        //如果初始化成功则可以使用Poll函数来同步各种回调
        private void Update()
        {
            if (m_isInitDone && voiceEngine != null)
            {
                voiceEngine.Poll();
            }
        }

        /// <summary>
        /// 初始化GVoince按APPID获取对应的SDK
        /// </summary>
        private void VoiceInit(object arg)
        {
            if (voiceEngine == null)
            {
                voiceEngine = IGCloudVoice.GCloudVoice.GetEngine();
            }
            // arg must be an object[] holding app id, app key, server URL and open id in that
            // order. Each element is converted with ToString.
            object[] parms = (object[])arg;
            string appID = parms[0].ToString();
            string appKey = parms[1].ToString();
            string voiceUrl = parms[2].ToString();
            string openId = parms[3].ToString();
            // 设置server info
            CheckResult("SetServerInfo", voiceEngine.SetServerInfo(voiceUrl, ""));
            // 设置app info
            m_isInitDone = CheckResult("SetAppInfo", voiceEngine.SetAppInfo(appID, appKey, openId));
            // 初始化
            if (m_isInitDone)
            {
                // Only SetAppInfo decides m_isInitDone, and the message key is requested whether
                // or not Init succeeds.
                if (CheckResult("Init", voiceEngine.Init())) {
                }
                // The invoke inside runs only after the key callback reports success, which
                // happens during a later Poll.
                ApplyMessageKey(() => {
                    // 设置录音阈值
                    CheckResult("SetMaxMessageLength", voiceEngine.invoke(2, (uint)m_maxMessageLength, 1, new uint[] { 1 }));
                });
            }
        }

        /// <summary>
        /// 开始录制
        /// </summary>
        public void StartRecord(object arg)
        {
            // Convert.ToInt32 accepts both an int and a numeric string. Recording itself starts
            // only after the message key is granted.
            m_recordChatChannel = Convert.ToInt32(arg);
            ApplyMessageKey(StartRecordOnApplyKeyDone);
        }

        /// <summary>
        /// 停止录制
        /// </summary>
        public void StopRecord(object arg)
        {
            // Parsed from the argument's text, so a boxed bool or "true"/"false" in any case
            // works. A true value stops the recording without uploading it.
            bool isCancelUpload = Convert.ToBoolean(arg.ToString());
            if (!m_isRecording) return;
            // The upload sends the file at the fixed record path. Its completion is handled by
            // OnUploadReccordFileCompleteHandler.
            if (CheckResult("StopRecording", voiceEngine.StopRecording(false)))
            {
                m_isRecording = false;
                if (!isCancelUpload)
                {
                    CheckResult("UploadRecordedFile", voiceEngine.UploadRecordedFile(GetRecordPath(), m_uploadRecordedFileTimeOut));
                }
            }
        }

        //开始识别文本
        public void SpeechToText(string fileid)
        {
            // Both branches end in an SDKMsg_VoiceSpeechComplete broadcast with the file id and
            // the recognized text. It comes from OnSpeechToTextHandler here or from
            // OnSpeechTranslateHandler below.
            if (GameConfig.nation == eNation.PIS)
            {
                // 设置为日服
                voiceEngine.invoke(9004, 1, 1, new uint[] { 1 });
                // Translation mode stays active afterwards. The next record, play or download call
                // switches back to messages mode through SetMode.
                if (SetMode(GCloudVoiceMode.Translation))
                {
                    CheckResult("SpeechToText", voiceEngine.SpeechToText(fileid, 0, 6000));
                }
            }
            else
            {
                // 设置为消息模式
                if (SetMode(GCloudVoiceMode.Messages) && string.IsNullOrEmpty(curTransFileid))
                {
                    //同时进行语音转换文字和翻译转换
                    curTransFileid = fileid;
                    // Source and target languages are both the package language. While another
                    // translation is pending this branch does nothing, and this file id gets no
                    // text.
                    int iRet = voiceEngine.SpeechTranslate(fileid, GetPackageLanguage(), GetPackageLanguage(), 0, 10000);
                    if (iRet != (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
                    {
                        // Clearing after a failed request frees the slot, because no callback will
                        // arrive to clear it.
                        curTransFileid = "";
                    }
                    CheckResult("SpeechTranslate", iRet);
                }
            }
        }
        
        //获取游戏语言对应的GVoice参数
        public SpeechLanguageType GetPackageLanguage()
        {
            // Any other value, including null, falls to the default, e.g. "ja" yields
            // SPEECH_LANGUAGE_ZH_CN.
            switch (GameConfig.strLanguage)
            {
                case "en":
                    return SpeechLanguageType.SPEECH_LANGUAGE_EN_US;
                case "kr":
                    return SpeechLanguageType.SPEECH_LANGUAGE_EN_KR;
                case "zh-Hant":
                    return SpeechLanguageType.SPEECH_LANGUAGE_ZH_TW;
                default:
                    return SpeechLanguageType.SPEECH_LANGUAGE_ZH_CN;
            }
        }

        /// <summary>
        /// 播放录音
        /// </summary>
        public void PlayRecord(object arg)
        {
            string fileId = arg.ToString();
            // The cache path depends only on the id, e.g. "abc" maps to VoiceFiles/abc.data. A
            // file downloaded once is therefore played from disk on later calls.
            string filePath = GetVoiceFilePath(fileId);
            if (File.Exists(filePath))
            {
                PlayRecordFile(filePath);
            }
            else {
                // Playback then starts from OnDownloadRecordFileCompleteHandler once the download
                // reports done.
                DownloadFile(fileId);
            }
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void StopPlay(object arg)
        {
            // The flag is cleared and the end broadcast is sent whatever StopPlayFile returns,
            // even when nothing was playing.
            m_isPlayingRecord = false;
            CheckResult("StopPlayFile", voiceEngine.StopPlayFile());
            Messenger.Broadcast(GMsgID.SDKMsg_VoiceEndPlay);
        }

        /// <summary>
        /// 暂停语音播放
        /// </summary>
        public void Pause(object arg)
        {
            // Passed straight to the engine without changing any flag here.
            voiceEngine.Pause();
        }

        /// <summary>
        /// 恢复语音播放
        /// </summary>
        public void Resume(object arg)
        {
            voiceEngine.Resume();
        }

        /// <summary>
        /// 删除缓存地址上的语音文件
        /// </summary>
        public void DeleteFile(object arg)
        {
            // Removes only the files directly in the voice folder, including the record file and
            // cached downloads. The next PlayRecord of a removed id downloads it again.
            DeleteAllFiles(voiceFolder);
        }

        #region 操作方法相关

        /// <summary>
        /// 申请MsgInfo，申请结果由GCloudVoiceNotify的OnApplyMessageKeyComplete回调返回
        /// </summary>
        private void ApplyMessageKey(Action doneAction)
        {
            // Cleared first, so a failed request leaves no action behind and only the newest
            // request's action can run.
            onApplyOkAction = null;
            if (CheckResult("ApplyMessageKey", voiceEngine.ApplyMessageKey(m_applyMessageTimeOut)))
            {
                onApplyOkAction = doneAction;
            }
        }

        /// <summary>
        /// 开始录音
        /// </summary>
        private void StartRecordOnApplyKeyDone()
        {
            // 设置模式为语音
            if (SetMode(GCloudVoiceMode.Messages))
            {
                // 开始录音
                m_isRecording = CheckResult("StartRecording", voiceEngine.StartRecording(GetRecordPath(), false));
                // The start broadcast is sent only on success. A failed SetMode or StartRecording
                // signals nothing, except the mic permission error that CheckResult broadcasts.
                if (m_isRecording) {
                    Messenger.Broadcast(GMsgID.SDKMsg_VoiceStartRecord);
                }
            }
        }

        /// <summary>
        /// 开始播放录音
        /// 播放录音前要先停止其他播放录音
        /// </summary>
        private void PlayRecordFile(string filePath)
        {
            // Stopping first means listeners see an end-play broadcast before the new start-play.
            if (m_isPlayingRecord)
                StopPlay(null);

            if (SetMode(GCloudVoiceMode.Messages)) {
                m_isPlayingRecord = CheckResult("PlayRecordedFile", voiceEngine.PlayRecordedFile(filePath));
            }

            // If SetMode failed, the flag is still false here, so no start broadcast is sent.
            if (m_isPlayingRecord)
                Messenger.Broadcast(GMsgID.SDKMsg_VoiceStartPlay);
        }

        /// <summary>
        /// 开始下载录音文件
        /// </summary>
        private void DownloadFile(string fileId)
        {
            if (SetMode(GCloudVoiceMode.Messages))
            {
                // The download target is the same cache path that PlayRecord checks.
                CheckResult("DownloadFile", voiceEngine.DownloadRecordedFile(fileId, GetVoiceFilePath(fileId), m_downloadRecordedFileTimeOut));
            }
        }

        /// <summary>
        /// 设置Mic
        /// </summary>
        public void SetMic(object arg)
        {
            // Parsed from the argument's text: a boxed true from ResetVoiceRoomState becomes
            // "True", which Convert.ToBoolean accepts.
            bool open = Convert.ToBoolean(arg.ToString());
            if (SetMode(GCloudVoiceMode.RealTime))
            {
                if (open)
                {
                    // State and broadcast change only when the engine accepts the call. On
                    // failure, listeners keep the old state.
                    if (CheckResult("OpenMic", voiceEngine.OpenMic()))
                    {
                        m_micState = true;
                        Messenger.Broadcast<bool>(GMsgID.SDKMsg_VoiceSetMic, m_micState);
                    }
                }
                else
                {
                    if (CheckResult("CloseMic", voiceEngine.CloseMic()))
                    {
                        m_micState = false;
                        Messenger.Broadcast<bool>(GMsgID.SDKMsg_VoiceSetMic, m_micState);
                    }
                }
            }
        }

        /// <summary>
        /// 设置扬声器
        /// </summary>
        public void SetSpeaker(object arg)
        {
            // Same pattern as SetMic: real-time mode first, then state and broadcast only on
            // success.
            bool open = Convert.ToBoolean(arg.ToString());
            if (SetMode(GCloudVoiceMode.RealTime))
            {
                if (open)
                {
                    if (CheckResult("OpenSpeaker", voiceEngine.OpenSpeaker()))
                    {
                        m_speakerState = true;
                        Messenger.Broadcast<bool>(GMsgID.SDKMsg_VoiceSetSpeaker, m_speakerState);
                    }
                }
                else
                {
                    if (CheckResult("CloseSpeaker", voiceEngine.CloseSpeaker()))
                    {
                        m_speakerState = false;
                        Messenger.Broadcast<bool>(GMsgID.SDKMsg_VoiceSetSpeaker, m_speakerState);
                    }
                }
            }
        }

        /// <summary>
        /// 检查并尝试加入房间
        /// </summary>
        public void CheckToJoinRoom(object arg)
        {
            string roomID = arg.ToString();
            // Cleared first, so a rejoin queued by an earlier call whose quit never completed
            // cannot fire for the wrong room.
            onQuitRoomAction = null;
            // A join still awaiting its callback leaves this empty, so a second call during that
            // time joins directly.
            if (string.IsNullOrEmpty(m_teamRoomId))
            {
                // 如果之前没有加入房间，直接加入指定房间
                JoinRoom(roomID);
            }
            else
            {
                // 否则退出之前房间后自动加入新房间
                onQuitRoomAction = () => JoinRoom(roomID);
                // The queued join runs only on a successful quit, reported either by the engine
                // callback or directly inside QuitRoom.
                QuitRoom(null);
            }
        }

        /// <summary>
        /// 加入对应房间
        /// </summary>
        public void JoinRoom(string roomID)
        {
            if (SetMode(GCloudVoiceMode.RealTime))
            {
                // m_teamRoomId is recorded only when OnJoinRoomCompleteHandler reports success,
                // using the room name from that callback.
                CheckResult("JoinTeamRoom roomID=" + roomID, voiceEngine.JoinTeamRoom(roomID, m_joinTeamRoomTimeOut));
            }
        }

        /// <summary>
        /// 退出之前房间
        /// </summary>
        public void QuitRoom(object arg)
        {
            if (string.IsNullOrEmpty(m_teamRoomId))
            {
                // 没有加入房间，直接跳过
            }
            else if (SetMode(GCloudVoiceMode.RealTime))
            {
                // The argument is ignored; the stored room id is quit.
                int iRet = voiceEngine.QuitRoom(m_teamRoomId, m_quitRoomTimeOut);
                CheckResult("QuitRoom roomID=" + m_teamRoomId, iRet);
                // GVOICE_ROOM_NOT_EXIST 的情况是由于刚加入房间就退出引起，
                // 这里清空房间信息允许重复操作退出一直到成功为止
                if (iRet == m_quitRoomClearCode)
                {
                    // No quit callback follows, so the quit completes here, pending rejoin included.
                    OnQuitRoomCompleteHandler(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, m_teamRoomId, 0);
                }
            }
        }

        /// <summary>
        /// Reapplies the stored mic and speaker states only while a room is confirmed. Each call
        /// switches to real-time mode and rebroadcasts its state on success.
        /// </summary>
        public void ResetVoiceRoomState(object arg)
        {
            if (string.IsNullOrEmpty(m_teamRoomId))
            {
                // 没有加入房间，重登不需设置
            }
            else
            {
                SetMic(m_micState);
                SetSpeaker(m_speakerState);
            }
        }
        #endregion

        #region 消息接口回调

        /// <summary>
        /// 申请MsgInfo回调
        /// </summary>
        private void OnApplyMessageKeyComplete(GCloudVoiceCompleteCode code)
        {
            
            // On a failure code the action stays stored until the next ApplyMessageKey replaces
            // it.
            if (GCloudVoiceCompleteCode.GV_ON_APPLYMSGKEY_SUCC == code)
            {
                // 申请TeamRtKey成功后，进行录音或其他操作
                if (onApplyOkAction != null)
                {
                    onApplyOkAction();
                    // Cleared after running, so an action that itself called ApplyMessageKey would
                    // have its new pending action erased here.
                    onApplyOkAction = null;
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// 录音上传回调
        /// </summary>
        private void OnUploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid)
        {
            if (GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE == code)
            {
                // Listeners receive the file id and the channel saved by StartRecord before
                // speech-to-text starts, so the id arrives before any text.
                Messenger.Broadcast<string, int>(GMsgID.SDKMsg_VoiceUploadComplete, fileid, m_recordChatChannel);
                SpeechToText(fileid);
            }
            else
            {

            }
        }

        /// <summary>
        /// 录音下载回调
        /// </summary>
        private void OnDownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid)
        {

            if (GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE == code)
            {
                // Plays the local path the callback reports, which is the cache path DownloadFile
                // requested.
                PlayRecordFile(filepath);
            }
            else
            { 
                
            }
        }

        /// <summary>
        /// 录音播放回调
        /// </summary>
        private void OnPlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath)
        {
            if (GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE == code)
            {
                // Normal end of playback. StopPlay sends the same broadcast when playback is
                // stopped early.
                m_isPlayingRecord = false;
                Messenger.Broadcast(GMsgID.SDKMsg_VoiceEndPlay);
            }
            else
            {

            }
        }

        /// <summary>
        /// 语音转文字回调
        /// </summary>
        private void OnSpeechToTextHandler(GCloudVoiceCompleteCode code, string fileID, string result)
        {
            // Only successes are broadcast; a failed recognition produces no message.
            if (GCloudVoiceCompleteCode.GV_ON_STT_SUCC == code)
            {
                Messenger.Broadcast<string, string>(GMsgID.SDKMsg_VoiceSpeechComplete, fileID, result);
            }
            else
            {

            }
        }

        private void OnSpeechTranslateHandler(GCloudVoiceCompleteCode code, string srcText, string targetText, string targetFileID,int srcFileDuration)
        {
            if (GCloudVoiceCompleteCode.GV_ON_TRANSLATE_SUCC == code)
            {
                // The source text is sent, tagged with the stored file id rather than the
                // callback's targetFileID.
                Messenger.Broadcast<string, string>(GMsgID.SDKMsg_VoiceSpeechComplete, curTransFileid, srcText);
            }
            else
            {

            }
            // Reset on every outcome so the next SpeechToText can start a translation.
            curTransFileid = "";
        }

        private void OnJoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID)
        {
            if (GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC == code)
            {
                // The callback's room name becomes the confirmed room used by QuitRoom and
                // ResetVoiceRoomState.
                m_teamRoomId = roomName;
                Messenger.Broadcast(GMsgID.SDKMsg_VoiceJoinRoomDone);
            }
            else {
            }
        }

        /// <summary>
        /// Public, and also called directly by QuitRoom when the engine reports that the room does
        /// not exist.
        /// </summary>
        public void OnQuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID)
        {
            if (code == GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC)
            {
                // The room is cleared before the queued action runs, so the JoinRoom it calls
                // starts with no confirmed room.
                m_teamRoomId = "";
                if (onQuitRoomAction != null)
                {
                    onQuitRoomAction();
                    onQuitRoomAction = null;
                }
            }
            else
            {

            }
        }
        
        /// <summary>
        /// 设置当前模式
        /// 频繁调用的模式
        /// 【语音模式】控制录制/播放等操作
        /// 【纯消息模式】控制Mic/Speaker状态等操作
        /// </summary>
        public bool SetMode(GCloudVoiceMode type)
        {
            // 第一次调用SetMode的时候需要设置模式
            // 否则会导致之后进入房间不是通过这个模式
            // 之后收不到相关返回信息
            if (!m_isFirstSetMode && m_curMode == type) return true;
            // Example: SetMode(Messages) twice in a row calls the engine once, and a following
            // SetMode(RealTime) calls it again. A failed switch keeps the old mode and the
            // first-call flag, so the next call retries it.
            if (CheckResult("SetMode type=" + type, voiceEngine.SetMode(type)))
            {
                m_curMode = type;
                m_isFirstSetMode = false;
                return true;
            }
            return false;
        }
        #endregion

        #region 操作方法相关
        /// <summary>
        /// 检查结果
        /// </summary>
        private bool CheckResult(string str, int result)
        {
            // Any code other than success returns false. Only the mic authorization code also
            // broadcasts SDKMsg_VoiceErr with "VoiceMicPermissionErr".
            GCloudVoiceErr code = (GCloudVoiceErr)result;
            if (code == GCloudVoiceErr.GCLOUD_VOICE_SUCC)
            {
                return true;
            }
            else
            {
                if (GCloudVoiceErr.GCLOUD_VOICE_MIC_AUTHORIZE == code) {
                    Messenger.Broadcast<string>(GMsgID.SDKMsg_VoiceErr, "VoiceMicPermissionErr");
                }
                return false;
            }
        }

        private string GetRecordPath()
        {
            // Every recording uses the same file, VoiceFiles/record.data, so each new recording
            // reuses the previous one's path.
            return GetVoiceFilePath("record");
        }

        //检查对应的文件夹，如果文件夹不存在则创建，并返回指定path的文件
        //这个函数的目的是为了返回fileID对应的语音文件在      当前perister底下对应的Voice文件夹中   的位置
        private string GetVoiceFilePath(string fileId)
        {
            //对应VoiceFiles文件夹的格式
            if (!Directory.Exists(voiceFolder))
            {
                Directory.CreateDirectory(voiceFolder);
            }
            // Example: fileId "abc" gives persistentDataPath + "/VoiceFiles/abc.data". The folder
            // is created first if it is missing.
            return voiceFolder + "/" + fileId + ".data";
        }

        //返回语音文件存储路径
        private string voiceFolder
        {
            get
            {
                // Sits under Unity's persistent data path, so voice files remain between runs
                // until DeleteFile clears them.
                return Application.persistentDataPath + "/VoiceFiles";
            }
        }

        /// <summary>
        /// 删除路径下的所有文件
        /// </summary>
        private void DeleteAllFiles(string path)
        {
            if (!Directory.Exists(path)) return;
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] files = di.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                // Each file is deleted by its bare name joined to the folder, and subfolders are
                // not touched.
                File.Delete(path + "/" + files[i].Name);
            }
        }
        #endregion
    }
}
