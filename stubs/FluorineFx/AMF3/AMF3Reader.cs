/*
 * Stand-in for the FluorineFx library: reads one AMF3 value with its reference tables (strings,
 * objects, traits), as the AMF3 specification lays them out. Arrays come back as object[] (an array
 * with named members as an ASObject), anonymous and unknown typed objects as ASObject, the Flex
 * messages as their classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;

namespace FluorineFx.AMF3
{
    internal class AMF3Reader
    {
        private sealed class Traits
        {
            public string ClassName;
            public bool Dynamic;
            public string[] Names;
        }

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly Stream stream;
        private readonly List<string> strings = new List<string>();
        private readonly List<object> objects = new List<object>();
        private readonly List<Traits> traits = new List<Traits>();

        public AMF3Reader(Stream stream)
        {
            this.stream = stream;
        }

        public object ReadValue()
        {
            byte marker = BigEndian.ReadU8(stream);
            switch (marker)
            {
                case 0x00:
                case 0x01:
                    return null;
                case 0x02:
                    return false;
                case 0x03:
                    return true;
                case 0x04:
                    int n = ReadU29();
                    return (n & 0x10000000) != 0 ? n - 0x20000000 : n;
                case 0x05:
                    return BigEndian.ReadDouble(stream);
                case 0x06:
                    return ReadString();
                case 0x07:
                case 0x0B:
                    return ReadXml();
                case 0x08:
                    return ReadDate();
                case 0x09:
                    return ReadArray();
                case 0x0A:
                    return ReadObject();
                case 0x0C:
                    return ReadByteArray();
                default:
                    throw new NotSupportedException(string.Format("AMF3 marker 0x{0:X2} is not supported", marker));
            }
        }

        private int ReadU29()
        {
            int v = 0;
            for (int i = 0; i < 3; i++)
            {
                byte b = BigEndian.ReadU8(stream);
                if (b < 0x80)
                {
                    return (v << 7) | b;
                }
                v = (v << 7) | (b & 0x7F);
            }
            return (v << 8) | BigEndian.ReadU8(stream);
        }

        /// <summary>Reads a U29 header: true with the object it refers to, or false with the header of a value that follows.</summary>
        private bool ReadReference(out object known, out int h)
        {
            h = ReadU29();
            known = (h & 1) == 0 ? objects[h >> 1] : null;
            return (h & 1) == 0;
        }

        private string ReadString()
        {
            int h = ReadU29();
            if ((h & 1) == 0)
            {
                return strings[h >> 1];
            }
            int length = h >> 1;
            if (length == 0)
            {
                return "";
            }
            string s = Encoding.UTF8.GetString(BigEndian.ReadBytes(stream, length));
            strings.Add(s);
            return s;
        }

        private object ReadXml()
        {
            if (ReadReference(out object known, out int h))
            {
                return known;
            }
            string s = Encoding.UTF8.GetString(BigEndian.ReadBytes(stream, h >> 1));
            objects.Add(s);
            return s;
        }

        private object ReadDate()
        {
            if (ReadReference(out object known, out int h))
            {
                return known;
            }
            object d = Epoch.AddMilliseconds(BigEndian.ReadDouble(stream)).ToLocalTime();
            objects.Add(d);
            return d;
        }

        private object ReadByteArray()
        {
            if (ReadReference(out object known, out int h))
            {
                return known;
            }
            ByteArray b = new ByteArray(BigEndian.ReadBytes(stream, h >> 1));
            objects.Add(b);
            return b;
        }

        private object ReadArray()
        {
            if (ReadReference(out object known, out int h))
            {
                return known;
            }
            int count = h >> 1;
            int index = objects.Count;
            objects.Add(null);
            string key = ReadString();
            if (key == "")
            {
                object[] array = new object[count];
                objects[index] = array;
                for (int i = 0; i < count; i++)
                {
                    array[i] = ReadValue();
                }
                return array;
            }
            // Named members first, then the dense part under its indexes.
            ASObject mixed = new ASObject();
            objects[index] = mixed;
            while (key != "")
            {
                mixed[key] = ReadValue();
                key = ReadString();
            }
            for (int i = 0; i < count; i++)
            {
                mixed[i.ToString(CultureInfo.InvariantCulture)] = ReadValue();
            }
            return mixed;
        }

        private object ReadObject()
        {
            if (ReadReference(out object known, out int h))
            {
                return known;
            }
            Traits t;
            if ((h & 2) == 0)
            {
                t = traits[h >> 2];
            }
            else if ((h & 4) != 0)
            {
                throw new NotSupportedException("AMF3 externalizable object " + ReadString() + " is not supported");
            }
            else
            {
                t = new Traits { Dynamic = (h & 8) != 0, Names = new string[h >> 4] };
                t.ClassName = ReadString();
                for (int i = 0; i < t.Names.Length; i++)
                {
                    t.Names[i] = ReadString();
                }
                traits.Add(t);
            }
            if (MessageBase.Aliases.TryGetValue(t.ClassName, out Type type))
            {
                object message = Activator.CreateInstance(type);
                objects.Add(message);
                foreach (string name in t.Names)
                {
                    SetField(message, name, ReadValue());
                }
                for (string key = t.Dynamic ? ReadString() : ""; key != ""; key = ReadString())
                {
                    SetField(message, key, ReadValue());
                }
                return message;
            }
            ASObject o = new ASObject { TypeName = t.ClassName };
            objects.Add(o);
            foreach (string name in t.Names)
            {
                o[name] = ReadValue();
            }
            for (string key = t.Dynamic ? ReadString() : ""; key != ""; key = ReadString())
            {
                o[key] = ReadValue();
            }
            return o;
        }

        private static void SetField(object target, string name, object value)
        {
            FieldInfo f = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (f == null)
            {
                return;
            }
            if (value == null || f.FieldType.IsInstanceOfType(value))
            {
                if (value != null || !f.FieldType.IsValueType)
                {
                    f.SetValue(target, value);
                }
            }
            else if (value is IConvertible)
            {
                f.SetValue(target, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
            }
        }
    }
}
