using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml.Xsl;
using System.Xml.Serialization;
using ICSharpCode.Core;
using FBeditor.Base.Gui;
using System.Windows.Forms;

namespace FxEdit
{
    /// <summary>
    /// Класс для корректировки точек графика
    /// </summary>

    [XmlInclude(typeof(BIS.DataPointsBis))]
    [XmlInclude(typeof(ANLS.DataPointsANLS))]
    [XmlInclude(typeof(CNDR.DataCuspCNDR))]
    [XmlInclude(typeof(PSMPC.DataCuspPSMPC))]
    [XmlInclude(typeof(PRGM.DataCuspPRGM))]
    public class DataPoints : IFxDataPoints
    {
        #region Public events
        /// <summary>
        /// Событие добавления
        /// </summary>
        public event EventHandler AddCuspEvent;
        /// <summary>
        /// Событие удаления
        /// </summary>
        public event EventHandler DeleteCuspEvent;
        /// <summary>
        /// Событие корректировки
        /// </summary>
        public event EventHandler EditCuspEvent;
        /// <summary>
        /// Событие выбора
        /// </summary>
        public event EventHandler SelectCuspEvent;
        /// <summary>
        /// Событие перерисовки
        /// </summary>
        public event EventHandler NeedRefreshEvent;
        #endregion

