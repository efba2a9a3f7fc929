using System.Reflection;

namespace DraneTro.Command
{
    internal partial class remoting
    {
        /// <summary>
        /// 服务地址来自设置：AD.AccessHost（授权、版本）与 ConstVal.APPHost（配置包），两者已含站点，
        /// 故 host 为空；RxfyPath 为服务目录；version 为本程序的主版本号。
        /// </summary>
        public remoting()
        {
            RxfyPath = "rxfy/";
            hos = "";
            ver = Assembly.GetExecutingAssembly().GetName().Version.Major;
        }

        internal partial class ResClass
        {
            /// <param name="defError">请求未返回时的错误文字</param>
            public ResClass(string defError)
            {
                error = defError;
            }
        }

        internal partial class sessionItem
        {
            /// <summary>
            /// 解密后的会话串：JSON 数组 [user, mask, timespain]。
            /// </summary>
            public sessionItem(string sps)
            {
                object[] items = JsonDeserialize(sps) as object[];
                if (items == null || items.Length < 3)
                    return;
                user = AP.STR(items[0]);
                mask = AP.STR(items[1]);
                timespain = AP.INT(items[2]);
            }
        }
    }
}
