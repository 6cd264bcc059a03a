using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FxEdit
{
    /// <summary>
    /// Класс для открытия вкладки
    /// </summary>

    public class ShowPanel : AbstractMenuCommand
    {
        #region Methods
        /// <summary>
        /// Метод для создания вкладки с нуля или загрузке её ранее созданной
        /// </summary>
        public override void Run()
        {
            // Each run builds a new EditorPane, and its pads are created with it.
            EditorPane editorPane = new EditorPane();
            //We must clear all PadContent collections
            Workbench.Instance.ClearCollections();
            //Checkig for a saved layout and taking it accordingly. However i must copy padContent collection before LoadWithLayout call, so be carefull
            if (System.IO.File.Exists(editorPane.PathToSaveLayout))
            {
                // With a saved layout, the pads are only registered and the layout decides where
                // they appear. Without one, the view is shown first and then each pad is shown
                // explicitly.
                foreach (IPadContent pad in editorPane.PadCollection)
                {
                    Workbench.Instance.PadContentCollection.Add(pad);
                }
                Workbench.Instance.LoadWithLayout(editorPane);
                Workbench.Instance.ShowView(editorPane);
            }
            else
            {
                Workbench.Instance.ShowView(editorPane);
                foreach (IPadContent pad in editorPane.PadCollection)
                {
                    Workbench.Instance.ShowPad(pad);
                }
            }
            // The condition evaluator compares against ActiveAddIn. Menu items conditioned on
            // "FxEdit" become valid only after this assignment.
            Workbench.ActiveAddIn = "FxEdit";
            Workbench.ActiveFilterPath = @"/frmMain/FileFilter/FxEdit";
            Workbench.ShowItemsInMenuProgram = true;

        }
        #endregion
    }


    /// <summary>
    /// Класс для обновления графика
    /// </summary>
    public class RefreshGraph : AbstractMenuCommand
    {
        #region Methods
        /// <summary>
        /// Метод для прорисовки графика
        /// </summary>
        public override void Run()
        {
            // This assumes the active view's control is FxEdit; otherwise the cast throws
            // InvalidCastException.
            FxEdit editor = (FxEdit)Workbench.Instance.ActiveViewContent.Control;
            editor.RefreshArea();
        }
        #endregion

    }


    /// <summary>
    /// Класс для удаления всех точек графика
    /// </summary>
    public class DeleteAll : AbstractMenuCommand
    {
        #region Methods
        /// <summary>
        /// Метод для удаления всех точек графика
        /// </summary>
        public override void Run()
        {
            // This acts on the shared FxData instance, not on the active view, and raises
            // DeleteCuspEvent even when there are no points.
            FxData.Instance.DataPoints.DeleteAllCusps();
        }
        #endregion
    }
}
