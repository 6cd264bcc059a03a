using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

namespace FxEdit
{
    /// <summary>
    /// Класс для формирования таких параметров PRGM как стоимость срока службы
    /// </summary>
    public class PRGM
    {
        /// <summary>
        /// Класс параметров точек для PRGM
        /// </summary>
        public class DataCuspPRGM : DataPoints
        {
            #region Methods
            /// <summary>
            /// Метод формирует строку данных для передачи параметров в парсер ruby A$, K$
            /// </summary>
            /// <returns>Строка данных для передачи параметров в парсер ruby A$, K$</returns>
            public override string ExportToString()
            {
                // Layout: the point count minus one, then the X list, then the Y list, with no
                // separator between parts. For example, (0, 10) and (5, 20) with 2 decimal places
                // give "1[0.00 5.00][10.00 20.00]". With no points the result is an empty string.
                string ret = string.Empty;
                // en-US fixes '.' as the decimal point regardless of the user's culture, and the "F"
                // format adds no group separators, so 1234.5 with 1 place stays "1234.5".
                CultureInfo cult = new CultureInfo("en-US");
                if (_cusps.Count > 0)
                {
                    ret += (_cusps.Count - 1).ToString(cult);
                    string si = "[";
                    string pr = "[";
                    for (int i = 0; i < _cusps.Count; i++)
                    {
                        si += _cusps[i].X.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, cult) + " ";
                        pr += _cusps[i].Y.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, cult) + " ";
                    }
                    // This drops the trailing space left by the loop.
                    si = si.Remove(si.LastIndexOf(" "));
                    si += "]";
                    pr = pr.Remove(pr.LastIndexOf(" "));
                    pr += "]";
                    ret += si;
                    ret += pr;
                }
                return ret;
            }
            #endregion
        }


        /// <summary>
        /// Класс параметров графика
        /// </summary>
        public class DataPaintPRGM : DataPaint
        {
            #region Data
            /// <summary>
            /// Тип интерполяции - линейный сплайн
            /// </summary>
            [ReadOnly(true)]
            public override TypeOfInterpolation Interpolation
            {
                get
                {
                    // The getter always reports LinearSpline. The setter still stores into the
                    // base, but that value is never read back through this property.
                    return TypeOfInterpolation.LinearSpline;
                }
                set
                {
                    base.Interpolation = value;
                }
            }

            /// <summary>
            /// Свойство скрывающий DX1 в окне свойст
            /// </summary>
            [Browsable(false)]
            public override double DX1
            {
                get
                {
                    return base.DX1;
                }
                set
                {
                    base.DX1 = value;
                }
            }

            /// <summary>
            /// Свойство скрывающий DXn в окне свойст
            /// </summary>
            [Browsable(false)]
            public override double DXn
            {
                get
                {
                    return base.DXn;
                }
                set
                {
                    base.DXn = value;
                }
            }

            /// <summary>
            /// Свойство в котором срок службы начинается с 0
            /// </summary>
            [ReadOnly(true)]
            public override bool XFromZero
            {
                get
                {
                    // This always reports true, so AddCusp rejects negative X and Edit clamps X to
                    // 0 for this chart type.
                    return true;
                }
                set
                {
                    base.XFromZero = value;
                }
            }
            #endregion
        }
    }
}
