/*
 * One remoting channel to the game's AMF gateway. Call wraps the method and its arguments in a Flex
 * RemotingMessage (AmfEnBuffer), posts it as an AMF message over HTTP and returns the result the
 * server acknowledged. Calls on one channel go out one at a time.
 */
using System.IO;
using System.Net;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using NetViewTool;

namespace DraneTro.Command
{
    class RemotingObject
    {
        private readonly object sync = new object();
        private readonly string url;
        private readonly string destination;
        private int sequence;

        /// <param name="url">the gateway, e.g. "http://host:port/path"</param>
        /// <param name="destination">the remoting destination named in each message</param>
        public RemotingObject(string url, string destination)
        {
            this.url = url;
            this.destination = destination;
        }

        /// <summary>
        /// Returns the body of the AcknowledgeMessage. A server fault (ErrorMessage) or a failed HTTP
        /// request comes back as the two-element fault AP.Isfault reads; a reply without a message as null.
        /// </summary>
        public object Call(string method, object[] args)
        {
            lock (sync)
            {
                byte[] data = AmfEnBuffer.ToArray(AmfEnBuffer.GetRemotingMessage("null", "/" + (++sequence), null, destination, null, method, args));
                if (data == null)
                {
                    return null;
                }
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = "POST";
                    request.ContentType = "application/x-amf";
                    request.ContentLength = data.Length;
                    using (Stream body = request.GetRequestStream())
                    {
                        body.Write(data, 0, data.Length);
                    }
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        AMFMessage reply = AmfDeBuffer.GetAMFMessage(response.GetResponseStream());
                        object content = reply != null && reply.BodyCount > 0 ? reply.GetBodyAt(0).Content : null;
                        if (content is ErrorMessage error)
                        {
                            return new object[] { X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246), error.faultString };
                        }
                        return (content as AcknowledgeMessage)?.body;
                    }
                }
                catch (WebException e)
                {
                    return new object[] { X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246), e.Message };
                }
            }
        }
    }
}
