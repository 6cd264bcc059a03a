namespace SFCEditor
{
    /// <summary>
    /// Represents the method that will handle an event that has <see cref="InEventArgs"/> event data.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="InEventArgs"/> that contains the event data.</param>
    internal delegate void InEventHandler(object sender, InEventArgs e);
}
