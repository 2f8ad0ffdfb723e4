// Stand-in for Aspose.Pdf's layout converters: the pages' text (read with PdfPig, words grouped
// into lines) written as Word, Excel, PowerPoint (DocumentFormat.OpenXml), HTML, EPUB and XML.
// Text only: pictures and layout are not carried over.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Aspose.Pdf
{
    /// <summary>One line of a page's text: its baseline start and font size in points (PDF
    /// coordinates, origin at the bottom left).</summary>
    internal class TextLine
    {
        public string Text;
        public double X, Y, Size;
    }

    internal static class TextOut
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        internal const string Css = "body { font-family: sans-serif; }\n.page { margin: 2em auto; max-width: 50em; }\n";

        /// <summary>The text lines of each page, top to bottom, left to right within a line.</summary>
        internal static List<List<TextLine>> ReadLines(byte[] pdf)
        {
            var pages = new List<List<TextLine>>();
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                foreach (var page in doc.GetPages())
                {
                    var lines = new List<TextLine>();
                    var words = new List<UglyToad.PdfPig.Content.Word>();
                    foreach (var word in page.GetWords(UglyToad.PdfPig.DocumentLayoutAnalysis.WordExtractor.NearestNeighbourWordExtractor.Instance).Where(w => w.Letters.Count > 0 && !string.IsNullOrWhiteSpace(w.Text))
                        .OrderByDescending(w => w.Letters[0].StartBaseLine.Y).ThenBy(w => w.BoundingBox.Left))
                    {
                        var letter = word.Letters[0];
                        if (words.Count > 0 && Math.Abs(words[0].Letters[0].StartBaseLine.Y - letter.StartBaseLine.Y) > Math.Max(1, letter.PointSize / 2))
                        {
                            lines.Add(Line(words));
                            words.Clear();
                        }
                        words.Add(word);
                    }
                    if (words.Count > 0)
                    {
                        lines.Add(Line(words));
                    }
                    pages.Add(lines);
                }
            }
            return pages;
        }

        private static TextLine Line(List<UglyToad.PdfPig.Content.Word> words)
        {
            words.Sort((a, b) => a.BoundingBox.Left.CompareTo(b.BoundingBox.Left));
            var first = words[0].Letters[0];
            string text = string.Join(" ", words.Select(w => w.Text));
            // Characters XML cannot hold (control codes from odd fonts) are dropped.
            text = new string(text.Where(c => c == '\t' || !(char.IsControl(c) || char.IsSurrogate(c) || c >= '\uFFFE')).ToArray());
            return new TextLine { Text = text, X = first.StartBaseLine.X, Y = first.StartBaseLine.Y, Size = first.PointSize };
        }

        /// <summary>Word: each line a paragraph, a page break between pages.</summary>
        internal static void Docx(Stream stream, List<List<TextLine>> pages)
        {
            using (var doc = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                var body = new W.Body();
                for (int p = 0; p < pages.Count; p++)
                {
                    if (p > 0)
                    {
                        body.Append(new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page })));
                    }
                    foreach (TextLine line in pages[p])
                    {
                        // Each line becomes a plain body paragraph whatever the DocSaveOptions
                        // ask. In Aspose.Pdf, the default Textbox recognition mode places text in
                        // frames and text boxes at its positions on the page, so this Word output
                        // does not keep the page layout.
                        body.Append(new W.Paragraph(new W.Run(new W.Text(line.Text) { Space = SpaceProcessingModeValues.Preserve })));
                    }
                }
                body.Append(new W.Paragraph());
                doc.AddMainDocumentPart().Document = new W.Document(body);
            }
        }

        /// <summary>Excel: a worksheet per page, a line per row (column A, shared strings).</summary>
        internal static void Xlsx(Stream stream, List<List<TextLine>> pages)
        {
            using (var doc = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart book = doc.AddWorkbookPart();
                var strings = new X.SharedStringTable();
                var sheets = new X.Sheets();
                int count = 0;
                for (int p = 0; p < Math.Max(1, pages.Count); p++)
                {
                    var data = new X.SheetData();
                    uint row = 1;
                    foreach (TextLine line in p < pages.Count ? pages[p] : new List<TextLine>())
                    {
                        strings.Append(new X.SharedStringItem(new X.Text(line.Text) { Space = SpaceProcessingModeValues.Preserve }));
                        // All of a line's words go into one cell of column A. Aspose.Pdf instead
                        // spreads text over columns by where it sits on the page, so tables in the
                        // PDF do not come out as separate columns here.
                        data.Append(new X.Row(new X.Cell { CellReference = "A" + row, DataType = X.CellValues.SharedString, CellValue = new X.CellValue(count++) }) { RowIndex = row++ });
                    }
                    var sheet = book.AddNewPart<WorksheetPart>();
                    sheet.Worksheet = new X.Worksheet(data);
                    sheets.Append(new X.Sheet { Id = book.GetIdOfPart(sheet), SheetId = (uint)p + 1, Name = "Sheet" + (p + 1) });
                }
                book.Workbook = new X.Workbook(sheets);
                book.AddNewPart<SharedStringTablePart>().SharedStringTable = strings;
            }
        }

        private const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string EmptyTree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";

        /// <summary>PowerPoint: a slide per page, sized like the first page, holding the page's lines
        /// in one text box. Theme, master and layout are the smallest a presentation needs.</summary>
        internal static void Pptx(Stream stream, List<List<TextLine>> pages, PdfSharp.Pdf.PdfPage first)
        {
            long cx = Math.Min(51206400, Math.Max(914400, (long)((first?.Width.Point ?? 720) * 12700)));
            long cy = Math.Min(51206400, Math.Max(914400, (long)((first?.Height.Point ?? 540) * 12700)));
            using (var doc = PresentationDocument.Create(stream, PresentationDocumentType.Presentation))
            {
                PresentationPart pres = doc.AddPresentationPart();
                var master = pres.AddNewPart<SlideMasterPart>("rId1");
                var theme = master.AddNewPart<ThemePart>("rId2");
                pres.AddPart(theme, "rId2");
                var layout = master.AddNewPart<SlideLayoutPart>("rId1");
                layout.AddPart(master, "rId1");
                string fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
                string colors = string.Concat(new[] { "dk2", "lt2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" }
                    .Select((n, i) => "<a:" + n + "><a:srgbClr val=\"" + (i == 1 ? "EEECE1" : "1F497D") + "\"/></a:" + n + ">"));
                string font = "<a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";
                Feed(theme, "<a:theme " + Ns + " name=\"Office\"><a:themeElements><a:clrScheme name=\"Office\">"
                    + "<a:dk1><a:srgbClr val=\"000000\"/></a:dk1><a:lt1><a:srgbClr val=\"FFFFFF\"/></a:lt1>" + colors + "</a:clrScheme>"
                    + "<a:fontScheme name=\"Office\"><a:majorFont>" + font + "</a:majorFont><a:minorFont>" + font + "</a:minorFont></a:fontScheme>"
                    + "<a:fmtScheme name=\"Office\"><a:fillStyleLst>" + Repeat(fill) + "</a:fillStyleLst><a:lnStyleLst>" + Repeat("<a:ln w=\"9525\">" + fill + "</a:ln>")
                    + "</a:lnStyleLst><a:effectStyleLst>" + Repeat("<a:effectStyle><a:effectLst/></a:effectStyle>") + "</a:effectStyleLst><a:bgFillStyleLst>"
                    + Repeat(fill) + "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>");
                Feed(master, "<p:sldMaster " + Ns + "><p:cSld><p:spTree>" + EmptyTree + "</p:spTree></p:cSld>"
                    + "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>"
                    + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>");
                Feed(layout, "<p:sldLayout " + Ns + " type=\"blank\"><p:cSld name=\"Blank\"><p:spTree>" + EmptyTree
                    + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
                var ids = new StringBuilder();
                for (int p = 0; p < pages.Count; p++)
                {
                    var slide = pres.AddNewPart<SlidePart>("rId" + (p + 10));
                    slide.AddPart(layout, "rId1");
                    string paragraphs = string.Concat(pages[p].Select(l => "<a:p><a:r><a:rPr lang=\"zh-CN\" sz=\"" + (int)Math.Max(100, Math.Min(4000, l.Size * 100))
                        + "\"/><a:t>" + WebUtility.HtmlEncode(l.Text) + "</a:t></a:r></a:p>"));
                    Feed(slide, "<p:sld " + Ns + "><p:cSld><p:spTree>" + EmptyTree
                        + "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"Text 1\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr>"
                        + "<p:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"" + cx + "\" cy=\"" + cy + "\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr>"
                        + "<p:txBody><a:bodyPr wrap=\"square\"/><a:lstStyle/>" + (paragraphs.Length > 0 ? paragraphs : "<a:p/>") + "</p:txBody></p:sp>"
                        + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>");
                    ids.Append("<p:sldId id=\"" + (256 + p) + "\" r:id=\"rId" + (p + 10) + "\"/>");
                }
                Feed(pres, "<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>"
                    + (ids.Length > 0 ? "<p:sldIdLst>" + ids + "</p:sldIdLst>" : "")
                    + "<p:sldSz cx=\"" + cx + "\" cy=\"" + cy + "\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
            }
        }

        private static string Repeat(string s) => s + s + s;

        private static void Feed(OpenXmlPart part, string xml)
        {
            using (var ms = new MemoryStream(Utf8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml)))
            {
                part.FeedData(ms);
            }
        }

        /// <summary>HTML: a div per page, a paragraph per line; css is the style sheet's link, if any.</summary>
        internal static void Html(Stream stream, List<List<TextLine>> pages, string css)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\"/>\n<title></title>\n");
            if (css != null)
            {
                html.Append("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + WebUtility.HtmlEncode(css) + "\"/>\n");
            }
            html.Append("</head>\n<body>\n").Append(string.Concat(pages.Select(PageHtml))).Append("</body>\n</html>\n");
            byte[] bytes = Utf8.GetBytes(html.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string PageHtml(List<TextLine> lines)
        {
            return "<div class=\"page\">\n" + string.Concat(lines.Select(l => "<p>" + WebUtility.HtmlEncode(l.Text) + "</p>\n")) + "</div>\n";
        }

        /// <summary>EPUB 3: the mimetype entry first and stored, then a chapter (XHTML) per page.</summary>
        internal static void Epub(Stream stream, List<List<TextLine>> pages)
        {
            var entries = new List<KeyValuePair<string, string>>
            {
                Pair("mimetype", "application/epub+zip"),
                Pair("META-INF/container.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\">"
                    + "<rootfiles><rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>")
            };
            var items = new StringBuilder();
            var spine = new StringBuilder();
            var nav = new StringBuilder();
            for (int p = 1; p <= pages.Count; p++)
            {
                entries.Add(Pair("OEBPS/page" + p + ".xhtml", Xhtml("Page " + p, PageHtml(pages[p - 1]))));
                items.Append("<item id=\"page" + p + "\" href=\"page" + p + ".xhtml\" media-type=\"application/xhtml+xml\"/>");
                spine.Append("<itemref idref=\"page" + p + "\"/>");
                nav.Append("<li><a href=\"page" + p + ".xhtml\">Page " + p + "</a></li>");
            }
            entries.Add(Pair("OEBPS/nav.xhtml", Xhtml("Contents", "<nav epub:type=\"toc\"><ol>" + (nav.Length > 0 ? nav.ToString() : "<li><a href=\"nav.xhtml\">Contents</a></li>") + "</ol></nav>")));
            entries.Add(Pair("OEBPS/content.opf", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<package xmlns=\"http://www.idpf.org/2007/opf\" version=\"3.0\" unique-identifier=\"id\">"
                + "<metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:identifier id=\"id\">urn:uuid:" + Guid.NewGuid() + "</dc:identifier>"
                + "<dc:title>Document</dc:title><dc:language>zh</dc:language><meta property=\"dcterms:modified\">" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") + "</meta></metadata>"
                + "<manifest><item id=\"nav\" href=\"nav.xhtml\" media-type=\"application/xhtml+xml\" properties=\"nav\"/>" + items + "</manifest>"
                + "<spine>" + (spine.Length > 0 ? spine.ToString() : "<itemref idref=\"nav\"/>") + "</spine></package>"));
            Zip(stream, entries);
        }

        private static KeyValuePair<string, string> Pair(string name, string text) => new KeyValuePair<string, string>(name, text);

        private static string Xhtml(string title, string body)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:epub=\"http://www.idpf.org/2007/ops\">"
                + "<head><title>" + title + "</title></head><body>\n" + body + "</body></html>";
        }

        /// <summary>A plain zip writer: ZipArchive of .NET Framework deflates even at NoCompression,
        /// and EPUB wants its first entry, mimetype, stored. The others are deflated.</summary>
        private static void Zip(Stream stream, List<KeyValuePair<string, string>> entries)
        {
            var central = new MemoryStream();
            var cw = new BinaryWriter(central);
            var w = new BinaryWriter(stream, Utf8, true);
            DateTime now = DateTime.Now;
            short time = (short)((now.Hour << 11) | (now.Minute << 5) | (now.Second / 2));
            short date = (short)(((now.Year - 1980) << 9) | (now.Month << 5) | now.Day);
            int offset = 0;
            foreach (var entry in entries)
            {
                byte[] name = Utf8.GetBytes(entry.Key), data = Utf8.GetBytes(entry.Value), packed = data;
                bool store = entry.Key == "mimetype";
                if (!store)
                {
                    var ms = new MemoryStream();
                    using (var deflate = new DeflateStream(ms, CompressionMode.Compress, true))
                    {
                        deflate.Write(data, 0, data.Length);
                    }
                    packed = ms.ToArray();
                }
                uint crc = 0xFFFFFFFF;
                foreach (byte b in data)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++)
                    {
                        crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
                    }
                }
                // Fields shared by the local and the central header: version 2.0, UTF-8 names,
                // method, time, date, CRC-32, sizes, name length, no extra field.
                Action<BinaryWriter> common = x =>
                {
                    x.Write((short)20); x.Write((short)0x800); x.Write((short)(store ? 0 : 8)); x.Write(time); x.Write(date);
                    x.Write(~crc); x.Write(packed.Length); x.Write(data.Length); x.Write((short)name.Length); x.Write((short)0);
                };
                w.Write(0x04034b50);
                common(w);
                w.Write(name);
                w.Write(packed);
                cw.Write(0x02014b50);
                cw.Write((short)20);
                common(cw);
                cw.Write((short)0); cw.Write((short)0); cw.Write((short)0); cw.Write(0); cw.Write(offset);
                cw.Write(name);
                offset += 30 + name.Length + packed.Length;
            }
            w.Write(central.ToArray());
            w.Write(0x06054b50); w.Write(0); w.Write((short)entries.Count); w.Write((short)entries.Count);
            w.Write((int)central.Length); w.Write(offset); w.Write((short)0);
            w.Flush();
        }

        /// <summary>XML: &lt;document&gt; of &lt;page number=".."&gt; of &lt;line&gt;.</summary>
        internal static void Xml(Stream stream, List<List<TextLine>> pages)
        {
            new XDocument(new XElement("document", pages.Select((lines, i) => new XElement("page", new XAttribute("number", i + 1),
                lines.Select(l => new XElement("line", l.Text)))))).Save(stream);
        }
    }
}
