// Stand-in for Aspose.Words (paid library, not to be had here): a document is a list of sections of
// plain-text paragraphs, read from and written to .docx with DocumentFormat.OpenXml (a .doc name gets
// the same OOXML content), written as Word 2003 XML (WordML), and rendered to PDF by the plain
// text layout of Aspose.TextPdf (wrapped lines on A4 pages); PageCount counts the pages of that rendering.
// Save(path) writes what the extension names; a workbook, presentation or EPUB is written by the
// Aspose.Pdf stand-in from that PDF rendering's text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Only three formats are listed here, while Aspose.Words defines many more, among them Doc,
    /// Rtf, Odt, Html and Text.
    /// </summary>
    public enum SaveFormat
    {
        Docx,
        Pdf,
        WordML,
    }

    public enum ImportFormatMode
    {
        KeepSourceFormatting,
    }

    /// <summary>A section: its paragraphs, PageBreak standing for a page break. Each section starts a page.</summary>
    public class Section
    {
        internal List<string> Paragraphs = new List<string>();
    }

    public class Document
    {
        internal const string PageBreak = "\f";

        /// <summary>The sections.</summary>
        public List<Section> ChildNodes { get; } = new List<Section>();

        /// <summary>A new document holds one section with one empty paragraph.</summary>
        public Document()
        {
            ChildNodes.Add(new Section { Paragraphs = { "" } });
        }

        public Document(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                Load(fs);
            }
        }

        public Document(Stream stream)
        {
            Load(stream);
        }

        /// <summary>The number of pages of the PDF rendering.</summary>
        public int PageCount
        {
            get { return Paginate().Count; }
        }

        /// <summary>
        /// Always copies every paragraph and ignores isImportChildren and mode, unlike
        /// Aspose.Words, where false imports the section without its child nodes and the mode
        /// decides how clashing styles are carried over.
        /// </summary>
        public Section ImportNode(Section node, bool isImportChildren, ImportFormatMode mode)
        {
            return new Section { Paragraphs = new List<string>(node.Paragraphs) };
        }

        public Section AppendChild(Section node)
        {
            ChildNodes.Add(node);
            return node;
        }

        /// <summary>
        /// The mode is ignored because paragraphs here carry no formatting; in Aspose.Words it
        /// decides how the source's styles are merged with the destination's.
        /// </summary>
        public void AppendDocument(Document source, ImportFormatMode mode)
        {
            foreach (Section sec in source.ChildNodes.ToList())
            {
                AppendChild(ImportNode(sec, true, mode));
            }
        }

        /// <summary>The extensions written through the PDF rendering, with the Aspose.Pdf format for each.</summary>
        private static readonly Dictionary<string, Aspose.Pdf.SaveFormat> ThroughPdf = new Dictionary<string, Aspose.Pdf.SaveFormat>
        {
            { ".xls", Aspose.Pdf.SaveFormat.Excel },
            { ".xlsx", Aspose.Pdf.SaveFormat.Excel },
            { ".ppt", Aspose.Pdf.SaveFormat.Pptx },
            { ".pptx", Aspose.Pdf.SaveFormat.Pptx },
            { ".epub", Aspose.Pdf.SaveFormat.Epub },
        };

        /// <summary>Saves in the format the extension names: PDF, WordML for .xml, a workbook, presentation
        /// or EPUB through the PDF rendering, otherwise .docx content (a .doc name too).</summary>
        public void Save(string path)
        {
            string ext = Path.GetExtension(path).ToLower();
            Aspose.Pdf.SaveFormat format;
            if (ThroughPdf.TryGetValue(ext, out format))
            {
                MemoryStream ms = new MemoryStream();
                Save(ms, SaveFormat.Pdf);
                using (Aspose.Pdf.Document pdf = new Aspose.Pdf.Document(ms))
                {
                    pdf.Save(path, format);
                }
                return;
            }
            // A .doc name gets OOXML content, whereas Aspose.Words writes the binary Word 97-2003
            // format for it.
            Save(path, ext == ".pdf" ? SaveFormat.Pdf : ext == ".xml" ? SaveFormat.WordML : SaveFormat.Docx);
        }

        public void Save(string path, SaveFormat format)
        {
            using (FileStream fs = File.Create(path))
            {
                Save(fs, format);
            }
        }

        public void Save(Stream stream, SaveFormat format)
        {
            if (format == SaveFormat.Pdf)
            {
                PdfDocument pdf = new PdfDocument();
                foreach (List<string[]> page in Paginate())
                {
                    TextPdf.AddPage(pdf, page, TextPdf.A4Width, TextPdf.A4Height);
                }
                TextPdf.Save(pdf, stream);
            }
            else if (format == SaveFormat.WordML)
            {
                SaveWordML(stream);
            }
            else
            {
                SaveDocx(stream);
            }
        }

        /// <summary>The lines of each A4 page: a section or page break starts a page; a blank line that falls past a full page is dropped.</summary>
        private List<List<string[]>> Paginate()
        {
            List<List<string[]>> pages = new List<List<string[]>>();
            List<string[]> page = null;
            foreach (Section sec in ChildNodes)
            {
                pages.Add(page = new List<string[]>());
                foreach (string p in sec.Paragraphs)
                {
                    if (p == PageBreak)
                    {
                        pages.Add(page = new List<string[]>());
                        continue;
                    }
                    foreach (string line in TextPdf.Wrap(p, TextPdf.A4Width - 2 * TextPdf.Margin))
                    {
                        if (page.Count == TextPdf.LinesPerPage)
                        {
                            if (line.Trim().Length == 0)
                            {
                                continue;
                            }
                            pages.Add(page = new List<string[]>());
                        }
                        page.Add(new[] { line });
                    }
                }
            }
            if (pages.Count == 0)
            {
                pages.Add(new List<string[]>());
            }
            return pages;
        }

        /// <summary>Reads the body of a WordprocessingML package: paragraphs, table rows (cells tab-separated), breaks and section breaks.</summary>
        private void Load(Stream stream)
        {
            // Only a WordprocessingML package can be opened, so anything else makes the Open call
            // fail. Aspose.Words instead detects the format of the stream and also reads binary
            // .doc, RTF and other formats.
            using (WordprocessingDocument wd = WordprocessingDocument.Open(TextPdf.ReadAll(stream), false))
            {
                Section sec = new Section();
                ChildNodes.Add(sec);
                foreach (OpenXmlElement el in wd.MainDocumentPart.Document.Body.Elements())
                {
                    if (el is W.Table)
                    {
                        foreach (W.TableRow row in el.Descendants<W.TableRow>())
                        {
                            sec.Paragraphs.Add(string.Join("\t", row.Elements<W.TableCell>().Select(c => c.InnerText)));
                        }
                        continue;
                    }
                    if (!(el is W.Paragraph || el is W.SdtBlock))
                    {
                        continue;
                    }
                    StringBuilder sb = new StringBuilder();
                    bool afterPageBreak = false;
                    foreach (OpenXmlElement d in el.Descendants())
                    {
                        if (d is W.Text || d is W.TabChar)
                        {
                            sb.Append(d is W.Text ? ((W.Text)d).Text : "\t");
                            afterPageBreak = false;
                        }
                        else if (d is W.Break)
                        {
                            W.Break br = (W.Break)d;
                            afterPageBreak = br.Type != null && br.Type.Value == W.BreakValues.Page;
                            if (sb.Length > 0 || !afterPageBreak)
                            {
                                sec.Paragraphs.Add(sb.ToString());
                            }
                            sb.Clear();
                            if (afterPageBreak)
                            {
                                sec.Paragraphs.Add(PageBreak);
                            }
                        }
                    }
                    if (sb.Length > 0 || !afterPageBreak)
                    {
                        sec.Paragraphs.Add(sb.ToString());
                    }
                    if (el.Descendants<W.SectionProperties>().Any())
                    {
                        ChildNodes.Add(sec = new Section());
                    }
                }
                if (sec.Paragraphs.Count == 0 && ChildNodes.Count > 1)
                {
                    ChildNodes.Remove(sec);
                }
            }
        }

        /// <summary>Writes .docx; the last paragraph of each section but the last carries its section break.</summary>
        private void SaveDocx(Stream stream)
        {
            W.Body body = new W.Body();
            for (int i = 0; i < ChildNodes.Count; i++)
            {
                List<string> paras = ChildNodes[i].Paragraphs.Count > 0 ? ChildNodes[i].Paragraphs : new List<string> { "" };
                for (int j = 0; j < paras.Count; j++)
                {
                    W.Paragraph para = body.AppendChild(new W.Paragraph());
                    if (j == paras.Count - 1 && i < ChildNodes.Count - 1)
                    {
                        para.Append(new W.ParagraphProperties(new W.SectionProperties()));
                    }
                    W.Run run = para.AppendChild(new W.Run());
                    if (paras[j] == PageBreak)
                    {
                        run.Append(new W.Break { Type = W.BreakValues.Page });
                        continue;
                    }
                    string[] parts = TextPdf.Clean(paras[j]).Split('\t');
                    for (int k = 0; k < parts.Length; k++)
                    {
                        if (k > 0)
                        {
                            run.Append(new W.TabChar());
                        }
                        run.Append(new W.Text(parts[k]) { Space = SpaceProcessingModeValues.Preserve });
                    }
                }
            }
            using (WordprocessingDocument wd = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                wd.AddMainDocumentPart().Document = new W.Document(body);
            }
        }

        /// <summary>Word 2003 XML: one wx:sect per section, plain paragraphs, section breaks as in .docx.</summary>
        private void SaveWordML(Stream stream)
        {
            const string w = "http://schemas.microsoft.com/office/word/2003/wordml";
            const string wx = "http://schemas.microsoft.com/office/word/2003/auxHint";
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false };
            using (XmlWriter x = XmlWriter.Create(stream, settings))
            {
                x.WriteStartDocument(true);
                x.WriteProcessingInstruction("mso-application", "progid=\"Word.Document\"");
                x.WriteStartElement("w", "wordDocument", w);
                x.WriteAttributeString("xmlns", "wx", null, wx);
                x.WriteStartElement("w", "body", w);
                for (int i = 0; i < ChildNodes.Count; i++)
                {
                    x.WriteStartElement("wx", "sect", wx);
                    List<string> paras = ChildNodes[i].Paragraphs.Count > 0 ? ChildNodes[i].Paragraphs : new List<string> { "" };
                    for (int j = 0; j < paras.Count; j++)
                    {
                        string p = paras[j];
                        x.WriteStartElement("w", "p", w);
                        if (j == paras.Count - 1 && i < ChildNodes.Count - 1)
                        {
                            x.WriteStartElement("w", "pPr", w);
                            x.WriteElementString("w", "sectPr", w, "");
                            x.WriteEndElement();
                        }
                        x.WriteStartElement("w", "r", w);
                        if (p == PageBreak)
                        {
                            x.WriteStartElement("w", "br", w);
                            x.WriteAttributeString("w", "type", w, "page");
                            x.WriteEndElement();
                        }
                        else
                        {
                            string[] parts = TextPdf.Clean(p).Split('\t');
                            for (int k = 0; k < parts.Length; k++)
                            {
                                if (k > 0)
                                {
                                    x.WriteElementString("w", "tab", w, "");
                                }
                                x.WriteElementString("w", "t", w, parts[k]);
                            }
                        }
                        x.WriteEndElement();
                        x.WriteEndElement();
                    }
                    x.WriteEndElement();
                }
                x.WriteEndDocument();
            }
        }
    }

    public class DocumentBuilder
    {
        private readonly Document document;

        /// <summary>
        /// The builder keeps no cursor: Write always appends to the last paragraph of the last
        /// section. In Aspose.Words the builder starts with its cursor at the beginning of the
        /// document, and text is inserted there until the cursor is moved.
        /// </summary>
        public DocumentBuilder(Document doc)
        {
            document = doc;
        }

        /// <summary>Adds the text to the last paragraph; each line break starts a new paragraph.</summary>
        public void Write(string text)
        {
            if (document.ChildNodes.Count == 0)
            {
                document.ChildNodes.Add(new Section());
            }
            List<string> paras = document.ChildNodes[document.ChildNodes.Count - 1].Paragraphs;
            if (paras.Count == 0)
            {
                paras.Add("");
            }
            string[] parts = text.Replace("\r\n", "\n").Split('\r', '\n');
            paras[paras.Count - 1] += parts[0];
            paras.AddRange(parts.Skip(1));
        }
    }
}
