/*
 * 充值：用卡号和卡密给帐号充值（remoting.cz）。
 */
using DraneTro.Command;

namespace DraneTro.Frm
{
    internal class aDialog_cz : aDialog_pass
    {
        private System.Windows.Forms.TextBox txtCard;
        private System.Windows.Forms.TextBox txtCardPwd;

        public aDialog_cz()
            : base("充值")
        {
            txtCard = AddRow("卡号");
            txtCardPwd = AddRow("卡密");
            EndRows();
        }

        protected override bool Request(remoting remoto, out remoting.ResClass rc)
        {
            return remoto.cz(tbPassPort, tbPassMark, txtCard.Text.Trim(), txtCardPwd.Text.Trim(), out rc);
        }
    }
}
