/*
 * Checks that both fields are filled and sends them through Common.Login. When a key comes back,
 * it writes the key and the account name to the Node section and shows the key on the main
 * window's login button. Only a successful login closes the dialog, with OK; empty input or a
 * rejected login shows a message and keeps it open.
 */
using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Account sign-in. A login the service accepts is kept in Configuration.ini as an account
    /// login (logintype 3) and shown on the form as LoginLoad shows it.
    /// </summary>
    public class Login : TipsForm
    {
        private readonly HomeInfo home;
        private readonly TextBox txtAccount;
        private readonly TextBox txtPassword;

        public Login(string encoding, HomeInfo home, int type)
            : base("账号登录", "请输入账号和密码：", 180)
        {
            this.home = home;
            txtAccount = AddField("账号", 50);
            txtPassword = AddField("密码", 85, true);
            AddButton("取消", DialogResult.Cancel);
            // DialogResult.None keeps the dialog open after the click, so Login_Click decides when
            // it closes by setting DialogResult.
            AddButton("登录", DialogResult.None, Login_Click);
        }

        private void Login_Click(object sender, EventArgs e)
        {
            string account = txtAccount.Text.Trim();
            if (account == "" || txtPassword.Text == "")
            {
                MessageBox.Show(this, "请输入账号和密码", "提示");
                return;
            }
            string key = Common.Login(account, txtPassword.Text);
            // Common.Login already maps a failed request to the marker; the null check also covers
            // an empty key.
            if (string.IsNullOrEmpty(key) || key == "lanronor_null")
            {
                MessageBox.Show(this, "账号或密码错误，登录失败", "提示");
                return;
            }
            Ini_config ini = new Ini_config("Configuration.ini");
            ini.Write_ini("logintype", "3", "Node");
            ini.Write_ini("loginkey", key, "Node");
            ini.Write_ini("nickname", account, "Node");
            home.btnActivate.Visible = false;
            home.btnUmlLogin.Visible = true;
            home.btnUmlLogin.ButtonImage = Properties.Resources.user;
            home.btnUmlLogin.ButtonText = key;
            DialogResult = DialogResult.OK;
        }
    }
}
