/*
 * Exposes PerfSightAgent reporting as named SDKCallManager commands, each taking one object
 * argument. Start registers nothing, so RegisterCallFunc must run first, and PerfSight_Init must
 * then receive a two-element array of bool strings to set the static Enable and LogEnable flags.
 * The version, user, value, latency and level handlers do nothing until Enable is true, while the
 * tag, tuple, exclude, quality, device-level and event handlers call the agent regardless. Print
 * logs only when LogEnable is set, and postHeader sends BuryPointManager fields as string values
 * under the page "header".
 */
using UnityEngine;


namespace SDKPlugins
{
	class PerfSightComponent : MonoBehaviour
	{
        private static string context_inland = "YOUR_PERFSIGHT_APP_ID_INLAND";
        private static string context_oversea = "YOUR_PERFSIGHT_APP_ID_OVERSEA";

        /// <summary>
        /// Static, so the flags set through one component's Init apply to every instance; both stay
        /// false until Init receives an array.
        /// </summary>
        private static bool Enable = false;
		private static bool LogEnable = false;

		/// <summary>
		/// Maps each command name to its handler; until this runs, none of these commands reach the
		/// component.
		/// </summary>
		public void RegisterCallFunc()
		{
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_Init", Init);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_SetUserID", SetUserID);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_SetVersion", SetVersion);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_MarkLoadLevel", MarkLoadLevel);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_MarkLevelFin", MarkLevelFin);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_MarkLoadLevelComplete", MarkLoadLevelComplete);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_BeginTag", BeginTag);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_EndTag", EndTag);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_BeginExclude", BeginExclude);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_EndExclude", EndExclude);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_SetQuality", SetQuality);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_SetDeviceLevel", SetDeviceLevel);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_PostEvent", PostEvent);
		
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_PostNetLatency", PostNetLatency);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_PostValueI", PostValueI);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_PostValueF", PostValueF);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_PostValueStr", PostValueStr);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_BeginTupleWrap", BeginTupleWrap);
			SDKPlatForm.SDKCallManager.RegisterCall("PerfSight_EndTupleWrap", EndTupleWrap);
		}

		void Start()
		{
		}

		private void Init(object arg)
		{
			// A non-array argument skips parsing and keeps the previous flags. With an array,
			// bool.Parse accepts only true/false text in any case, so { "true", "false" } enables
			// reporting without debug mode.
			if (arg is object[]) {
				object[] objArgs = arg as object[];
				Enable = bool.Parse (objArgs [0].ToString ());
				LogEnable = bool.Parse (objArgs [1].ToString());
			}
			if (Enable) {
				if (LogEnable) 
				{
					PerfSightAgent.EnableDebugMode();
				}

				// Nation_CN selects context_inland; every other nation selects context_oversea.
				if(GameConfig.nation==eNation.Nation_CN)
					PerfSightAgent.InitContext(context_inland);
				else
					PerfSightAgent.InitContext(context_oversea);
			}

			// Runs whether or not reporting was enabled, but Print writes it only when LogEnable
			// is true.
			Print("PerfSight_Init");
		}

		private void SetVersion(object arg)
		{
			if (Enable) {
				string version = arg.ToString();
				PerfSightAgent.SetVersionIden(version);
				Print(string.Format("SetVersion:{0} Success !",version));
			}
		}

		private void SetUserID(object arg) {
			if (Enable) {
				string userid = arg.ToString();
				PerfSightAgent.SetUserId(userid);
				Print(" SetUserID Success !" + userid);
			}
		}

		private void PostValueI(object arg) {
			if (Enable) {
				if(arg is object[]){
					object[] args = arg as object[];

					string pageName = args[0].ToString();
					string entryName = args [1].ToString();
					int value = int.Parse(args [2].ToString());
					// The array length picks the overload: 3 entries send only the value, 4 add an
					// average and 5 add a sum, so { "Battle", "fps", "30", "28" } posts value 30
					// with average 28. Any other length posts nothing, and args[2] is parsed
					// before the length is checked.
					if (args.Length == 3) {
						PerfSightAgent.PostValueI (pageName, entryName, value);
					} else if (args.Length == 4) {
						int average = int.Parse(args [3].ToString());
						PerfSightAgent.PostValueI (pageName, entryName, value,average);
					} else if (args.Length == 5) {
						int average = int.Parse(args [3].ToString());
						int sum = int.Parse(args [4].ToString());
						PerfSightAgent.PostValueI (pageName, entryName, value,average,sum);
					}
					Print(" PostValueI Success !");
				}else{
					Print(" PostValueI Error : Not Object[] !");
				}
			}
		}

		private void PostValueF(object arg) {
			if (Enable) {
				if(arg is object[]){
					object[] args = arg as object[];

					string pageName = args[0].ToString();
					string entryName = args [1].ToString();
					// Same length rule as PostValueI, with float.Parse applied to the value, the
					// average and the sum.
					float value = float.Parse(args [2].ToString());
					if (args.Length == 3) {
						PerfSightAgent.PostValueF (pageName, entryName, value);
					} else if (args.Length == 4) {
						float average = float.Parse(args [3].ToString());
						PerfSightAgent.PostValueF (pageName, entryName, value,average);
					} else if (args.Length == 5) {
						float average = float.Parse(args [3].ToString());
						float sum = float.Parse(args [4].ToString());
						PerfSightAgent.PostValueF (pageName, entryName, value,average,sum);
					}

					Print(" PostValueF Success !");
				}else{
					Print(" PostValueF Error : Not Object[] !");
				}
			}
		}

		private void PostValueStr(object arg) {
			if (Enable) {
				if(arg is object[]){
					object[] args = arg as object[];

					string pageName = args[0].ToString();
					string entryName = args [1].ToString();
					// Only the first three entries are used; any further entries are ignored.
					string value = args [2].ToString();

					PerfSightAgent.PostValueS (pageName, entryName, value);
					Print(" PostValueStr Success !");
				}else{
					Print(" PostValueStr Error : Not Object[] !");
				}
			}
		}

		private void BeginTupleWrap(object arg) {
			string pageTag = arg.ToString ();
			PerfSightAgent.BeginTupleWrap (pageTag);
			Print(" BeginTupleWrap " + pageTag);
		}

		private void EndTupleWrap(object arg) {
			PerfSightAgent.EndTupleWrap ();
			Print(" EndTupleWrap");
		}

		private void PostNetLatency(object arg) {
			if (Enable) {
				object[] objArgs = arg as object[];

				// Expects an array of latency and area; the latency text must parse as an int, and
				// an empty string is sent as the third argument.
				int lat = int.Parse (objArgs [0].ToString ());
				string area = objArgs [1].ToString();
				PerfSightAgent.PostNetworkLatency (lat, area, "");
				Print (string.Format (" PostNetLatency Success  latency : {0}  area : {1} !", lat, area));
			}
		}

		private void MarkLoadLevel(object arg) {
			if (Enable) {
				string loadScene = arg.ToString ();
				PerfSightAgent.MarkLoadlevel (loadScene);
				Print (" MarkLoadLevel Success !");
			}
		}

		private void MarkLevelFin(object arg) {
			if (Enable) {
                // The header fields are posted before MarkLevelFin, and only while
                // ApmAgent.IsInLevelState() is true.
                if (PerfSight.ApmAgent.IsInLevelState())
				{
                    postHeader();
                }
                PerfSightAgent.MarkLevelFin ();
				Print (" MarkLevelFin Success !");
			}
		}

		private void MarkLoadLevelComplete(object arg) {
			if (Enable) {
				PerfSightAgent.MarkLoadlevelCompleted ();
				Print (" MarkLoadLevelComplete Success !");
			}
		}

		private void BeginTag(object arg) {
			string tag = arg.ToString ();
			PerfSightAgent.BeginTag (tag);
			Print(" BeginTag " + tag);
		}

		private void EndTag(object arg) {
			PerfSightAgent.EndTag ();
			Print(" EndTag");
		}

		private void BeginExclude(object arg) {
			PerfSightAgent.BeginExclude ();
			Print(" BeginExclude");
		}

		private void EndExclude(object arg) {
			PerfSightAgent.EndExclude ();
			Print(" EndExclude");
		}

		private void SetQuality(object arg) {
			// This is an unboxing cast, so the argument must be a boxed int; a long, a string or
			// null throws.
			int quality = (int)arg;
			PerfSightAgent.SetQuality (quality);
			Print(" SetQuality:" + quality.ToString ());
		}

        private void SetDeviceLevel(object arg)
        {
            // Same unboxing rule as SetQuality: the argument must be a boxed int.
            int deviceLevel = (int)arg;
            PerfSightAgent.SetCustomizedDeviceClass(deviceLevel);
            Print(" SetDeviceLevel:" + deviceLevel.ToString());
        }

        private void PostEvent(object arg) {
			// Expects an object[] whose first element is a boxed int event type; the second
			// element is sent as its string form.
			object[] args = (object[])arg;
			int eventType = (int)args[0];
			string detailInfo = args[1].ToString();
            PerfSightAgent.PostEvent(eventType, detailInfo);
            Print(" PostEvent");
		}

        public void postHeader()
        {
            // Returns without posting while reporting is disabled; otherwise it sends fifteen
            // string values from the BuryPointManager instance under the page "header".
            if (!Enable)
                return;
            var instance = BuryPointManager.Instance();
            PerfSightAgent.PostValueS("header", "strIsNewPassPort", instance.strIsNewPassPort);//是否新通行证 true false
            PerfSightAgent.PostValueS("header", "strPlayerId", instance.strPlayerId);//玩家ID (埋点玩家唯一ID)
            PerfSightAgent.PostValueS("header", "strUUId", instance.strUUId);//由日志组传入 uuid
            PerfSightAgent.PostValueS("header", "strChannelId", instance.strChannelId);//渠道
            PerfSightAgent.PostValueS("header", "strPlatform", instance.strPlatform);//平台(android ,ios)
            PerfSightAgent.PostValueS("header", "strLocalVersion", instance.strLocalVersion);//客户端本地版本
            PerfSightAgent.PostValueS("header", "strLocalVersionCode", instance.strLocalVersionCode);
            PerfSightAgent.PostValueS("header", "strUpdateVersion", instance.strUpdateVersion);
            PerfSightAgent.PostValueS("header", "strUpdateVersionCode", instance.strUpdateVersionCode);
            PerfSightAgent.PostValueS("header", "strDeviceId", instance.strDeviceId);
            PerfSightAgent.PostValueS("header", "strTDID", instance.strTDID);//TDID
            PerfSightAgent.PostValueS("header", "strHDID", instance.strHDID);//HDID
            PerfSightAgent.PostValueS("header", "strAFID", instance.strAFID);//AF ID
            PerfSightAgent.PostValueS("header", "strIDFA", instance.strIDFA);
            PerfSightAgent.PostValueS("header", "strGid", instance.strGid);
        }

		public void Print(string s)
		{
			// All handler logging goes through this check, so nothing is written unless Init
			// turned LogEnable on.
			if (LogEnable)
				UnityEngine.Debug.Log (string.Format ("Unity-PerfSight : {0}",s));
		}

	}
}
