/*
 * Replies of the game that the one-key jobs compare by name (the names are the values).
 */
namespace DraneTro.rControls
{
    static class NormalStrings
    {
        /// <summary>The reply a request gets when it should be sent once more (upgrade, points, report deletion).</summary>
        public const string DoneMsg = "DoneMsg";
    }
}
