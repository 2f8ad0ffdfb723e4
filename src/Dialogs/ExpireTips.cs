/*
 * Warns that membership ends on the given expireTime text, after which each file converts only its
 * first three pages. Both buttons close with OK; 立即续费 first shows the purchase dialog modally over
 * this one.
 */
using System;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Says when the membership ends; 立即续费 opens the purchase dialog.
    /// </summary>
    public class ExpireTips : TipsForm
    {
        public ExpireTips(HomeInfo home, int type, string buytype, string encoding, string expireTime)
            : base("会员到期提醒", "您的VIP会员将于 " + expireTime + " 到期，到期后每个文件只能转换前3页。\r\n\r\n续费后可继续使用全部功能。")
        {
            AddButton("知道了", DialogResult.OK);
            AddButton("立即续费", DialogResult.OK, (s, e) =>
            {
                using (PaymentInfo payment = new PaymentInfo(encoding, home) { StartPosition = FormStartPosition.CenterParent })
                {
                    payment.ShowDialog(this);
                }
            });
        }
    }
}
