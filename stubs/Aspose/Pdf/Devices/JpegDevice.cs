// Stand-in for Aspose.Pdf.Devices' JPEG renderer: not a real renderer. It draws a page as a white
// picture of the page's size at the resolution, with the page's text lines (read with PdfPig) at
// their places, using System.Drawing; pictures and graphics of the page are not drawn.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Aspose.Pdf.Devices
{
    public class Resolution
    {
        public Resolution(int value)
        {
            X = value;
            Y = value;
        }

        public int X { get; }
        public int Y { get; }
    }

    public class JpegDevice
    {
        private readonly Resolution resolution;
        private readonly int quality;

        public JpegDevice(Resolution resolution, int quality)
        {
            this.resolution = resolution;
            this.quality = quality;
        }

        /// <summary>Writes the page as a JPEG file.</summary>
        public void Process(Page page, string outputFile)
        {
            double width = page.PdfPage.Width.Point, height = page.PdfPage.Height.Point;
            float scaleX = resolution.X / 72f, scaleY = resolution.Y / 72f;
            using (var bitmap = new Bitmap(Math.Max(1, (int)(width * scaleX)), Math.Max(1, (int)(height * scaleY))))
            {
                bitmap.SetResolution(resolution.X, resolution.Y);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    foreach (TextLine line in page.Owner.Lines()[page.Owner.Pages.IndexOf(page)])
                    {
                        using (var font = new Font(FontFamily.GenericSansSerif, (float)Math.Max(1, line.Size) * scaleY, GraphicsUnit.Pixel))
                        {
                            // The baseline is at line.Y from the bottom; DrawString places the top.
                            float top = (float)(height - line.Y) * scaleY - font.Size * 0.8f;
                            g.DrawString(line.Text, font, Brushes.Black, (float)line.X * scaleX, top, StringFormat.GenericTypographic);
                        }
                    }
                }
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                // Through a FileStream: Mono's GDI+ opens a path itself, where MONO_IOMAP maps no "\" separator.
                using (FileStream file = File.Create(outputFile))
                {
                    bitmap.Save(file, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
                }
            }
        }
    }
}
