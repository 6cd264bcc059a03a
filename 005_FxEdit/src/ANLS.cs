using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FxEdit
{
    /// <summary>
    /// Класс для работы с таблицей из двухкомпонентных данных ПСМ/ПЧХ.
    /// </summary>
    public class ANLS
    {
        public ANLS()
        {
        }

        /// <summary>
        /// Класс для апроксимации таблицы двухкомпонентных данных ПСМ/ПЧХ линейным сплайном (Linear Spline).
        /// </summary>
        [XmlInclude(typeof(ANLS.DataPointsANLS))]
        public class DataPointsANLS : DataPoints
        {
            public override string ExportToString()
            {
                // Empty table exports as an empty string.
                string temp = string.Empty;

                CultureInfo ci = new CultureInfo("en-US");

                if (_cusps.Count > 0)
                {

                    // Format is "Y0;count[X1 ... Xn][Y1 ... Yn]": the first point is written only
                    // by its Y and the remaining points by X and Y lists, e.g. (0,5),(1,6) gives
                    // "5;2[1][6]" at zero places.
                    temp += _cusps[0].Y.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + ";" + _cusps.Count.ToString(ci);
                    string str1 = "[";
                    string str2 = "[";
                    for (int i = 1; i < _cusps.Count; i++)
                    {
                        str1 += _cusps[i].X.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";
                        str2 += _cusps[i].Y.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";
                    }
                    // With only one point the loop adds nothing and the brackets stay empty.
                    str1 = str1.TrimEnd() + "]";
                    str2 = str2.TrimEnd() + "]";

                    temp += str1 + str2;
                }

                return temp;
            }
            /// <summary>
            /// Добавление опорной точки в список с проверкой условия уникальности добавляемой опорной точки.
            /// </summary>
            /// <param name="item">Опорная точка</param>
            /// <returns>Возвращает true, если существует точка в списке, иначе false.</returns>
            public override bool AddCusp(Cusp item)
            {
                int index = _cusps.FindIndex(delegate(Cusp value)
                {
                    return (value.X == item.X && value.Y == item.Y);
                });

                // Same rejection rules as the cubic table, but no delete event is raised on
                // rejection.
                if (index != -1 || item.X < 0 || _cusps.Count >= NMax)
                {
                    if (item.X < 0)
                        MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.CuspOutOfRange"),
                            ResourceService.GetString("Global.WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The first point added away from X = 0 brings an origin point (0,0) with it, so
                // the table always starts at X = 0.
                if (_cusps.Count == 0 && item.X != 0)
                {
                    _cusps.Add(new Cusp(0, 0));
                    _cusps.Add(item);
                }
                else
                    _cusps.Add(item);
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
                int index = _cusps.FindIndex(delegate(Cusp item)
                {
                    return (item.X == xOld && item.Y == yOld);
                });
                // An unmoved negative-X point is reported out of range and left in place here,
                // unlike the cubic table.
                if (xOld < 0 && xNew < 0 && xNew == xOld)
                {
                    MessageBox.Show(Workbench.MainForm, ResourceService.GetString("FxEdit.CuspOutOfRange"),
                            ResourceService.GetString("Global.WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DeleteCuspEventMethod();
                    return false;
                }
                // Unknown point or negative new X leaves the table unchanged.
                if (index == -1 || xNew < 0)
                {
                    return false;
                }
                if (_cusps.Count > NMax)
                {
                    DeleteCusp(xOld, yOld);
                    return false;
                }
                // A lone point not at the origin gets a (0,0) point added; after sorting the
                // edited point moves to index 1, hence the increment.
                if (_cusps.Count == 1 && xOld != 0 && yOld != 0)
                {
                    _cusps.Add(new Cusp(0, 0));
                    _cusps.Sort(CompareCuspsByX);
                    index++;
                }
                // The first point stays pinned at X = 0; only its Y can change.
                if (index == 0)
                {
                    _cusps[index].Y = yNew;
                    _cusps[index].X = 0;
                    return true;
                }
                if (xNew >= 0)
                    _cusps[index].X = xNew;
                _cusps[index].Y = yNew;

                _cusps.Sort(CompareCuspsByX);
                return true;
            }

            /// <summary>
            /// Удаление опорной точки из списка по координатам <paramref name="x"/> и <paramref name="y"/>.
            /// </summary>
            /// <param name="x">X-координата удаляемой точки</param>
            /// <param name="y">Y-координата удаляемой точки</param>
            /// <returns>Возвращает false, если точки нет в списке, иначе true.</returns>
            public override bool DeleteCusp(double x, double y)
            {
                Cusp cus = _cusps.Find(delegate(Cusp item)
                {
                    // Matches by X only and never the point at X = 0, so the origin cannot be
                    // deleted this way.
                    return (item.X == x && item.X != 0);
                });

                if (cus == null)
                {
                    return false;
                }
                _cusps.Remove(cus);
                DeleteCuspEventMethod();
                return true;
            }
            public override bool DeleteCusp()
            {
                _cusps.RemoveAll(delegate(Cusp item)
                {
                    // Removes the selected points except the origin at X = 0.
                    return (item.isSelected && item.X != 0);
                });
                DeleteCuspEventMethod();
                return true;
            }
            /// <summary>
            /// Перемещение точки из списка по координатам <paramref name="xOld"/> и <paramref name="yOld"/>
            /// в координаты <paramref name="xNew"/> и <paramref name="yNew"/>.
            /// </summary>
            /// <param name="xOld">Старая X-координата</param>
            /// <param name="yOld">Старая Y-координата</param>
            /// <param name="xNew">Новая X-координата</param>
            /// <param name="yNew">Новая Y-координата</param>
            /// <returns>Возвращает false, если точки нет в списке, иначе true.</returns>
            public override bool MoveCusps(double xOld, double yOld, double xNew, double yNew)
            {
                bool first = true;
                Cusp obj = _cusps.Find(delegate(Cusp item) { return (item.X == xOld && item.Y == yOld); });
                if (obj == null)
                {
                    // When no exact match exists, a drag whose old Y equals the first point's Y
                    // edits that first point, keeping it at X = 0.
                    if (_cusps.Count > 0 && _cusps[0].Y == yOld)
                    {
                        first = Edit(_cusps[0].X, _cusps[0].Y, 0, yNew);
                    }
                    else
                        first = false;
                }
                else
                {
                    first = Edit(obj.X, obj.Y, xNew, yNew);
                }
                // Every other selected point is shifted by the same offset; each Edit applies the
                // table's own rules, so some may be refused.
                foreach (Cusp item in _selCusps)
                {
                    if (item != obj)
                    {
                        Edit(item.X, item.Y, item.X + xNew - xOld, item.Y + yNew - yOld);
                    }
                }
                // Sort once more since the shifted points may now be out of X order.
                _cusps.Sort(CompareCuspsByX);
                EditCuspEventMethod();
                // Reports only whether the dragged point itself was moved.
                return first;
            }
        }

        /// <summary>
        /// Класс для параметров графика двухкомпонентных данных ПСМ/ПЧХ.
        /// </summary>
        [XmlInclude(typeof(ANLS.DataPaintANLS))]
        public class DataPaintANLS : DataPaint
        {
            [ReadOnly(true)]
            public override TypeOfInterpolation Interpolation { get { return TypeOfInterpolation.LinearSpline; } set { base.Interpolation = value; } }

            /// <summary>
            /// DX1 and DXn are hidden from the property grid for this table type.
            /// </summary>
            [Browsable(false)]
            public override double DX1 { get { return base.DX1; } set { base.DX1 = value;} }

            [Browsable(false)]
            public override double DXn { get { return base.DXn; } set { base.DXn = value; } }

            [ReadOnly(true)]
            public override bool XFromZero
            {
                // Always reports X starting at zero; the setter still passes to the base.
                get { return true; }
                set { base.XFromZero = value; }
            }
        }
    }

}
