using System.Windows.Forms;

namespace FxEdit
{
    /// <summary>
    /// Whether numbering starts at zero or one.
    /// </summary>
    public enum BinStartValue { StartZero = 0, StartOne = 1 }

    /// <summary>
    /// Возможные состояния указателя мыши для класса GraphPaneFX.
    /// </summary>
    public enum PointStatus
    {
        /// <summary>
        /// Состояние выделения с кликом левой кнопкой мыши. 
        /// </summary>
        MouseDown,
        /// <summary>
        /// Состояние поиска ближайшей опорной точки с кликом левой кнопкой мыши.
        /// </summary>
        MouseDownFind,
        /// <summary>
        /// Состояние поиска и перемещения ближайшей опорной точки с кликом левой кнопкой мыши.
        /// </summary>
        MouseDownFindMove,
        /// <summary>
        /// Состояние перемещения выделенных опорных точек с кликом левой кнопкой мыши.
        /// </summary>
        MouseDownMove,
        /// <summary>
        /// Pointer moving without a pressed button.
        /// </summary>
        MouseMove,
    }

    /// <summary>
    /// Delivers the texts of the selected points.
    /// </summary>
    public delegate void SelectedPointsListView(string[] value);
}
