using System;
using System.Net.Sockets;

namespace TcpServer
{
    /// <summary>
    /// Represents the data relating to the client connections.
    /// </summary>
    class TcpClientState
    {
        /// <summary>
        /// Initializes a new instance of the TcpClientState class.
        /// </summary>
        /// <param name="tcpClient">The <see cref="System.Net.Sockets.TcpClient"/> relating to the connected client.</param>
        /// <param name="buffer">The buffer used to store incoming bytes.</param>
        /// <param name="prot">The protocol object used to parse the datagram.</param>
        public TcpClientState(TcpClient tcpClient, byte[] buffer, ProtoFilter prot)
        {
            // All three are required; a null argument fails here rather than later during a read.
            if (tcpClient == null) throw new ArgumentNullException("tcpClient");
            if (buffer == null) throw new ArgumentNullException("buffer");
            if (prot == null) throw new ArgumentNullException("prot");

            this.TcpClient = tcpClient;
            // The array reference is stored, so the caller and this object share the same buffer.
            this.Buffer = buffer;
            this.Prot = prot;
        }

        /// <summary>
        /// Gets the <see cref="System.Net.Sockets.TcpClient"/> associated with the connected client.
        /// </summary>
        public TcpClient TcpClient { get; private set; }
        /// <summary>
        /// Gets the <see cref="System.Byte"/> buffer used to store incoming bytes.
        /// </summary>
        public byte[] Buffer { get; private set; }

        /// <summary>
        /// Gets ths customer protocol .
        /// </summary>
        public ProtoFilter Prot { get; private set; }
        /// <summary>
        /// Gets the <see cref="System.Net.Sockets.NetworkStream"/> associated with the <see cref="System.Net.Sockets.TcpClient"/>.
        /// </summary>
        public NetworkStream NetworkStream { get { return this.TcpClient.GetStream(); } }
    }
}
