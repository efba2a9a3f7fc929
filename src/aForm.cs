/*
 * Defines an empty window titled 设备列表 with a dark gray 453 by 324 client area that is kept off the
 * taskbar, and releases its component container when disposed.
 */
using System.Windows.Forms;

namespace DraneTro
{
    namespace Frm
    {
        partial class aForm : Form
        {
            System.ComponentModel.IContainer components;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void Dispose(bool disposing)
            {
                // The container is released only on an explicit Dispose and only when it exists.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // The base form is disposed on every path.
                base.Dispose(disposing);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void InitializeComponent()
            {
                this.SuspendLayout();
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.DarkGray;
                this.ClientSize = new System.Drawing.Size(453, 324);
                this.Name = "设备列表";
                this.ShowInTaskbar = false;
                this.Text = "设备列表";
                this.ResumeLayout(false);
            }
        }
    }
}
