// Stand-in for the page renderer of Aspose.Words/Cells/Slides: not a real layout engine. Text is laid
// out as plain wrapped lines (or rows of cells in columns) in one font on pages drawn with PDFsharp.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose
{
    internal static class TextPdf
    {
        public const double A4Width = 595, A4Height = 842, Margin = 50, LineHeight = 15;
        public static readonly int LinesPerPage = (int)((A4Height - 2 * Margin) / LineHeight);
        private static readonly object Sync = new object();
        private static readonly Dictionary<char, double> Widths = new Dictionary<char, double>();
        private static XFont font;
        private static XGraphics measure;

        private static XFont Font
        {
            get
            {
                lock (Sync)
                {
                    if (font == null)
                    {
                        FontResolver.Register();
                        font = new XFont("DejaVu Sans", 10.5);
                        measure = XGraphics.CreateMeasureContext(new XSize(A4Width, A4Height), XGraphicsUnit.Point, XPageDirection.Downwards);
                    }
                    return font;
                }
            }
        }

        /// <summary>Drops control characters (they are neither drawable nor valid XML), keeping tabs.</summary>
        public static string Clean(string s)
        {
            return new string((s ?? "").Where(c => c >= ' ' || c == '\t').ToArray());
        }

        private static double Width(char c)
        {
            XFont f = Font;
            lock (Sync)
            {
                double w;
                if (!Widths.TryGetValue(c, out w))
                {
                    w = char.IsSurrogate(c) ? f.Size / 2 : measure.MeasureString(c.ToString(), f).Width;
                    Widths[c] = w;
                }
                return w;
            }
        }

        private static double Width(string s)
        {
            return s.Sum(c => Width(c));
        }

        private static string Drawable(string s)
        {
            return Clean(s).Replace("\t", "    ");
        }

        /// <summary>Splits a paragraph into lines no wider than width, breaking after a space where it can.</summary>
        public static List<string> Wrap(string text, double width)
        {
            List<string> lines = new List<string>();
            text = Drawable(text);
            int start = 0, space = -1;
            double w = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                {
                    space = i;
                }
                w += Width(text[i]);
                if (w > width && i > start)
                {
                    int end = space > start ? space + 1 : i;
                    lines.Add(text.Substring(start, end - start).TrimEnd());
                    start = end;
                    i = end - 1;
                    space = -1;
                    w = 0;
                }
            }
            lines.Add(text.Substring(start));
            return lines;
        }

        /// <summary>
        /// Adds a page of at least width x height points, grown to hold every line; the cells of a
        /// line are drawn in aligned columns.
        /// </summary>
        public static void AddPage(PdfDocument pdf, IList<string[]> lines, double width, double height)
        {
            XFont f = Font;
            int columns = lines.Count == 0 ? 0 : lines.Max(l => l.Length);
            double[] x = new double[columns + 1];
            x[0] = Margin;
            for (int c = 0; c < columns; c++)
            {
                x[c + 1] = x[c] + lines.Max(l => c < l.Length ? Width(Drawable(l[c])) : 0) + 12;
            }
            PdfPage page = pdf.AddPage();
            page.Width = XUnit.FromPoint(System.Math.Max(width, x[columns] + Margin));
            page.Height = XUnit.FromPoint(System.Math.Max(height, 2 * Margin + lines.Count * LineHeight));
            using (XGraphics gfx = XGraphics.FromPdfPage(page))
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    for (int c = 0; c < lines[i].Length; c++)
                    {
                        string s = Drawable(lines[i][c]);
                        if (s.Trim().Length > 0)
                        {
                            gfx.DrawString(s, f, XBrushes.Black, new XPoint(x[c], Margin + i * LineHeight), XStringFormats.TopLeft);
                        }
                    }
                }
            }
        }

        /// <summary>Writes the PDF and leaves a seekable stream at its start, ready to be read back.</summary>
        public static void Save(PdfDocument pdf, Stream stream)
        {
            pdf.Save(stream, false);
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
        }

        /// <summary>The whole of a stream from its start (callers hand over streams just written).</summary>
        public static MemoryStream ReadAll(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            ms.Position = 0;
            return ms;
        }
    }
}
