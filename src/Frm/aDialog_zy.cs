/*
 * 转移：把帐号的授权天数转给另一个帐号（remoting.zy）。
 */
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.Frm
{
    internal class aDialog_zy : aDialog_pass
    {
        private TextBox txtToPassPort;
        private TextBox txtToPassMark;
        private NumericUpDown numDays;
        private TextBox txtPwd;

        public aDialog_zy()
            : base("转移")
        {
            txtToPassPort = AddRow("转入帐号");
            txtToPassMark = AddRow("转入机器码");
            numDays = AddRow("天数", new NumericUpDown());
            numDays.Maximum = 3650;
            txtPwd = AddRow("密码");
            txtPwd.PasswordChar = '*';
            EndRows();
        }

        protected override bool Request(remoting remoto, out remoting.ResClass rc)
        {
            return remoto.zy(tbPassPort, tbPassMark, txtToPassPort.Text.Trim(), txtToPassMark.Text.Trim(), (int)numDays.Value, txtPwd.Text, out rc);
        }
    }
}
