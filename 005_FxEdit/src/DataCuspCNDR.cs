/*
 * Serializes the CNDR cusp list as text: the point count, then a bracketed, space-separated list
 * of X values, then one of Y values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FxEdit
{
	public partial class CNDR
	{
		public class DataCuspCNDR : DataPoints
		{
			public override string ExportToString()
			{
				string str = string.Empty;
				CultureInfo ci = new CultureInfo("en-US");
				if (_cusps.Count > 0)
				{
					// Two cusps (1,2) and (3,4) with one decimal place give "2[1.0 3.0][2.0 4.0]";
					// an empty list gives an empty string.
					str = str + _cusps.Count.ToString(ci);
					string xs = "[";
					string ys = "[";
					for (int i = 0; i < _cusps.Count; i++)
					{
						// The "F" format inserts no group separators, so 1234.5 with one decimal
						// place is written as "1234.5".
						xs += _cusps[i].X.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";
						ys += _cusps[i].Y.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, ci) + " ";
					}
					xs = xs.Remove(xs.LastIndexOf(" "));
					xs += "]";
					ys = ys.Remove(ys.LastIndexOf(" "));
					ys += "]";
					str += xs;
					str += ys;
				}
				return str;
			}
		}
	}
}
