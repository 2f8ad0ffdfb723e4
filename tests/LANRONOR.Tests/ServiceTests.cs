using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using Xunit;

namespace LANRONOR.Tests
{
    /// <summary>The web-service stand-in (stubs/service) on a free port while a test class runs.</summary>
    public sealed class ServiceStandIn : IDisposable
    {
        public readonly string Url = $"http://127.0.0.1:{FreePort()}/";
        private readonly Process process;

        public ServiceStandIn()
        {
            string bin = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string exe = Path.Combine(bin.Replace(Path.Combine("tests", "LANRONOR.Tests"), Path.Combine("stubs", "service")), "Service.exe");
            process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {new Uri(Url).Port}") { UseShellExecute = false, RedirectStandardOutput = true });
            process.BeginOutputReadLine();
            Ui.PumpUntil(() => Common.SendRequest(Url + "ping") == "lanronor_null", 30000);
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system choose an unused loopback port. The listener is
            // stopped right away, so the port is only known to have been free at that moment.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Runs once, after every test in the class, because xUnit shares one fixture per class.
        /// </summary>
        public void Dispose() => process.Kill();
    }

    /// <summary>Common against the service stand-in: online conversion, its failure, the membership answers.</summary>
    public class ServiceTests : IClassFixture<ServiceStandIn>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this resets the shared static address
        /// after tests that pointed it elsewhere.
        /// </summary>
        public ServiceTests(ServiceStandIn service) => Common.ServiceUrl = service.Url;

        /// <summary>
        /// Gives a window on a fresh folder whose Configuration.ini holds a [Node] section plus the
        /// extra lines in ini. One two-page PDF is listed, so a trial limit shows up as a missing
        /// second page.
        /// </summary>
        private static Window PdfWindow(string name, out string dir, string ini = "")
        {
            dir = Window.NewDir();
            File.WriteAllText(Path.Combine(dir, "Configuration.ini"), "[Node]\n" + ini);
            string pdf = Make.Pdf(Path.Combine(dir, name), "first page", "second page");
            var w = new Window(dir, new[] { pdf });
            w.WaitForPageCounts();
            Assert.True(Ui.Get<Thread>(w.Form, "load_login").Join(60000)); // LoginLoad's checks (and its mode reset) are done
            return w;
        }

        [Fact]
        public void NonMembersPdfToPowerPointComesBackThroughTheServiceWithTheTrialPage()
        {
            using (var w = PdfWindow("deck.pdf", out string dir))
            {
                // One click handler serves several function buttons, and the sender passed to it,
                // here upbFile2PPT, is what picks PowerPoint as the target.
                Ui.Call(w.Form, "upbFile2Word_MouseClick", Ui.Get<Control>(w.Form, "upbFile2PPT"), Ui.Left);
                Ui.Get<RadioButton>(w.Form, "rdbType2").PerformClick(); // pptx
                // Without a member login the result is trial-limited: the slides hold the first
                // page's text and nothing from the second.
                Assert.True(w.Convert(0));
                using (var deck = PresentationDocument.Open(Path.Combine(dir, "deck.pptx"), false))
                {
                    string text = string.Join(" ", deck.PresentationPart.SlideParts
                        .SelectMany(s => s.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Text>()).Select(t => t.Text));
                    Assert.Contains("first page", text);
                    Assert.DoesNotContain("second", text);
                }
                // The converted file cannot be written into a folder that is not there: ConvertObj's error message.
                var said = new List<string>();
                using (Ui.Answer(f => { said.Add(f.Text); f.Close(); }))
                {
                    // An output folder that does not exist makes Convert return false, and exactly
                    // one message form is shown; its title is checked below.
                    Assert.False(w.Convert(0, Path.Combine(dir, "missing")));
                }
                Assert.Equal(new[] { "联系客服QQ：123456789" }, said);
            }
        }

        [Fact]
        public void NonMembersExcelToWordComesBackThroughTheServiceWithTheTrialSheet()
        {
            string dir = Window.NewDir();
            File.WriteAllText(Path.Combine(dir, "Configuration.ini"), "[Node]\n");
            string book = Path.Combine(dir, "book.xlsx");
            // The workbook is made by saving a two-page PDF in Excel format, so it holds both the
            // first and the second sheet text.
            new Aspose.Pdf.Document(Make.Pdf(Path.Combine(dir, "pages.pdf"), "first sheet", "second sheet")).Save(book, Aspose.Pdf.SaveFormat.Excel);
            using (var w = new Window(dir, new[] { book }))
            {
                w.WaitForPageCounts();
                Ui.Get<RadioButton>(w.Form, "rdbType2").PerformClick(); // docx
                // For a non-member, only the first sheet's text reaches the Word output.
                Assert.True(w.Convert(0));
                using (var word = WordprocessingDocument.Open(Path.Combine(dir, "book.docx"), false))
                {
                    string text = word.MainDocumentPart.Document.Body.InnerText;
                    Assert.Contains("first sheet", text);
                    Assert.DoesNotContain("second", text);
                }
            }
        }

