// Stand-in for the voice chat SDK, its server, the microphone and the speaker. Calls answer a code
// at once; completions are queued and delivered only by Poll. Uploaded recordings are kept in
// memory, and the microphone hears the text the host side sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace gcloud_voice
{
    public enum GCloudVoiceMode
    {
        RealTime,
        Messages,
        Translation
    }

    public enum GCloudVoiceErr
    {
        GCLOUD_VOICE_SUCC = 0,
        GCLOUD_VOICE_PARAM_INVALID = 1,
        GCLOUD_VOICE_MODE_STATE_ERR = 2,
        GCLOUD_VOICE_PATH_ACCESS_ERR = 3,
        GCLOUD_VOICE_MIC_AUTHORIZE = 4,
        GCLOUD_VOICE_ROOM_NOT_EXIST = 8193
    }

    public enum GCloudVoiceCompleteCode
    {
        GV_ON_APPLYMSGKEY_SUCC,
        GV_ON_UPLOAD_RECORD_DONE,
        GV_ON_DOWNLOAD_RECORD_DONE,
        GV_ON_DOWNLOAD_RECORD_FAILED,
        GV_ON_PLAYFILE_DONE,
        GV_ON_STT_SUCC,
        GV_ON_TRANSLATE_SUCC,
        GV_ON_JOINROOM_SUCC,
        GV_ON_QUITROOM_SUCC
    }

    public enum SpeechLanguageType
    {
        SPEECH_LANGUAGE_ZH_CN,
        SPEECH_LANGUAGE_ZH_TW,
        SPEECH_LANGUAGE_EN_US,
        SPEECH_LANGUAGE_EN_KR
    }

    public class IGCloudVoice
    {
        public static class GCloudVoice
        {
            private static IGCloudVoice engine;

            public static IGCloudVoice GetEngine()
            {
                if (engine == null)
                    engine = new IGCloudVoice();
                return engine;
            }

            /// <summary>
            /// Host side: a new engine, as on a new start of the app.
            /// </summary>
            public static void Reset()
            {
                engine = null;
            }
        }

        public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
        public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);
        public delegate void SpeechToTextHandler(GCloudVoiceCompleteCode code, string fileID, string result);
        public delegate void SpeechTranslateHandler(GCloudVoiceCompleteCode code, string srcText, string targetText, string targetFileID, int srcFileDuration);
        public delegate void RoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        public event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;
        public event SpeechToTextHandler OnSpeechToText;
        public event SpeechTranslateHandler OnSpeechTranslate;
        public event RoomCompleteHandler OnJoinRoomComplete;
        public event RoomCompleteHandler OnQuitRoomComplete;

        // Host side: what the microphone hears, and whether the app may use it.
        public string heardText = "";
        public bool micPermission = true;
        // Host side: the voice server's store of uploaded recordings.
        public readonly Dictionary<string, byte[]> uploads = new Dictionary<string, byte[]>();
        public readonly HashSet<string> rooms = new HashSet<string>();
        private bool paused;

        private readonly Queue<Action> completions = new Queue<Action>();
        private GCloudVoiceMode mode;
        private string recordPath;
        private Action playDone;

        private const int SUCC = (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;

        /// <summary>
        /// Delivers what was queued before this call; a play started earlier ends unless paused.
        /// </summary>
        public int Poll()
        {
            Action done = paused ? null : playDone;
            for (int count = completions.Count; count > 0; count--)
                completions.Dequeue()();
            if (done != null && done == playDone)
            {
                playDone = null;
                done();
            }
            return SUCC;
        }

        public int SetServerInfo(string url, string extra)
        {
            return SUCC;
        }

        public int SetAppInfo(string appID, string appKey, string openID)
        {
            return string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(appKey) ? (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID : SUCC;
        }

        public int Init()
        {
            return SUCC;
        }

        public int invoke(uint nCmd, uint nParam1, uint nParam2, uint[] output)
        {
            return SUCC;
        }

        public int SetMode(GCloudVoiceMode mode)
        {
            this.mode = mode;
            return SUCC;
        }

        public int ApplyMessageKey(int msTimeout)
        {
            completions.Enqueue(() => OnApplyMessageKeyComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_APPLYMSGKEY_SUCC));
            return SUCC;
        }

        public int StartRecording(string filePath, bool bMusicMode)
        {
            if (!micPermission)
                return (int)GCloudVoiceErr.GCLOUD_VOICE_MIC_AUTHORIZE;
            recordPath = filePath;
            return SUCC;
        }

        public int StopRecording(bool bCancel)
        {
            if (recordPath == null)
                return (int)GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR;
            // Writes heardText as text to the recording file, whereas the real SDK records audio
            // from the microphone.
            File.WriteAllText(recordPath, heardText);
            recordPath = null;
            return SUCC;
        }

        public int UploadRecordedFile(string filePath, int msTimeout)
        {
            if (!File.Exists(filePath))
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PATH_ACCESS_ERR;
            string fileId = Guid.NewGuid().ToString("N");
            uploads[fileId] = File.ReadAllBytes(filePath);
            completions.Enqueue(() => OnUploadReccordFileComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE, filePath, fileId));
            return SUCC;
        }

        public int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
        {
            GCloudVoiceCompleteCode code = GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_FAILED;
            if (uploads.TryGetValue(fileID, out byte[] data))
            {
                File.WriteAllBytes(downloadFilePath, data);
                code = GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE;
            }
            completions.Enqueue(() => OnDownloadRecordFileComplete?.Invoke(code, downloadFilePath, fileID));
            return SUCC;
        }

        public int PlayRecordedFile(string downloadFilePath)
        {
            if (!File.Exists(downloadFilePath))
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PATH_ACCESS_ERR;
            playDone = () => OnPlayRecordFilComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, downloadFilePath);
            return SUCC;
        }

        public int StopPlayFile()
        {
            playDone = null;
            return SUCC;
        }

        public int Pause()
        {
            paused = true;
            return SUCC;
        }

        public int Resume()
        {
            paused = false;
            return SUCC;
        }

        public int SpeechToText(string fileID, int msTimeout, int language)
        {
            if (!uploads.TryGetValue(fileID, out byte[] data))
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
            // The result is the uploaded bytes read as UTF-8, not speech recognized from audio as
            // the real SDK gives; language and msTimeout are ignored.
            string text = Encoding.UTF8.GetString(data);
            completions.Enqueue(() => OnSpeechToText?.Invoke(GCloudVoiceCompleteCode.GV_ON_STT_SUCC, fileID, text));
            return SUCC;
        }

        public int SpeechTranslate(string fileID, SpeechLanguageType srcLang, SpeechLanguageType targetLang, int transType, int msTimeout)
        {
            if (!uploads.TryGetValue(fileID, out byte[] data))
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
            string text = Encoding.UTF8.GetString(data);
            // The source text comes back unchanged as the translation, with an empty target file
            // id and a duration of 0, whereas the real SDK translates the speech.
            completions.Enqueue(() => OnSpeechTranslate?.Invoke(GCloudVoiceCompleteCode.GV_ON_TRANSLATE_SUCC, text, text, "", 0));
            return SUCC;
        }

        public int OpenMic()
        {
            if (!micPermission)
                return (int)GCloudVoiceErr.GCLOUD_VOICE_MIC_AUTHORIZE;
            return InRealTime();
        }

        public int CloseMic()
        {
            return InRealTime();
        }

        public int OpenSpeaker()
        {
            return InRealTime();
        }

        public int CloseSpeaker()
        {
            return InRealTime();
        }

        private int InRealTime()
        {
            return mode == GCloudVoiceMode.RealTime ? SUCC : (int)GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR;
        }

        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            int code = InRealTime();
            if (code != SUCC)
                return code;
            completions.Enqueue(() =>
            {
                rooms.Add(roomName);
                // The member id is always 1 here, while the real SDK reports the id the server
                // assigns.
                OnJoinRoomComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, 1);
            });
            return SUCC;
        }

        public int QuitRoom(string roomName, int msTimeout)
        {
            if (!rooms.Remove(roomName))
                return (int)GCloudVoiceErr.GCLOUD_VOICE_ROOM_NOT_EXIST;
            completions.Enqueue(() => OnQuitRoomComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, 1));
            return SUCC;
        }
    }
}
