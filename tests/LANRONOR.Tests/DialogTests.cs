/*
 * Drives HomeInfo's click handlers on a live window and passes Ui.Answer a handler that records
 * each form it receives and answers it with a DialogResult or Close. The Start tests read that
 * record in order: a Prompt comes first and, when the run goes ahead, CompleteTips comes last.
 * Before reading any output, they wait for the form's thread field to report a finished worker.
 * The last test calls DownloadBill.Run directly and checks only the return code it yields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LANRONOR.Tests
{
    /// <summary>The dialogs HomeInfo opens, and the billing stand-in behind DownloadBill.</summary>
    public class DialogTests
    {
        [Fact]
        public void ClosingThePromptStopsTheRunAndContinuingTheTrialRunsIt()
        {
            string dir = Window.NewDir();
            string pdf = Make.Pdf(Path.Combine(dir, "doc.pdf"), "first page", "second page");
            using (var w = new Window(dir, new[] { pdf }))
            {
                w.WaitForPageCounts();
                Ui.Call(w.Form, "upbFile2Word_MouseClick", Ui.Get<Control>(w.Form, "upbFile2TXT"), Ui.Left);
                var shown = new List<Form>();
                // Cancel on the Prompt must leave the thread field null, so no worker was started
                // and a later click can still start one.
                using (Ui.Answer(f => { shown.Add(f); f.DialogResult = DialogResult.Cancel; }))
                {
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                }
                Assert.IsType<Prompt>(Assert.Single(shown));
                Assert.Null(Ui.Get<Thread>(w.Form, "thread"));

                shown.Clear();
                // With OK the worker starts. The test waits for it to end, because doc.txt is read
                // straight after.
                using (Ui.Answer(f => { shown.Add(f); f.DialogResult = DialogResult.OK; }))
                {
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                    Ui.PumpUntil(() => !Ui.Get<Thread>(w.Form, "thread").IsAlive);
                }
                Assert.IsType<Prompt>(shown[0]);
                Assert.IsType<CompleteTips>(shown.Last());
                // Only "first page" of the two page texts is in the output, so a single page was
                // converted.
                Assert.Equal("first page", File.ReadAllText(Path.Combine(dir, "doc.txt")).Trim());
            }
        }

        [Fact]
        public void SplitRefusedToAUserNotSignedInLeavesStartWorking()
        {
            string dir = Window.NewDir();
            string pdf = Make.Pdf(Path.Combine(dir, "doc.pdf"), "first page", "second page");
            using (var w = new Window(dir, new[] { pdf }))
            {
                w.WaitForPageCounts();
                Ui.Call(w.Form, "ucOperation_MouseClick", w.Form, Ui.Left);
                Ui.Call(w.Form, "upbFileSplit_MouseClick", w.Form, Ui.Left);
                var shown = new List<Form>();
                using (Ui.Answer(f => { shown.Add(f); f.DialogResult = DialogResult.OK; }))
                {
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                    Ui.PumpUntil(() => !Ui.Get<Thread>(w.Form, "thread").IsAlive);
                }
                Assert.IsType<Prompt>(shown[0]);
                Assert.Equal(2, shown.Count); // the Prompt and the sign-in message
                // Start stays enabled, and the folder's PDFs are still the source alone, so no
                // split outputs were written.
                Assert.True(Ui.Get<PictureBox>(w.Form, "pbStart").Enabled);
                Assert.Equal(new[] { pdf }, Directory.GetFiles(dir, "*.pdf"));
            }
        }

        [Fact]
        public void CustomerServiceLabelOpensTheContactDialog()
        {
            using (var w = new Window())
            {
                var shown = new List<Form>();
                using (Ui.Answer(f => { shown.Add(f); f.Close(); }))
                {
                    Ui.Call(w.Form, "label1_MouseClick", w.Form, Ui.Left);
                }
                Assert.IsType<ServiceTips>(Assert.Single(shown));
            }
        }

        [Fact]
        public void DownloadBillReturnsTheBillingServicesFailResult()
        {
            // Only return_code is checked; no other field of the result is read.
            WxPayAPI.WxPayData result = WxPayAPI.DownloadBill.Run("20240101", "ALL");
            Assert.Equal("FAIL", result.GetValue("return_code"));
        }
    }
}
