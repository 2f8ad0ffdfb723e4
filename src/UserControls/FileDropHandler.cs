namespace LANRONOR
{
    using System.Windows.Forms;

    /// <summary>
    /// Lets files dragged from the desktop be dropped on a control: the control's own
    /// DragEnter/DragDrop then receive them (under Mono the toolkit's drag and drop carries the
    /// drop, so accepting drops is all it takes).
    /// </summary>
    public class FileDropHandler
    {
        public FileDropHandler(Control control)
        {
            control.AllowDrop = true;
        }
    }
}
