// Stand-in for Aspose.Pdf.Document: a PDF held as a PDFsharp document, with page copies,
// passwords, optimisation and saving as PDF or, from the pages' text, as Word, Excel,
// PowerPoint, HTML, EPUB or XML (see TextOut).
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public class Document : IDisposable
    {
        /// <summary>The working copy: always a new, modifiable, unencrypted PDFsharp document.</summary>
        internal PdfDocument Pdf;
        // The same pages opened in Import mode, which PDFsharp needs to copy pages into another
        // document; dropped on every change and rebuilt from a save when needed.
        private PdfDocument importView;
        private List<List<TextLine>> lines;
        private bool optimize;

        public PageCollection Pages { get; }

        public Document()
        {
            Pdf = new PdfDocument();
            Pages = new PageCollection(this);
        }

        public Document(string path) : this(File.ReadAllBytes(path), null) { }

        public Document(string path, string password) : this(File.ReadAllBytes(path), password) { }

        /// <summary>Reads the stream from its start (a stream just written to is read whole).</summary>
        public Document(Stream stream) : this(ReadAll(stream), null) { }

        private Document(byte[] data, string password)
        {
            Load(data, password);
            Pages = new PageCollection(this);
        }

        /// <summary>Makes the working copy from PDF bytes: opened in Import mode (the import view),
        /// its pages copied into a new document.</summary>
        private void Load(byte[] data, string password)
        {
            PdfDocument view;
            // PDFsharp asks the provider only when the password is missing or wrong; aborting
            // makes Open return null.
            using (var ms = new MemoryStream(data))
            {
                view = PdfReader.Open(ms, password, PdfDocumentOpenMode.Import, args => args.Abort = true);
            }
            if (view == null)
            {
                throw new InvalidPasswordException();
            }
            Pdf = new PdfDocument();
            foreach (PdfPage page in view.Pages)
            {
                Pdf.AddPage(page);
            }
            importView = view;
            Pages?.Rebind();
        }

        private static byte[] ReadAll(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        /// <summary>Compression settings; the next save compresses every stream.</summary>
        public class OptimizationOptions
        {
            public bool LinkDuplcateStreams { get; set; }
            public bool RemoveUnusedObjects { get; set; }
            public bool RemoveUnusedStreams { get; set; }
            public bool AllowReusePageContent { get; set; }
            public int ImageQuality { get; set; }
            public bool UnembedFonts { get; set; }
            public bool CompressImages { get; set; }
        }

        /// <summary>Makes the next save write every stream Flate-compressed. Unreachable objects are
        /// never written by PDFsharp, and copied pages bring only what they use.</summary>
        public void OptimizeResources(OptimizationOptions options)
        {
            optimize = true;
        }

        public void Save(string path)
        {
            Save(path, SaveFormat.Pdf);
        }

        /// <summary>Html also writes the folder "&lt;path without .html&gt;_files" holding style.css, last.</summary>
        public void Save(string path, SaveFormat format)
        {
            string files = path.Substring(0, path.Length - Path.GetExtension(path).Length) + "_files";
            using (FileStream fs = File.Create(path))
            {
                Write(fs, format, Path.GetFileName(files) + "/style.css");
            }
            if (format == SaveFormat.Html)
            {
                Directory.CreateDirectory(files);
                File.WriteAllText(Path.Combine(files, "style.css"), TextOut.Css);
            }
        }

        /// <summary>Writes to the stream and leaves it at position 0, ready to be read back.</summary>
        public void Save(Stream stream, SaveFormat format)
        {
            Write(stream, format, null);
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
        }

        public void Save(Stream stream, DocSaveOptions options)
        {
            Save(stream, options.Format == DocSaveOptions.DocFormat.Doc ? SaveFormat.Doc : SaveFormat.DocX);
        }

        private void Write(Stream stream, SaveFormat format, string css)
        {
            switch (format)
            {
                case SaveFormat.Pdf:
                    WritePdf(stream);
                    break;
                // Legacy .doc, .xls and .ppt names get the same OOXML content as .docx, .xlsx and
                // .pptx: no served package writes the old binary formats.
                case SaveFormat.Doc:
                case SaveFormat.DocX:
                    TextOut.Docx(stream, Lines());
                    break;
                case SaveFormat.Excel:
                    TextOut.Xlsx(stream, Lines());
                    break;
                case SaveFormat.Pptx:
                    TextOut.Pptx(stream, Lines(), Pdf.PageCount > 0 ? Pdf.Pages[0] : null);
                    break;
                case SaveFormat.Html:
                    TextOut.Html(stream, Lines(), css);
                    break;
                case SaveFormat.Epub:
                    TextOut.Epub(stream, Lines());
                    break;
                case SaveFormat.Xml:
                    TextOut.Xml(stream, Lines());
                    break;
            }
        }

        private void WritePdf(Stream stream)
        {
            byte[] bytes = ToBytes();
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The text lines of every page, read back with PdfPig from a saved copy.</summary>
        internal List<List<TextLine>> Lines()
        {
            if (lines == null)
            {
                lines = Pdf.PageCount == 0 ? new List<List<TextLine>>() : TextOut.ReadLines(ToBytes());
            }
            return lines;
        }

        internal PdfDocument ImportView()
        {
            if (importView == null)
            {
                ToBytes();
            }
            return importView;
        }

        /// <summary>The document as PDF bytes. PDFsharp saves a document only once, so the working
        /// copy is then made anew from those bytes (which also gives the import view).</summary>
        private byte[] ToBytes()
        {
            Pages.DrawParagraphs();
            if (optimize)
            {
                Pdf.Options.NoCompression = false;
                Pdf.Options.CompressContentStreams = true;
                Pdf.Options.FlateEncodeMode = PdfFlateEncodeMode.BestCompression;
                foreach (PdfObject obj in Pdf.Internals.GetAllObjects())
                {
                    (obj as PdfDictionary)?.Stream?.Zip();
                }
            }
            var ms = new MemoryStream();
            Pdf.Save(ms, false);
            byte[] bytes = ms.ToArray();
            Load(bytes, null);
            return bytes;
        }

        /// <summary>Called on every change of the pages: drops what was read from the old state.</summary>
        internal void Changed()
        {
            importView = null;
            lines = null;
        }

        public void FreeMemory()
        {
            Changed();
        }

        public void Dispose()
        {
            Changed();
        }
    }
}
