/*
 * Stand-in for the FluorineFx library: AMF0 values as the AMF0 specification lays them out. In the
 * envelope of an AMF3 message, lists are written as AMF0 strict arrays and every other non-plain value
 * switches to AMF3 (avmplus-object marker 0x11); one AMF3 context serves one header or body value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FluorineFx.AMF3;

namespace FluorineFx.IO
{
    internal class AMF0Reader
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly Stream stream;
        private readonly List<object> references = new List<object>();
        private AMF3Reader amf3;

        public AMF0Reader(Stream stream)
        {
            this.stream = stream;
        }

        public object ReadValue()
        {
            byte marker = BigEndian.ReadU8(stream);
            switch (marker)
            {
                case 0x00:
                    return BigEndian.ReadDouble(stream);
                case 0x01:
                    return BigEndian.ReadU8(stream) != 0;
                case 0x02:
                    return BigEndian.ReadUtf(stream);
                case 0x03:
                    return ReadProperties(new ASObject());
                case 0x05:
                case 0x06:
                case 0x0D:
                    return null;
                case 0x07:
                    return references[BigEndian.ReadU16(stream)];
                case 0x08:
                    BigEndian.ReadU32(stream);
                    return ReadProperties(new ASObject());
                case 0x0A:
                    object[] array = new object[BigEndian.ReadU32(stream)];
                    references.Add(array);
                    for (int i = 0; i < array.Length; i++)
                    {
                        array[i] = ReadValue();
                    }
                    return array;
                case 0x0B:
                    double ms = BigEndian.ReadDouble(stream);
                    BigEndian.ReadU16(stream);
                    return Epoch.AddMilliseconds(ms).ToLocalTime();
                case 0x0C:
                case 0x0F:
                    return Encoding.UTF8.GetString(BigEndian.ReadBytes(stream, (int)BigEndian.ReadU32(stream)));
                case 0x10:
                    return ReadProperties(new ASObject { TypeName = BigEndian.ReadUtf(stream) });
                case 0x11:
                    if (amf3 == null)
                    {
                        amf3 = new AMF3Reader(stream);
                    }
                    return amf3.ReadValue();
                default:
                    throw new NotSupportedException(string.Format("AMF0 marker 0x{0:X2} is not supported", marker));
            }
        }

        private ASObject ReadProperties(ASObject o)
        {
            references.Add(o);
            for (string key = BigEndian.ReadUtf(stream); key != ""; key = BigEndian.ReadUtf(stream))
            {
                o[key] = ReadValue();
            }
            if (BigEndian.ReadU8(stream) != 0x09)
            {
                throw new InvalidDataException("AMF0 object without its end marker");
            }
            return o;
        }
    }

    internal class AMF0Writer
    {
        private readonly Stream stream;
        private AMF3Writer amf3;

        public AMF0Writer(Stream stream)
        {
            this.stream = stream;
        }

        public void WriteValue(object v)
        {
            if (v == null || v is DBNull)
            {
                stream.WriteByte(0x05);
            }
            else if (v is bool b)
            {
                stream.WriteByte(0x01);
                stream.WriteByte(b ? (byte)1 : (byte)0);
            }
            else if (v is string s)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(s);
                if (bytes.Length > 0xFFFF)
                {
                    stream.WriteByte(0x0C);
                    BigEndian.WriteU32(stream, (uint)bytes.Length);
                }
                else
                {
                    stream.WriteByte(0x02);
                    BigEndian.WriteU16(stream, bytes.Length);
                }
                stream.Write(bytes, 0, bytes.Length);
            }
            else if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong
                || v is float || v is double || v is decimal)
            {
                stream.WriteByte(0x00);
                BigEndian.WriteDouble(stream, Convert.ToDouble(v));
            }
            else if (v is IList list && !(v is byte[]))
            {
                stream.WriteByte(0x0A);
                BigEndian.WriteU32(stream, (uint)list.Count);
                foreach (object item in list)
                {
                    WriteValue(item);
                }
            }
            else
            {
                stream.WriteByte(0x11);
                if (amf3 == null)
                {
                    amf3 = new AMF3Writer(stream);
                }
                amf3.WriteValue(v);
            }
        }
    }
}
