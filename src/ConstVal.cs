/*
 * Fixed values of the vendor requests (remoting): APPHost prefixes the .ashx upload/download
 * addresses and comes from App.config; ModuleName is sent as mn= at login and josnReqFlag as the
 * flag= / p= value that asks for a JSON reply.
 */
namespace DraneTro
{
    internal static class ConstVal
    {
        public static string APPHost = "";
        public static string ModuleName = "DraneTro";
        public static string josnReqFlag = "json";
    }
}