        [Fact]
        public void OnlineConversionWithTheServiceDownSaysItFailedAndSwitchesToLocalMode()
        {
            using (var w = PdfWindow("doc.pdf", out string dir))
            {
                Common.ServiceUrl = $"http://127.0.0.1:{ServiceStandIn.FreePort()}/";
                Ui.Get<RadioButton>(w.Form, "rdbModel1").PerformClick(); // online mode, written to the ini
                // The text is lowercased, so only the key and value are checked, not their case.
                Assert.Contains("model=1", File.ReadAllText(Path.Combine(dir, "Configuration.ini")).ToLower());
                var shown = new List<string>();
                // Every form shown is recorded as the joined text of all its controls and is
                // dismissed with OK.
                using (Ui.Answer(f => { shown.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.DialogResult = DialogResult.OK; }))
                {
                    w.Convert(0);
                }
                // Exactly one dialog appears and it reports the failure. Afterwards the local-mode
                // button is checked, model=2 is saved and no Word file was written.
                Assert.Contains("转换失败", Assert.Single(shown));
                Assert.True(Ui.Get<RadioButton>(w.Form, "rdbModel2").Checked);
                Assert.Contains("model=2", File.ReadAllText(Path.Combine(dir, "Configuration.ini")).ToLower());
                Assert.False(File.Exists(Path.Combine(dir, "doc.docx")));
            }
        }

        [Fact]
        public void LoggedInNonMemberIsRefusedByTheMembershipCheckAtStart()
        {
            using (var w = PdfWindow("doc.pdf", out _, "logintype=3\nloginkey=tester\n"))
            {
                // logintype=3 with a login key makes LoginLoad treat the user as logged in without
                // membership, which leaves the page limit at 3.
                Assert.Equal(3, HomeInfo.pageSizeNum); // LoginLoad: logged in, not a member
                var shown = new List<string>();
                using (Ui.Answer(f => { shown.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.DialogResult = DialogResult.Cancel; }))
                {
                    // Start is refused before any conversion: the one prompt is answered Cancel,
                    // the user stays unregistered and the thread field stays null.
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                }
                Assert.Contains("还不是VIP会员", Assert.Single(shown)); // Prompt level 1
                Assert.False(HomeInfo.isReg);
                Assert.Null(Ui.Get<Thread>(w.Form, "thread"));
            }
        }

        [Fact]
        public void LoggingInShowsTheAccountAndItsPanelAndLoggingOutForgetsIt()
        {
            using (var w = new Window())
            {
                // The login dialog is filled by position: the first text box takes the user name,
                // the second the password, and then the 登录 button submits.
                using (Ui.Answer(f =>
                {
                    var fields = f.Controls.OfType<TextBox>().ToList();
                    fields[0].Text = "alice";
                    fields[1].Text = "secret";
                    f.Controls.OfType<Button>().Single(b => b.Text == "登录").PerformClick();
                }))
                {
                    Ui.Call(w.Form, "btnActivate_MouseClick", w.Form, Ui.Left);
                }
                // Logging in saves the login type and key to the ini. It shows the account button,
                // labelled with the user name, and leaves the purchase button visible.
                string ini = File.ReadAllText(w.File("Configuration.ini"));
                Assert.Contains("logintype=3", ini);
                Assert.Contains("loginkey=alice", ini);
                Assert.True(w.Form.btnUmlLogin.Visible);
                Assert.Equal("alice", w.Form.btnUmlLogin.ButtonText);
                Assert.False(HomeInfo.isReg);
                Assert.Equal(3, HomeInfo.pageSizeNum); // logged in without VIP: the trial's 3 pages
                Assert.True(w.Form.btnBuy.Visible);

                // The account button opens pl_view with the user ID. Logging out hides that panel,
                // shows activation again and writes an empty loginkey followed by a CRLF line
                // ending.
                Ui.Call(w.Form, "btnUmlLogin_MouseClick", w.Form, Ui.Left);
                Assert.True(Ui.Get<Panel>(w.Form, "pl_view").Visible);
                Assert.Equal("alice", Ui.Get<Label>(w.Form, "lblID").Text);

                Ui.Call(w.Form, "lklOut_MouseClick", w.Form, Ui.Left);
                Assert.True(w.Form.btnActivate.Visible);
                Assert.False(Ui.Get<Panel>(w.Form, "pl_view").Visible);
                Assert.Contains("loginkey=\r\n", File.ReadAllText(w.File("Configuration.ini")));
            }
        }

