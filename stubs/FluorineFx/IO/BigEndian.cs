/*
 * Stand-in for the FluorineFx library: network-order (big-endian) reads and writes that AMF uses for
 * its fixed-size fields.
 */
using System;
using System.IO;
using System.Text;

namespace FluorineFx.IO
{
    internal static class BigEndian
    {
        public static byte ReadU8(Stream s)
        {
            int b = s.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException("AMF data ends early");
            }
            return (byte)b;
        }

        public static byte[] ReadBytes(Stream s, int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = s.Read(buffer, done, count - done);
                if (n <= 0)
                {
                    throw new EndOfStreamException("AMF data ends early");
                }
                done += n;
            }
            return buffer;
        }

        public static ushort ReadU16(Stream s)
        {
            return (ushort)((ReadU8(s) << 8) | ReadU8(s));
        }

        public static uint ReadU32(Stream s)
        {
            return ((uint)ReadU16(s) << 16) | ReadU16(s);
        }

        public static double ReadDouble(Stream s)
        {
            byte[] b = ReadBytes(s, 8);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(b);
            }
            return BitConverter.ToDouble(b, 0);
        }

        /// <summary>UTF-8 text with a U16 byte count.</summary>
        public static string ReadUtf(Stream s)
        {
            return Encoding.UTF8.GetString(ReadBytes(s, ReadU16(s)));
        }

        public static void WriteU16(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }

        public static void WriteU32(Stream s, uint v)
        {
            WriteU16(s, (int)(v >> 16));
            WriteU16(s, (int)(v & 0xFFFF));
        }

        public static void WriteDouble(Stream s, double v)
        {
            byte[] b = BitConverter.GetBytes(v);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(b);
            }
            s.Write(b, 0, 8);
        }

        public static void WriteUtf(Stream s, string v)
        {
            byte[] b = Encoding.UTF8.GetBytes(v ?? "");
            WriteU16(s, b.Length);
            s.Write(b, 0, b.Length);
        }
    }
}
