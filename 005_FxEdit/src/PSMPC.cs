using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FxEdit
{
    /// <summary>
    /// Класс для работы с таблицей из двухкомпонентных данных ПСМ/ПЧХ.
    /// </summary>
    public class PSMPC
    {
        public PSMPC()
        {
        }

        /// <summary>
        /// Класс для апроксимации таблицы двухкомпонентных данных ПСМ/ПЧХ кубическим сплайном (Cubic Spline).
        /// </summary>
        public class DataCuspPSMPC : DataPoints
        {
            /// <summary>
            /// Добавление опорной точки в список с проверкой условия уникальности добавляемой опорной точки.
            /// </summary>
            /// <param name="item">Опорная точка</param>
            /// <returns>Возвращает true, если существует точка в списке, иначе false.</returns>
            public override bool AddCusp(Cusp item)
            {
                // A point counts as a duplicate only when both X and Y match exactly; same X with
                // a different Y is accepted.
                int index = _cusps.FindIndex(delegate(Cusp value)
                {
                    return (value.X == item.X && value.Y == item.Y);
                });

                // Rejects duplicates, negative X and a full list (NMax points); only negative X
                // shows the out-of-range warning.
                if (index != -1 || item.X < 0 || _cusps.Count >= NMax)
                {
                    if (item.X < 0)
                        MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.CuspOutOfRange"), 
                            ResourceService.GetString("Global.WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // The rejection path still raises the delete event, so listeners refresh even
                    // though nothing was removed.
                    DeleteCuspEventMethod();
                    return false;
                }
                _cusps.Add(item);
                // The list is kept sorted by X after every insert, which the export and first/last
                // lookups rely on.
                _cusps.Sort(CompareCuspsByX);
                AddCuspEventMethod();
                return true;
            }

            /// <summary>
            /// Редактирование координат опорной точки.
            /// </summary>
            /// <param name="xOld">Старая X-координата.</param>
            /// <param name="yOld">Старая Y-координата.</param>
            /// <param name="xNew">Новая X-координата.</param>
            /// <param name="yNew">Новая Y-координата.</param>
            /// <returns>True, если операция прошла успешно, false - ошибка в параметрах.</returns>
            public override bool Edit(double xOld, double yOld, double xNew, double yNew)
            {
                Cusp cusp = _cusps.Find(delegate(Cusp item)
                {
                    return (item.X == xOld && item.Y == yOld);
                });

                if (cusp == null)
                {
                    return false;
                }

                // A point already at negative X that is not moved horizontally is removed instead
                // of edited.
                if (xOld < 0 && xNew < 0 && xNew == xOld)
                {
                    MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.CuspOutOfRange"),
                            ResourceService.GetString("Global.WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DeleteCusp(xOld, yOld);
                    return false;
                }

                // More than NMax points means the list overflowed; the edited point is dropped
                // rather than kept.
                if (_cusps.Count > NMax)
                {
                    DeleteCusp(xOld, yOld);
                    return false;
                }

                // A negative new X is ignored and only Y changes, so X never becomes negative
                // through an edit.
                if (xNew >= 0)
                    cusp.X = xNew;
                cusp.Y = yNew;

                // Re-sort because a new X can move the point past its neighbours.
                _cusps.Sort(CompareCuspsByX);
                return true;
            }

            /// <summary>
            /// Экспорт списка опорных точек в строку для записи в файл.
            /// </summary>
            /// <param name="items">Список координат точек. Если null, то используются координаты 
            /// текущей опорной точки.</param>
            /// <returns>Координаты точек в виде строки. Если items == null и в списке более одного объекта, 
            /// то возвращаемая строка пуста.</returns>
            public override string ExportToString(double[] items)
            {
                // A fixed en-US culture keeps the decimal separator a dot regardless of the user's
                // locale.
                CultureInfo ci = new CultureInfo("en-US");
                string str = String.Empty;
                // With no items given, only a single-point table exports; any other count yields
                // an empty string.
                if (items == null)
                {
                    if (_cusps.Count == 1)
                        items = new double[1] {_cusps[0].Y};
                    else
                    {
                        return string.Empty;
                    }
                }
                // Format is "TS;count[v1 v2 ...]", e.g. TS 0.1, values 1 and 2 with 2 places give
                // "0.1;2[1.00 2.00]".
                if (items.Length > 1)
                {
                    double ts = ((DataPaintPSMPC)FxData.Instance.DataPaint).TS;
                    str = ts.ToString(ci) + ";";
                    str += items.Length.ToString(ci) + "[";

                    for (int i = 0; i < items.Length; i++)
                        str += items[i].ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";

                    // Drops the trailing space left after the last value.
                    str = str.Remove(str.LastIndexOf(" "));
                    str += "]";
                }
                else if (items.Length == 1)
                {
                    // A single value is written as two points, first and last Y of the table, so
                    // the count is always 2; with one cusp both are the same Y.
                    double ts = ((DataPaintPSMPC)FxData.Instance.DataPaint).TS;
                    str = ts.ToString(ci) + ";2[";
                    str += _cusps[0].Y.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";
                    str += _cusps[_cusps.Count - 1].Y.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";
                    str = str.Remove(str.LastIndexOf(" "));
                    str += "]";
                }

                return str;
            }
        }

        /// <summary>
        /// Класс для параметров графика двухкомпонентных данных ПСМ/ПЧХ.
        /// </summary>
        public class DataPaintPSMPC : DataPaint
        {
            bool _reiseWarning = true ;
            /// <summary>
            /// Default TS, written as the first field of every export.
            /// </summary>
            double _ts = 0.1;

            [ReadOnly(true)]
            public override TypeOfInterpolation Interpolation { get { return TypeOfInterpolation.CubicSpline; } set { } }

            [GlobalizedCategory("FxEdit.Interpolation")]
            [GlobalizedProperty("FxEdit.Interpolation.TS", Description = "FxEdit.Interpolation.TS.Description")]
            public double TS { get { return _ts;} set { _ts = value;} }

            [ReadOnly(true)]
            public override bool XFromZero
            {
                // Always reports X starting at zero; the setter still passes to the base.
                get { return true; } set { base.XFromZero = value; }
            }
            [GlobalizedProperty("FxEdit.Interpolation.Warning", Description = "FxEdit.Interpolation.Warning.Description")]
            [GlobalizedCategory("FxEdit.Interpolation")]
            public bool ReiseWarning
            {
                get { return (_reiseWarning); }
                // The setting is persisted so new instances start with the last chosen value.
                set { PropertyService.Set("FxEdit.Graph.ReiseWarning", value); _reiseWarning = value; }
            }
            /// <summary>
            /// Loads the persisted warning setting, defaulting to true.
            /// </summary>
            public DataPaintPSMPC() { _reiseWarning = PropertyService.Get<bool>("FxEdit.Graph.ReiseWarning", true); }
        }

    }
}
