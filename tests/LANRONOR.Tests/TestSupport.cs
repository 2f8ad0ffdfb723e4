using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share one UI thread's message queue and HomeInfo's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANRONOR.Tests
{
    /// <summary>Reaches HomeInfo's members the way its own handlers do, and runs the message loop.</summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static MouseEventArgs Left => new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

        public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, All).GetValue(target);

        public static void Set(object target, string field, object value) => target.GetType().GetField(field, All).SetValue(target, value);

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);

        /// <summary>Runs the message loop until done() holds.</summary>
        public static void PumpUntil(Func<bool> done, int timeoutMs = 60000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("the window did not reach the expected state");
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>While it lives, hands each modal dialog that opens to answer (which closes it).</summary>
        public static IDisposable Answer(Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }
    }

    /// <summary>The main window as Program makes it, in a working folder of its own (Configuration.ini is kept there).</summary>
    internal sealed class Window : IDisposable
    {
        public readonly string Dir;
        public readonly HomeInfo Form;

        public Window(params string[] args) : this(null, args)
        {
        }

        /// <summary>A window working in dir (a new folder when null).</summary>
        public Window(string dir, string[] args)
        {
            Dir = dir ?? NewDir();
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            HomeInfo.isReg = false;
            HomeInfo.pageSizeNum = 1;
            Form = new HomeInfo(args);
            Form.Show();
            Application.DoEvents();
        }

        public ListControls.ListViewPlus List => Ui.Get<ListControls.ListViewPlus>(Form, "listViewPlus1");

        public string File(string name) => Path.Combine(Dir, name);

        /// <summary>Waits until every listed file shows its page count.</summary>
        public void WaitForPageCounts() =>
            Ui.PumpUntil(() => List.Items.Cast<ListViewItem>().All(i => i.SubItems[2].Text != "正在读取" && i.SubItems[2].Text != ""));

        /// <summary>Converts one row as WorkThread does (output beside the source, fm "0", or in outDir) and returns ConvertObj's result.</summary>
        public bool Convert(int row, string outDir = null)
        {
            ListViewItem item = List.Items[row];
            var info = (ListControls.ItemInfomation)item.Tag;
            Ui.Set(Form, "outPath", (outDir ?? Path.GetDirectoryName(info.FileFullPath)) + @"\" + Path.GetFileNameWithoutExtension(info.FileFullPath));
            info.FileFullConvertPath = info.FileFullPath;
            return Form.ConvertObj(Path.GetExtension(info.FileFullPath).ToLower(), item.Index, item);
        }

        /// <summary>A new empty folder for a test's files.</summary>
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lanronor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            // Not Close(): the window's closing handler ends the process, as it does for the user.
            Form.Hide();
            Form.Dispose();
        }
    }

    /// <summary>Input files made with the program's own document libraries.</summary>
    internal static class Make
    {
        /// <summary>A PDF whose page i holds pageTexts[i].</summary>
        public static string Pdf(string path, params string[] pageTexts)
        {
            var doc = new Aspose.Words.Document();
            doc.ChildNodes.Clear();
            foreach (string text in pageTexts)
            {
                var page = new Aspose.Words.Document();
                new Aspose.Words.DocumentBuilder(page).Write(text);
                doc.AppendDocument(page, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
            }
            doc.Save(path);
            return path;
        }

        /// <summary>The text of a PDF's pages, one string a page.</summary>
        public static string[] PdfText(string path)
        {
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
            {
                return pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
            }
        }
    }
}
