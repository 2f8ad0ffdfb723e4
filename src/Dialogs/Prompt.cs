using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Shown before a run to non-members (level 0 not logged in, 1 logged in without VIP). OK lets
    /// the trial run go on; closing it any other way cancels the run.
    /// </summary>
    public class Prompt : TipsForm
    {
        private readonly HomeInfo home;
        private readonly string encoding;

        public Prompt(HomeInfo home, int level, string buytype, string encoding)
            : base("提示", (level == 0 ? "您当前未登录，" : "您当前还不是VIP会员，") + "试用版每个文件只转换前" + HomeInfo.pageSizeNum + "页"
                  + (level == 0 ? "（登录后可试用前3页）" : "") + "。\r\n\r\n开通VIP即可转换全部页面。")
        {
            this.home = home;
            this.encoding = encoding;
            AddButton("继续试用", DialogResult.OK);
            AddButton("开通VIP", DialogResult.None, Buy_Click);
        }

        private void Buy_Click(object sender, EventArgs e)
        {
            using (PaymentInfo payment = new PaymentInfo(encoding, home) { StartPosition = FormStartPosition.CenterParent })
            {
                payment.ShowDialog(this);
            }
            // A payment the membership check confirmed lets the run go on as a member's.
            if (HomeInfo.isReg)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
