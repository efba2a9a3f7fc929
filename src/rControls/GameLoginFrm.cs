/*
 * The manual login of an account panel (btLoginGame_Click): game address, passport, password, the
 * game server (host "ip:port" and its IP), the game type, and whether to log in automatically, to
 * keep the game page hidden and to load the saved settings from the helper's server first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal class GameLoginFrm : Form
    {
        private readonly TextBox tbUrl = new TextBox();
        private readonly TextBox tbPassport = new TextBox();
        private readonly TextBox tbPassword = new TextBox();
        private readonly TextBox tbHost = new TextBox();
        private readonly TextBox tbHostIP = new TextBox();
        private readonly ComboBox cbGameType = new ComboBox();
        private readonly CheckBox ckAutoLogin = new CheckBox();
        private readonly CheckBox ckNoView = new CheckBox();
        private readonly CheckBox ckConfigAutoLoad = new CheckBox();
        private readonly Button btOK = new Button();
        private readonly Button btCancel = new Button();

        public GameLoginFrm()
        {
            Text = "登录游戏";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 300);
            int y = 12;
            AddRow("游戏地址", tbUrl, ref y);
            AddRow("账号", tbPassport, ref y);
            tbPassword.UseSystemPasswordChar = true;
            AddRow("密码", tbPassword, ref y);
            AddRow("服务器(ip:端口)", tbHost, ref y);
            AddRow("服务器IP", tbHostIP, ref y);
            cbGameType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbGameType.Items.AddRange(Enum.GetNames(typeof(gameType)));
            cbGameType.SelectedIndex = 0;
            AddRow("游戏类型", cbGameType, ref y);
            ckAutoLogin.Text = "自动登录";
            ckNoView.Text = "不显示游戏页面";
            ckConfigAutoLoad.Text = "登录时读取服务器上的配置";
            foreach (CheckBox ck in new[] { ckAutoLogin, ckNoView, ckConfigAutoLoad })
            {
                ck.AutoSize = true;
                ck.Location = new Point(120, y);
                Controls.Add(ck);
                y += 24;
            }
            btOK.Text = "确定";
            btOK.DialogResult = DialogResult.OK;
            btOK.Location = new Point(200, y + 6);
            btCancel.Text = "取消";
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(290, y + 6);
            Controls.Add(btOK);
            Controls.Add(btCancel);
            AcceptButton = btOK;
            CancelButton = btCancel;
            ClientSize = new Size(400, y + 40);
        }

        private void AddRow(string label, Control box, ref int y)
        {
            Label lb = new Label();
            lb.Text = label;
            lb.AutoSize = true;
            lb.Location = new Point(12, y + 3);
            box.Location = new Point(120, y);
            box.Width = 260;
            Controls.Add(lb);
            Controls.Add(box);
            y += 28;
        }

        public string UserUrl { get { return tbUrl.Text.Trim(); } set { tbUrl.Text = value; } }
        public string UserPassport { get { return tbPassport.Text.Trim(); } set { tbPassport.Text = value; } }
        public string UserPassword { get { return tbPassword.Text; } set { tbPassword.Text = value; } }
        public string UserGameHost { get { return tbHost.Text.Trim(); } set { tbHost.Text = value; } }
        public string UserGameHostIP { get { return tbHostIP.Text.Trim(); } set { tbHostIP.Text = value; } }
        public bool UserAutoLogin { get { return ckAutoLogin.Checked; } set { ckAutoLogin.Checked = value; } }
        public bool UserNoView { get { return ckNoView.Checked; } set { ckNoView.Checked = value; } }
        public bool UserConfigAutoLoad { get { return ckConfigAutoLoad.Checked; } set { ckConfigAutoLoad.Checked = value; } }
        public gameType GT
        {
            get { return (gameType)cbGameType.SelectedIndex; }
            set { cbGameType.SelectedIndex = (int)value; }
        }
    }
}
