using System;
using System.Windows.Forms;

namespace LANRONOR.Tests
{
    /// <summary>
    /// A window in a process of its own, for what ends the process: `LANRONOR.Tests.exe close DIR OUTDIR`
    /// picks Excel, docx, then the file-to-PDF menu (Excel to PDF), and the custom output folder OUTDIR in a
    /// window working in DIR, then presses its close button.
    /// </summary>
    internal static class ChildRun
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Environment.CurrentDirectory = args[1];
            var form = new HomeInfo(new string[0]);
            form.Show();
            Application.DoEvents();
            Ui.Call(form, "upbFile2Word_MouseClick", Ui.Get<Control>(form, "upbFile2Excel"), Ui.Left);
            Ui.Get<RadioButton>(form, "rdbType2").PerformClick();
            Ui.Call(form, "ucOperation_MouseClick", form, Ui.Left);
            Ui.Set(form, "fm", "1");
            Ui.Get<ucAddress>(form, "txtPath").OutText = args[2];
            Ui.Call(form, "pbClosed_MouseClick", form, Ui.Left);
        }
    }
}
