using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Script.Serialization;

namespace DraneTro.Command {
    internal class Serial {
        public static string JsonSerialize(object ISerializableObj)
        {
            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            string result = javaScriptSerializer.Serialize(ISerializableObj);
            return result;
        }

        public static object JsonDeserialize(object SerializerString)
        {
            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            return javaScriptSerializer.DeserializeObject((string)SerializerString);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Serialize(object data)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream();
            try {
                binaryFormatter.Serialize(memoryStream, data);
                return memoryStream.GetBuffer();
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                memoryStream.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object Deserialize(object data)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream((byte[])data);
            try {
                data = null;
                return binaryFormatter.Deserialize(memoryStream);
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                memoryStream.Close();
            }
        }
    }
}
