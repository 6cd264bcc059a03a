using System;

namespace FxEdit
{
    /// <summary>
    /// Класс точки в графике корректировки
    /// </summary>
    public class Cusp 
    {
        #region Private field

        #region Coordinate
        /// <summary>
        /// Both coordinates start as NaN. NaN == NaN is false, so the exact-coordinate searches in
        /// DataPoints never find a point made with the parameterless constructor until X and Y are
        /// set.
        /// </summary>
        double coorX = Double.NaN;
        double coorY = Double.NaN;
        /// <summary>
        /// Свойство X активной точки графика
        /// </summary>
        public double X
        {
            get
            {
                return coorX;
            }
            set
            {
                coorX = value;
            }
        }


        /// <summary>
        /// Свойство Y активной точки графика
        /// </summary>
        public double Y
        {
            get
            {
                return coorY;
            }
            set
            {
                coorY = value;
            }
        }
        #endregion

        /// <summary>
        /// This is the per-point selection flag. DataPoints rebuilds SelectedCusps from it and
        /// clears it through that list.
        /// </summary>
        bool selected = false;
        //Свойство хранит состояние точки
        internal bool isSelected
        {
            get { return selected; }
            set { selected = value; }
        }


        /// <summary>
        /// This field is static, so a single mouse mode is shared by every point and every open
        /// chart.
        /// </summary>
        static PointStatus status = PointStatus.MouseMove;
        /// <summary>
        /// Статическое свойство отвечающее за реакцию мыши на клик по графику
        /// </summary>
        public static PointStatus StatusPoint
        {
            get { return status; }
            set { status = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Создание по умолчанию
        /// </summary>
        public Cusp()
        {
        }
        /// <summary>
        /// Создание точки
        /// </summary>
        public Cusp(double x, double y)
        {
            coorX = x;
            coorY = y;
        }
        /// <summary>
        /// Создание точки
        /// </summary>
        public Cusp(double x, double y, bool selected)
        {
            coorX = x;
            coorY = y;
            isSelected = selected;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Метод для создания копии точки
        /// </summary>
        public Cusp Clone()
        {
            // The copy keeps the selection flag, so a clone of a selected point is also selected.
            return (new Cusp(this.X,this.Y,this.isSelected));
        }


        /// <summary>
        /// Метод для перевода точки в строковый формат
        /// </summary>
        public override string ToString()
        {
            // Rounding to 4 places is for display only; the stored values keep full precision. For
            // example, (1.23456, 2) prints as "[1.2346, 2]". The decimal separator follows the
            // current culture, so it may be a comma.
            return "[" + Math.Round(this.X,4) + ", " + Math.Round(this.Y,4) + "]";
        }

        #endregion
    }
}