        #region Event methods
        /// <summary>
        /// Метод вызова события добавления
        /// </summary>
        public void AddCuspEventMethod()
        {
            if (AddCuspEvent != null)
                AddCuspEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Метод вызова события удаления
        /// </summary>
        public void DeleteCuspEventMethod()
        {
            if (DeleteCuspEvent != null)
                DeleteCuspEvent(this, EventArgs.Empty);
        }
        /// <summary>
        /// Метод выбора
        /// </summary>
        protected void SelectCuspEventMethod()
        {
            if (SelectCuspEvent != null)
                SelectCuspEvent(this, EventArgs.Empty);
        }
        /// <summary>
        /// Метод вызова события корректировки
        /// </summary>
        public void EditCuspEventMethod()
        {
            if (EditCuspEvent != null)
                EditCuspEvent(this, EventArgs.Empty);
        }  
        /// <summary>
        /// Метод вызова события перерисовки
        /// </summary>
        protected void NeedRefreshEventMethod()
        {
            if (NeedRefreshEvent != null)
                NeedRefreshEvent(this, EventArgs.Empty);
        }
        #endregion

        #region Private field
        /// <summary>
        /// Параметр для получения точек в виде списка
        /// </summary>
        internal List<Cusp> _cusps = new List<Cusp>();
        /// <summary>
        /// This list holds references to entries of _cusps, and each of them should have isSelected
        /// set. It is not serialized.
        /// </summary>
        internal List<Cusp> _selCusps = new List<Cusp>();
        /// <summary>
        /// There is no limit by default; derived classes may override NMax.
        /// </summary>
        private int _nMax = int.MaxValue;
        #endregion

        #region Value of DataCaspClass
        #region Data
        /// <summary>
        /// Получить точки
        /// </summary>
        public List<Cusp> Cusps
        {
            get { return _cusps; }
        }
        /// <summary>
        /// Выделенные точки
        /// </summary>
        [XmlIgnore,
        Browsable(false)]
        public List<Cusp> SelectedCusps
        {
            get { return _selCusps; }
        }
        /// <summary>
        /// Получить массив коориднат X
        /// </summary>
        [Browsable(false), XmlIgnore]
        public double[] ArrayXCoor
        {
            get
            {
                // This returns a new array on each call, in the current list order, which is by X
                // after any add or edit.
                double[] ret = new double[_cusps.Count];
                for (int i = 0; i < _cusps.Count; i++)
                {
                    ret[i] = _cusps[i].X;
                }
                return ret;
            }
        }
        /// <summary>
        /// Получить массив коориднат Y
        /// </summary>
        [Browsable(false), XmlIgnore]
        public double[] ArrayYCoor
        {
            get
            {
                double[] ret = new double[_cusps.Count];
                for (int i = 0; i < _cusps.Count; i++)
                {
                    ret[i] = _cusps[i].Y;
                }
                return ret;
            }
        }

        /// <summary>
        /// Максимальное кол-во точек
        /// </summary>
        [Browsable(false)]
        public virtual int NMax
        {
            get { return _nMax; }
            set { _nMax = value; }
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Сравнение координат Х
        /// </summary>
        public static int CompareCuspsByX(Cusp x, Cusp y)
        {
            // Nulls sort before any point.
            if (x == null)
            {
                if (y == null)
                {
                    // Если x равно null, а y равно null, то они равны.
                    return 0;
                }
                else
                {
                    // Если x равно null, а y нe равно null, то y больше.
                    return -1;
                }
            }
            { // x нe равно null
                if (y == null)
                {
                    // Если y равно null, то x больше.
                    return 1;
                }
                else
                {
                    // double.CompareTo orders NaN below every number and treats NaN as equal to
                    // NaN, so unset points sort first.
                    int retval = x.X.CompareTo(y.X);

                    if (retval != 0)
                    {
                        // Если x и y не равны, то возвращаем результат.
                        return retval;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Сравнение координат Y
        /// </summary>
        public static int CompareCuspsByY(Cusp x, Cusp y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    // Если x равно null, а y равно null, то они равны.
                    return 0;
                }
                else
                {
                    // Если x равно null, а y нe равно null, то y больше.
                    return -1;
                }
            }
            { // x нe равно null
                if (y == null)
                {
                    // Если y равно null, то x больше.
                    return 1;
                }
                else
                {
                    int retval = x.Y.CompareTo(y.Y);

                    if (retval != 0)
                    {
                        // Если x и y не равны, то возвращаем результат.
                        return retval;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Method of DataCaspClass
        /// <summary>
        /// Метод добавления точки(кроме PRGM)
        /// </summary>
        public virtual bool AddCusp(Cusp item)
        {
            // Duplicates are detected by exact double equality; a point differing only in the last
            // bit counts as new. A duplicate or a full list is rejected silently, without a
            // message.
            int indexItem = _cusps.FindIndex(delegate(Cusp value) { return value.X == item.X && value.Y == item.Y; });
            if (indexItem != -1 || _cusps.Count >= NMax)            
                return false;            
            // Only negative values are out of range; 0 is accepted.
            if (((FxData.Instance.DataPaint.XFromZero) && (item.X < 0)) || ((FxData.Instance.DataPaint.YFromZero) && (item.Y < 0)))
            {
                MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.CuspOutOfRange"), ResourceService.GetString("Global.WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            _cusps.Add(item);
            // This re-sort keeps _cusps ordered by X. List.Sort is not stable, so points with
            // equal X may swap places.
            _cusps.Sort(CompareCuspsByX);
            // The event is raised after sorting, so handlers see the ordered list.
            AddCuspEventMethod();
            return true;
        }
        /// <summary>
        /// Метод корректировки точки(кроме PRGM)
        /// </summary>
        public virtual bool Edit(double xOld, double yOld, double xNew, double yNew)
        {
            // The point is located by exact coordinates, and only the first match is edited.
            Cusp newCusp = _cusps.Find(delegate(Cusp item) { return (item.X == xOld) && (item.Y == yOld); });
            if (newCusp == null)
                return false;
            // This branch applies only when the point already has a negative coordinate that stays
            // unchanged; the point is then deleted rather than moved. A negative new value that
            // differs from the old one goes to the clamping below instead.
            if ((((xOld < 0) && (xNew < 0) && (xNew == xOld)) && (FxData.Instance.DataPaint.XFromZero)) || (((yOld < 0) && (yNew < 0) && (yNew == yOld)) && (FxData.Instance.DataPaint.YFromZero)))
            {
                MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.CuspOutOfRange"), ResourceService.GetString("Global.WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DeleteCusp raises DeleteCuspEvent, and the method still returns false.
                DeleteCusp(xOld, yOld);
                return false;
            }
            else if (_cusps.Count > NMax)
            {
                // This is reached only when the list already holds more than NMax points, for
                // example after SetList, which does not check the limit. The edited point is
                // dropped instead of moved.
                DeleteCusp(xOld, yOld);
                return false;
            }
            else
            {
                // With XFromZero, any value at or below zero becomes exactly 0; for example, xNew
                // = -3 gives X = 0. Y follows the same rule with YFromZero.
                if (FxData.Instance.DataPaint.XFromZero && xNew > 0)
                    newCusp.X = xNew;
                else if (FxData.Instance.DataPaint.XFromZero)
                    newCusp.X = 0;
                else
                    newCusp.X = xNew;
                if (FxData.Instance.DataPaint.YFromZero && yNew > 0)
                    newCusp.Y = yNew;
                else if (FxData.Instance.DataPaint.YFromZero)
                    newCusp.Y = 0;
                else
                    newCusp.Y = yNew;
            }

            // A new X can move the point past its neighbours, so the list is re-sorted. Edit
            // raises no event itself; callers do that.
            _cusps.Sort(CompareCuspsByX);
            return true;
        }

        /// <summary>
        /// Метод корректировки точки с помощью события
        /// </summary>
        public virtual bool EditCusp(double xOld, double yOld, double xNew, double yNew)
        {
            // EditCuspEvent is raised even when the edit failed or deleted the point.
            bool ret = Edit(xOld, yOld, xNew, yNew);
            EditCuspEventMethod();
            return ret;
        }
        /// <summary>
        /// Метод корректировки точки через индексы
        /// </summary>
        public virtual bool EditCusp(int index, double x, double y)
        {
            // An index at or past the count adds a new point instead. A negative index throws
            // ArgumentOutOfRangeException from the list indexer.
            if (index < _cusps.Count)
                return EditCusp(_cusps[index].X, _cusps[index].Y, x, y);
            else
                return AddCusp(new Cusp(x, y));
        }

        /// <summary>
        /// Метод перемещения выделенных точек
        /// </summary>
        public virtual bool MoveCusps(double xOld, double yOld, double xNew, double yNew)
        {
            bool ret = true;
            // The point under the mouse is the anchor, and every other selected point moves by the
            // same offset. For example, if the anchor goes from (1, 1) to (3, 2), a selected point
            // at (5, 5) goes to (7, 6). Clamping at zero can break that offset.
            Cusp cList = _cusps.Find(delegate(Cusp item) { return (item.X == xOld) && (item.Y == yOld); });
            if (cList == null)
                ret = false;
            else
                ret = Edit(cList.X, cList.Y, xNew, yNew);
            foreach (Cusp item in this._selCusps)
            {
                // The anchor is skipped by reference so it is not shifted twice.
                if (item != cList)
                {
                    // Edit may re-sort or delete from _cusps only. The loop runs over _selCusps,
                    // so the enumeration is not disturbed.
                    Edit(item.X, item.Y, item.X + xNew - xOld, item.Y + yNew - yOld);
                }
            }
			_cusps.Sort(CompareCuspsByX);
			
            EditCuspEventMethod();
            return ret;
        }

        /// <summary>
        /// Метод удаления точки
        /// </summary>
        public virtual bool DeleteCusp(double x, double y)
        {
            // Only the first point at exactly (x, y) is removed.
            Cusp cList = _cusps.Find(delegate(Cusp item) { return (item.X == x) && (item.Y == y); });
            if (cList == null)
                return false;
            _cusps.Remove(cList);
            DeleteCuspEventMethod();
            return true;
        }

        /// <summary>
        /// Метод удаления выделенных точек при активном бите
        /// </summary>
        public virtual bool DeleteCusp()
        {
            _cusps.RemoveAll(delegate(Cusp item) { return item.isSelected; });
            _selCusps.Clear();
            DeleteCuspEventMethod();
            return true;
        }

        /// <summary>
        /// Метод удаления всех точек
        /// </summary>
        public virtual bool DeleteAllCusps()
        {
            _cusps.RemoveAll(delegate(Cusp item) { return true; });
            _selCusps.Clear();
            DeleteCuspEventMethod();
            return true;
        }

        /// <summary>
        /// Метод выделения или снятия выделения точки
        /// </summary>
        public virtual void SelectDeselectCusp(double x, double y)
        {
            // The selection list is rebuilt from the flags after the toggle, so it holds every
            // flagged point in X order, not in click order.
            _selCusps.Clear();
            Cusp cList = _cusps.Find(delegate(Cusp item) { return (item.X == x) && (item.Y == y); });
            // Precondition: a point must exist at exactly (x, y). Otherwise Find returns null and
            // this line throws NullReferenceException.
            if (cList.isSelected == false)
            {
                cList.isSelected = true;
            }
            else
            {
                cList.isSelected = false;
            }
            foreach (Cusp item in this._cusps.FindAll(delegate(Cusp value) { return value.isSelected; }))
            {
                this._selCusps.Add(item);
            }
            SelectCuspEventMethod();
        }
        /// <summary>
        /// Метод обнуления выделения
        /// </summary>
        public void DeselectCusps()
        {
            // Flags are cleared only through _selCusps. A flagged point missing from that list
            // keeps its flag.
            foreach (Cusp item in this._selCusps)
            {
                item.isSelected = false;
            }
            _selCusps.Clear();
            SelectCuspEventMethod();
        }

        /// <summary>
        /// This replaces the selection with the points at the given indexes. Indexes at or past the
        /// count are skipped, a negative index throws, and a repeated index adds the same point
        /// twice.
        /// </summary>
        public void SelectCuspsByIndex(int[] indexes)
        {
            foreach (Cusp item in this._selCusps)
            {
                item.isSelected = false;
            }
            _selCusps.Clear();
            foreach (int item in indexes)
            {
                if (item < _cusps.Count)
                { 
                    _cusps[item].isSelected = true; 
                    this._selCusps.Add(_cusps[item]); 
                }
            }
            // This raises NeedRefreshEvent rather than SelectCuspEvent.
            NeedRefreshEventMethod();
        }
        #endregion

        #region Test fictitios data
        /// <summary>
        /// The list takes the caller's Cusp objects themselves. They are not sorted and not checked
        /// against NMax, duplicates or the zero limits.
        /// </summary>
        public void SetList(List<Cusp> list)
        {
            _cusps.Clear();
            foreach (Cusp item in list)
            {
                _cusps.Add(item);
            }
            AddCuspEventMethod();
        }

        #endregion

        /// <summary>
        /// Метод экспортирования для PRGM
        /// </summary>
        public virtual string ExportToString()
        {
            // This returns the list's type name, not point data. Derived classes such as
            // PRGM.DataCuspPRGM supply the real format.
            return _cusps.ToString();
        }
        /// <summary>
        /// Метод экспортирования для IU-S
        /// </summary>
        public virtual string ExportToString(double[] items)
        {
            return _cusps.ToString();
        }
    }
    /// <summary>
    /// Класс параметров графика
    /// </summary>
    
    [XmlInclude(typeof(BIS.DataPaintBis))]
    [XmlInclude(typeof(ANLS.DataPaintANLS))]
    [XmlInclude(typeof(CNDR.DataPaintCNDR))]
    [XmlInclude(typeof(PSMPC.DataPaintPSMPC))]
    [XmlInclude(typeof(PRGM.DataPaintPRGM))]
    public class DataPaint : GlobalizedObject
    {
        #region Methods
        /// <summary>
        /// Метод для загрузки настроек графика
        /// отвечающий за визуализацию графика
        /// </summary>
        public void LoadSettings()
        {
            // Missing keys fall back to the defaults given here. XFromZero, YFromZero and the axis
            // limits are not loaded here.
            antialias = PropertyService.Get<bool>("FxEdit.Graph.Antialias", true);
            showRaster = PropertyService.Get<bool>("FxEdit.Graph.ShowRaster", true);
            axesXAuto = PropertyService.Get<bool>("FxEdit.Graph.AxesXAuto", true);
            axesYAuto = PropertyService.Get<bool>("FxEdit.Graph.AxesYAuto", true);
            showInterpolation = PropertyService.Get<bool>("FxEdit.Graph.ShowInterpolation", true);
            // CubicSpline is the default, but DataPaintPRGM's getter ignores the loaded value.
            interpolation = PropertyService.Get<TypeOfInterpolation>("FxEdit.Graph.Interpolation", TypeOfInterpolation.CubicSpline);
            dx1 = PropertyService.Get<double>("FxEdit.Graph.Interpolation.CubicSpline.Dx1", 0);
            dxn = PropertyService.Get<double>("FxEdit.Graph.Interpolation.CubicSpline.Dxn", 0);
            _onlineInterpolation = PropertyService.Get<bool>("FxEdit.Graph.OnlineInterpolation", true);
        }
        #endregion

        #region Properties
        // Максимальные значения
        private double maxX = 1;
        /// <summary>
        /// With minX and minY defaulting to 0, the initial range is 0..1 on both axes.
        /// </summary>
        private double maxY = 1;
        // Тип интерполяции
        private TypeOfInterpolation interpolation = TypeOfInterpolation.CubicSpline;
        // Бит отображения осей по Y
        private bool axesYAuto = true;
        // Бит сглаживания графика
        private bool antialias = true;
        // Бит отображения осей по Х
        private bool axesXAuto = true;
        // Бит отображения Сплайн-интерполяции
        private bool showInterpolation = true;
        // Бит рамок на графике
        private bool showRaster = true;
        // Бит онлайн интерполяции
        private bool _onlineInterpolation = true;
        //Минимальные значения графика по оси X
        double minX;
        //Минимальные значения графика по оси Y
        double minY;
        // Параметры для правок первой и последней точек
        private double dx1;
        private double dxn;
        /// <summary>
        /// Both default to false and are not restored by LoadSettings.
        /// </summary>
        private bool xZero;
        private bool yZero;

        /// <summary>
        /// Свойство для бита xZero
        /// </summary>
        [GlobalizedCategory("FxEdit.Graph"),
        GlobalizedProperty("FxEdit.Graph.XFromZero", Description = ("FxEdit.Graph.XFromZero.Description"))]
        public virtual bool XFromZero
        {
            get { return xZero; }
            set { xZero = value; }
        }

        /// <summary>
        /// Свойтво для бита yZero
        /// </summary>
        [GlobalizedCategory("FxEdit.Graph"),
        GlobalizedProperty("FxEdit.Graph.YFromZero", Description = ("FxEdit.Graph.YFromZero.Description"))]
        public virtual bool YFromZero
        {
            get { return yZero; }
            set { yZero = value; }
        }

        /// <summary>
        /// Максимальное значение по оси X
        /// </summary>
        [Browsable(false)]
        public double MaxX
        {
            get { return maxX; }
            set { maxX = value; }
        }
        /// <summary>
        /// Максимальное значение по оси Y
        /// </summary>
        [Browsable(false)]
        public double MaxY
        {
            get { return maxY; }
            set { maxY = value; }
        }
        /// <summary>
        /// Минимальное значение по оси X
        /// </summary>
        [Browsable(false)]
        public double MinX
        {
            get { return minX; }
            set { minX = value; }
        }
        /// <summary>
        /// Минимальное значение по оси Y
        /// </summary>
        [Browsable(false)]
        public double MinY
        {
            get { return minY; }
            set { minY = value; }
        }

        /// <summary>
        /// Свойство для бита рамок
        /// </summary>
        [GlobalizedProperty("FxEdit.Graph.ShowRaster", Description = ("FxEdit.Graph.ShowRaster.Description")),
        GlobalizedCategory("FxEdit.Graph")]
        public bool ShowRaster
        {
            get { return showRaster; }
            set { showRaster = value; }
        }
        /// <summary>
        /// Свойство для отображения бита интерполяции
        /// </summary>
        [GlobalizedCategory("FxEdit.Interpolation"),
        GlobalizedProperty("FxEdit.Interpolation.Show", Description = ("FxEdit.Interpolation.Show.Description"))]
        public bool ShowInterpolation
        {
            get { return showInterpolation; }
            set { showInterpolation = value; }
        }
        /// <summary>
        /// Свойство типа интерполяции
        /// </summary>
        [GlobalizedProperty("FxEdit.Interpolation.Algorithm", Description = ("FxEdit.Interpolation.Algorithm.Description")),
        GlobalizedCategory("FxEdit.Interpolation")]
        public virtual TypeOfInterpolation Interpolation
        {
            get { return interpolation; }
            set { interpolation = value; }
        }
        /// <summary>
        /// Параметр корректировки левой границы срока службы
        /// </summary>
        [GlobalizedProperty("FxEdit.Interpolation.Dx1", Description = ("FxEdit.Interpolation.Dx1.Description")),
        GlobalizedCategory("FxEdit.Interpolation")]
        public virtual double DX1
        {
            get { return dx1; }
            set { dx1 = value; }
        }
        /// <summary>
        /// Параметр корректировки правой границы срока службы
        /// </summary>
        [GlobalizedProperty("FxEdit.Interpolation.Dxn", Description = ("FxEdit.Interpolation.Dxn.Description")),
        GlobalizedCategory("FxEdit.Interpolation")]
        public virtual double DXn
        {
            get { return dxn; }
            set { dxn = value; }
        }
        /// <summary>
        /// Свойство отображения авторазмера по Х
        /// </summary>
        [GlobalizedCategory("FxEdit.Graph"),
        GlobalizedProperty("FxEdit.Graph.AutoScaleX", Description = ("FxEdit.Graph.AutoScaleX.Description"))]
        public bool AxesXAuto
        {
            get { return axesXAuto; }
            set { axesXAuto = value; }
        }
        /// <summary>
        /// Свойство отображения авторазмера по У
        /// </summary>
        [GlobalizedProperty("FxEdit.Graph.AutoScaleY", Description = ("FxEdit.Graph.AutoScaleY.Description")),
        GlobalizedCategory("FxEdit.Graph")]
        public bool AxesYAuto
        {
            get { return axesYAuto; }
            set { axesYAuto = value; }
        }

        /// <summary>
        /// Свойство бита сглаживания
        /// </summary>
        [GlobalizedCategory("FxEdit.Interpolation"),
        GlobalizedProperty("FxEdit.Interpolation.Antialias", Description = ("FxEdit.Interpolation.Antialias.Description"))]
        public bool Antialias
        {
            get { return antialias; }
            set { antialias = value; }
        }

        /// <summary>
        /// Свойство бита показывающий отрисовку в реальном времени
        /// </summary>
        [GlobalizedProperty("FxEdit.Interpolation.Online", Description = ("FxEdit.Interpolation.Online.Description")),
        GlobalizedCategory("FxEdit.Interpolation")]
        public virtual bool OnlineInterpolation
        {
            get { return _onlineInterpolation; }
            set { _onlineInterpolation = value; }
        }

        /// <summary>
        /// Параметр точности отображения цифр
        /// </summary>
        [XmlIgnore,
        GlobalizedProperty("FxEdit.DecimalPlaces", Description = "FxEdit.DecimalPlaces.Description"),
        GlobalizedCategory("FxEdit.DecimalPlaces.Category")]
        public int DecimalPlaces
        {
            get
            {
                // This value lives in the points pad settings, which is why it is excluded from
                // XML. PointsPad.Instance must exist when this is read or set.
                return PointsPad.Instance.Settings.DecimalPlaces;
            }
            set
            {
                PointsPad.Instance.Settings.DecimalPlaces = value;
            }
        }
        #endregion
    }
}
