namespace SFCEditor
{
    /// <summary>
    /// Represents the method used to handle the event fired when some texts were read from a *.mff file.
    /// </summary>
    /// <param name="result">Texts read from a *.mff file.</param>
    public delegate void MffReadHandler(string[] result);
}
