/*
 * Stand-in for the FluorineFx library: the ActionScript ByteArray as the program uses it: a buffer
 * that can be inflated (zlib, as ByteArray.compress() makes it) and read as one AMF3 value.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace FluorineFx.AMF3
{
    public class ByteArray
    {
        private MemoryStream stream;

        public ByteArray(MemoryStream ms)
        {
            stream = ms;
        }

        internal ByteArray(byte[] data)
        {
            stream = new MemoryStream(data, 0, data.Length, false, true);
        }

        /// <summary>Inflates the whole buffer (zlib header, deflate data, adler32) and moves to its start.</summary>
        public void Uncompress()
        {
            MemoryStream output = new MemoryStream();
            using (InflaterInputStream inflater = new InflaterInputStream(new MemoryStream(stream.ToArray())))
            {
                inflater.CopyTo(output);
            }
            output.Position = 0;
            stream = output;
        }

        /// <summary>Reads one AMF3 value from the current position.</summary>
        public object ReadObject()
        {
            return new AMF3Reader(stream).ReadValue();
        }

        internal byte[] ToArray()
        {
            return stream.ToArray();
        }
    }
}
