/*
 * Asks for a password and, on 确定, stores the typed text in new_password before the dialog closes
 * with OK. Each time the form becomes visible it selects and focuses the password box. From the
 * second showing on, the message says the previous password was wrong.
 */
using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Asks the password of an encrypted file. The callers show it again after a wrong password.
    /// </summary>
    public class PassWord : TipsForm
    {
        public string new_password = "";
        private readonly string fileName;
        private readonly TextBox txtPassword;
        /// <summary>
        /// Set on the first showing, so a later showing of the same instance counts as a retry.
        /// </summary>
        private bool shown;

        public PassWord(string fileName)
            : base("输入密码", "文件[" + fileName + "]已加密，请输入打开密码：")
        {
            this.fileName = fileName;
            txtPassword = AddField("密码", 55, true);
            AddButton("取消", DialogResult.Cancel);
            AddButton("确定", DialogResult.OK, (s, e) => new_password = txtPassword.Text);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                if (shown)
                {
                    lblMessage.Text = "密码错误，请重新输入文件[" + fileName + "]的密码：";
                }
                shown = true;
                txtPassword.SelectAll();
                txtPassword.Focus();
            }
        }
    }
}
