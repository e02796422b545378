using System;
using System.Net.Sockets;

namespace TcpServer
{
    /// <summary>
    /// Event arguments for a new TCP client connection event.
    /// </summary>
    class TcpClientConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Sets the property values for this object.
        /// </summary>
        /// <param name="tcpClient">A <see cref="System.Net.Sockets.TcpClient"/> containing information about the newly connected client.</param>
        public TcpClientConnectedEventArgs(TcpClient tcpClient)
        {
            // Rejecting null lets handlers use TcpClient without checking it.
            if (tcpClient == null) throw new ArgumentNullException("tcpClient");
            this.TcpClient = tcpClient;
        }

        /// <summary>
        /// Gets the <see cref="System.Net.Sockets.TcpClient"/> associated with the new connected client.
        /// </summary>
        public TcpClient TcpClient { get; private set; }
    }
}
