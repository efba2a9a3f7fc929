/*
 * Stand-in for the FluorineFx library: writes an AMF message (version, headers, bodies) to a stream.
 */
using System.IO;

namespace FluorineFx.IO
{
    public class AMFSerializer
    {
        public AMFSerializer(Stream stream)
        {
            BaseStream = stream;
        }

        public Stream BaseStream { get; }

        public void WriteMessage(AMFMessage message)
        {
            BigEndian.WriteU16(BaseStream, message.Version);
            BigEndian.WriteU16(BaseStream, message.HeaderCount);
            for (int i = 0; i < message.HeaderCount; i++)
            {
                AMFHeader header = message.GetHeaderAt(i);
                BigEndian.WriteUtf(BaseStream, header.Name);
                BaseStream.WriteByte(header.MustUnderstand ? (byte)1 : (byte)0);
                WriteWithLength(header.Content);
            }
            BigEndian.WriteU16(BaseStream, message.BodyCount);
            foreach (AMFBody body in message.Bodies)
            {
                BigEndian.WriteUtf(BaseStream, body.Target ?? "null");
                BigEndian.WriteUtf(BaseStream, body.Response ?? "null");
                WriteWithLength(body.Content);
            }
        }

        private void WriteWithLength(object content)
        {
            MemoryStream value = new MemoryStream();
            new AMF0Writer(value).WriteValue(content);
            BigEndian.WriteU32(BaseStream, (uint)value.Length);
            value.WriteTo(BaseStream);
        }

        public void Flush()
        {
            BaseStream.Flush();
        }

        public void Close()
        {
            BaseStream.Close();
        }
    }
}
