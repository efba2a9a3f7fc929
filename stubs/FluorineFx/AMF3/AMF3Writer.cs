/*
 * Stand-in for the FluorineFx library: writes one AMF3 value with its reference tables (strings,
 * objects, traits), as the AMF3 specification lays them out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;

namespace FluorineFx.AMF3
{
    internal class AMF3Writer
    {
        private sealed class Identity : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly Stream stream;
        private readonly Dictionary<string, int> strings = new Dictionary<string, int>();
        private readonly Dictionary<object, int> objects = new Dictionary<object, int>(new Identity());
        private readonly Dictionary<string, int> traits = new Dictionary<string, int>();
        private int objectCount;

        public AMF3Writer(Stream stream)
        {
            this.stream = stream;
        }

        public void WriteValue(object v)
        {
            if (v == null || v is DBNull)
            {
                stream.WriteByte(0x01);
            }
            else if (v is bool b)
            {
                stream.WriteByte(b ? (byte)0x03 : (byte)0x02);
            }
            else if (v is string || v is char)
            {
                stream.WriteByte(0x06);
                WriteString(v.ToString());
            }
            else if (v is Enum || v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long)
            {
                long n = Convert.ToInt64(v);
                if (n >= -0x10000000 && n <= 0x0FFFFFFF)
                {
                    stream.WriteByte(0x04);
                    WriteU29((int)n & 0x1FFFFFFF);
                }
                else
                {
                    stream.WriteByte(0x05);
                    BigEndian.WriteDouble(stream, n);
                }
            }
            else if (v is ulong || v is float || v is double || v is decimal)
            {
                stream.WriteByte(0x05);
                BigEndian.WriteDouble(stream, Convert.ToDouble(v));
            }
            else if (v is DateTime dt)
            {
                stream.WriteByte(0x08);
                objectCount++;
                WriteU29(1);
                BigEndian.WriteDouble(stream, (dt.ToUniversalTime() - Epoch).TotalMilliseconds);
            }
            else if (v is byte[] || v is ByteArray)
            {
                stream.WriteByte(0x0C);
                if (WriteReference(v))
                {
                    return;
                }
                byte[] data = v as byte[] ?? ((ByteArray)v).ToArray();
                WriteU29((data.Length << 1) | 1);
                stream.Write(data, 0, data.Length);
            }
            else if (v is IDictionary dict)
            {
                stream.WriteByte(0x0A);
                if (WriteReference(v))
                {
                    return;
                }
                WriteTraits((v as ASObject)?.TypeName ?? "", new string[0], true);
                foreach (DictionaryEntry e in dict)
                {
                    string key = Convert.ToString(e.Key);
                    if (key != "")
                    {
                        WriteString(key);
                        WriteValue(e.Value);
                    }
                }
                WriteString("");
            }
            else if (v is IList list)
            {
                stream.WriteByte(0x09);
                if (WriteReference(v))
                {
                    return;
                }
                WriteU29((list.Count << 1) | 1);
                WriteString("");
                foreach (object item in list)
                {
                    WriteValue(item);
                }
            }
            else if (MessageBase.Aliases.ContainsValue(v.GetType()))
            {
                stream.WriteByte(0x0A);
                if (WriteReference(v))
                {
                    return;
                }
                FieldInfo[] fields = v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.Name, StringComparer.Ordinal).ToArray();
                string alias = MessageBase.Aliases.First(a => a.Value == v.GetType()).Key;
                WriteTraits(alias, fields.Select(f => f.Name).ToArray(), false);
                foreach (FieldInfo f in fields)
                {
                    WriteValue(f.GetValue(v));
                }
            }
            else
            {
                throw new NotSupportedException("AMF3 cannot write " + v.GetType().FullName);
            }
        }

        /// <summary>Writes the reference if v was written before (true); otherwise enters it in the table.</summary>
        private bool WriteReference(object v)
        {
            if (objects.TryGetValue(v, out int index))
            {
                WriteU29(index << 1);
                return true;
            }
            objects[v] = objectCount++;
            return false;
        }

        private void WriteTraits(string className, string[] sealedNames, bool dynamic)
        {
            string key = className + "\n" + dynamic + "\n" + string.Join("\n", sealedNames);
            if (traits.TryGetValue(key, out int index))
            {
                WriteU29((index << 2) | 1);
                return;
            }
            traits[key] = traits.Count;
            WriteU29((sealedNames.Length << 4) | (dynamic ? 8 : 0) | 3);
            WriteString(className);
            foreach (string name in sealedNames)
            {
                WriteString(name);
            }
        }

        private void WriteString(string s)
        {
            if (s == "")
            {
                WriteU29(1);
                return;
            }
            if (strings.TryGetValue(s, out int index))
            {
                WriteU29(index << 1);
                return;
            }
            strings[s] = strings.Count;
            byte[] b = Encoding.UTF8.GetBytes(s);
            WriteU29((b.Length << 1) | 1);
            stream.Write(b, 0, b.Length);
        }

        private void WriteU29(int v)
        {
            if (v < 0 || v > 0x1FFFFFFF)
            {
                throw new ArgumentOutOfRangeException(nameof(v), "AMF3 U29 out of range");
            }
            if (v < 0x80)
            {
                stream.WriteByte((byte)v);
            }
            else if (v < 0x4000)
            {
                stream.WriteByte((byte)((v >> 7) | 0x80));
                stream.WriteByte((byte)(v & 0x7F));
            }
            else if (v < 0x200000)
            {
                stream.WriteByte((byte)((v >> 14) | 0x80));
                stream.WriteByte((byte)(((v >> 7) & 0x7F) | 0x80));
                stream.WriteByte((byte)(v & 0x7F));
            }
            else
            {
                stream.WriteByte((byte)((v >> 22) | 0x80));
                stream.WriteByte((byte)(((v >> 15) & 0x7F) | 0x80));
                stream.WriteByte((byte)(((v >> 8) & 0x7F) | 0x80));
                stream.WriteByte((byte)(v & 0xFF));
            }
        }
    }
}
