using System;
using System.IO;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;

namespace NetViewTool
{
    class AmfEnBuffer
    {
        public static AMFBody GetRemotingBody(Object target, Object response, Object endpoint, Object destination, Object source, Object operation, params Object[] arguments)
        {
            RemotingMessage request = new RemotingMessage();
            request.source = (string)source;
            request.operation = (string)operation;
            request.body = arguments;
            request.messageId = Guid.NewGuid().ToString("D");
            request.destination = (string)destination;
            request.clientId = Guid.NewGuid().ToString("D");
            request.timeToLive = 0;
            request.timestamp = 0;
            request.SetHeader("DSMessagingVersion", null);
            request.SetHeader("DSId", "nil");
            AMFBody body = new AMFBody((string)target, (string)response, new Object[] { request });
            return body;
        }

        public static AMFMessage GetRemotingMessage(Object target, Object response, Object endpoint, Object destination, Object source, Object operation, params Object[] arguments)
        {
            AMFMessage request = new AMFMessage(3);//可变长编码
            request.AddBody(GetRemotingBody(target, response, endpoint, destination, source, operation, arguments));
            return request;
        }

        public static AMFMessage GetRemotingMessage(Object bodys)
        {
            AMFMessage request = new AMFMessage(3);
            foreach (AMFBody body in (AMFBody[])bodys)
            {
                request.AddBody(body);
            }
            return request;
        }

        public static byte[] ToArray(Object amfMessage)
        {
            MemoryStream ms = new MemoryStream();
            AMFSerializer serializer = new AMFSerializer(ms);
            try
            {
                serializer.WriteMessage((AMFMessage)amfMessage);
                serializer.Flush();
                long length = serializer.BaseStream.Length;
                if (length > 0)
                {
                    byte[] buffer = new byte[length];
                    ms.Position = 0;
                    int k = ms.Read(buffer, 0, buffer.Length);
                    return buffer;
                }
                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                serializer.Close();
                ms.Dispose();
            }
        }
    }
}
