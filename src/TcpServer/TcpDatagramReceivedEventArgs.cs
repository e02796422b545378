using System;
using System.Net.Sockets;

namespace TcpServer
{
    /// <summary>
    /// Event arguments for a received datagram event.
    /// </summary>
    /// <typeparam name="T">The type of object received.</typeparam>
    class TcpDatagramReceivedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Sets the property values for this object.
        /// </summary>
        /// <param name="tcpClientState">A <see cref="TcpClientState"/> object containing the client connection objects.</param>
        /// <param name="datagram">The datagram received by the server.</param>
        public TcpDatagramReceivedEventArgs(TcpClientState tcpClientState, T datagram)
        {
            // tcpClientState must not be null, because reading its TcpClient on the next line
            // throws NullReferenceException.
            this.Client = tcpClientState;
            this.TcpClient = tcpClientState.TcpClient;
            this.Datagram = datagram;
        }

        /// <summary>
        /// Gets the <see cref="TcpClientState"/> containing the client connection objects.
        /// </summary>
        public TcpClientState Client { get; private set; }
        /// <summary>
        /// Gets the <see cref="System.Net.Sockets.TcpClient"/> associated with the client who sent the datagram.
        /// </summary>
        public TcpClient TcpClient { get; private set; }
        /// <summary>
        /// Gets the datagram received by the server.
        /// </summary>
        public T Datagram { get; private set; }
    }
}
