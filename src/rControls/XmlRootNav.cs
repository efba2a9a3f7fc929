/*
 * Column names of the task table (navTable) behind the task grid (dgvNav). Every reader and writer
 * of a row names its column through these, so the table, the grid's bound columns and the click
 * handler agree. The type-id, config and start/stop columns are named by the entries NavClik
 * compares with.
 */
using X4vckRISblwYfhcLu1;

namespace DraneTro.rControls
{
    internal static class XmlRootNav
    {
        /// <summary>Task type id (int, the AutoType value).</summary>
        public static readonly string NAV_AT_COL = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(31850);
        /// <summary>Whether the task may run (bool): run-all starts it, the auto-start list sets it.</summary>
        public const string NAV_ISCONTRL_COL = "enable";
        /// <summary>The task's settings text (string, hidden in the grid).</summary>
        public const string NAV_CMD_COL = "cmd";
        /// <summary>Run state (string): AUTO while the task runs, STOP otherwise; its cell starts and stops the task.</summary>
        public static readonly string NAV_STATUS_COL = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33458);
        /// <summary>Bound name of the settings column; its cell opens the task's settings.</summary>
        public static readonly string NAV_CONFIG_COL = yMs8kGHnxK8u8PsnAJ.D75ygOBQH(53878);
        /// <summary>Bound name of the delete column (Column1).</summary>
        public const string NAV_DEL_COL = "删除";
    }
}
