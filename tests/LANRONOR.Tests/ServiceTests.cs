using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose() => process.Kill();
    }

    /// <summary>Issue 6: Common against the service stand-in: online conversion, its failure, the membership answers.</summary>
    public class ServiceTests : IClassFixture<ServiceStandIn>
    {
        public ServiceTests(ServiceStandIn service) => Common.ServiceUrl = service.Url;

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
                Ui.Call(w.Form, "upbFile2Word_MouseClick", Ui.Get<Control>(w.Form, "upbFile2PPT"), Ui.Left);
                Ui.Get<RadioButton>(w.Form, "rdbType2").PerformClick(); // pptx
                Assert.True(w.Convert(0));
                using (var deck = PresentationDocument.Open(Path.Combine(dir, "deck.pptx"), false))
                {
                    string text = string.Join(" ", deck.PresentationPart.SlideParts
                        .SelectMany(s => s.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Text>()).Select(t => t.Text));
                    Assert.Contains("first page", text);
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
                Assert.Contains("model=1", File.ReadAllText(Path.Combine(dir, "Configuration.ini")).ToLower());
                var shown = new List<string>();
                using (Ui.Answer(f => { shown.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.DialogResult = DialogResult.OK; }))
                {
                    w.Convert(0);
                }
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
                Assert.Equal(3, HomeInfo.pageSizeNum); // LoginLoad: logged in, not a member
                var shown = new List<string>();
                using (Ui.Answer(f => { shown.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.DialogResult = DialogResult.Cancel; }))
                {
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                }
                Assert.Contains("还不是VIP会员", Assert.Single(shown)); // Prompt level 1
                Assert.False(HomeInfo.isReg);
                Assert.Null(Ui.Get<Thread>(w.Form, "thread"));
            }
        }
    }
}
