// Stand-in for the channel aggregator SDK's modules (see GameModule.cs): sign-in, billing, share,
// social, analytics, ad tracking, custom calls and push. Billing never pays by itself: a purchase
// is only recorded, and a result comes only when the host side delivers one.
using System.Collections.Generic;

namespace game
{
    public class Game : GameModule<Game>
    {
        // Host side: what the channel answers.
        public string channelId;
        public string customParam;

        public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer)
        {
            record("init", new[] { appKey, appSecret, privateKey, oauthLoginServer });
        }

        public string getChannelId()
        {
            return channelId;
        }

        public string getCustomParam()
        {
            return customParam;
        }
    }

    public class GameUser : GameModule<GameUser>
    {
        public void login()
        {
            record("login", null);
        }

        public void login(Dictionary<string, string> info)
        {
            record("login", info);
        }
    }

    public class GameYAP : GameModule<GameYAP>
    {
        // Host side: the plugin ids and the order id of each plugin ("" for the default one).
        public readonly List<string> pluginIds = new List<string>();
        public readonly Dictionary<string, string> orderIds = new Dictionary<string, string>();

        public void yapForProduct(Dictionary<string, string> info, string pluginId = null)
        {
            record("yapForProduct", info, pluginId);
        }

        public List<string> getPluginId()
        {
            return pluginIds;
        }

        public string getOrderId(string pluginId = "")
        {
            orderIds.TryGetValue(pluginId, out string orderId);
            return orderId;
        }

        public void resetYapState()
        {
            record("resetYapState", null);
        }
    }

    public class GameShare : GameModule<GameShare>
    {
        public void share(Dictionary<string, string> info)
        {
            record("share", info);
        }
    }

    public class GameSocial : GameModule<GameSocial>
    {
    }

    public class GameAnalytics : GameModule<GameAnalytics>
    {
        public void logEvent(string eventName, Dictionary<string, string> properties)
        {
            record(eventName, properties);
        }
    }

    public class GameAdTracking : GameModule<GameAdTracking>
    {
        public void onRegister(string userId)
        {
            record("onRegister", userId);
        }

        public void onLogin(Dictionary<string, string> info)
        {
            record("onLogin", info);
        }

        public void onYap(Dictionary<string, string> info)
        {
            record("onYap", info);
        }

        public void trackEvent(string eventId, Dictionary<string, string> info)
        {
            record(eventId, info);
        }
    }

    public class GameCustom : GameModule<GameCustom>
    {
    }

    public class GamePush : GameModule<GamePush>
    {
        public enum GamePushMsgCode
        {
            MSG_RECV
        }

        public void startPush()
        {
            record("startPush", null);
        }

        public void setAlias(string alias)
        {
            record("setAlias", alias);
        }

        public void setTags(List<string> tags)
        {
            record("setTags", tags);
        }

        public void delTags(List<string> tags)
        {
            record("delTags", tags);
        }
    }

    public enum UserActionResultCode
    {
        kInitSuccess,
        kInitFail,
        kLoginSuccess,
        kLoginNetworkError,
        kLoginCancel,
        kLoginFail,
        kLogoutSuccess,
        kLogoutFail,
        kPlatformEnter,
        kPlatformBack,
        kPausePage,
        kExitPage,
        kAntiAddictionQuery,
        kRealNameRegister,
        kAccountSwitchSuccess,
        kAccountSwitchFail
    }

    public enum ShareResultCode
    {
        kShareSucceed,
        kShareFail,
        kShareCancel,
        kFaceBookWithOutMessenger
    }

    public enum SocialResultCode
    {
        kSocialFriendsInfo,
        kSocialScores
    }
}
