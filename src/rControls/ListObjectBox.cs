/*
 * Column names shared by the backing table, DisplayMember and ValueMember.
 */
using System.ComponentModel;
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

        public ListObjectBox()
        {
            InitializeComponent();
            // Its own binding context from the start: the rows bound before the form is shown
            // are then already items when the form's context reaches the other controls.
            this.BindingContext = new BindingContext();
            createtable();
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DrawItem += new DrawItemEventHandler(ListBoxA_DrawItem);
        }

        public ListObjectBox(IContainer container)
            : this()
        {
            container.Add(this);
        }
    }

    /// <summary>
    /// Marks that ListObjectBox compares with the first two characters of a row's text to colour
    /// it; each holds its own name, which begins no row, so rows are drawn black.
    /// </summary>
    internal static class Resource
    {
        public const string ColorRed = "ColorRed";
        public const string ColorGreen = "ColorGreen";
        public const string ColorGray = "ColorGray";
    }
}
