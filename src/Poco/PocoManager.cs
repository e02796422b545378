/*
 * Serves UI inspection requests on the port field, 5001 unless it is set. The server's receiving
 * thread only queues each whole message with its client. Update then drains the queue on the
 * engine's thread, answers each message as a JSON-RPC 2.0 response and sends it back, framed by
 * the same filter. Two methods are answered, Dump and GetScreenSize; any other method gets error
 * -32601.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using LitJson;
using Poco;
using TcpServer;
using UnityEngine;

/// <summary>
/// The UI inspection server for test tools: JSON-RPC requests over TCP, each message framed by
/// SimpleProtocolFilter.
/// </summary>
public class PocoManager : MonoBehaviour
{
    public int port = 5001;

    private AsyncTcpServer server;
    private readonly SimpleProtocolFilter filter = new SimpleProtocolFilter();
    private readonly IDumper dumper = new UnityDumper();
    private readonly Queue<KeyValuePair<TcpClient, string>> requests = new Queue<KeyValuePair<TcpClient, string>>();

    void Start()
    {
        server = new AsyncTcpServer(port);
        // This handler runs on the receiving thread, so it only enqueues under the lock. The
        // client is kept with the message so each answer goes back to its sender.
        server.DatagramReceived += (sender, e) =>
        {
            lock (requests)
                requests.Enqueue(new KeyValuePair<TcpClient, string>(e.TcpClient, e.Datagram));
        };
        server.Start();
    }

    // Requests are answered here, on the engine's thread, since the dumper reads the scene.
    void Update()
    {
        while (true)
        {
            KeyValuePair<TcpClient, string> request;
            // The lock covers only the dequeue, so the dump and the send run without holding it
            // and the receiving thread is not held up meanwhile.
            lock (requests)
            {
                if (requests.Count == 0)
                    return;
                request = requests.Dequeue();
            }
            server.Send(request.Key, filter.pack(HandleRequest(request.Value)));
        }
    }

    void OnDestroy()
    {
        if (server != null)
            server.Stop();
    }

    private string HandleRequest(string message)
    {
        JsonData request = JsonMapper.ToObject(message);
        JsonData args = request.ContainsKey("params") ? request["params"] : null;
        string method = (string)request["method"];

        string member = "result";
        object result;
        switch (method)
        {
            case "Dump":
                // Visible-only is the default: no params, or an empty params array, gives true,
                // and params [false] dumps every node.
                bool onlyVisibleNode = args == null || args.Count == 0 || (bool)args[0];
                result = dumper.dumpHierarchy(onlyVisibleNode);
                break;
            case "GetScreenSize":
                result = dumper.getPortSize();
                break;
            default:
                Dictionary<string, object> error = new Dictionary<string, object>();
                error["code"] = -32601;
                error["message"] = "Method not found: " + method;
                member = "error";
                result = error;
                break;
        }
        // The id goes back as its own JSON text, so a numeric id 7 stays 7 and a string id stays
        // quoted; the member is named result or error.
        return "{\"jsonrpc\": \"2.0\", \"id\": " + request["id"].ToJson() + ", \"" + member + "\": " + JsonMapper.ToJson(result) + "}";
    }
}
