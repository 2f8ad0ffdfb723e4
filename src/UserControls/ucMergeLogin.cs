namespace LANRONOR
{
    /// <summary>
    /// A picture-and-text button of the main window (see ucMerge).
    /// </summary>
    public class ucMergeLogin : ucMerge
    {
    }
}
