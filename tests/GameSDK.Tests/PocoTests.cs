/*
 * Talks to the in-process inspection server over loopback TCP port 5001 using length-framed JSON
 * requests, and also tests SimpleProtocolFilter's framing on its own. Ask packs and writes a
 * request, then pumps Engine.RunFrame while polling the socket, feeding the bytes it reads through
 * a filter until a whole reply is parsed or five seconds pass. The server test checks Dump with
 * and without inactive objects, GetScreenSize, and the error for an unhandled method.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LitJson;
using TcpServer;
using UnityEngine;
using Xunit;

namespace GameSDK.Tests
{
    public class PocoTests
    {
        // Sends one request and runs frames until the answer is back.
        static JsonData Ask(NetworkStream stream, string request)
        {
            // Each request gets its own filter, so its buffer starts empty and bytes from earlier
            // replies cannot mix in.
            SimpleProtocolFilter filter = new SimpleProtocolFilter();
            byte[] packed = filter.pack(request);
            stream.Write(packed, 0, packed.Length);
            byte[] buffer = new byte[65536];
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 5000)
            {
                // A frame is run on every pass so that the server side can advance while the
                // client waits.
                Engine.RunFrame();
                if (stream.DataAvailable)
                {
                    // Only the bytes actually read are passed on; Take trims the unused tail of
                    // the 64 KiB buffer.
                    filter.input(buffer.Take(stream.Read(buffer, 0, buffer.Length)).ToArray());
                    List<string> msgs = filter.swap_msgs();
                    // A partial reply yields no message yet, and the loop keeps reading until the
                    // first complete one arrives.
                    if (msgs.Count > 0)
                        return JsonMapper.ToObject(msgs[0]);
                }
            }
            throw new TimeoutException(request);
        }

        static List<string> Names(JsonData dump)
        {
            List<string> names = new List<string>();
            foreach (JsonData child in dump["result"]["children"])
                names.Add((string)child["name"]);
            return names;
        }

        [Fact]
        public void TheInspectionServerAnswersDumpScreenSizeAndUnknownMethods()
        {
            Layer.Start();
            // With this object inactive, a plain Dump leaves it out, while Dump with params
            // [false] lists it again.
            GameObject.Find("BuglyCompnent").SetActive(false);
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, 5001);
                NetworkStream stream = client.GetStream();

                JsonData dump = Ask(stream, "{\"id\": 1, \"method\": \"Dump\", \"params\": []}");
                Assert.Equal(1, (int)dump["id"]);
                Assert.Equal("<Root>", (string)dump["result"]["name"]);
                Assert.Subset(new HashSet<string>(Names(dump)), new HashSet<string> { "SDKStart", "AnySDKComponent", "GameSDKComponent", "GamePushComponent", "NetAnalysisComponent", "GVoiceComponent", "PerfSightComponent", "Poco" });
                Assert.DoesNotContain("BuglyCompnent", Names(dump));
                Assert.Contains("BuglyCompnent", Names(Ask(stream, "{\"id\": 2, \"method\": \"Dump\", \"params\": [false]}")));

                JsonData size = Ask(stream, "{\"id\": \"s\", \"method\": \"GetScreenSize\"}");
                // The string id is echoed back as given, and the result is a JSON array of width
                // and height.
                Assert.Equal(("s", "[" + Screen.width + "," + Screen.height + "]"), ((string)size["id"], size["result"].ToJson()));

                // -32601 is the JSON-RPC "method not found" code, returned here for Click.
                Assert.Equal(-32601, (int)Ask(stream, "{\"id\": 3, \"method\": \"Click\"}")["error"]["code"]);
            }
        }

        static byte[] Framed(string msg, int length)
        {
            // Writes the length as a 4-byte int in machine byte order, followed by the UTF-8 body.
            // The length is passed separately so a test can make it disagree with the body.
            return BitConverter.GetBytes(length).Concat(Encoding.UTF8.GetBytes(msg)).ToArray();
        }

        [Fact]
        public void TheFilterJoinsSplitMessagesSplitsJoinedOnesAndDropsANegativeOrOversizedLength()
        {
            SimpleProtocolFilter filter = new SimpleProtocolFilter();
            byte[] first = Framed("hello", 5);
            // Six bytes are only the 4-byte header plus "he", so no message can be complete yet.
            filter.input(first.Take(6).ToArray());
            Assert.Empty(filter.swap_msgs());
            filter.input(first.Skip(6).Concat(Framed("a", 1)).Concat(Framed("bc", 2)).ToArray());
            Assert.Equal(new[] { "hello", "a", "bc" }, filter.swap_msgs());

            // A frame with length -1 is dropped, and the valid frame that follows still parses.
            filter.input(Framed("junk", -1));
            filter.input(Framed("ok", 2));
            Assert.Equal(new[] { "ok" }, filter.swap_msgs());

            // A declared length of 32 MiB is dropped too, rather than stalling the filter while it
            // waits for that much data.
            filter.input(Framed("big", 32 * 1024 * 1024));
            filter.input(Framed("ok", 2));
            Assert.Equal(new[] { "ok" }, filter.swap_msgs());
        }
    }
}
