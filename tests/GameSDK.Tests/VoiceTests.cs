/*
 * Runs the voice component against the engine returned by IGCloudVoice.GCloudVoice.GetEngine(),
 * whose heardText, uploads, rooms and micPermission fields are set or read directly. Start
 * subscribes to each voice message so that Layer.Heard records them as "Name" or "Name:args"
 * strings, then inits voice and runs one frame. Call sends a named call and then runs frames,
 * because results are only heard as frames run.
 */
using System.IO;
using System.Linq;
using System.Text;
using gcloud_voice;
using Global;
using UnityEngine;
using Xunit;

namespace GameSDK.Tests
{
    public class VoiceTests
    {
        static IGCloudVoice Engine { get { return IGCloudVoice.GCloudVoice.GetEngine(); } }

        static void Start(string appId = "app", eNation nation = eNation.Nation_CN)
        {
            Layer.Start(nation);
            Layer.Hear(GMsgID.SDKMsg_VoiceStartRecord);
            Layer.Hear<string, int>(GMsgID.SDKMsg_VoiceUploadComplete);
            Layer.Hear<string, string>(GMsgID.SDKMsg_VoiceSpeechComplete);
            Layer.Hear<string>(GMsgID.SDKMsg_VoiceErr);
            Layer.Hear(GMsgID.SDKMsg_VoiceStartPlay);
            Layer.Hear(GMsgID.SDKMsg_VoiceEndPlay);
            Layer.Hear<bool>(GMsgID.SDKMsg_VoiceSetMic);
            Layer.Hear<bool>(GMsgID.SDKMsg_VoiceSetSpeaker);
            Layer.Hear(GMsgID.SDKMsg_VoiceJoinRoomDone);
            Layer.Call("Voice_Init", new object[] { appId, "key", "udp://voice", "open1" });
            Layer.Frames(1);
        }

        static void Call(string name, object arg = null, int frames = 1)
        {
            Layer.Call(name, arg);
            // One frame by default; steps that finish in two stages pass 2.
            Layer.Frames(frames);
        }

        [Fact]
        public void NothingIsPolledWithoutAnAppId()
        {
            // With an empty app id, nothing is heard, not even the start of the recording.
            Start("");
            Call("Voice_StartRecord", 1);
            Assert.Empty(Layer.Heard);
        }

        [Theory]
        [InlineData(eNation.Nation_CN)]
        [InlineData(eNation.PIS)]
        public void ARecordingIsUploadedAndItsTextHeard(eNation nation)
        {
            Start("app", nation);
            Engine.heardText = "hello";
            // The 3 passed here comes back as the second value of UploadComplete.
            Call("Voice_StartRecord", 3);
            // false keeps the recording. Over the two frames it is uploaded and turned into text,
            // giving UploadComplete and then SpeechComplete.
            Call("Voice_StopRecord", false, 2);

            // The single upload key is the file id that both messages carry.
            string fileId = Engine.uploads.Keys.Single();
            Assert.Equal(new[] { "SDKMsg_VoiceStartRecord", "SDKMsg_VoiceUploadComplete:" + fileId + ",3", "SDKMsg_VoiceSpeechComplete:" + fileId + ",hello" }, Layer.Heard);
        }

        [Fact]
        public void ACancelledRecordingIsNotUploadedAndNoMicPermissionIsReported()
        {
            Start();
            Call("Voice_StartRecord", 1);
            // true cancels the recording, so nothing is uploaded.
            Call("Voice_StopRecord", true, 2);
            Assert.Empty(Engine.uploads);

            Engine.micPermission = false;
            Call("Voice_StartRecord", 1);
            Call("Voice_SetMic", true);
            // Without mic permission, both StartRecord and SetMic(true) report
            // VoiceMicPermissionErr, and the second recording is not reported as started.
            Assert.Equal(new[] { "SDKMsg_VoiceStartRecord", "SDKMsg_VoiceErr:VoiceMicPermissionErr", "SDKMsg_VoiceErr:VoiceMicPermissionErr" }, Layer.Heard);
        }

