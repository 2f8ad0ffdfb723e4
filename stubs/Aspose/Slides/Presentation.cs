// Stand-in for Aspose.Slides (paid library, not to be had here): a presentation is a list of slides
// holding the texts of their paragraphs, read from .pptx with DocumentFormat.OpenXml, written as a
// minimal .pptx (one text box per slide), and rendered to PDF by the plain stand-in layout of
// Aspose.TextPdf: one page of the slide's size per slide, its text as wrapped lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using Aspose.Slides.Export;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides.Export
{
    /// <summary>
    /// Only two of the formats of Aspose.Slides' SaveFormat are defined here. The real enum also
    /// has Ppt, Odp, Html, Xps and others.
    /// </summary>
    public enum SaveFormat
    {
        Pdf,
        Pptx,
    }
}

namespace Aspose.Slides
{
    /// <summary>
    /// Only the plain text of each paragraph is kept. Aspose.Slides' slides carry shapes, pictures,
    /// tables and formatting, and all of these are lost on load, clone and save here.
    /// </summary>
    public class Slide
    {
        internal List<string> Paragraphs = new List<string>();
    }

    public class SlideCollection : List<Slide>
    {
        /// <summary>Adds a copy of the slide (of any presentation) at the end.</summary>
        public Slide AddClone(Slide source)
        {
            Slide slide = new Slide { Paragraphs = new List<string>(source.Paragraphs) };
            Add(slide);
            return slide;
        }
    }

    public class Presentation : IDisposable
    {
        private const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string Tree = "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";
        private const long EmuPerPoint = 12700;
        private long width = 9144000, height = 6858000;

        public SlideCollection Slides { get; } = new SlideCollection();

        /// <summary>A new presentation has one empty slide.</summary>
        public Presentation()
        {
            Slides.Add(new Slide());
        }

        public Presentation(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                Load(fs);
            }
        }

        public Presentation(Stream stream)
        {
            Load(stream);
        }

        private void Load(Stream stream)
        {
            // Only Open XML presentations (.pptx) can be read here; a .ppt or .odp file fails with
            // an exception from the Open XML SDK. Aspose.Slides opens those formats too.
            using (PresentationDocument pd = PresentationDocument.Open(TextPdf.ReadAll(stream), false))
            {
                PresentationPart part = pd.PresentationPart;
                P.SlideSize size = part.Presentation.SlideSize;
                if (size != null && size.Cx != null && size.Cy != null)
                {
                    width = size.Cx.Value;
                    height = size.Cy.Value;
                }
                foreach (P.SlideId id in part.Presentation.Descendants<P.SlideId>())
                {
                    SlidePart sp = (SlidePart)part.GetPartById(id.RelationshipId);
                    Slides.Add(new Slide { Paragraphs = sp.Slide.Descendants<A.Paragraph>().Select(p => p.InnerText).ToList() });
                }
            }
        }

        /// <summary>Saves the slides numbered (from 1) in slideNumbers.</summary>
        public void Save(Stream stream, int[] slideNumbers, SaveFormat format)
        {
            Write(stream, slideNumbers.Select(n => Slides[n - 1]).ToList(), format);
        }

        public void Save(string path, SaveFormat format)
        {
            using (FileStream fs = File.Create(path))
            {
                Write(fs, Slides, format);
            }
        }

        /// <summary>
        /// Nothing is held open, so this does nothing. Aspose.Slides' Presentation releases its
        /// resources here.
        /// </summary>
        public void Dispose()
        {
        }

