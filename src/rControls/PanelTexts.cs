/*
 * Small texts the account panel's files read: message-box caption, the base time of the cached
 * lists, the report font, and the language table's look-up.
 */
namespace DraneTro.rControls
{
    /// <summary>
    /// Caption of the panel's message boxes.
    /// </summary>
    internal static class notice
    {
        public const string nm = "提示";
    }

    /// <summary>
    /// The time the cached city, hero and goods lists count from at login: far enough back that
    /// the first read goes to the server.
    /// </summary>
    internal static class Helper
    {
        public const string cityflash = "2000-01-01 00:00:00";
    }

    /// <summary>
    /// The font face of the FONT markup the one-key reports are written in (ShowContent).
    /// </summary>
    internal static class ChatForm
    {
        public const string ChatFonts = "宋体";
    }

    /// <summary>
    /// The program's language table. Its texts are not part of the source: like the placeholder
    /// table (HiddenStrings.cs), a key answers with itself.
    /// </summary>
    internal class LNG
    {
        public static readonly LNG CurLng = new LNG();

        public string Get(string key)
        {
            return key;
        }
    }
}
