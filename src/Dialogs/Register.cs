/*
 * Sends the trimmed activation code to the service's membership check as the key. The reply
 * lanronor_success sets HomeInfo.isReg and closes with OK; anything else, including a failed
 * request, shows an error and leaves the dialog open.
 */
using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Activation-code entry. Only the service's membership check of the code activates.
    /// </summary>
    public class Register : TipsForm
    {
        private readonly TextBox txtCode;

        public Register()
            : base("激活软件", "请输入激活码：")
        {
            txtCode = AddField("激活码", 55);
            AddButton("取消", DialogResult.Cancel);
            // None keeps the dialog open; Activate_Click sets DialogResult itself on success.
            AddButton("激活", DialogResult.None, Activate_Click);
        }

        private void Activate_Click(object sender, EventArgs e)
        {
            if (Common.GetUser(txtCode.Text.Trim()) == "lanronor_success")
            {
                HomeInfo.isReg = true;
                MessageBox.Show(this, "激活成功，感谢支持正版软件", "提示");
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "激活码无效，激活失败", "提示");
            }
        }
    }
}
