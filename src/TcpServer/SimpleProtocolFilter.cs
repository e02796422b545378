/*
 * Frames strings on a byte stream as a 4-byte little-endian length followed by that many bytes of
 * text in the system default encoding. input appends received bytes to a buffer, removes every
 * complete frame into a pending list and keeps any partial tail for the next call. swap_msgs hands
 * over that list and starts a new one, and pack builds a frame for sending.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TcpServer
{
    class SimpleProtocolFilter : ProtoFilter
    {
        private byte[] buf = new byte[0];
        private int HEADER_SIZE = 4;
        // A declared length above this drops the buffer rather than waiting for the data.
        private int MAX_MSG_SIZE = 16 * 1024 * 1024;

        private List<string> msgs = new List<string>();
        public void input(byte[] data)
        {
            
            buf = Combine(buf, data);
            while (buf.Length >= HEADER_SIZE) {
                // A header of 05 00 00 00 means 5 bytes of text, so 9 bytes must be buffered
                // before the message is taken.
                int msg_size = BinaryPrimitives.ReadInt32LittleEndian(buf);
                if (msg_size < 0 || msg_size > MAX_MSG_SIZE) {
                    // An out-of-range length clears everything buffered, including any later
                    // bytes, and input returns.
                    buf = new byte[0];
                    return;
                }
                if (buf.Length >= (msg_size + HEADER_SIZE)) {
                    var byte_msg = Slice(buf, HEADER_SIZE, (msg_size + HEADER_SIZE));
                    string msg = Encoding.Default.GetString(byte_msg);
                    msgs.Add(msg);
                    buf = Slice(buf, (msg_size + HEADER_SIZE), buf.Length);
                } else {
                    return;
                }
            }
        }

        public List<string> swap_msgs()
        {
            // The caller takes ownership of the returned list, so later input calls add to the new
            // list and leave it unchanged.
            var msgs_ret = msgs;
            msgs = new List<string>();
            return msgs_ret;
        }

        public byte[] pack(string content)
		{
			byte[] contentBytes = System.Text.Encoding.Default.GetBytes(content);
			int length = contentBytes.Length;
			byte[] headerBytes = System.BitConverter.GetBytes(length);
			if (! System.BitConverter.IsLittleEndian)
			{
				// 大小端转换
				System.Array.Reverse(headerBytes);
			}
			return Combine(headerBytes, contentBytes);
		}

        private static byte[] Combine(byte[] first, byte[] second)
        {
            byte[] ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }

        public byte[] Slice(byte[] source, int start, int end)
        {
            int nlen = end - start;
            byte[] ret = new byte[nlen];
            Array.Copy(source, start, ret, 0, nlen);
            return ret;
        }
    }
}
