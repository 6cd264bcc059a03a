using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FxEdit
{
    /// <summary>
    /// Класс для увеличения масштаба графика
    /// </summary>
    public class ZoomInGraph : AbstractMenuCommand
    {
        #region Methods
        /// <summary>
        /// Метод увеличения масштаба графика
        /// </summary>
        public override void Run()
        {
            // The cast throws InvalidCastException when the active view's control is not FxEdit.
            FxEdit editor = (FxEdit)Workbench.Instance.ActiveViewContent.Control;
            editor.ZoomIn();
        }
        #endregion

    }


    /// <summary>
    /// Класс для уменьшения масштаба графика
    /// </summary>
    public class ZoomOutGraph : AbstractMenuCommand
    {
        #region Methods
        /// <summary>
        /// Метод для уменьшения масштаба графика
        /// </summary>
        public override void Run()
        {
            // The cast throws InvalidCastException when the active view's control is not FxEdit.
            FxEdit editor = (FxEdit)Workbench.Instance.ActiveViewContent.Control;
            editor.ZoomOut();
        }
        #endregion

    }


}
