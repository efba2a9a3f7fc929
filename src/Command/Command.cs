/*
 * Builds command packets for a game's remoting services and sends them. Dialog and global commands
 * put the uid, a server id, a kind number and their arguments into a header list. When DES_EN is
 * set, that header is JSON-serialized and DES-encrypted, and an identity list is added with uid,
 * server id, server time and a numeric sign. City commands skip all of that and send a plain list.
 * Every send returns null unless mOpen has been set true.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DraneTro.rControls;
using FluorineFx;
using System.Web.Script.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace DraneTro.Command
{
    class Command : IDisposable
    {
        /// <summary>
        /// Checked at the start of every send method; while it is false, nothing is called and null
        /// is returned.
        /// </summary>
        public bool mOpen = false;
        /// <summary>
        /// Switches two things together: whether the header is encrypted, and whether the second
        /// argument carries the identity block or an empty list.
        /// </summary>
        public bool DES_EN = false;
        private RemotingObject service1;
        public RemotingObject service2;
        private RemotingObject service3;
        public DEScrypt descrypt;
        int cch;
        /// <summary>
        /// Wraps cch; it is the first element of every packet and the first input to getSign.
        /// </summary>
        public int uid
        {
            get
            {
                return cch;
            }
            set
            {
                cch = value;
            }
        }
        public DraneTro.rControls.GameControl gc;

        /// <summary>
        /// Opens the command on the game's AMF gateway ("http://" + host + path): service1 carries the
        /// asynchronous sends, service2 the synchronous ones and service3 the city commands.
        /// </summary>
        public Command(DraneTro.rControls.GameControl gc, string gateway, string destination)
        {
            this.gc = gc;
            service1 = new RemotingObject(gateway, destination);
            service2 = new RemotingObject(gateway, destination);
            service3 = new RemotingObject(gateway, destination);
            mOpen = true;
        }

        /// <summary>
        /// Expects an ArrayList. The `as` cast gives null for any other type, and that null is what
        /// gets serialized.
        /// </summary>
        private string getNewHead(object arg1)
        {
            string m = Serial.JsonSerialize(arg1 as ArrayList);

            return descrypt.DesEncrypt(m);
        }
        /// <summary>
        /// Rotates the uid left by 13 bits, builds a bit-select mix of the server id and time, and
        /// returns the absolute difference of their magnitudes as a decimal string. Only arg1
        /// decides which bits are taken from arg2 and which from arg3.
        /// </summary>
        private string getSign(int arg1, int arg2, int arg3)
        {
            int a = arg1;
            int b = arg2;
            int c = arg3;
            int d = a;
            int e = b;
            int f = c;
            int h = d;
            int i = 205;
            int[] sh = new int[2];
            // C# masks int shift counts to five bits, so 205 acts as 13. For a non-negative d, the
            // right shift by -173 acts as 19. For d = 1 this gives (1 << 13) | 0 = 8192.
            sh[0] = (d << i) | MoveRightByte(h, 32 - i);
            // Each bit comes from e where d has a 1 and from f where d has a 0. With d = 1, bit 0
            // comes from e and the rest from f.
            sh[1] = (d & e) | ((~d) & f);
            int[] t = sh;
            int tot = Math.Abs(t[0]) - Math.Abs(t[1]);
            int ch = Math.Abs(tot);

            return ch.ToString();
        }

        /// <summary>
        /// Shifts value right and fills with zeros instead of the sign bit. Negative values go
        /// through a 32-character binary string that gets pos zeros added on the left and is cut
        /// back to 32 characters.
        /// </summary>
        public static int MoveRightByte(int value, int pos)
        {
            String bit;
            int n;
            bool bz;

            if ((bz = value >= 0))
                n = value >> pos;
            else
            {
                bit = Convert.ToString(value, 2).PadLeft(32, '0');
                pos = pos & Int32.MaxValue;
                bit = ("".PadLeft(pos, '0') + bit).Substring(0, 32);
                n = Convert.ToInt32(bit, 2);
            }

            return n;
        }

        /// <summary>
        /// Negative values append pos zeros and keep the 32 characters that start at pos. That
        /// drops the top pos bits, which matches an ordinary left shift.
        /// </summary>
        private static int MoveLeftByte(int value, int pos)
        {
            String bit;
            int n;
            bool bz;
            bit = Convert.ToString(value, 2).PadLeft(32, '0');
            pos = pos & Int32.MaxValue;

            if ((bz = value >= 0))
            {
                n = value << pos;
            }
            else
            {
                bit = (bit + "".PadLeft(pos, '0')).Substring(pos, 32);
                n = Convert.ToInt32(bit, 2);
            }

            return n;
        }

        /// <summary>
        /// Header order is uid, vsid, 1, cid, arg2, arg3, arg5, arg1, followed by any items of
        /// arg4. Non-list arg4 values are ignored. arg6 picks service2 over service1.
        /// </summary>
        public Object sendDialogCommand(Object arg1, Object arg2, Object arg3, Object arg4, Object arg5, bool arg6, int cid, int vsid)
        {
            Object rs = null;
            if (!mOpen) return rs;

            ArrayList list1 = new ArrayList();
            list1.Add(uid);
            list1.Add(vsid);
            list1.Add(1);
            list1.Add(cid);
            list1.Add(arg2);
            list1.Add(arg3);
            list1.Add(arg5);
            list1.Add(arg1);
            if (arg4 != null)
            {
                ArrayList list3 = arg4 as ArrayList;
                if (list3 != null)
                {
                    foreach (Object data in list3)
                    {
                        list1.Add(data);
                    }
                }
            }

            Object newHead = null;
            if (DES_EN == true)
            {
                newHead = getNewHead(list1);
            }
            else
            {
                newHead = list1;
            }

            long time = gc.getServerTime();
            // The sign takes the time's low 32 bits, as the bit operators of the game's client do.
            Object sign = getSign(uid, vsid, unchecked((int)time));

            object list2c = null;
            if (DES_EN == true)
            {
                ArrayList list2 = new ArrayList();
                list2.Add(uid);
                list2.Add(vsid);
                list2.Add(time);
                list2.Add(sign);
                list2c = list2;
            }
            else
            {
                list2c = new ArrayList();
            }

            if (arg6)
            {
                rs = service2.Call(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(87272), new Object[] { newHead, list2c });
            }
            else
            {
                rs = service1.Call(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(87272), new Object[] { newHead, list2c });
            }

            return rs;
        }

        /// <summary>
        /// Same flow as sendDialogCommand, with kind 2 and no city id. The header is uid, vsid, 2,
        /// arg1, arg2, then the items of arg3.
        /// </summary>
        public Object sendGlobalCommand(Object arg1, Object arg2, Object arg3, bool arg4, int vsid)
        {
            Object rs = null;
            if (!mOpen) return rs;

            ArrayList list1 = new ArrayList();
            list1.Add(uid);
            list1.Add(vsid);
            list1.Add(2);
            list1.Add(arg1);
            list1.Add(arg2);
            if (arg3 != null)
            {
                ArrayList list = arg3 as ArrayList;
                if (list != null)
                {
                    foreach (Object data in list)
                    {
                        list1.Add(data);
                    }
                }
            }

            Object newHead = null;
            if (DES_EN == true)
            {
                newHead = getNewHead(list1);
            }
            else
            {
                newHead = list1;
            }

            long time = gc.getServerTime();
            Object sign = getSign(uid, vsid, unchecked((int)time));

            object list2c = null;
            if (DES_EN == true)
            {
                ArrayList list2 = new ArrayList();
                list2.Add(uid);
                list2.Add(vsid);
                list2.Add(time);
                list2.Add(sign);
                list2c = list2;
            }
            else
            {
                list2c = new ArrayList();
            }

            if (arg4)
            {
                rs = service2.Call(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(87272), new Object[] { newHead, list2c });
            }
            else
            {
                rs = service1.Call(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(87272), new Object[] { newHead, list2c });
            }

            return rs;
        }

        /// <summary>
        /// Sends uid, cid, sid and arg1 as a single unencrypted list, with no sign or time, through
        /// service3.
        /// </summary>
        public Object sendCityCommand(int arg1, int cid, int sid)
        {
            ArrayList list = new ArrayList();
            Object result = null;
            if (mOpen)
            {
                list.Add(uid);
                list.Add(cid);
                list.Add(sid);
                list.Add(arg1);
                result = service3.Call(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(87272), new Object[] { list });
            }
            return result;
        }

        public void Dispose()
        {

        }
    }
}
