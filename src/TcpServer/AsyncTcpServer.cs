/*
 * Accepts clients in a background loop and runs one read loop per client. Each read is fed to that
 * client's filter, and each whole message the filter yields is raised as an event. Start must be
 * called before any client can connect. Stop stops the listener, which ends the accept loop, and
 * closes every tracked client, which ends their read loops. Send runs synchronously on the
 * caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace TcpServer
{
    /// <summary>
    /// A TCP server on all interfaces: each client gets a SimpleProtocolFilter, and every whole
    /// message it sends is raised as DatagramReceived, on the receiving thread.
    /// </summary>
    class AsyncTcpServer
    {
        private readonly TcpListener listener;
        private readonly List<TcpClientState> clients = new List<TcpClientState>();

        public event EventHandler<TcpClientConnectedEventArgs> ClientConnected;
        public event EventHandler<TcpClientDisconnectedEventArgs> ClientDisconnected;
        public event EventHandler<TcpDatagramReceivedEventArgs<string>> DatagramReceived;

        public AsyncTcpServer(int listenPort)
        {
            listener = new TcpListener(IPAddress.Any, listenPort);
        }

        public void Start()
        {
            listener.Start();
            // The accept loop is not awaited, so Start returns at once. Because of
            // ConfigureAwait(false), the loop goes on on thread-pool threads.
            _ = Accept();
        }

        public void Stop()
        {
            listener.Stop();
            // The list is locked because read loops remove clients from it on other threads.
            lock (clients)
            {
                foreach (TcpClientState client in clients)
                    client.TcpClient.Close();
                clients.Clear();
            }
        }

        public void Send(TcpClient tcpClient, byte[] datagram)
        {
            // Blocks the caller until the whole datagram is written to the client's stream.
            tcpClient.GetStream().Write(datagram, 0, datagram.Length);
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient tcpClient;
                try
                {
                    tcpClient = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }
                // Each client gets its own buffer, sized to the socket's receive buffer, and its
                // own filter, so partial messages from different clients never mix.
                TcpClientState client = new TcpClientState(tcpClient, new byte[tcpClient.ReceiveBufferSize], new SimpleProtocolFilter());
                lock (clients)
                    clients.Add(client);
                ClientConnected?.Invoke(this, new TcpClientConnectedEventArgs(tcpClient));
                _ = Receive(client);
            }
        }

        private async Task Receive(TcpClientState client)
        {
            try
            {
                int count;
                // A read of 0 means the peer closed the connection. That ends the loop, just as a
                // closed or reset connection ends it through the catch.
                while ((count = await client.NetworkStream.ReadAsync(client.Buffer, 0, client.Buffer.Length).ConfigureAwait(false)) > 0)
                {
                    // The bytes are copied out so the filter gets only this read's count and the
                    // buffer can be reused by the next read; e.g. a 10-byte read gives a 10-byte
                    // array.
                    byte[] data = new byte[count];
                    Array.Copy(client.Buffer, data, count);
                    client.Prot.input(data);
                    // One read can yield several messages, or none when a message spans more than
                    // one read.
                    foreach (string msg in client.Prot.swap_msgs())
                        DatagramReceived?.Invoke(this, new TcpDatagramReceivedEventArgs<string>(client, msg));
                }
            }
            catch (Exception)
            {
                // The connection was closed or reset.
            }
            // Every exit from the read loop reaches this point, including the one after Stop has
            // already cleared the list; removing a client that is not there does nothing.
            lock (clients)
                clients.Remove(client);
            client.TcpClient.Close();
            ClientDisconnected?.Invoke(this, new TcpClientDisconnectedEventArgs(client.TcpClient));
        }
    }
}