        [Fact]
        public void ARecordingIsDownloadedThenPlayedAndCachedOnes()
        {
            Start();
            Call("Voice_CleanCache");
            Engine.uploads["f1"] = Encoding.UTF8.GetBytes("hi");
            // The file is fetched from uploads and played. StartPlay is heard after one frame, and
            // EndPlay after the next.
            Call("Voice_PlayRecord", "f1");
            Assert.Equal(new[] { "SDKMsg_VoiceStartPlay" }, Layer.Heard);
            Layer.Frames(1);
            Assert.Equal("SDKMsg_VoiceEndPlay", Layer.Heard.Last());

            Layer.Heard.Clear();
            Engine.uploads.Clear();
            // With uploads emptied, f1 still plays from the copy cached by the first play. While
            // paused over two frames, only StartPlay is heard.
            Layer.Call("Voice_PlayRecord", "f1");
            Call("Voice_Pause", null, 2);
            Assert.Equal(new[] { "SDKMsg_VoiceStartPlay" }, Layer.Heard);
            Call("Voice_Resume");
            Call("Voice_StopPlay");
            // An unknown id ends with EndPlay and no StartPlay.
            Call("Voice_PlayRecord", "unknown", 2);
            Assert.Equal(new[] { "SDKMsg_VoiceStartPlay", "SDKMsg_VoiceEndPlay", "SDKMsg_VoiceEndPlay" }, Layer.Heard);

            Call("Voice_CleanCache");
            // Cleaning the cache leaves the VoiceFiles folder under persistentDataPath empty.
            Assert.Empty(Directory.GetFiles(Application.persistentDataPath + "/VoiceFiles"));
        }

        [Fact]
        public void MicAndSpeakerBroadcastTheirState()
        {
            Start();
            Call("Voice_SetMic", true);
            Call("Voice_SetMic", false);
            Call("Voice_SetSpeaker", true);
            Call("Voice_SetSpeaker", false);
            Assert.Equal(new[] { "SDKMsg_VoiceSetMic:True", "SDKMsg_VoiceSetMic:False", "SDKMsg_VoiceSetSpeaker:True", "SDKMsg_VoiceSetSpeaker:False" }, Layer.Heard);
        }

        [Fact]
        public void JoiningAnotherRoomQuitsTheFirst()
        {
            Start();
            // A reset with no room joined broadcasts nothing; after a join, a reset turns the mic
            // and speaker off.
            Call("Voice_ResetRoomState");
            Call("Voice_JoinRoom", "r1");
            // Joining r2 quits r1 first, so the engine holds only r2; two frames let both steps
            // finish.
            Call("Voice_JoinRoom", "r2", 2);
            Assert.Equal(new[] { "r2" }, Engine.rooms);
            Call("Voice_ResetRoomState");
            Assert.Equal(new[] { "SDKMsg_VoiceJoinRoomDone", "SDKMsg_VoiceJoinRoomDone", "SDKMsg_VoiceSetMic:False", "SDKMsg_VoiceSetSpeaker:False" }, Layer.Heard);

            Call("Voice_QuitRoom");
            Assert.Empty(Engine.rooms);
        }

        [Fact]
        public void QuittingARoomTheServerDroppedForgetsIt()
        {
            Start();
            Call("Voice_JoinRoom", "r1");
            // Clearing the engine's rooms stands for the server dropping r1. Quitting still
            // forgets the room, so the later reset is silent and joining r2 only reports done.
            Engine.rooms.Clear();
            Call("Voice_QuitRoom");
            Layer.Heard.Clear();
            Call("Voice_ResetRoomState");
            Call("Voice_JoinRoom", "r2");
            Assert.Equal(new[] { "SDKMsg_VoiceJoinRoomDone" }, Layer.Heard);
        }
    }
}
