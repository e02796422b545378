/*
 * Checks the rules of the SDK core: the init state machine of SDKBaseComponent, name registration
 * and dispatch in SDKCallManager, how AnySDKComponent.ObjectToMap flattens an object, and how
 * SDKMain parses the custom parameter text into SDKConfig.dictParams. Errors are checked through
 * the text captured by Layer.Log.
 */
using System;
using System.Collections.Generic;
using SDKPlatForm;
using SDKPlugins;
using Xunit;

namespace GameSDK.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Exposes the protected CurrentState and counts AddCallFunc, so the test can see when the
        /// calls get added.
        /// </summary>
        class CountingSDK : SDKBaseComponent
        {
            public int added;
            public SDKInitState State { get { return CurrentState; } }

            public override void AddCallFunc()
            {
                added++;
            }
        }

        [Fact]
        public void SDKBaseComponentInitsOnceRetriesOnFailureAndAddsCallsOnSuccess()
        {
            CountingSDK sdk = new CountingSDK();
            sdk.Init(null, null);
            // A failed result keeps the state Initing and adds no calls, which leaves room for a
            // retry.
            sdk.InitResult(false);
            Assert.Equal((SDKBaseComponent.SDKInitState.Initing, 0), (sdk.State, sdk.added));

            sdk.InitResult(true);
            // After a success, a second Init neither repeats the work nor adds calls again, so
            // added stays 1.
            sdk.Init(null, null);
            Assert.Equal((SDKBaseComponent.SDKInitState.InitOver, 1), (sdk.State, sdk.added));
        }

        [Fact]
        public void SDKCallManagerKeepsTheFirstHandlerAndLogsAThrowingOne()
        {
            Layer.Start();
            List<string> called = new List<string>();
            SDKCallManager.RegisterCall("t", arg => called.Add("first:" + arg));
            // Registering "t" a second time is refused with a logged message, and the first
            // handler is kept.
            string log = Layer.Log(() => SDKCallManager.RegisterCall("t", arg => called.Add("second")));
            SDKCallManager.RegisterCall("boom", arg => { throw new InvalidOperationException("boom!"); });

            SDKCallManager.Call("t", 1);
            // Calling an unregistered name does nothing and does not throw.
            SDKCallManager.Call("unknown", 2);
            // The exception from a throwing handler is logged rather than passed to the caller.
            log += Layer.Log(() => SDKCallManager.Call("boom"));

            Assert.Equal(new[] { "first:1" }, called);
            Assert.Contains("t error function has exist", log);
            Assert.Contains("boom!", log);
        }

        /// <summary>
        /// Field a and the dictionary's key a collide, and so do the dictionary's key b and
        /// property b. This shows which source wins each key.
        /// </summary>
        class Member
        {
            public string a = "field";
            public string none;
            public Dictionary<string, string> spread = new Dictionary<string, string> { { "a", "map" }, { "b", "map" } };
            public string b { get { return "property"; } }
            public string c { get { return "property"; } }
        }

        [Fact]
        public void ObjectToMapTakesFieldsThenPropertiesAndTheFirstKeyWins()
        {
            Layer.Start();
            AnySDKComponent anySDK = SDKMain.GetSDKComponent<AnySDKComponent>();

            Dictionary<string, string> map = anySDK.ObjectToMap(new Member());

            // Fields come first, a dictionary field spreads its entries in place of its own name,
            // and properties come last, with the first value for a key kept. So a is "field", b is
            // "map", and a null field still appears.
            Assert.Equal(new Dictionary<string, string> { { "a", "field" }, { "none", null }, { "b", "map" }, { "c", "property" } }, map);
            Assert.Empty(anySDK.ObjectToMap(null));
        }

        [Fact]
        public void CustomParamsKeepTheFirstOfARepeatedKeyAndClearOnEmptyText()
        {
            SDKMain main = new SDKMain();
            // Text after "|" is read as [key][value] pairs separated by [-]. The repeated a keeps
            // 1, the key lone with no value is dropped, and the trailing [x] is ignored.
            main.ParseSDKCustomConfig("android|[a][1][-][a][2][-][lone][-][c][3][x]");
            Assert.Equal(new Dictionary<string, string> { { "a", "1" }, { "c", "3" } }, SDKConfig.dictParams);
            Assert.Contains("[SDKConfig] dictParams->c:3", Layer.Log(SDKConfig.CONFIG_TEST));

            // Empty text clears the parameters from the earlier parse.
            main.ParseSDKCustomConfig("");
            Assert.Empty(SDKConfig.dictParams);
        }
    }
}
