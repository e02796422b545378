/*
 * Declares a filter fed byte arrays through input, whose swap_msgs returns string lists.
 */
using System.Collections.Generic;

namespace TcpServer
{  
    internal interface ProtoFilter
    {
        void input(byte[] data);
        List<string> swap_msgs();
    }
}
