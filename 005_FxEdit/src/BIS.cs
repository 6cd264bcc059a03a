/*
 * Models a binary break-point function: a start point at X = 0, followed by points whose Y values
 * alternate between 0 and 1. DataPointsBis keeps its cusp list sorted by X and keeps the first
 * point at X = 0. After each add, edit, move or delete, it recomputes every Y value from the start
 * value through RefreshValues and then raises the matching event. DataPaintBis fixes the
 * interpolation to binary and holds the start value; setting that value rewrites the shared point
 * list. Both classes cast the shared FxData.Instance objects to each other's types, so those
 * objects must be of these types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using ICSharpCode.Core;
using FBeditor.Base;

namespace FxEdit
{
	/// <summary>
	/// Описывает точки излома
	/// </summary>
	public class BIS
	{
		public BIS()
		{
		}
		/// <summary>
		/// Описывает набор точек излома
		/// </summary>
		public class DataPointsBis : DataPoints
		{
			public override string ExportToString()
			{
				string bininfo = string.Empty;
				System.Globalization.CultureInfo culInf = new System.Globalization.CultureInfo ("en-US");
				if (_cusps.Count > 0)
				{
					// The format is "startY;count[x1 x2 ...]", where count leaves out the X = 0
					// point. For example, with DecimalPlaces 0, the points (0,1),(2,0),(5,1) give
					// "1;2[2 5]". An empty list gives an empty string.
					bininfo = _cusps[0].Y.ToString(culInf) + ";"+(this._cusps.Count-1)+"[";
					for (int i = 1; i < _cusps.Count; i++)
					{
						bininfo += _cusps[i].X.ToString("F" + FxData.Instance.DataPaint.DecimalPlaces, culInf)+" ";
					}
					// This strips the trailing separator. With only the start point, no space is
					// added and the result is like "1;0[]".
					int lastSpace = bininfo.LastIndexOf (" ");
					if (lastSpace >= 0)
						bininfo = bininfo.Remove (lastSpace);
					bininfo += "]";
				}
				return bininfo;
			}

			public override bool AddCusp(Cusp item)
			{
				int index = _cusps.FindIndex(
					delegate(Cusp value)
					{
						if (value.X == item.X)
							return true;
						else
							return false;
					}
				);
				// A duplicate X, a negative X or a full list (NMax) rejects the point, but only a
				// negative X shows a warning.
				if (index != -1 || item.X < 0 || _cusps.Count >= NMax)
				{
					if (item.X < 0)
					{
						MessageBox.Show(FBeditor.Base.Gui.Workbench.MainForm,
					ICSharpCode.Core.ResourceService.GetString("FxEdit.CuspOutOfRange"),
					ICSharpCode.Core.ResourceService.GetString("Global.WarningText"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					DeleteCuspEventMethod();
					return false;
				}
				// When the first point added is not at 0, an implicit start point (0, StartValue)
				// is inserted first, so the list always begins at the origin.
				if (_cusps.Count == 0 && item.X != 0)
				{
					_cusps.Add (new Cusp (0, ((DataPaintBis)FxData.Instance.DataPaint).StartValue));
					_cusps.Add (item);
				}
				else if (item.X == 0)
				{
					// A point at X = 0 is stored only into an empty list; in every case the first
					// point's Y is reset to StartValue.
					if (_cusps.Count == 0) _cusps.Add(item);
					ChangeStartValue();
				}
				else
				{
					_cusps.Add(item);
				}
				// Sorting must come before RefreshValues, because the alternation follows list
				// order.
				_cusps.Sort(DataPoints.CompareCuspsByX);
				RefreshValues();
				AddCuspEventMethod();
				return true;
			}

			/// <summary>
			/// Only X changes here. The result is false when no point has xOld, when the new X is
			/// not positive, or when the point found is the fixed first point at index 0.
			/// </summary>
			public override bool Edit(double xOld, double yOld, double xNew, double yNew)
			{
				int index = _cusps.FindIndex(
					delegate(Cusp item)
					{
						if (item.X == xOld)
							return true;
						else
							return false;
					}
				);
				// An unchanged negative position only produces the warning.
				if (xOld < 0 && xNew < 0 && xNew == xOld)
				{
					MessageBox.Show(FBeditor.Base.Gui.Workbench.MainForm,
				ICSharpCode.Core.ResourceService.GetString("FxEdit.CuspOutOfRange"),
				ICSharpCode.Core.ResourceService.GetString("Global.WarningText"),
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
					DeleteCuspEventMethod();
					return false;
				}
				if (index == -1 || xNew <= 0) return false;
				// Above capacity, the edited point is removed instead of moved.
				if (_cusps.Count > this.NMax)
				{
					DeleteCusp(xOld, yOld);
					return false;
				}
				// With a single point that is not at the origin, the start point is inserted; it
				// sorts before that point, so index moves up by one.
				if ((_cusps.Count == 1) && (xOld != 0) && (yOld != 0))
				{
					_cusps.Add(new Cusp (0, ((DataPaintBis)FxData.Instance.DataPaint).StartValue));
					_cusps.Sort(DataPoints.CompareCuspsByX);
					index++;
				}
				if (index == 0) return false;
				_cusps[index].X = xNew;
				// The list is sorted again because the new X may pass its neighbours.
				_cusps.Sort(DataPoints.CompareCuspsByX);
				return true;
			}
			public void ChangeStartValue()
			{
				if (_cusps.Count > 0) _cusps[0].Y = ((DataPaintBis)FxData.Instance.DataPaint).StartValue;
			}
			public void RefreshValues()
			{
				// Each Y is the opposite of the previous one, so a start value of 1 yields 1,0,1,0
				// and a start value of 0 yields 0,1,0,1.
				for (int i = 1; i < _cusps.Count; i++)
				{
					if (_cusps[i-1].Y == 0) _cusps[i].Y = 1;
					else _cusps[i].Y = 0;
				}
			}
			public override bool EditCusp(double xOld, double yOld, double xNew, double yNew)
			{
				// Edit changes only X; Y is always recomputed afterwards by RefreshValues.
				bool ret = this.Edit(xOld, yOld, xNew, yNew);
				RefreshValues();
				this.EditCuspEventMethod();
				return ret;
			}
			public override bool EditCusp(int index, double x, double y)
			{
				// An index past the end adds a new cusp instead of editing one.
				if (index < _cusps.Count)
				{
					return EditCusp(_cusps[index].X, _cusps[index].Y, x, y);
				}
				return this.AddCusp(new Cusp(x, y));
			}
			public override bool MoveCusps(double xOld, double yOld, double xNew, double yNew)
			{
				bool ret = true;
				Cusp item = _cusps.Find(
					delegate(Cusp item1)
					{
						if (item1.X == xOld)
							return true;
						else
							return false;
					}
				);
				if (item == null)
					ret = false;
				else
					ret = Edit(item.X, item.Y, xNew, yNew);
				// Every other selected point is shifted by the same X and Y offsets as the dragged
				// point.
				foreach (Cusp i in _selCusps)
				{
					if (i != item)
						Edit(i.X, i.Y, i.X + xNew - xOld, i.Y + yNew - yOld);
				}
				_cusps.Sort(DataPoints.CompareCuspsByX);
				RefreshValues();
				this.EditCuspEventMethod();
				return ret;
			}

			public override bool DeleteCusp(double x, double y)
			{
				Cusp cusp = _cusps.Find
				(
					delegate(Cusp item)
					{
						// The point at X = 0 can never be deleted.
						if (item.X == x && item.X != 0) return true;
						return false;
					}
				);
				if (cusp == null) return false;
				_cusps.Remove(cusp);
				RefreshValues();
				this.DeleteCuspEventMethod();
				return true;
			}

			public override bool DeleteCusp()
			{
				_cusps.RemoveAll
				(
					delegate(Cusp item)
					{
						// Selected points are removed except the origin point.
						if (item.isSelected && item.X != 0) return true;
						return false;
					}
				);
				RefreshValues();
				this.DeleteCuspEventMethod();
				return true;
			}

			public override int NMax
			{
				get
				{
					// The capacity is fixed at 8; the setter still forwards the value to the base
					// class, but this getter ignores it.
					return 8;
				}
				set
				{
					base.NMax = value;
				}
			}

		}
		/// <summary>
		/// Описывает данные рисования
		/// </summary>
		public class DataPaintBis : DataPaint
		{
			private BinStartValue _binStart = BinStartValue.StartOne;
			[System.ComponentModel.Browsable(false)]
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
			[System.ComponentModel.Browsable(false)]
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

			[System.ComponentModel.ReadOnly(true)]
			public override TypeOfInterpolation Interpolation
			{
				get
				{
					return TypeOfInterpolation.Binary;
				}
				set
				{
					base.Interpolation = value;
				}
			}
			[GlobalizedCategory("FxEdit.Interpolation")]
			public int StartValue
			{
				get
				{
					return (int)_binStart;
				}
				set
				{
					// Zero selects StartZero, and any other value selects StartOne.
					if (value == 0)
						_binStart = BinStartValue.StartZero;
					else
						_binStart = BinStartValue.StartOne;
					((DataPointsBis)FxData.Instance.DataPoints).ChangeStartValue();
					((DataPointsBis)FxData.Instance.DataPoints).RefreshValues();
					FxData.Instance.DataPoints.EditCuspEventMethod();
				}
			}

			[System.ComponentModel.ReadOnly(true)]
			public override bool XFromZero
			{
				get
				{
					// The value is always true and is shown read-only in the property grid.
					return true;
				}
				set
				{
					base.XFromZero = value;
				}
			}

			[System.ComponentModel.ReadOnly(true)]
			public override bool OnlineInterpolation
			{
				get
				{
					return true;
				}
				set
				{
					base.OnlineInterpolation = value;
				}
			}
		}
	}
}
