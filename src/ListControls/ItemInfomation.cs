namespace ListControls
{
    using System.IO;

    /// <summary>
    /// The file behind one row of the list; the row keeps it in its Tag.
    /// </summary>
    public class ItemInfomation
    {
        public ItemInfomation(string path)
        {
            this.FileFullPath = path;
            this.FileName = Path.GetFileName(path);
            this.FileSize = string.Empty;
            this.FileFullConvertPath = string.Empty;
            this.Status = StatusType.WaitingConvert;
        }

        public string FileFullPath { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The text of the page-count column when the row is added.
        /// </summary>
        public string FileSize { get; set; }

        /// <summary>
        /// The output of the conversion, set by the converting code.
        /// </summary>
        public string FileFullConvertPath { get; set; }

        public StatusType Status { get; set; }
    }
}
