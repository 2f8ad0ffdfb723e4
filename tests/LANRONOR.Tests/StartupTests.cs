/*
 * Checks what the main window does at start and how its choices outlast it. The tests cover a PDF
 * named on the command line, settings written to Configuration.ini on close and read by the next
 * window in the same folder, the function buttons with their labels and file filter, and
 * minimising to the tray. The persistence tests open a second Window on the first one's folder, so
 * only the ini carries state between the two windows.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LANRONOR.Tests
{
    /// <summary>Start, settings, function choice, tray icon.</summary>
    public class StartupTests
    {
        [Fact]
        public void FileNamedOnTheCommandLineIsListedWithItsPageCount()
        {
            // A uniquely named three-page PDF in the temp folder, handed to the window as its file
            // list.
            string pdf = Make.Pdf(Path.Combine(Path.GetTempPath(), "start-" + Path.GetRandomFileName() + ".pdf"), "one", "two", "three");
            using (var w = new Window(pdf))
            {
                w.WaitForPageCounts();
                // Exactly one row: column 1 holds the file name, column 2 the page count and
                // column 3 the page range, which is 前1页 here.
                ListViewItem row = w.List.Items.Cast<ListViewItem>().Single();
                Assert.Equal(Path.GetFileName(pdf), row.SubItems[1].Text);
                Assert.Equal("3", row.SubItems[2].Text);
                Assert.Equal("前1页", row.SubItems[3].Text);
            }
        }

        [Fact]
        public void SettingsWrittenOnCloseAreReadByTheNextWindow()
        {
            // The first window only creates the folder and its ini; the settings are then changed
            // by a separate process.
            string dir, outDir = Path.Combine(Path.GetTempPath(), "out-" + Path.GetRandomFileName());
            using (var w = new Window())
            {
                dir = w.Dir;
            }
            // Runs this test assembly under mono with close, the folder and an output folder as
            // arguments. It has 15000 ms to exit, and afterwards the ini has to hold NcSelect=2.
            var child = Process.Start(new ProcessStartInfo("mono", $"\"{Assembly.GetExecutingAssembly().Location}\" close \"{dir}\" \"{outDir}\"") { UseShellExecute = false });
            Assert.True(child.WaitForExit(15000));
            Assert.Contains("NcSelect=2", File.ReadAllText(Path.Combine(dir, "Configuration.ini")));

            // The new window reads the saved choice back: the Excel format and its label, the
            // second output type, the custom output choice and the exact output folder.
            using (var next = new Window(dir, new string[0]))
            {
                Assert.Equal(HomeInfo.FORMAT.File2EXCEL, Ui.Get<HomeInfo.FORMAT>(next.Form, "format"));
                Assert.Equal("Excel转换成PDF", Ui.Get<Label>(next.Form, "lblTxt").Text);
                Assert.True(Ui.Get<RadioButton>(next.Form, "rdbType2").Checked);
                Assert.True(Ui.Get<RadioButton>(next.Form, "rdbCustomize").Checked);
                Assert.Equal(outDir, Ui.Get<ucAddress>(next.Form, "txtPath").OutText);
            }
        }

        [Fact]
        public void FunctionButtonSetsTheFunctionItsLabelsAndTheFileFilter()
        {
            using (var w = new Window())
            {
                // The same shared handler as the other function buttons. The sender upbFile2PPT
                // selects PowerPoint, which changes the label and turns the first type button into
                // ppt.
                Ui.Call(w.Form, "upbFile2Word_MouseClick", Ui.Get<Control>(w.Form, "upbFile2PPT"), Ui.Left);
                Assert.Equal(HomeInfo.FORMAT.File2PPT, Ui.Get<HomeInfo.FORMAT>(w.Form, "format"));
                Assert.Equal("pdf,word,excel转成ppt文件,添加ppt可转成pdf文件", Ui.Get<Label>(w.Form, "lblTxt").Text);
                Assert.Equal("ppt", Ui.Get<RadioButton>(w.Form, "rdbType1").Text);

                // The file dialog is cancelled, because only the filter it was given is checked.
                using (Ui.Answer(f => f.DialogResult = DialogResult.Cancel))
                {
                    Ui.Call(w.Form, "btnAddFile_MouseClick", w.Form, Ui.Left);
                }
                Assert.Equal("File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx",
                    Ui.Get<OpenFileDialog>(w.Form, "openFileDialog").Filter);
            }
        }

        [Fact]
        public void PdfOperationChosenLastComesBackWithItsLabelAndOptionPanel()
        {
            // Each operation is reached through the operations menu and then chosen. Its format,
            // label and option-panel visibility are recorded for the next window to match.
            foreach (string button in new[] { "pbmerge", "upbFileCompress", "upbFileSplit", "upbFileArtifacts" })
            {
                string dir;
                HomeInfo.FORMAT format;
                string label;
                bool panel;
                using (var w = new Window())
                {
                    dir = w.Dir;
                    Ui.Call(w.Form, "ucOperation_MouseClick", w.Form, Ui.Left);
                    Ui.Call(w.Form, button + "_MouseClick", w.Form, Ui.Left);
                    format = Ui.Get<HomeInfo.FORMAT>(w.Form, "format");
                    label = Ui.Get<Label>(w.Form, "lblTxt").Text;
                    panel = Ui.Get<Panel>(w.Form, "plSet").Visible;
                    // As the close button writes them.
                    File.WriteAllText(w.File("Configuration.ini"), $"[Node]\nNcSelect={Ui.Get<int>(w.Form, "select")}\nNgMenu=1\n");
                }
                // A window on the same folder has to bring back the same format, label and panel
                // state from the saved NcSelect alone.
                using (var next = new Window(dir, new string[0]))
                {
                    Assert.Equal(format, Ui.Get<HomeInfo.FORMAT>(next.Form, "format"));
                    Assert.Equal(label, Ui.Get<Label>(next.Form, "lblTxt").Text);
                    Assert.Equal(panel, Ui.Get<Panel>(next.Form, "plSet").Visible);
                }
            }
        }

        [Fact]
        public void SavedPowerPointAndExcelToPdfChoicesComeBackAsThoseFunctions()
        {
            // Saved NcSelect values 10 and 11 have to restore the PowerPoint and Excel functions,
            // each with its own label.
            foreach (var saved in new[] { new { select = 10, format = HomeInfo.FORMAT.File2PPT, label = "PPT转换成PDF" }, new { select = 11, format = HomeInfo.FORMAT.File2EXCEL, label = "Excel转换成PDF" } })
            {
                string dir = Window.NewDir();
                File.WriteAllText(Path.Combine(dir, "Configuration.ini"), $"[Node]\nNcSelect={saved.select}\nNgMenu=1\n");
                using (var w = new Window(dir, new string[0]))
                {
                    Assert.Equal(saved.format, Ui.Get<HomeInfo.FORMAT>(w.Form, "format"));
                    Assert.Equal(saved.label, Ui.Get<Label>(w.Form, "lblTxt").Text);
                }
            }
        }

        [Fact]
        public void MinimisingShowsTheTrayIconAndItsClickRestoresTheWindow()
        {
            // Xvfb has no window manager to minimise a window; openbox (installed by .ci/run) is one.
            using (var windowManager = Process.Start("openbox"))
            using (var w = new Window())
            {
                // Minimising has to make the tray icon visible, and clicking the icon has to
                // return the window to its Normal state.
                var tray = Ui.Get<NotifyIcon>(w.Form, "notifyIcon");
                Ui.Call(w.Form, "pbMini_MouseClick", w.Form, Ui.Left);
                Ui.PumpUntil(() => tray.Visible);
                Ui.Call(w.Form, "notifyIcon_MouseClick", tray, Ui.Left);
                Ui.PumpUntil(() => w.Form.WindowState == FormWindowState.Normal);
                // Killed inside the block, so the window manager is gone before the using
                // statements dispose the window and the process handle.
                windowManager.Kill();
            }
        }
    }
}
