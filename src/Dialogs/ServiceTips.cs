/*
 * Shows fixed customer-service contact text in a 140-pixel-high dialog with a single OK button.
 */
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// The customer-service contact text.
    /// </summary>
    public class ServiceTips : TipsForm
    {
        public ServiceTips()
            : base("联系客服", "客服工作时间：周一至周五 9:00-18:00\r\n客服邮箱：service@doc-convert.example\r\n官方网站：www.doc-convert.example", 140)
        {
            AddButton("确定", DialogResult.OK);
        }
    }
}
