/*
 * Column names shared by the backing table, DisplayMember and ValueMember.
 */
using System.Windows.Forms;

namespace DraneTro.rControls
{
    partial class ListObjectBox : ListBox
    {
        /// <summary>
        /// Integer id column, also read back as SelectedValue.
        /// </summary>
        string Key = "Key";
        string Member = "Member";
    }
}
