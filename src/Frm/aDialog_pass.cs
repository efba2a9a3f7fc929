/*
 * 授权帐号对话框的共同部分（充值 aDialog_cz、转移 aDialog_zy、改密 aDialog_cw）：调用者填入帐号、
 * 服务器与机器码，用户填写各自的内容后按“确定”向授权服务器提交；服务器的回答显示在对话框里，
 * 成功时 isvalueOk 为 true 并关闭对话框。
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.Frm
{
    internal abstract class aDialog_pass : Form
    {
        private TextBox txtPassPort;
        private TextBox txtPassHost;
        private TextBox txtPassMark;
        private Label lbResult;
        private Button btnOk;
        private Button btnCancel;
        private int rowTop = 12;

        public bool isvalueOk;

        public string tbPassPort
        {
            get { return txtPassPort.Text; }
            set { txtPassPort.Text = value; }
        }

        public string tbPassHost
        {
            get { return txtPassHost.Text; }
            set { txtPassHost.Text = value; }
        }

        public string tbPassMark
        {
            get { return txtPassMark.Text; }
            set { txtPassMark.Text = value; }
        }

        protected aDialog_pass(string caption)
        {
            InitializeComponent(caption);
        }

        /// <summary>向授权服务器提交本对话框的请求</summary>
        protected abstract bool Request(remoting remoto, out remoting.ResClass rc);

        /// <summary>加一行：左边说明，右边输入框（或给定的控件）</summary>
        protected T AddRow<T>(string caption, T input) where T : Control
        {
            var label = new Label();
            label.Text = caption;
            label.Location = new Point(12, rowTop + 3);
            label.Size = new Size(80, 20);
            input.Location = new Point(96, rowTop);
            input.Size = new Size(200, 21);
            input.Name = "input" + Controls.Count;
            Controls.Add(label);
            Controls.Add(input);
            rowTop += 28;
            return input;
        }

        protected TextBox AddRow(string caption)
        {
            return AddRow(caption, new TextBox());
        }

        /// <summary>其余各行加好后放结果行和按钮</summary>
        protected void EndRows()
        {
            lbResult.Location = new Point(12, rowTop + 3);
            lbResult.Size = new Size(284, 36);
            btnOk.Location = new Point(140, rowTop + 44);
            btnCancel.Location = new Point(221, rowTop + 44);
            ClientSize = new Size(308, rowTop + 78);
            Controls.Add(lbResult);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
        }

        private void InitializeComponent(string caption)
        {
            txtPassPort = AddRow("帐号");
            txtPassHost = AddRow("服务器");
            txtPassMark = AddRow("机器码");
            txtPassPort.ReadOnly = true;
            txtPassHost.ReadOnly = true;
            txtPassMark.ReadOnly = true;
            lbResult = new Label();
            lbResult.Name = "lbResult";
            lbResult.ForeColor = Color.Red;
            btnOk = new Button();
            btnOk.Name = "btnOk";
            btnOk.Text = "确定";
            btnOk.Size = new Size(75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.Size = new Size(75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = caption;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            btnOk.Enabled = false;
            lbResult.Text = "";
            try
            {
                remoting.ResClass rc;
                if (Request(new remoting(), out rc) && rc.IsOk == 1)
                {
                    isvalueOk = true;
                    MessageBox.Show(rc.Rcontent, Text);
                    DialogResult = DialogResult.OK;
                    return;
                }
                lbResult.Text = rc.ResOK ? rc.ToString() : rc.Error;
            }
            catch (Exception ex)
            {
                lbResult.Text = ex.Message;
            }
            finally
            {
                btnOk.Enabled = true;
            }
        }
    }
}
