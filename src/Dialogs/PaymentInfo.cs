/*
 * Shows the plans and a machine code, falling back to this machine's GetMNum code when none is
 * passed. [已支付] reads the login key from Configuration.ini and asks the service about membership.
 * Only the reply lanronor_success sets HomeInfo.isReg, hides the main window's buy button and
 * closes with OK; otherwise a message explains what is missing and the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// The purchase dialog: the plans and this machine's code. Only the membership check of the
    /// login key ([已支付]) can make the user a member.
    /// </summary>
    public class PaymentInfo : TipsForm
    {
        private readonly HomeInfo home;

        public PaymentInfo(string encoding, HomeInfo home)
            : base("开通VIP", "", 230)
        {
            this.home = home;
            if (string.IsNullOrEmpty(encoding))
            {
                encoding = new Common().GetMNum();
            }
            lblMessage.Text = "开通VIP会员，解除全部页数限制：\r\n\r\n    年度VIP　　￥68\r\n    永久VIP　　￥98\r\n\r\n机器码：" + encoding
                + "\r\n购买时请提供机器码，支付完成后点击[已支付]。";
            AddButton("取消", DialogResult.Cancel);
            AddButton("已支付", DialogResult.None, Paid_Click);
        }

        private void Paid_Click(object sender, EventArgs e)
        {
            string key = new Ini_config("Configuration.ini").Read_ini("loginkey", "Node");
            // An empty key means no login is stored, so no request is sent.
            if (key == "")
            {
                MessageBox.Show(this, "请先登录账号，再开通VIP", "提示");
            }
            else if (Common.GetUser(key) == "lanronor_success")
            {
                HomeInfo.isReg = true;
                home.btnBuy.Visible = false;
                MessageBox.Show(this, "VIP已开通，感谢支持正版软件", "提示");
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "未查询到支付记录，请完成支付后再试", "提示");
            }
        }
    }
}
