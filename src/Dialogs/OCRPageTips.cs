using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// The document has over 500 pages. OK uploads it anyway; Cancel drops such files.
    /// </summary>
    public class OCRPageTips : TipsForm
    {
        public OCRPageTips()
            : base("提示", "文档超过500页，上传转换需要较长时间，是否继续？\r\n\r\n点击[取消]将移除超过500页的文件。")
        {
            AddButton("取消", DialogResult.Cancel);
            AddButton("继续", DialogResult.OK);
        }
    }
}
