/*
 * Builds inputs in a shared temp folder, lists them in a Window, and runs ConvertObj on one row at
 * a time through Convert. Each test picks the format and functionStatus pair for its conversion,
 * and Convert also sets isReg, so a test's trial or member case never depends on an earlier test.
 * Results are compared as one string per page. PDFs are read through Make.PdfText. Office outputs
 * are first rendered to PDF by Text. A few tests build inputs with OneSection or write text under
 * Office extensions.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using ListControls;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace LANRONOR.Tests
{
    /// <summary>Page counts of Office files; Office and text files to PDF, Office cross conversions, Office to HTML, TXT and JPG.</summary>
    public class OfficeConversionTests
    {
        /// <summary>
        /// The folder is created once, when the class's statics initialise, and is shared by every
        /// test here, so input names must differ between tests.
        /// </summary>
        private static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "office-" + Path.GetRandomFileName())).FullName;

        /// <summary>A .docx of a section a page (Words saves by the extension), or a .xlsx / .pptx of a sheet / slide a page, saved from a PDF of the pages.</summary>
        private static string Input(string name, params string[] pages)
        {
            string path = Path.Combine(Dir, name);
            if (name.EndsWith(".docx"))
            {
                // A .docx input is written by Make.Pdf straight to the .docx path, and that path
                // is returned.
                return Make.Pdf(path, pages);
            }
            // Other names get a sibling name.pdf first, saved again by Aspose.Pdf. Any name not
            // ending .xlsx becomes a presentation, not only .pptx.
            new Aspose.Pdf.Document(Make.Pdf(path + ".pdf", pages)).Save(path, name.EndsWith(".xlsx") ? Aspose.Pdf.SaveFormat.Excel : Aspose.Pdf.SaveFormat.Pptx);
            return path;
        }

        /// <summary>
        /// Runs ConvertObj on a row as WorkThread does (output beside the source, the docx/xlsx/pptx type), for a member unless
        /// member is false, with pages typed in the row's page cell if given; returns the row's output path.
        /// </summary>
        private static string Convert(Window w, HomeInfo.FORMAT format, int functionStatus, bool member = true, string pages = null, int index = 0)
        {
            ListViewItem row = w.List.Items[index];
            var info = (ItemInfomation)row.Tag;
            // isReg is set on each call, so a trial call followed by a member call in one test
            // each get their own setting.
            HomeInfo.isReg = member;
            if (pages != null)
            {
                // Column 3 is the row's page choice. Writing the text directly skips the editor
                // used in the UI.
                row.SubItems[3].Text = pages;
            }
            Ui.Set(w.Form, "format", format);
            Ui.Set(w.Form, "functionStatus", functionStatus);
            Ui.Set(w.Form, "ft", "1");
            // Any form opened during the conversion is closed unanswered, and the call itself must
            // still report success.
            using (Ui.Answer(f => f.Close()))
            {
                Assert.True(w.Convert(index));
            }
            // The Tag was taken before the call, and its FileFullConvertPath afterwards gives the
            // output path recorded for the row.
            return info.FileFullConvertPath;
        }

        /// <summary>The text of each page, sheet or slide of an Office file, read back through the stand-ins' PDF rendering.</summary>
        private static string[] Text(string path)
        {
            // The rendering goes beside the file as path plus .pdf, for example out.xlsx becomes
            // out.xlsx.pdf, so the output being checked stays untouched.
            string pdf = path + ".pdf";
            switch (Path.GetExtension(path))
            {
                case ".docx":
                    new Aspose.Words.Document(path).Save(pdf);
                    break;
                case ".xlsx":
                    new Aspose.Cells.Workbook(path).Save(pdf);
                    break;
                // Any other extension is read as a presentation. Slide numbers start at 1, so
                // Range(1, Count) exports every slide.
                default:
                    var slides = new Aspose.Slides.Presentation(path);
                    using (var fs = File.Create(pdf))
                    {
                        // This overload takes the slide numbers to export, which is why the stream
                        // and the array are built here.
                        slides.Save(fs, Enumerable.Range(1, slides.Slides.Count).ToArray(), Aspose.Slides.Export.SaveFormat.Pdf);
                    }
                    break;
            }
            return Make.PdfText(pdf);
        }

        [Fact]
        public void PageCountColumnShowsRenderedPagesSheetsAndSlides()
        {
            // Sixty lines make the second text spill onto another page, so the docx is expected to
            // count 3 pages from two texts. The xlsx and pptx count one per sheet and slide,
            // giving 2 and 4.
            string longPage = string.Join("\n", Enumerable.Repeat("line", 60));
            using (var w = new Window(Input("count.docx", "one", longPage), Input("count.xlsx", "a", "b"), Input("count.pptx", "a", "b", "c", "d")))
            {
                w.WaitForPageCounts();
                Assert.Equal(new[] { "3", "2", "4" }, w.List.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            }
        }

        [Fact]
        public void WordToPdfWritesTheDocumentsPages()
        {
            using (var w = new Window(Input("word.docx", "Apple", "Banana")))
            {
                string pdf = Convert(w, HomeInfo.FORMAT.File2WORD, 1);
                // The output keeps the source's base name with a .pdf extension.
                Assert.EndsWith("word.pdf", pdf);
                Assert.Equal(new[] { "Apple", "Banana" }, Make.PdfText(pdf));
            }
        }

        [Fact]
        public void ExcelToPdfWritesAPagePerSheet()
        {
            using (var w = new Window(Input("excel.xlsx", "Apple", "Banana")))
            {
                Assert.Equal(new[] { "Apple", "Banana" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2EXCEL, 1)));
            }
        }

        [Fact]
        public void PowerPointToPdfWritesAPagePerSlide()
        {
            using (var w = new Window(Input("slides.pptx", "Apple", "Banana")))
            {
                Assert.Equal(new[] { "Apple", "Banana" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2PPT, 1)));
            }
        }

        [Fact]
        public void TxtToPdfWritesTheGb2312TextsLines()
        {
            string txt = Path.Combine(Dir, "text.txt");
            // The bytes are GB2312, which the conversion must decode. The expected single page
            // shows the CRLF-separated lines joined by a space.
            File.WriteAllBytes(txt, Encoding.GetEncoding("gb2312").GetBytes("Apple αβγ\r\nBanana"));
            using (var w = new Window(txt))
            {
                Assert.Equal(new[] { "Apple αβγ Banana" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2TXT, 0)));
            }
        }

        [Fact]
        public void WordToExcelWritesASheetPerSection()
        {
            using (var w = new Window(Input("w2x.docx", "Apple", "Banana")))
            {
                // Text renders the workbook back to PDF, so each sheet reads as one string and
                // must match one source page.
                Assert.Equal(new[] { "Apple", "Banana" }, Text(Convert(w, HomeInfo.FORMAT.File2EXCEL, 0)));
            }
        }

        [Fact]
        public void WordToPowerPointWritesASlidePerSection()
        {
            using (var w = new Window(Input("w2p.docx", "Apple", "Banana")))
            {
                Assert.Equal(new[] { "Apple", "Banana" }, Text(Convert(w, HomeInfo.FORMAT.File2PPT, 0)));
            }
        }

        [Fact]
        public void ExcelToPowerPointWritesASlidePerSheet()
        {
            using (var w = new Window(Input("x2p.xlsx", "Apple", "Banana")))
            {
                Assert.Equal(new[] { "Apple", "Banana" }, Text(Convert(w, HomeInfo.FORMAT.File2PPT, 0)));
            }
        }

        [Fact]
        public void PowerPointToWordWritesAPagePerSlide()
        {
            using (var w = new Window(Input("p2w.pptx", "Apple", "Banana")))
            {
                Assert.Equal(new[] { "Apple", "Banana" }, Text(Convert(w, HomeInfo.FORMAT.File2WORD, 0)));
            }
        }

        [Fact]
        public void PowerPointToExcelWritesASheetPerSlide()
        {
            using (var w = new Window(Input("p2x.pptx", "Apple", "Banana")))
            {
                Assert.Equal(new[] { "Apple", "Banana" }, Text(Convert(w, HomeInfo.FORMAT.File2EXCEL, 0)));
            }
        }

        [Fact]
        public void WordToHtmlWritesThePagesText()
        {
            using (var w = new Window(Input("w2h.docx", "Apple", "Banana")))
            {
                string html = File.ReadAllText(Convert(w, HomeInfo.FORMAT.File2HTML, 0));
                Assert.Contains("Apple", html);
                Assert.Contains("Banana", html);
            }
        }

        [Fact]
        public void ExcelToTxtWritesTheSheetsText()
        {
            using (var w = new Window(Input("x2t.xlsx", "Apple", "Banana")))
            {
                string text = File.ReadAllText(Convert(w, HomeInfo.FORMAT.File2TXT, 0));
                Assert.Contains("Apple", text);
                Assert.Contains("Banana", text);
            }
        }

        [Fact]
        public void PowerPointToJpgWritesAPicturePerSlide()
        {
            using (var w = new Window(Input("p2j.pptx", "Apple", "Banana")))
            {
                string last = Convert(w, HomeInfo.FORMAT.File2IMG, 0);
                // Convert returns the last picture's path. Pictures are numbered from 1 after the
                // base name, so p2j1.jpg is derived from it by replacement.
                Assert.EndsWith("p2j2.jpg", last);
                foreach (string jpg in new[] { last.Replace("p2j2", "p2j1"), last })
                {
                    // Each picture is sampled at every eighth pixel in both directions. One sample
                    // below 0.5 brightness is enough to pass.
                    using (var file = File.OpenRead(jpg))
                    using (var picture = new Bitmap(file))
                    {
                        // The slide's text is drawn: some pixels are dark.
                        Assert.Contains(Enumerable.Range(0, picture.Height / 8).SelectMany(y => Enumerable.Range(0, picture.Width / 8).Select(x => picture.GetPixel(x * 8, y * 8))),
                            c => c.GetBrightness() < 0.5);
                    }
                }
            }
        }

        /// <summary>A .docx of one section, its pages parted by page breaks.</summary>
        private static string OneSection(string name, params string[] pages)
        {
            // Every text goes into one body, so the file has a single section. Three texts still
            // make three pages through page breaks.
            string path = Path.Combine(Dir, name);
            using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var body = new W.Body();
                for (int i = 0; i < pages.Length; i++)
                {
                    var run = new W.Run();
                    if (i > 0)
                    {
                        // The break comes before the text in the same run, so text i starts page i
                        // plus one, counting pages from 1.
                        run.Append(new W.Break { Type = W.BreakValues.Page });
                    }
                    run.Append(new W.Text(pages[i]));
                    body.Append(new W.Paragraph(run));
                }
                // The body is attached after it is complete. Disposing the document at the end of
                // the using block writes the package to disk.
                doc.AddMainDocumentPart().Document = new W.Document(body);
            }
            return path;
        }

        [Fact]
        public void ChosenPagesSheetsAndSlidesAreTheOnesConverted()
        {
            using (var w = new Window(Input("range.xlsx", "Apple", "Banana", "Cherry"), Input("range.pptx", "Apple", "Banana", "Cherry"),
                Input("range.docx", "Apple", "Banana", "Cherry"), OneSection("section.docx", "Apple", "Banana", "Cherry")))
            {
                // Each row has three pages, and 2-3 keeps the last two, so every output reads
                // Banana, Cherry. Row 3 is the single-section docx, so it checks that the range
                // counts pages, not sections.
                Assert.Equal(new[] { "Banana", "Cherry" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2EXCEL, 1, pages: "2-3")));
                Assert.Equal(new[] { "Banana", "Cherry" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2PPT, 1, pages: "2-3", index: 1)));
                Assert.Equal(new[] { "Banana", "Cherry" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2WORD, 1, pages: "2-3", index: 2)));
                Assert.Equal(new[] { "Banana", "Cherry" }, Text(Convert(w, HomeInfo.FORMAT.File2EXCEL, 0, pages: "2-3", index: 3)));
            }
        }

        [Fact]
        public void UnreadableFileForTheOnlineServiceIsReportedAsAFailure()
        {
            // Plain text under Office extensions makes each file unreadable as a workbook or
            // document.
            File.WriteAllText(Path.Combine(Dir, "broken.xlsx"), "not a workbook");
            File.WriteAllText(Path.Combine(Dir, "broken.docx"), "not a document");
            using (var w = new Window(Path.Combine(Dir, "broken.xlsx"), Path.Combine(Dir, "broken.docx")))
            {
                w.WaitForPageCounts();
                // The test name calls this case, a non-member with functionStatus 0, the online
                // service.
                HomeInfo.isReg = false;
                Ui.Set(w.Form, "functionStatus", 0);
                var said = new System.Collections.Generic.List<string>();
                using (Ui.Answer(f => { said.Add(f.Text); f.Close(); }))
                {
                    Ui.Set(w.Form, "format", HomeInfo.FORMAT.File2WORD);
                    // Each failing row must return false and raise exactly one form, whose caption
                    // is recorded.
                    Assert.False(w.Convert(0));
                    Ui.Set(w.Form, "format", HomeInfo.FORMAT.File2EXCEL);
                    Assert.False(w.Convert(1));
                }
                // ConvertObj's error message, once for each.
                Assert.Equal(new[] { "联系客服QQ：123456789", "联系客服QQ：123456789" }, said);
            }
        }

        [Fact]
        public void NonMembersGetOnlyTheFirstPage()
        {
            using (var w = new Window(Input("trial.docx", "Apple", "Banana"), Input("trial.xlsx", "Apple", "Banana"), Input("trial.pptx", "Apple", "Banana")))
            {
                // Each input has two pages; for a non-member only Apple, the first page, comes
                // back.
                Assert.Equal(new[] { "Apple" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2WORD, 1, member: false)));
                Assert.Equal(new[] { "Apple" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2EXCEL, 1, member: false, index: 1)));
                Assert.Equal(new[] { "Apple" }, Make.PdfText(Convert(w, HomeInfo.FORMAT.File2PPT, 1, member: false, index: 2)));
            }
        }
    }
}
