/*
 * Texts the account panel shows the user around a session (GameControl.TaskSettings.cs, as ccn).
 */
namespace DraneTro.Command
{
    internal static class CommandToClientName
    {
        /// <summary>The question before the session is ended.</summary>
        public const string BeforeCloseQues = "确定登出当前账号吗?";
        /// <summary>The caption of that question.</summary>
        public const string Confirm = "确认";
    }
}
