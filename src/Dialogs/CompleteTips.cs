using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Shown after a run: 转换完成 with a button opening the output's folder, or the message given
    /// (a failure).
    /// </summary>
    public class CompleteTips : TipsForm
    {
        private readonly string path;

        public CompleteTips(string path, string message, bool isReg, string model, HomeInfo.FORMAT format)
            : base("提示", message != "" ? message : "转换完成！"
                  + (isReg ? "" : "\r\n\r\n非会员只转换了每个文件的前" + HomeInfo.pageSizeNum + "页，开通VIP可转换全部页面。"))
        {
            this.path = path;
            AddButton("确定", DialogResult.OK);
            if (message == "")
            {
                AddButton("打开文件夹", DialogResult.OK, Open_Click);
            }
        }

        private void Open_Click(object sender, EventArgs e)
        {
            // The program joins paths with "\". A run to images writes a folder; any other run a file.
            string output = path.Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                Process.Start(Directory.Exists(output) ? output : Path.GetDirectoryName(output));
            }
            catch (Exception)
            {
                MessageBox.Show(this, "打开文件夹失败");
            }
        }
    }
}
