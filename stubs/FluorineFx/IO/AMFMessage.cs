/*
 * Stand-in for the FluorineFx library: an AMF message (the AMF0 envelope of a remoting request or
 * reply) with its headers and bodies.
 */
using System.Collections.Generic;

namespace FluorineFx.IO
{
    public class AMFMessage
    {
        private readonly List<AMFHeader> headers = new List<AMFHeader>();
        private readonly List<AMFBody> bodies = new List<AMFBody>();

        public AMFMessage() : this(0)
        {
        }

        public AMFMessage(ushort version)
        {
            Version = version;
        }

        /// <summary>0 for plain AMF0; 3 when the values switch to AMF3.</summary>
        public ushort Version { get; }

        public int HeaderCount => headers.Count;

        public int BodyCount => bodies.Count;

        public IList<AMFBody> Bodies => bodies.AsReadOnly();

        public void AddBody(AMFBody body)
        {
            bodies.Add(body);
        }

        public AMFBody GetBodyAt(int index)
        {
            return bodies[index];
        }

        public AMFHeader GetHeaderAt(int index)
        {
            return headers[index];
        }

        internal void AddHeader(AMFHeader header)
        {
            headers.Add(header);
        }
    }

    public class AMFBody
    {
        public AMFBody(string target, string response, object content)
        {
            Target = target;
            Response = response;
            Content = content;
        }

        /// <summary>The service or operation addressed ("null" for Flex messages), or "/n/onResult" in a reply.</summary>
        public string Target { get; }

        /// <summary>The reply's address ("/n") in a request.</summary>
        public string Response { get; }

        public object Content { get; }
    }

    public class AMFHeader
    {
        internal AMFHeader(string name, bool mustUnderstand, object content)
        {
            Name = name;
            MustUnderstand = mustUnderstand;
            Content = content;
        }

        public string Name { get; }

        public bool MustUnderstand { get; }

        public object Content { get; }
    }
}
