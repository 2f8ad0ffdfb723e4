using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// The VIP account is bound to another machine. OK goes on using it here, Cancel stops the
    /// login. The caller hides the form while it shows; closing shows the form again.
    /// </summary>
    public class Tips : TipsForm
    {
        public Tips(HomeInfo home, int type, string buytype, string encoding)
            : base("提示", "您的VIP账号已绑定其他电脑。\r\n\r\n点击[继续使用]在本机（机器码：" + encoding + "）使用该账号，点击[取消]不使用VIP。")
        {
            AddButton("取消", DialogResult.Cancel);
            AddButton("继续使用", DialogResult.OK);
            FormClosed += (s, e) => home.BeginInvoke((MethodInvoker)home.Show);
        }
    }
}
