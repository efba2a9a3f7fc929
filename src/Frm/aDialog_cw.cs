/*
 * 改密：修改帐号的授权密码（remoting.cw）。
 */
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.Frm
{
    internal class aDialog_cw : aDialog_pass
    {
        private TextBox txtOldPwd;
        private TextBox txtNewPwd;

        public aDialog_cw()
            : base("修改密码")
        {
            txtOldPwd = AddRow("旧密码");
            txtOldPwd.PasswordChar = '*';
            txtNewPwd = AddRow("新密码");
            txtNewPwd.PasswordChar = '*';
            EndRows();
        }

        protected override bool Request(remoting remoto, out remoting.ResClass rc)
        {
            return remoto.cw(tbPassPort, tbPassMark, txtOldPwd.Text, txtNewPwd.Text, out rc);
        }
    }
}
