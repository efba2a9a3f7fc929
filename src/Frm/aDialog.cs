/*
 * Base of the program's dialogs. A bottom panel1 holds a warning line and the OK and Cancel buttons;
 * derived designers place it, add their own controls to it and bring their content to the front.
 * OK runs BeforeOK and, when it passes, RealOK; a modal dialog then ends with OK. Cancel runs
 * RealCancel and ends a modal dialog with Cancel. Modeless dialogs close themselves in RealOK and
 * RealCancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraneTro.Frm
{
    internal class aDialog : Form
    {
        private IContainer components = null;
        protected Panel panel1;
        private Panel panelButtons;
        private Button btnOK;
        private Button btnCancel;
        private Label labWarin;

        public aDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string WarinText
        {
            get { return labWarin.Text; }
            set { labWarin.Text = value; }
        }

        /// <summary>
        /// 确定前的检查，返回false时不执行确定
        /// </summary>
        protected virtual bool BeforeOK()
        {
            return true;
        }

        /// <summary>
        /// 确定
        /// </summary>
        protected virtual void RealOK()
        {
        }

        /// <summary>
        /// 取消
        /// </summary>
        protected virtual void RealCancel()
        {
        }

        internal void btnOK_Click(object sender, EventArgs e)
        {
            if (!BeforeOK())
                return;
            RealOK();
            if (Modal)
                DialogResult = DialogResult.OK;
        }

        internal void btnCancel_Click(object sender, EventArgs e)
        {
            RealCancel();
            if (Modal)
                DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.panelButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.labWarin = new Label();
            this.panel1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelButtons);
            this.panel1.Controls.Add(this.labWarin);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 262);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(300, 41);
            this.panel1.TabIndex = 100;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = DockStyle.Right;
            this.panelButtons.Location = new Point(144, 13);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(156, 28);
            this.panelButtons.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(6, 2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(68, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(80, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(68, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // labWarin
            // 
            this.labWarin.Dock = DockStyle.Top;
            this.labWarin.ForeColor = Color.Red;
            this.labWarin.Location = new Point(0, 0);
            this.labWarin.Name = "labWarin";
            this.labWarin.Size = new Size(300, 13);
            this.labWarin.TabIndex = 1;
            // 
            // aDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 303);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
