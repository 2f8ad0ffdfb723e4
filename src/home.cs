/*
 * Declares shared members of the HomeInfo form: static state, a FORMAT enumeration of conversion
 * and PDF operations, delegate types for progress and page-size callbacks, and small data-holder
 * classes. ScrolView attaches to a window handle and hides that window's horizontal scroll bar
 * after every message it processes.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Web;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Management;
using Microsoft.Win32;
using System.Drawing.Text;
using LANRONOR;

namespace LANRONOR
{
    public partial class HomeInfo : Form
    {
        /// <summary>
        /// Static, so one list is shared by every HomeInfo instance.
        /// </summary>
        private static List<string> path_list = new List<string>();
        public static bool isReg = false;
        public static int pageSizeNum = 1;
        public enum FORMAT
        {
            File2WORD,
            File2EXCEL,
            File2PPT,
            File2HTML,
            IMG2PDF,
            File2TXT,
            File2IMG,
            DOC2PDF,
            PPT2PDF,
            Excel2PDF,
            File2EPUB,
            File2XML,
            Merge,
            Compress,
            Split,
            Artifacts
        }
        public delegate void progressvalue_delegate(string value);
        public delegate void pagesize_delegate(string pagesize,string key);

        /// <summary>
        /// Pairs an Aspose.Pdf document with the path its output is written to.
        /// </summary>
        public class HTMLObj
        {
            public Aspose.Pdf.Document pdfdocument { get; set; }
            public string outPath { get; set; }
        }
    }

    /// <summary>
    /// PPTTime and WordTime have identical shapes: three integer properties and no behaviour.
    /// </summary>
    public class PPTTime
    {
        public int Count { get; set; }
        public int Index { get; set; }
        public int Initial { get; set; }
    }
    public class WordTime
    {
        public int Count { get; set; }
        public int Index { get; set; }
        public int Initial { get; set; }
    }
    public class OCRObj
    {
        public int Index { get; set; }

        public int PageCount { get; set; }
    }
    public class ScrolView : NativeWindow
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowScrollBar(System.IntPtr hWnd, int bar, int show);
        protected override void WndProc(ref Message m)
        {
            // The default handling runs first, so anything it does to show the scroll bar is
            // undone by the next line.
            base.WndProc(ref m);
            // Bar 0 is the horizontal scroll bar and show 0 hides it, and this repeats on every
            // message.
            ShowScrollBar(this.Handle, 0, 0);
        }
    }
}
