using System;
using System.Linq;
using System.IO;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using FluorineFx;

namespace NetViewTool
{
    class AmfDeBuffer
    {
        public static ASObject GetASObject(object bytes)
        {
            MemoryStream m_memoryStream;
            FluorineFx.AMF3.ByteArray m_byteArray;
            ASObject as_obj;

            m_memoryStream = new MemoryStream((byte[])bytes, 0, ((byte[])bytes).Length);
            m_byteArray = new FluorineFx.AMF3.ByteArray(m_memoryStream);
            m_byteArray.Uncompress();
            as_obj = (ASObject)m_byteArray.ReadObject();
            return as_obj;
        }

        public static AMFMessage GetAMFMessage(object responseStream)
        {
            AMFDeserializer deserializer = new AMFDeserializer((Stream)responseStream);
            try
            {
                AMFMessage amfMessage = deserializer.ReadAMFMessage();
                return amfMessage;
            }
            catch
            {
                return null;
            }
            finally
            {
                deserializer.Close();
            }
        }

        public static AMFBody GetAMFBody(object responseStream)
        {
            AMFDeserializer deserializer = new AMFDeserializer((Stream)responseStream);
            try
            {
                AMFMessage amfMessage = deserializer.ReadAMFMessage();
                AMFBody amfBody = amfMessage.GetBodyAt(0);
                for (int i = 0; i < amfMessage.HeaderCount; ++i)
                {
                    AMFHeader amfHeader = amfMessage.GetHeaderAt(i);
                }
                object obj = amfBody.Content;
                if (obj is AcknowledgeMessage)
                {
                    return (obj as MessageBase).body as AMFBody;
                }
                return null;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                deserializer.Close();
            }
        }
        private static string STR(object obj)
        {
            string result = "";
            if (obj != null)
                if (!obj.Equals(System.DBNull.Value))
                    result = obj.ToString();
            return result;
        }
        public static string GetBodyCommand(object message, bool isDetail)
        {
            string scontent = "", result = "";
            foreach (var item in ((AMFMessage)message).Bodies)
            {
                var body = item;
                object cobj = body.Content;
                if (cobj is object[])
                {
                    object[] objs = cobj as object[];
                    if (objs.Length > 0)
                    {
                        object s = objs[0];
                        if (s is RemotingMessage)
                        {
                            RemotingMessage m = objs[0] as RemotingMessage;
                            if (isDetail && m.body is object[])
                            {
                                object[] args = m.body as object[];
                                if (args.Length > 0 && args[0] is object[])
                                {
                                    object[] objs1 = args[0] as object[];
                                    if (objs1.Length >= 5)
                                    {
                                        result += string.Format("\n\n{0} &\n\n{1}", STR(objs1[3]), STR(objs1[4]));
                                    }
                                }
                            }
                            if (scontent != "")
                                scontent += "\n" + string.Format("from\n\n{0}\n\n[ operation:{1}]", m.source, m.operation);
                            else
                                scontent = string.Format("from\n\n{0}\n\n[ operation:{1}]", m.source, m.operation);
                        }
                        else if (s is CommandMessage)
                        {
                            CommandMessage cmsg = objs[0] as CommandMessage;
                            if (scontent != "")
                                scontent += "\n" + string.Format("\n\n[operation:{0}]", cmsg.operation);
                            else
                                scontent = string.Format("\n\n[operation:{0}]", cmsg.operation);
                        }
                    }
                }
            }
            scontent = "\n\n" + scontent + "</CPRE>";
            result += scontent;
            return result;
        }
    }
}
