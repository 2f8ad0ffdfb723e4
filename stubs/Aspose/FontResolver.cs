// Stand-in support: PDFsharp finds no font on Linux by itself, so this resolver hands it a TrueType
// font present on the machine (DejaVu Sans from Debian's fonts-dejavu-core), whatever family is asked.
using System;
using System.IO;
using PdfSharp.Fonts;

namespace Aspose
{
    internal class FontResolver : IFontResolver
    {
        private static readonly string[] Candidates =
        {
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
            "/usr/share/fonts/TTF/DejaVuSans.ttf",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
        };

        public static void Register()
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("Default");
        }

        public byte[] GetFont(string faceName)
        {
            foreach (string path in Candidates)
            {
                if (File.Exists(path))
                {
                    return File.ReadAllBytes(path);
                }
            }
            throw new FileNotFoundException("No TrueType font found for PDF output");
        }
    }
}
