// Stand-in for Aspose.Pdf.Page and the small types it uses (PageInfo, MarginInfo, Rectangle,
// Image, Paragraphs, ArtifactCollection), over a PDFsharp page.
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;

namespace Aspose.Pdf
{
    public class Page
    {
        internal readonly Document Owner;
        internal PdfPage PdfPage;

        internal Page(Document owner, PdfPage pdfPage)
        {
            Owner = owner;
            PdfPage = pdfPage;
            Artifacts = new ArtifactCollection(this);
        }

        public PageInfo PageInfo { get; } = new PageInfo();

        /// <summary>Content laid out on the page when the document is saved.</summary>
        public Paragraphs Paragraphs { get; } = new Paragraphs();

        /// <summary>The page's marked-content sequences tagged /Artifact (watermarks and the like).</summary>
        public ArtifactCollection Artifacts { get; }

        /// <summary>Sets the page size, in points.</summary>
        public void SetPageSize(double width, double height)
        {
            PdfPage.Width = XUnit.FromPoint(width);
            PdfPage.Height = XUnit.FromPoint(height);
            Owner.Changed();
        }

        public Rectangle CropBox
        {
            get
            {
                PdfRectangle box = PdfPage.CropBox;
                return new Rectangle(box.X1, box.Y1, box.X2, box.Y2);
            }
            set
            {
                PdfPage.CropBox = new PdfRectangle(new XPoint(value.LLX, value.LLY), new XPoint(value.URX, value.URY));
                Owner.Changed();
            }
        }

        /// <summary>Draws the images of Paragraphs, each filling the page inside its margins; once.</summary>
        internal void DrawParagraphs()
        {
            List<Image> images = Paragraphs.Items.FindAll(i => i.ImageStream != null);
            if (images.Count == 0)
            {
                return;
            }
            MarginInfo m = PageInfo.Margin;
            using (XGraphics gfx = XGraphics.FromPdfPage(PdfPage))
            {
                foreach (Image image in images)
                {
                    gfx.DrawImage(XImage.FromStream(image.ForPdf()), m.Left, m.Top,
                        PdfPage.Width.Point - m.Left - m.Right, PdfPage.Height.Point - m.Top - m.Bottom);
                }
            }
            Paragraphs.Items.Clear();
            Owner.Changed();
        }
    }

    public class PageInfo
    {
        public MarginInfo Margin { get; } = new MarginInfo();
    }

    /// <summary>Page margins in points.</summary>
    public class MarginInfo
    {
        public double Top { get; set; }
        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
    }

    public class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx;
            LLY = lly;
            URX = urx;
            URY = ury;
        }

        public double LLX { get; }
        public double LLY { get; }
        public double URX { get; }
        public double URY { get; }
    }

    /// <summary>A picture paragraph; its stream is read when the document is saved.</summary>
    public class Image
    {
        public Stream ImageStream { get; set; }

        /// <summary>JPEG as it is; any other picture (PNG, BMP, GIF, TIFF) as PNG, which PDFsharp reads.</summary>
        internal Stream ForPdf()
        {
            if (ImageStream.CanSeek)
            {
                ImageStream.Position = 0;
            }
            var ms = new MemoryStream();
            ImageStream.CopyTo(ms);
            ms.Position = 0;
            if (ms.Length > 2 && ms.GetBuffer()[0] == 0xFF && ms.GetBuffer()[1] == 0xD8)
            {
                return ms;
            }
            var png = new MemoryStream();
            using (var bitmap = new System.Drawing.Bitmap(ms))
            {
                bitmap.Save(png, ImageFormat.Png);
            }
            png.Position = 0;
            return png;
        }
    }

    public class Paragraphs
    {
        internal readonly List<Image> Items = new List<Image>();

        public void Add(Image image)
        {
            Items.Add(image);
        }
    }

    public class ArtifactCollection
    {
        private readonly Page page;

        internal ArtifactCollection(Page page)
        {
            this.page = page;
        }

        public int Count => Find(out _).Count;

        /// <summary>Removes artifact number (from 1) and all it holds from the page content.</summary>
        public void Delete(int number)
        {
            int[] range = Find(out CSequence content)[number - 1];
            for (int i = range[1]; i >= range[0]; i--)
            {
                content.RemoveAt(i);
            }
            page.PdfPage.Contents.ReplaceContent(content);
            page.Owner.Changed();
        }

        /// <summary>Start and end (the EMC) of each outermost "/Artifact BMC|BDC ... EMC".</summary>
        private List<int[]> Find(out CSequence content)
        {
            content = ContentReader.ReadContent(page.PdfPage);
            var found = new List<int[]>();
            for (int i = 0; i < content.Count; i++)
            {
                if (!(content[i] is COperator op) || !IsBegin(op))
                {
                    continue;
                }
                // PDFsharp's content reader splits "/Artifact <<...>> BDC" into a nameless operator
                // holding the operands, then a bare BDC.
                int start = IsArtifactTag(op) ? i
                    : op.Operands.Count == 0 && i > 0 && content[i - 1] is COperator tag && IsArtifactTag(tag) ? i - 1 : -1;
                if (start < 0)
                {
                    continue;
                }
                int depth = 0, j = i;
                for (; j < content.Count; j++)
                {
                    if (content[j] is COperator o && IsBegin(o))
                    {
                        depth++;
                    }
                    else if (content[j] is COperator e && e.Name == "EMC" && --depth == 0)
                    {
                        break;
                    }
                }
                j = System.Math.Min(j, content.Count - 1);
                found.Add(new[] { start, j });
                i = j;
            }
            return found;
        }

        private static bool IsArtifactTag(COperator op) => op.Operands.Count > 0 && op.Operands[0] is CName name && name.Name == "/Artifact";

        private static bool IsBegin(COperator op) => op.Name == "BDC" || op.Name == "BMC";
    }
}