        private void Write(Stream stream, List<Slide> slides, SaveFormat format)
        {
            double w = (double)width / EmuPerPoint, h = (double)height / EmuPerPoint;
            if (format == SaveFormat.Pdf)
            {
                PdfDocument pdf = new PdfDocument();
                foreach (Slide slide in slides)
                {
                    List<string[]> lines = slide.Paragraphs.SelectMany(p => TextPdf.Wrap(p, w - 2 * TextPdf.Margin)).Select(l => new[] { l }).ToList();
                    TextPdf.AddPage(pdf, lines, w, h);
                }
                TextPdf.Save(pdf, stream);
                return;
            }
            using (PresentationDocument pd = PresentationDocument.Create(stream, PresentationDocumentType.Presentation))
            {
                PresentationPart pp = pd.AddPresentationPart();
                SlideMasterPart master = pp.AddNewPart<SlideMasterPart>("rIdM");
                SlideLayoutPart layout = master.AddNewPart<SlideLayoutPart>("rId1");
                layout.AddPart(master);
                ThemePart theme = master.AddNewPart<ThemePart>("rId2");
                pp.AddPart(theme, "rIdT");
                StringBuilder ids = new StringBuilder();
                for (int i = 0; i < slides.Count; i++)
                {
                    SlidePart sp = pp.AddNewPart<SlidePart>("rIdS" + i);
                    sp.AddPart(layout);
                    Feed(sp, SlideXml(slides[i]));
                    ids.Append("<p:sldId id=\"" + (256 + i) + "\" r:id=\"rIdS" + i + "\"/>");
                }
                Feed(pp, "<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rIdM\"/></p:sldMasterIdLst>"
                    + (slides.Count > 0 ? "<p:sldIdLst>" + ids + "</p:sldIdLst>" : "")
                    + "<p:sldSz cx=\"" + width + "\" cy=\"" + height + "\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
                Feed(master, "<p:sldMaster " + Ns + "><p:cSld><p:spTree>" + Tree + "</p:spTree></p:cSld>"
                    + "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>"
                    + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>");
                Feed(layout, "<p:sldLayout " + Ns + "><p:cSld><p:spTree>" + Tree + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
                Feed(theme, ThemeXml());
            }
        }

        /// <summary>One text box filling the slide inside half-inch margins, a paragraph per text.</summary>
        private string SlideXml(Slide slide)
        {
            StringBuilder paras = new StringBuilder();
            foreach (string text in slide.Paragraphs)
            {
                // Every paragraph is written as one run at a fixed 18 pt, tagged zh-CN.
                // Aspose.Slides keeps each run's own font, size and language when it saves.
                paras.Append("<a:p><a:r><a:rPr lang=\"zh-CN\" sz=\"1800\"/><a:t>" + SecurityElement.Escape(TextPdf.Clean(text)) + "</a:t></a:r></a:p>");
            }
            return "<p:sld " + Ns + "><p:cSld><p:spTree>" + Tree
                + "<p:sp><p:nvSpPr><p:cNvPr id=\"2\" name=\"Text 1\"/><p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr>"
                + "<p:spPr><a:xfrm><a:off x=\"457200\" y=\"457200\"/><a:ext cx=\"" + (width - 914400) + "\" cy=\"" + (height - 914400) + "\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr>"
                + "<p:txBody><a:bodyPr wrap=\"square\"><a:normAutofit/></a:bodyPr><a:lstStyle/>" + (paras.Length > 0 ? paras.ToString() : "<a:p/>") + "</p:txBody></p:sp>"
                + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>";
        }

        private static string ThemeXml()
        {
            string[] colors = { "dk1:000000", "lt1:FFFFFF", "dk2:44546A", "lt2:E7E6E6", "accent1:4472C4", "accent2:ED7D31", "accent3:A5A5A5", "accent4:FFC000", "accent5:5B9BD5", "accent6:70AD47", "hlink:0563C1", "folHlink:954F72" };
            string scheme = string.Concat(colors.Select(c => c.Split(':')).Select(c => "<a:" + c[0] + "><a:srgbClr val=\"" + c[1] + "\"/></a:" + c[0] + ">"));
            string fonts = "<a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>";
            string fill = string.Concat(Enumerable.Repeat("<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>", 3));
            string lines = string.Concat(Enumerable.Repeat("<a:ln w=\"9525\"><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:ln>", 3));
            string effects = string.Concat(Enumerable.Repeat("<a:effectStyle><a:effectLst/></a:effectStyle>", 3));
            return "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office\"><a:themeElements>"
                + "<a:clrScheme name=\"Office\">" + scheme + "</a:clrScheme>"
                + "<a:fontScheme name=\"Office\"><a:majorFont>" + fonts + "</a:majorFont><a:minorFont>" + fonts + "</a:minorFont></a:fontScheme>"
                + "<a:fmtScheme name=\"Office\"><a:fillStyleLst>" + fill + "</a:fillStyleLst><a:lnStyleLst>" + lines + "</a:lnStyleLst>"
                + "<a:effectStyleLst>" + effects + "</a:effectStyleLst><a:bgFillStyleLst>" + fill + "</a:bgFillStyleLst></a:fmtScheme>"
                + "</a:themeElements></a:theme>";
        }

        private static void Feed(OpenXmlPart part, string xml)
        {
            using (Stream s = part.GetStream(FileMode.Create))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                s.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
