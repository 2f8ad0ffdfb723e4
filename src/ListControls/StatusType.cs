namespace ListControls
{
    /// <summary>
    /// The state of one row of the file list. A row starts WaitingConvert, moves to Converting
    /// with its first progress value, to Finished at 100, and HomeInfo.UpdateLstState marks it
    /// Converted once the whole conversion of that row is done.
    /// </summary>
    public enum StatusType
    {
        WaitingConvert,
        Converting,
        Finished,
        Converted,
        Change
    }
}
