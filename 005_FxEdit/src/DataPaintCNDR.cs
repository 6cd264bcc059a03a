/*
 * CNDR display settings: Interpolation always reads as a linear spline and is read-only in the
 * grid, while the cubic-spline end slopes DX1 and DXn are hidden but still stored by the base.
 */
using System.ComponentModel;

namespace FxEdit
{
	public partial class CNDR
	{
		public class DataPaintCNDR : DataPaint
		{
			[ReadOnly(true)]
			public override TypeOfInterpolation Interpolation
			{
				get { return TypeOfInterpolation.LinearSpline; }
				set { base.Interpolation = value; }
			}

			[Browsable(false)]
			public override double DX1
			{
				get { return base.DX1;}
				set { base.DX1 = value;}
			}

			[Browsable(false)]
			public override double DXn
			{
				get { return base.DXn; }
				set { base.DXn = value; }
			}
		}
	}
}
