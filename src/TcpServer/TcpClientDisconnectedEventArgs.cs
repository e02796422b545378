using System;
using System.Net.Sockets;

namespace TcpServer
{
    /// <summary>
    /// Event arguments for a client disconnection event.
    /// </summary>
    class TcpClientDisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Sets the property values for this event argument.
        /// </summary>
        /// <param name="tcpClient">A <see cref="System.Net.Sockets.TcpClient"/> containing information about the connected client.</param>
        public TcpClientDisconnectedEventArgs(TcpClient tcpClient)
        {
            // Rejecting null lets handlers use TcpClient without checking it.
            if (tcpClient == null) throw new ArgumentNullException("tcpClient");
            this.TcpClient = tcpClient;
        }

        /// <summary>
        /// Gets the <see cref="System.Net.Sockets.TcpClient"/> associated with the new disconnected client.
        /// </summary>
        public TcpClient TcpClient { get; private set; }
    }
}