        [Fact]
        public void PaidButtonOfThePurchaseDialogFindsNoPaymentAndLeavesTheTrial()
        {
            using (var w = new Window())
            {
                File.AppendAllText(w.File("Configuration.ini"), "[Node]\r\nloginkey=alice\r\n");
                bool paid = false, told = false;
                // The callback runs for each form shown. The first PaymentInfo gets its 已支付 button
                // clicked. Any other form is the no-payment message and is closed. A PaymentInfo
                // seen after that message is closed, which ends the flow.
                using (Ui.Answer(f =>
                {
                    if (!(f is PaymentInfo))
                    {
                        told = true; // the message that no payment was found
                        f.Close();
                    }
                    else if (!paid)
                    {
                        paid = true;
                        // Clicked from the message loop, so that this answer returns and can answer the message too.
                        f.BeginInvoke((Action)f.Controls.OfType<Button>().Single(b => b.Text == "已支付").PerformClick);
                    }
                    else if (told)
                    {
                        f.Close();
                    }
                }))
                {
                    Ui.Call(w.Form, "btnBuy_MouseClick", w.Form, Ui.Left);
                }
                // Both steps happened, and checking for payment did not register the user.
                Assert.True(paid && told);
                Assert.False(HomeInfo.isReg);
            }
        }

        /// <summary>
        /// Clicks a companion tool's button and waits until the button is back: here the downloaded placeholder
        /// installer cannot run, which the button's message says. Returns the download and the messages.
        /// </summary>
        private static string Download(Window w, string click, string bar, string button, List<string> said)
        {
            // Every message form's title is collected and the form is closed, so the download's
            // closing message cannot block.
            using (Ui.Answer(f => { said.Add(f.Text); f.Close(); }))
            {
                Ui.Call(w.Form, click, w.Form, Ui.Left);
                // The progress bar has to be visible as soon as the click handler returns, before
                // the download ends.
                Assert.True(Ui.Get<ProgressBar>(w.Form, bar).Visible);
                Ui.PumpUntil(() => Ui.Get<Control>(w.Form, button).Visible);
            }
            // A finished download leaves the bar at 100 and hidden again.
            Assert.Equal(100, Ui.Get<ProgressBar>(w.Form, bar).Value);
            Assert.False(Ui.Get<ProgressBar>(w.Form, bar).Visible);
            // The path is read from the form's private _downloadFile field.
            return Ui.Get<string>(w.Form, "_downloadFile");
        }

        [Fact]
        public void CompanionToolThatIsNotInstalledIsDownloadedWithItsProgressBar()
        {
            using (var w = new Window())
            {
                var said = new List<string>();
                string installer = Download(w, "ucCompression_MouseClick", "progressBar1", "ucCompression", said);
                Assert.Equal(2 * 1024 * 1024, new FileInfo(installer).Length);
                Assert.Single(said);
                File.Delete(installer);
            }
        }

        [Fact]
        public void CompanionToolSentWithoutALengthIsDownloadedToo()
        {
            // A service of its own: the tool's address, then the file in three chunks with no length, 300 ms apart.
            string url = $"http://127.0.0.1:{ServiceStandIn.FreePort()}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // A background thread, so it cannot keep the test process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request arrives. It throws once the listener
                        // is stopped, which ends this thread through the catch.
                        HttpListenerContext ctx = listener.GetContext();
                        using (Stream os = ctx.Response.OutputStream)
                        {
                            if (!ctx.Request.Url.AbsolutePath.StartsWith("/files/"))
                            {
                                // As the service stand-in: anything else is refused.
                                byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.Url.AbsolutePath == "/product" ? url + "files/ocr360.exe" : "lanronor_null");
                                os.Write(reply, 0, reply.Length);
                                continue;
                            }
                            // Chunked sending leaves out Content-Length, so the client cannot know
                            // the total size in advance.
                            ctx.Response.SendChunked = true;
                            // The sleep runs after each write, including the last, so three
                            // 1000-byte chunks arrive about 300 ms apart.
                            for (int i = 0; i < 3; i++, Thread.Sleep(300))
                            {
                                os.Write(new byte[1000], 0, 1000);
                                os.Flush();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener is stopped at the end of the test.
                }
            }) { IsBackground = true }.Start();
            // Set after the listener is running; the next test's constructor restores the
            // fixture's address.
            Common.ServiceUrl = url;
            using (var w = new Window())
            {
                var said = new List<string>();
                string installer = Download(w, "ucHuifu_MouseClick", "progressBar3", "ucHuifu", said);
                // All three chunks are written: 3 × 1000 = 3000 bytes.
                Assert.Equal(3000, new FileInfo(installer).Length);
                Assert.Single(said);
                File.Delete(installer);
            }
            listener.Stop();
        }
    }
}
