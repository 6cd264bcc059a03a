namespace SFCEditor.DockPanel
{
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// Base of the dock windows around the charts; MainForm tells each of them when another chart
    /// becomes active.
    /// </summary>
    public class ToolWindow : DockContent
    {
        internal virtual void ActiveDocumentChanged(Doc activeDoc)
        {
        }
    }
}
