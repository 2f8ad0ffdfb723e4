// Stand-in for Aspose.Pdf.PageCollection: the pages of a Document, numbered from 1, kept in step
// with the PDFsharp document's pages.
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Pdf
{
    public class PageCollection
    {
        private readonly Document owner;
        private readonly List<Page> pages = new List<Page>();

        internal PageCollection(Document owner)
        {
            this.owner = owner;
            foreach (PdfSharp.Pdf.PdfPage page in owner.Pdf.Pages)
            {
                pages.Add(new Page(owner, page));
            }
        }

        public int Count => pages.Count;

        public Page this[int number] => pages[number - 1];

        internal int IndexOf(Page page) => pages.IndexOf(page);

        /// <summary>Adds a new blank page.</summary>
        public Page Add()
        {
            return Append(owner.Pdf.AddPage());
        }

        /// <summary>Adds a copy of a page of another document.</summary>
        public Page Add(Page page)
        {
            Document source = page.Owner;
            int index = source.Pages.IndexOf(page);
            return Append(owner.Pdf.AddPage(source.ImportView().Pages[index]));
        }

        /// <summary>Adds copies of all the pages of another document.</summary>
        public void Add(PageCollection other)
        {
            foreach (Page page in other.pages.ToList())
            {
                Add(page);
            }
        }

        private Page Append(PdfSharp.Pdf.PdfPage pdfPage)
        {
            var page = new Page(owner, pdfPage);
            pages.Add(page);
            owner.Changed();
            return page;
        }

        /// <summary>Removes all pages.</summary>
        public void Delete()
        {
            while (pages.Count > 0)
            {
                Delete(pages.Count);
            }
        }

        public void Delete(int number)
        {
            owner.Pdf.Pages.RemoveAt(number - 1);
            pages.RemoveAt(number - 1);
            owner.Changed();
        }

        /// <summary>Removes the pages with these numbers, all counted before the deletion.</summary>
        public void Delete(int[] numbers)
        {
            foreach (int number in numbers.Distinct().OrderByDescending(n => n))
            {
                Delete(number);
            }
        }

        /// <summary>Points the pages at the working copy's pages, after it was made anew.</summary>
        internal void Rebind()
        {
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].PdfPage = owner.Pdf.Pages[i];
            }
        }

        /// <summary>Draws the images added to the pages' Paragraphs, before a save.</summary>
        internal void DrawParagraphs()
        {
            foreach (Page page in pages)
            {
                page.DrawParagraphs();
            }
        }
    }
}
