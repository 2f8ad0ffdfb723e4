// Stand-in for Aspose.Pdf.Facades.PdfExtractor: the text of a page range, line by line, from the
// same PdfPig-based reading that Document's text outputs use.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Pdf.Facades
{
    public class PdfExtractor
    {
        private readonly Document document;
        private byte[] text = new byte[0];

        public PdfExtractor(Document document)
        {
            this.document = document;
        }

        /// <summary>First page (from 1) of the range; 0 means the first page.</summary>
        public int StartPage { get; set; }

        /// <summary>Last page of the range; 0 means the last page.</summary>
        public int EndPage { get; set; }

        /// <summary>Accepted; the text always comes line by line.</summary>
        public int ExtractTextMode { get; set; }

        /// <summary>Reads the text of StartPage..EndPage, each line ending in a new line, in this encoding.</summary>
        public void ExtractText(Encoding encoding)
        {
            var pages = document.Lines();
            int first = Math.Max(1, StartPage), last = EndPage <= 0 ? pages.Count : Math.Min(EndPage, pages.Count);
            string lines = string.Concat(pages.Skip(first - 1).Take(Math.Max(0, last - first + 1))
                .SelectMany(p => p).Select(l => l.Text + Environment.NewLine));
            text = encoding.GetBytes(lines);
        }

        /// <summary>Writes the text read by ExtractText to the stream.</summary>
        public void GetText(Stream stream)
        {
            stream.Write(text, 0, text.Length);
        }
    }
}
