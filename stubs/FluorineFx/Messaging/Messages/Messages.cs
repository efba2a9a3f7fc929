/*
 * Stand-in for the FluorineFx library: the Flex messages carried in AMF3 as typed objects
 * (class aliases flex.messaging.messages.*). Their public fields are the sealed members written and read.
 */
using System;
using System.Collections.Generic;

namespace FluorineFx.Messaging.Messages
{
    public class MessageBase
    {
        public object body;
        public string clientId;
        public string destination;
        public ASObject headers = new ASObject();
        public string messageId;
        public long timestamp;
        public long timeToLive;

        public void SetHeader(string name, object value)
        {
            headers[name] = value;
        }

        /// <summary>Class alias ↔ type of every message the codec writes and reads as a typed object.</summary>
        internal static readonly Dictionary<string, Type> Aliases = new Dictionary<string, Type>
        {
            { "flex.messaging.messages.RemotingMessage", typeof(RemotingMessage) },
            { "flex.messaging.messages.CommandMessage", typeof(CommandMessage) },
            { "flex.messaging.messages.AcknowledgeMessage", typeof(AcknowledgeMessage) },
            { "flex.messaging.messages.ErrorMessage", typeof(ErrorMessage) },
        };
    }

    public class RemotingMessage : MessageBase
    {
        public string source;
        public string operation;
    }

    public class CommandMessage : MessageBase
    {
        public string correlationId;
        public int operation;
    }

    public class AcknowledgeMessage : MessageBase
    {
        public string correlationId;
    }

    public class ErrorMessage : AcknowledgeMessage
    {
        public string faultCode;
        public string faultString;
        public string faultDetail;
        public object rootCause;
        public object extendedData;
    }
}
