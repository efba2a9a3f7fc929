/*
 * Stand-in for the FluorineFx library: reads an AMF message (version, headers, bodies) from a stream.
 */
using System.IO;

namespace FluorineFx.IO
{
    public class AMFDeserializer
    {
        private readonly Stream stream;

        public AMFDeserializer(Stream stream)
        {
            this.stream = stream;
        }

        public AMFMessage ReadAMFMessage()
        {
            AMFMessage message = new AMFMessage(BigEndian.ReadU16(stream));
            int headers = BigEndian.ReadU16(stream);
            for (int i = 0; i < headers; i++)
            {
                string name = BigEndian.ReadUtf(stream);
                bool mustUnderstand = BigEndian.ReadU8(stream) != 0;
                // The byte count may be unknown (0xFFFFFFFF); the value is read by its own markers.
                BigEndian.ReadU32(stream);
                message.AddHeader(new AMFHeader(name, mustUnderstand, new AMF0Reader(stream).ReadValue()));
            }
            int bodies = BigEndian.ReadU16(stream);
            for (int i = 0; i < bodies; i++)
            {
                string target = BigEndian.ReadUtf(stream);
                string response = BigEndian.ReadUtf(stream);
                BigEndian.ReadU32(stream);
                message.AddBody(new AMFBody(target, response, new AMF0Reader(stream).ReadValue()));
            }
            return message;
        }

        public void Close()
        {
            stream.Close();
        }
    }
}
