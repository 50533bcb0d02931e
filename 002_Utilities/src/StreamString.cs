/*
 * Frames strings on a shared stream as a two-byte big-endian length followed by that many UTF-8
 * bytes, so ReadString on one end takes back what WriteString on the other end wrote.
 */
using System;
using System.IO;
using System.Text;

namespace Utilities
{
    public class StreamString
    {
        private Stream ioStream;
        private UnicodeEncoding streamEncoding;

        public StreamString(Stream ioStream)
        {
            this.ioStream = ioStream;
            streamEncoding = new UnicodeEncoding();
        }

        public string ReadString()
        {
            int len = 0;

            // The high byte comes first: bytes 0x01 then 0x02 give a length of 258.
            len = ioStream.ReadByte() * 256;
            len += ioStream.ReadByte();
            var inBuffer = new byte[len];
            ioStream.Read(inBuffer, 0, len);

            return Encoding.UTF8.GetString(inBuffer);
        }

        public int WriteString(string outString)
        {
            byte[] outBuffer = Encoding.UTF8.GetBytes(outString);
            int len = outBuffer.Length;
            // Two bytes can count at most 65535, so longer text is cut to that many bytes.
            if (len > UInt16.MaxValue)
            {
        len = (int)UInt16.MaxValue;
            }
            ioStream.WriteByte((byte)(len / 256));
            ioStream.WriteByte((byte)(len & 255));
            ioStream.Write(outBuffer, 0, len);
            ioStream.Flush();

            return outBuffer.Length + 2;
        }
    }
}
