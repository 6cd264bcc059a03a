/*
 * Provides File menu commands that do no file work themselves: Open only picks a path, and Save
 * and Save As only raise static events, so whatever subscribes does the work. With no subscriber,
 * Open still shows its dialog and drops the choice, and the other two do nothing.
 */
using System.Windows.Forms;
using ICSharpCode.Core;

namespace FBeditor.Base.Gui
{
    public delegate void OpenFileRequestHandler(string path);
    public delegate void FileRequestHandler();

    /// <summary>File ▸ Open: asks for a file with the active add-in's filter and hands it to the add-in.</summary>
    public class OpenCommand : AbstractMenuCommand
    {
        public static event OpenFileRequestHandler openFileRequest;

        public override void Run()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                string filter;
                // A null path is mapped to the empty key because a Dictionary throws on a null
                // key. An unknown key falls back to all files.
                dlg.Filter = Workbench.FileFilters.TryGetValue(Workbench.ActiveFilterPath ?? "", out filter) ? filter : "*.*|*.*";
                if (dlg.ShowDialog(Workbench.MainForm) == DialogResult.OK && openFileRequest != null)
                    openFileRequest(dlg.FileName);
            }
        }
    }

    public class SaveCommand : AbstractMenuCommand
    {
        public static event FileRequestHandler SaveFileRequest;

        public override void Run()
        {
            if (SaveFileRequest != null)
                SaveFileRequest();
        }
    }

    public class SaveAsCommand : AbstractMenuCommand
    {
        public static event FileRequestHandler SaveAsFileRequest;

        public override void Run()
        {
            if (SaveAsFileRequest != null)
                SaveAsFileRequest();
        }
    }
}
