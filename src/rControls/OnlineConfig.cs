/*
 * Names of the online-session replies the program compares (the names are the values).
 */
namespace DraneTro.rControls
{
    static class OnlineConfig
    {
        /// <summary>The fault text of a request whose sign the server refused; the session is saved and closed on it.</summary>
        public const string HEX_ERR_SIGN = "HEX_ERR_SIGN";
    }
}
