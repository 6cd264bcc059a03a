namespace SFCEditor
{
    /// <summary>
    /// Represents the method used when changing the real check box of some log item.
    /// </summary>
    /// <param name="li">Sender of the event.</param>
    public delegate void ChangedHandler(LogItem li);
}
