// Stand-in for Aspose.Pdf's SaveFormat, DocSaveOptions and InvalidPasswordException: only the
// members the program uses.
using System;

namespace Aspose.Pdf
{
    /// <summary>What Document.Save writes; every format other than Pdf is made from the pages' text.</summary>
    public enum SaveFormat
    {
        Pdf,
        Doc,
        DocX,
        Excel,
        Pptx,
        Html,
        Epub,
        Xml
    }

    /// <summary>Word output options. Only Format is used; the others are accepted for the callers.</summary>
    public class DocSaveOptions
    {
        public enum DocFormat { Doc, DocX }

        public enum RecognitionMode { Textbox, Flow, EnhancedFlow }

        public DocFormat Format { get; set; } = DocFormat.Doc;
        public RecognitionMode Mode { get; set; } = RecognitionMode.Textbox;
        public bool RecognizeBullets { get; set; }
        public bool AddReturnToLineEnd { get; set; }
        public bool TryMergeAdjacentSameBackgroundImages { get; set; }
        public int ImageResolutionX { get; set; }
        public int ImageResolutionY { get; set; }
    }

    /// <summary>Thrown when an encrypted PDF is opened without its password or with a wrong one.</summary>
    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException() : base("The PDF is encrypted: the password is missing or wrong.") { }
    }
}
