/*
 * Lists generated inputs in a fresh folder through Listing, then drives ConvertObj row by row
 * through Run. Run writes the model key and checks rdbModel2 before setting format,
 * functionStatus, ft, the output folder and isReg. Outputs are checked by content: Word paragraphs
 * through WordText, workbook cells through NPOI, EPUB zip entries, image pixels, and PDF pages
 * through PdfPig or Make.PdfText. Inputs that must be altered first, whether uncompressed,
 * watermarked or encrypted, come from Rewritten. Failure and password cases go through Fails and
 * AnswerPasswords, which answer the forms raised during the run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using ListControls;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace LANRONOR.Tests
{
    /// <summary>PDF conversions and operations, each run through ConvertObj as WorkThread runs it, in local mode.</summary>
    public class PdfConversionTests
    {
        /// <summary>
        /// Three distinct page texts, so each output can be matched page by page and in order.
        /// </summary>
        private static readonly string[] Three = { "alpha page one", "bravo page two", "charlie page three" };

        /// <summary>A window listing the files that make writes into its folder, in that order.</summary>
        private static Window Listing(params Func<string, string>[] make)
        {
            // A fresh GUID-named folder per window stops outputs such as in.docx from colliding
            // between tests.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lanronor-test-" + Guid.NewGuid().ToString("N"))).FullName;
            // The make functions run in argument order, so list order follows it; the Merge tests
            // depend on that order.
            var w = new Window(dir, make.Select(m => m(dir)).ToArray());
            // Page counts are awaited here, so callers can read rows or convert at once.
            w.WaitForPageCounts();
            return w;
        }

        /// <summary>
        /// Every single-PDF test names its input in.pdf, so outputs are looked for under names
        /// derived from "in".
        /// </summary>
        private static Window Pdf(params string[] pages) => Listing(d => Make.Pdf(Path.Combine(d, "in.pdf"), pages));

        /// <summary>A PDF of these pages, then changed and saved again with PDFsharp.</summary>
        private static Func<string, string> Rewritten(string name, Action<PdfDocument> change, params string[] pages) => d =>
        {
            string path = Make.Pdf(Path.Combine(d, name), pages);
            // Modify mode opens the file so the changed document can be saved back over the same
            // path.
            PdfDocument pdf = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
            change(pdf);
            pdf.Save(path);
            return path;
        };

        /// <summary>
        /// Sets what WorkThread sets and calls ConvertObj for each row (for Merge the first row only), in
        /// local mode (the ini key model "2", which ConvertObj reads); returns the rows' output paths.
        /// </summary>
        private static string[] Run(Window w, HomeInfo.FORMAT format, bool member = true, int functionStatus = 0, string ft = "1")
        {
            // The ini is written and the radio button checked, so both hold model 2 before any row
            // is converted.
            Ui.Call(Ui.Get<object>(w.Form, "ini"), "Write_ini", "model", "2", "Node");
            Ui.Get<RadioButton>(w.Form, "rdbModel2").Checked = true;
            Ui.Set(w.Form, "format", format);
            Ui.Set(w.Form, "functionStatus", functionStatus);
            Ui.Set(w.Form, "ft", ft);
            // Output goes to the window's own folder, so w.File can locate the results.
            Ui.Get<ucAddress>(w.Form, "txtPath").OutText = w.Dir;
            HomeInfo.isReg = member;
            var rows = w.List.Items.Cast<ListViewItem>().ToList();
            // Merge converts only the first row; every row's path is still returned so callers can
            // compare them.
            foreach (ListViewItem row in format == HomeInfo.FORMAT.Merge ? rows.Take(1) : rows)
            {
                Assert.True(w.Convert(row.Index));
            }
            // Paths are read after the loop, so each one is the value left on the row's Tag once
            // all conversions are done.
            return rows.Select(r => ((ItemInfomation)r.Tag).FileFullConvertPath).ToArray();
        }

        private static string WordText(string path)
        {
            using (var doc = WordprocessingDocument.Open(path, false))
            {
                // Empty paragraphs are dropped and the rest joined with a bar. Three one-line
                // pages give "alpha page one|bravo page two|charlie page three".
                return string.Join("|", doc.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>()
                    .Select(p => p.InnerText).Where(t => t.Length > 0));
            }
        }

        /// <summary>
        /// The extension follows ft: "1" gives in.docx and "0" gives in.doc.
        /// </summary>
        [Theory]
        [InlineData("1", ".docx")]
        [InlineData("0", ".doc")]
        public void PdfToWordWritesEachLineOfEveryPageAsAParagraph(string ft, string extension)
        {
            using (var w = Pdf(Three))
            {
                string output = Run(w, HomeInfo.FORMAT.File2WORD, ft: ft)[0];
                // The output path has its backslashes turned into forward slashes before it is
                // compared with w.File's path.
                Assert.Equal(w.File("in" + extension), output.Replace('\\', '/'));
                Assert.Equal(string.Join("|", Three), WordText(output));
            }
        }

        [Fact]
        public void PdfToExcelWritesASheetPerPage()
        {
            using (var w = Pdf(Three))
            {
                var book = NPOI.SS.UserModel.WorkbookFactory.Create(Run(w, HomeInfo.FORMAT.File2EXCEL)[0]);
                // Each sheet's first cell holds one page's text, in page order.
                Assert.Equal(Three, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetAt(i).GetRow(0).GetCell(0).StringCellValue));
            }
        }

        [Fact]
        public void PdfToHtmlWritesTheTextAndTheStyleFolder()
        {
            using (var w = Pdf(Three))
            {
                string html = File.ReadAllText(Run(w, HomeInfo.FORMAT.File2HTML)[0]);
                Assert.All(Three, t => Assert.Contains("<p>" + t + "</p>", html));
                // A folder named after the input, in_files, must hold style.css beside the HTML.
                Assert.True(File.Exists(w.File("in_files/style.css")));
            }
        }

        [Fact]
        public void PdfToTxtWritesTheTextOfEveryPage()
        {
            using (var w = Pdf(Three))
            {
                Assert.Equal(Three, File.ReadAllLines(Run(w, HomeInfo.FORMAT.File2TXT)[0]));
            }
        }

        [Fact]
        public void PdfToJpgDrawsEachPageInAFolder()
        {
            using (var w = Pdf(Three.Take(2).ToArray()))
            {
                Run(w, HomeInfo.FORMAT.File2IMG);
                // Pictures go into a folder named after the input, numbered from 1 after the base
                // name.
                foreach (string name in new[] { "in/in1.jpg", "in/in2.jpg" })
                {
                    // The top eighth of the page is cut out and shrunk to a quarter of its width
                    // and height, so dark text pixels survive as averaged colour. The expected
                    // size uses integer maths: 595 by 842 points at 300 dpi is 2479 by 3508
                    // pixels.
                    using (var page = new Bitmap(w.File(name)))
                    using (var top = new Bitmap(page.Clone(new System.Drawing.Rectangle(0, 0, page.Width, page.Height / 8), page.PixelFormat), page.Width / 4, page.Height / 32))
                    {
                        // A4 at 300 dpi, with the text line near its top drawn dark.
                        Assert.Equal(new Size(595 * 300 / 72, 842 * 300 / 72), page.Size);
                        // Every pixel of the shrunk strip is scanned, and one below 0.6 brightness
                        // passes.
                        Assert.Contains(Enumerable.Range(0, top.Width * top.Height), i => top.GetPixel(i % top.Width, i / top.Width).GetBrightness() < 0.6);
                    }
                }
            }
        }

        [Fact]
        public void PdfToEpubWritesAChapterPerPage()
        {
            using (var w = Pdf(Three))
            using (var epub = ZipFile.OpenRead(Run(w, HomeInfo.FORMAT.File2EPUB)[0]))
            {
                // EPUB requires mimetype as the first entry, stored uncompressed, which shows as
                // equal length and compressed length.
                Assert.Equal("mimetype", epub.Entries[0].FullName);
                Assert.Equal(epub.Entries[0].Length, epub.Entries[0].CompressedLength);
                // Chapters are OEBPS/page1.xhtml to page3.xhtml, one per source page, numbered
                // from 1.
                for (int i = 0; i < 3; i++)
                {
                    using (var reader = new StreamReader(epub.GetEntry("OEBPS/page" + (i + 1) + ".xhtml").Open()))
                    {
                        Assert.Contains(Three[i], reader.ReadToEnd());
                    }
                }
            }
        }

        [Fact]
        public void PdfToXmlWritesAnXmlDocumentOfTheText()
        {
            using (var w = Pdf(Three))
            {
                // Root.Value joins all descendant text with no separator, so the three page texts
                // are expected run together.
                Assert.Equal(string.Concat(Three), XDocument.Load(Run(w, HomeInfo.FORMAT.File2XML)[0]).Root.Value);
            }
        }

        /// <summary>
        /// Each picture is one solid colour at the given size and format, so tests check only page
        /// sizes and picture counts.
        /// </summary>
        private static Func<string, string> Picture(string name, int width, int height, ImageFormat format) => d =>
        {
            using (var bitmap = new Bitmap(width, height))
            {
                Graphics.FromImage(bitmap).Clear(Color.Teal);
                bitmap.Save(Path.Combine(d, name), format);
            }
            return Path.Combine(d, name);
        };

        /// <summary>The pages of a PDF as "width x height: picture count".</summary>
        private static string[] PicturePages(string path)
        {
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
            {
                // Width and height are page units. A 120 by 80 picture filling its page reads as
                // "120x80:1".
                return pdf.GetPages().Select(p => p.Width + "x" + p.Height + ":" + p.GetImages().Count()).ToArray();
            }
        }

        [Fact]
        public void ImagesToPdfMakesOnePdfEachWithThePictureFillingThePage()
        {
            using (var w = Listing(Picture("a.png", 120, 80, ImageFormat.Png), Picture("b.jpg", 90, 150, ImageFormat.Jpeg)))
            {
                // With rdbIMG2 checked, each picture is expected in a PDF of its own.
                Ui.Get<RadioButton>(w.Form, "rdbIMG2").Checked = true;
                string[] outputs = Run(w, HomeInfo.FORMAT.File2IMG, functionStatus: 1);
                // Each PDF's single page matches its picture's pixel size, so the picture fills
                // the page.
                Assert.Equal(new[] { "120x80:1" }, PicturePages(outputs[0]));
                Assert.Equal(new[] { "90x150:1" }, PicturePages(outputs[1]));
            }
        }

        [Fact]
        public void ImagesToPdfMergedPutsEveryPictureOnAPageOfOnePdf()
        {
            using (var w = Listing(Picture("a.png", 120, 80, ImageFormat.Png), Picture("b.jpg", 90, 150, ImageFormat.Jpeg)))
            {
                Ui.Get<RadioButton>(w.Form, "rdbIMG1").Checked = true;
                // With rdbIMG1, the last row's path is the combined PDF, holding both pictures as
                // pages in list order.
                string output = Run(w, HomeInfo.FORMAT.File2IMG, functionStatus: 1).Last();
                Assert.Equal(new[] { "120x80:1", "90x150:1" }, PicturePages(output));
            }
        }

        [Fact]
        public void MergeJoinsThePagesOfTheRowsInListOrder()
        {
            // b.pdf is listed before a.pdf, so page order must follow the list, not the names.
            using (var w = Listing(d => Make.Pdf(Path.Combine(d, "b.pdf"), "b one", "b two"), d => Make.Pdf(Path.Combine(d, "a.pdf"), "a one")))
            {
                string[] outputs = Run(w, HomeInfo.FORMAT.Merge);
                // Both rows report the same merged file as their output.
                Assert.Equal(outputs[0], outputs[1]);
                Assert.Equal(new[] { "b one", "b two", "a one" }, Make.PdfText(outputs[0]));
            }
        }

        [Fact]
        public void MergeRunOffersTheMergedFileInItsCompletionDialog()
        {
            using (var w = Listing(d => Make.Pdf(Path.Combine(d, "b.pdf"), "b one"), d => Make.Pdf(Path.Combine(d, "a.pdf"), "a one")))
            {
                // This run goes through the UI handlers: the operation menu, merge, and then
                // Start, with every form answered OK.
                Ui.Call(w.Form, "ucOperation_MouseClick", w.Form, Ui.Left);
                Ui.Call(w.Form, "pbmerge_MouseClick", w.Form, Ui.Left);
                Ui.Get<ucAddress>(w.Form, "txtPath").OutText = w.Dir;
                var shown = new System.Collections.Generic.List<Form>();
                using (Ui.Answer(f => { shown.Add(f); f.DialogResult = DialogResult.OK; }))
                {
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                    Ui.PumpUntil(() => !Ui.Get<System.Threading.Thread>(w.Form, "thread").IsAlive);
                }
                Assert.IsType<CompleteTips>(shown.Last());
                // filePath holds the file offered by the completion form, and its pages follow
                // list order.
                Assert.Equal(new[] { "b one", "a one" }, Make.PdfText(Ui.Get<string>(w.Form, "filePath")));
            }
        }

        [Fact]
        public void CompressWritesASmallerPdfWithTheSameText()
        {
            string input = null;
            // An uncompressed input: every stream unpacked and saved without compression.
            using (var w = Listing(d => input = Rewritten("in.pdf", pdf =>
            {
                // Compression options are off and every stream is uncompressed, so the input is
                // large and the 0.8 ratio measures real compression.
                pdf.Options.NoCompression = true;
                pdf.Options.CompressContentStreams = false;
                foreach (PdfObject obj in pdf.Internals.GetAllObjects())
                {
                    (obj as PdfDictionary)?.Stream?.TryUncompress();
                }
            }, Three)(d)))
            {
                string output = Run(w, HomeInfo.FORMAT.Compress)[0];
                Assert.EndsWith("in[压缩].pdf", output);
                // The output must be under 80% of the input's size; a 100 KB input needs an output
                // under 80 KB.
                Assert.True(new FileInfo(output).Length < new FileInfo(input).Length * 0.8);
                Assert.Equal(Three, Make.PdfText(output));
            }
        }

        [Fact]
        public void RemoveWatermarkDeletesTheArtifactsAndKeepsTheText()
        {
            string input = null;
            // Each page gets a "WATERMARK" text wrapped in an /Artifact marked-content sequence.
            using (var w = Listing(d => input = Rewritten("in.pdf", pdf =>
            {
                foreach (PdfPage page in pdf.Pages)
                {
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    {
                        // The drawing is appended as a new content stream, so the last Contents
                        // entry is the one to wrap.
                        gfx.DrawString("WATERMARK", new XFont("DejaVu Sans", 30), XBrushes.Gray, 100, 400);
                    }
                    var stream = ((PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)page.Contents.Elements.Last()).Value).Stream;
                    // ISO-8859-1 maps each byte to one char and back, so the stream is unchanged
                    // apart from the inserted markers.
                    string s = Encoding.GetEncoding("ISO-8859-1").GetString(stream.Value);
                    // bt is the first BT, and et is the index just past the next ET. So exactly
                    // the first text object in the stream is wrapped as an Artifact between BDC
                    // and EMC.
                    int bt = s.IndexOf("BT"), et = s.IndexOf("ET", bt) + 2;
                    stream.Value = Encoding.GetEncoding("ISO-8859-1").GetBytes(s.Substring(0, bt) + "/Artifact <</Subtype /Watermark>> BDC\n" + s.Substring(bt, et - bt) + "\nEMC\n" + s.Substring(et));
                }
            }, Three.Take(2).ToArray())(d)))
            {
                // Before removal the watermark reads as part of each page's text, which shows it
                // was drawn and is extractable.
                Assert.Equal(new[] { "alpha page one WATERMARK", "bravo page two WATERMARK" }, Make.PdfText(input));
                string output = Run(w, HomeInfo.FORMAT.Artifacts)[0];
                Assert.EndsWith("in[去除水印].pdf", output);
                // After removal only the page texts remain, and the output name carries a
                // bracketed suffix after "in".
                Assert.Equal(Three.Take(2), Make.PdfText(output));
            }
        }

        [Fact]
        public void SplitWithoutAPageChoiceWritesAPdfPerPage()
        {
            using (var w = Pdf(Three))
            {
                Run(w, HomeInfo.FORMAT.Split);
                // With no page choice, each output holds one page, numbered inside the bracketed
                // suffix from 1 to 3.
                Assert.Equal(Three, Enumerable.Range(1, 3).Select(i => Make.PdfText(w.File("in[分割" + i + "].pdf")).Single()));
            }
        }

        [Fact]
        public void SplitGroupsSeparatedBySemicolonsEachMakeAPdf()
        {
            string[] pages = Enumerable.Range(1, 10).Select(i => "page " + i).ToArray();
            using (var w = Pdf(pages))
            {
                // Semicolons separate output files, and commas and ranges pick pages inside one.
                // "1,3" gives pages 1 and 3, and "5-10" gives six pages, which is pages.Skip(4).
                w.List.Items[0].SubItems[3].Text = "1,3;5-10";
                Run(w, HomeInfo.FORMAT.Split);
                Assert.Equal(new[] { "page 1", "page 3" }, Make.PdfText(w.File("in[分割1].pdf")));
                Assert.Equal(pages.Skip(4), Make.PdfText(w.File("in[分割2].pdf")));
            }
        }

        [Fact]
        public void PageChoiceLimitsAConversionToThatRange()
        {
            using (var w = Pdf(Three))
            {
                w.List.Items[0].SubItems[3].Text = "2-3";
                // With "2-3", only the second and third pages appear as paragraphs.
                Assert.Equal("bravo page two|charlie page three", WordText(Run(w, HomeInfo.FORMAT.File2WORD)[0]));
            }
        }

        [Fact]
        public void NonMemberConvertsOnlyTheFirstPages()
        {
            using (var w = Pdf(Three))
            {
                // Before any run, a non-member's page cell already shows the trial range text, and
                // only the first page is converted.
                Assert.Equal("前1页", w.List.Items[0].SubItems[3].Text);
                Assert.Equal("alpha page one", WordText(Run(w, HomeInfo.FORMAT.File2WORD, member: false)[0]));
            }
        }

        /// <summary>
        /// Converts the first row as Run does, but on a thread of its own as WorkThread does, with the output in outDir
        /// (beside the source when null); asserts that ConvertObj returned false and returns the captions shown.
        /// </summary>
        private static string Fails(Window w, HomeInfo.FORMAT format, string outDir)
        {
            // Member status and functionStatus 0 are set, so a failure here comes from the input
            // or the output folder, not the trial limit.
            Ui.Call(Ui.Get<object>(w.Form, "ini"), "Write_ini", "model", "2", "Node");
            Ui.Set(w.Form, "format", format);
            Ui.Set(w.Form, "functionStatus", 0);
            HomeInfo.isReg = true;
            bool converted = true;
            // Captions are concatenated, so two messages would not equal the single expected
            // caption.
            string said = "";
            using (Ui.Answer(f => { said += f.Text; f.Close(); }))
            {
                // The conversion runs on a background thread while the test waits for it to end,
                // so forms raised by the worker can be answered meanwhile.
                var worker = new System.Threading.Thread(() => converted = w.Convert(0, outDir)) { IsBackground = true };
                worker.Start();
                Ui.PumpUntil(() => !worker.IsAlive);
            }
            Assert.False(converted);
            return said;
        }

        [Fact]
        public void FailedConversionsAndOperationsSaySoAndAreNotReportedAsDone()
        {
            // ConvertObj's error message.
            const string error = "联系客服QQ：123456789";
            // Plain text saved as in.pdf cannot be read as a PDF.
            using (var w = Listing(d => { File.WriteAllText(Path.Combine(d, "in.pdf"), "not a PDF"); return Path.Combine(d, "in.pdf"); }))
            {
                Assert.Equal(error, Fails(w, HomeInfo.FORMAT.File2WORD, null));
            }
            // The GUID-named temp path is never created, so HTML, watermark removal and
            // compression each get an output folder that does not exist.
            string missing = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N"));
            using (var w = Pdf(Three))
            {
                foreach (HomeInfo.FORMAT format in new[] { HomeInfo.FORMAT.File2HTML, HomeInfo.FORMAT.Artifacts, HomeInfo.FORMAT.Compress })
                {
                    Assert.Equal(error, Fails(w, format, missing));
                }
            }
        }

        /// <summary>Answers the password dialogs with passwords (null: Cancel) and any message with OK; returns how many password dialogs came.</summary>
        private static int AnswerPasswords(Action run, params string[] passwords)
        {
            int asked = 0;
            using (Ui.Answer(f =>
            {
                var pass = f as PassWord;
                // Once the passwords run out, later password forms are not filled and keep
                // whatever new_password they already hold.
                if (pass != null && asked < passwords.Length)
                {
                    // Passwords are handed out in order, and a null entry becomes the empty
                    // string.
                    pass.new_password = passwords[asked++] ?? "";
                }
                // An empty password answers Cancel; every other form, password or message, gets
                // OK.
                f.DialogResult = pass != null && pass.new_password == "" ? DialogResult.Cancel : DialogResult.OK;
            }))
            {
                run();
            }
            // asked counts only the password forms that received an entry from the list.
            return asked;
        }

        /// <summary>
        /// in.pdf is encrypted with the user password "secret". Being a property, it returns a new
        /// function on each read.
        /// </summary>
        private static Func<string, string> Encrypted => Rewritten("in.pdf", pdf => pdf.SecuritySettings.UserPassword = "secret", Three);

        [Fact]
        public void EncryptedPdfIsAskedForAgainAfterAWrongPasswordAndConvertsAfterTheRightOne()
        {
            using (var w = Listing(Encrypted))
            {
                string output = null;
                // The wrong answer must bring a second password form, and after "secret" the
                // output holds all three pages.
                Assert.Equal(2, AnswerPasswords(() => output = Run(w, HomeInfo.FORMAT.File2WORD)[0], "wrong", "secret"));
                Assert.Equal(string.Join("|", Three), WordText(output));
            }
        }

        [Fact]
        public void EncryptedPdfToExcelWritesAWorkbookOfTheAllowedPages()
        {
            using (var w = Listing(Encrypted))
            {
                string output = null;
                // For a non-member, only the first page's sheet is expected in the workbook.
                AnswerPasswords(() => output = Run(w, HomeInfo.FORMAT.File2EXCEL, member: false)[0], "secret");
                var book = NPOI.SS.UserModel.WorkbookFactory.Create(output);
                Assert.Equal(new[] { Three[0] }, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetAt(i).GetRow(0).GetCell(0).StringCellValue));
            }
        }

        [Fact]
        public void EncryptedPdfIsSkippedOnCancel()
        {
            using (var w = Listing(Encrypted))
            {
                // Cancel on the one password form removes the row, and no in.docx is written.
                Assert.Equal(1, AnswerPasswords(() => Run(w, HomeInfo.FORMAT.File2WORD), (string)null));
                Assert.Empty(w.List.Items);
                Assert.False(File.Exists(w.File("in.docx")));
            }
        }
    }
}
