using System;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Statistics;
using ZedGraph;
using MathNet.Numerics.Interpolation;


namespace FxEdit.Interpolations
{
	/// <summary>
	/// Builds curve points from an interpolation method and computes piecewise cubic spline
	/// coefficients from nodes x and end slopes.
	/// </summary>
	public class Interpolation
	{
		/// <summary>
		/// Количество отрезков, из которых строится сплайн
		/// </summary>
		private double _precision = 250;

		#region Свойства		
		/// <summary>
		/// Количество отрезков на интервал между узлами
		/// </summary>
		public double Precision
		{
			get
			{
				return _precision;
			}
			set
			{				
				_precision = value;
			}
		}
		#endregion

		/// <summary>
		/// Коэффициенты кубического сплайна
		/// </summary>
		private Matrix<double> coeff;

		private Matrix<double> x;
				
		/// <summary>
		/// Строит точки сплайна
		/// </summary>
		/// <param name="method">Метод интерполяции</param>
		/// <param name="curve">Кривая, в которую сплайн будет вставлен</param>
		/// <param name="x">Значения X узлового многочлена</param>
		/// <param name="y">Значения Y узлового многочлена</param>
		public void MathNetInterpolation(IInterpolation method, ref LineItem curve, double[] x, double[] y)
		{
			double K = 0;
			double Dx = 0;
			double x1, y1;

			// Each interval adds _precision points starting at its left node. The last node is
			// added once after the loop, so nodes are never duplicated. The x values must be
			// ascending.
			for (int i = 1; i < x.Length; i++)
			{
				K = x[i] - x[i - 1];
				Dx = K / _precision;
				// For a fractional _precision, the loop runs up to the next whole number of steps.
				for (int j = 0; j < _precision ; j++)
				{
					x1 = x[i - 1] + Dx * j;
					y1 = method.Interpolate(x1);
					curve.AddPoint(x1, y1);
				}
			}
			// With an empty x this indexing throws.
			y1 = method.Interpolate(x[x.Length - 1]);
			curve.AddPoint(x[x.Length - 1], y1);
		}

		/// <summary>
		/// Создаёт разрежённую матрицу
		/// </summary>
		/// <param name="s">Основная диагональ</param>
		/// <param name="n">Размерность матрицы</param>
		/// <returns></returns>
		private Matrix<double> spdiags(Matrix<double> s, int n)
		{
			int i = 1;
			int j = -1;

			Matrix<double> m = Matrix<double>.Build.Dense(n, n);
			double[,] d = new double[3,1];
			d[0, 0] = -1; d[2, 0] = 1;
			
			Matrix<double> p = Matrix<double>.Build.DenseOfArray(d);

			int k = 0;
			for (int t = 0; t < 3; t++)
			{
				// k counts the entries on the three diagonals, (n−1)+n+(n−1) = 3n−2. For n=4 that
				// is 10.
				k = k + ((Math.Min(n, n - (int)p[t, 0]) - Math.Max(1, 1 - (int)p[t, 0]) + 1));
			}
			int[] o = new int[n];
			for (int t = 0; t < n; t++)
			{
				o[t] = t + 1;
			}

			// The walk starts at row 1 of the sub-diagonal and wraps to row 0 when moving to the
			// next diagonal, so each diagonal is filled in turn.
			for (int g = 0; g < k; g++)
			{
				m[o[i] - 1, o[i] + j - 1] = s[o[i] + j - 1, j + 1];
				i = i + 1;
				if (i == n)
				{
					i = 0;
					j = j + 1;
				}
			}

			return m;
		}

		/// <summary>
		/// Вычисляет значение сплайна
		/// </summary>
		/// <param name="t">Значение X, для которого нужно вычислить значение Y</param>
		/// <returns>Значение Y</returns>
		public double CubicEvaluate(double t)
		{
			double prev = double.NegativeInfinity;
			int s = coeff.ColumnCount - 1;

			// Finds the interval whose right node exceeds t. Values at or past the last node use
			// the last interval, which extrapolates it.
			for (int i = 1; i < x.ColumnCount; i++)
			{
				if (t >= prev && t < x[0, i])
				{
					s = i - 1;
					break;
				}
				prev = x[0, i];
			}
			// Each cubic is stored in local form about its left node, so t is shifted first.
			t -= x[0, s];
			double r = coeff[0, s];

			// Horner evaluation, with row 0 holding the t³ coefficient and row 3 the constant
			// term.
			for (int i = 1; i < coeff.RowCount; i++)
			{
				r = t * r + coeff[i, s];
			}
			return r;
		}

		/// <summary>
		/// Строит матрицу коэффициентов кубического сплайна
		/// </summary>
		/// <param name="y">Значения Y узловых точек</param>
		/// <param name="dx1">Производная на левой границе интервала</param>
		/// <param name="dxn">Производная на правой границе интервала</param>
		public void CalculateCubicCoeff(Matrix<double> y, double dx1, double dxn)
		{
			int n = x.ColumnCount;

			Matrix<double> dx = Matrix<double>.Build.Dense(1, n - 1);
			Matrix<double> divdif = Matrix<double>.Build.Dense(1, n - 1);
			Matrix<double> s = Matrix<double>.Build.Dense(1, n);

			for (int i = 1; i < n; i++)
			{
				dx[0, i - 1] = x[0, i] - x[0, i - 1];
				divdif[0, i - 1] = (y[0, i] - y[0, i - 1]) / dx[0, i - 1];
			}

			// если всего 2 точки, то 
			if (n == 2)
			{
				// With two nodes the slopes are just the given end derivatives, so there is no
				// system to solve.
				MakeCoeffMatrix(y, Matrix<double>.Build.DenseOfArray(new double[,] { { dx1, dxn } }), dx, divdif, n);
				return; // метод окончен
			}
			// иначе идём дальше

			for (int i = 2; i < n; i++)
			{
				// Interior equations of the clamped spline for the node slopes, with 3 times the
				// weighted divided differences.
				s[0, i - 1] = 3 * (dx[0, i - 1] * divdif[0, i - 2] + dx[0, i - 2] * divdif[0, i - 1]);
			}
			// The end rows use the given derivatives scaled by the adjacent interval width,
			// matching the boundary rows of A.
			s[0, 0] = dx[0, 1] * dx1;
			s[0, n - 1] = dx[0, n - 3] * dxn;

			Matrix<double> dia = dx.Clone();
			dia = dia.Transpose();
			Matrix<double> A = Matrix<double>.Build.Dense(n, 3);
			// The boundary rows hold only a main-diagonal entry, dx[1] at the start and dx[n−3] at
			// the end. For n=3 both are the same interval width.
			SetMatrix(A, new int[] { 0, n - 1 }, new int[] { 1 }, Matrix<double>.Build.DenseOfArray(new double[,] { { dia[1,0] }, { dia[n-3, 0] } }));
			for (int i = 1; i < n - 1; i++)
			{
				SetMatrix(A, new int[] { i }, new int[] { 0, 1, 2 }, Matrix<double>.Build.DenseOfArray(new double[,] { { dia[i-1,0], 2 * (dia[i,0] + dia[i-1,0]), dia[i,0] } }));
			}
			A = spdiags(A, n);

			// Solves for the slopes at every node; the result is transposed back to a 1×n row.
			Matrix<double> b = A.Transpose().Solve(s.Transpose());
			b = b.Transpose(); 

			MakeCoeffMatrix(y, b, dx, divdif, n);
		}

		/// <summary>
		/// Создаёт матрицу коэффицинтов
		/// </summary>
		/// <param name="y"></param>
		/// <param name="s"></param>
		/// <param name="dx"></param>
		/// <param name="divdif"></param>
		/// <param name="n"></param>
		public void MakeCoeffMatrix(Matrix<double> y, Matrix<double> s, Matrix<double> dx, Matrix<double> divdif, int n)
		{
			// b and c are the slope deviations per interval. From them, rows 0..3 get the t³, t²,
			// t and constant coefficients in local coordinates.
			Matrix<double> b = (divdif - s.SubMatrix(0, 1, 0, n - 1)).PointwiseDivide(dx);
			Matrix<double> c = (s.SubMatrix(0, 1, 1, n - 1) - divdif).PointwiseDivide(dx);
			coeff = Matrix<double>.Build.Dense(4, n - 1);
			coeff.SetSubMatrix(0, 0, (c - b).PointwiseDivide(dx));
			coeff.SetSubMatrix(1, 0, 2 * b - c);
			coeff.SetSubMatrix(2, 0, s.SubMatrix(0, 1, 0, n - 1));
			coeff.SetSubMatrix(3, 0, y.SubMatrix(0, 1, 0, n - 1));
		}

		/// <summary>
		/// Puts the entries of x at the given rows and columns of m.
		/// </summary>
		private static void SetMatrix(Matrix<double> m, int[] rows, int[] columns, Matrix<double> x)
		{
			for (int i = 0; i < rows.Length; i++)
				for (int j = 0; j < columns.Length; j++)
					m[rows[i], columns[j]] = x[i, j];
		}

		/// <summary>
		/// Polynomial through values taken at the Chebyshev points of the first kind on [a, b],
		/// cos((2i+1)π/2n), with their barycentric weights.
		/// </summary>
		public static IInterpolation ChebyshevFirstKind(double a, double b, double[] values)
		{
			int n = values.Length;
			double[] nodes = new double[n], weights = new double[n];
			for (int i = 0; i < n; i++)
			{
				double angle = (2 * i + 1) * Math.PI / (2 * n);
				nodes[i] = (a + b) / 2 + (b - a) / 2 * Math.Cos(angle);
				weights[i] = (i % 2 == 0 ? 1 : -1) * Math.Sin(angle);
			}
			return new Barycentric(nodes, values, weights);
		}

		/// <summary>
		/// Polynomial through values taken at the Chebyshev points of the second kind on [a, b],
		/// cos(iπ/(n-1)), with their barycentric weights (halved at the ends).
		/// </summary>
		public static IInterpolation ChebyshevSecondKind(double a, double b, double[] values)
		{
			int n = values.Length;
			double[] nodes = new double[n], weights = new double[n];
			for (int i = 0; i < n; i++)
			{
				nodes[i] = (a + b) / 2 + (b - a) / 2 * Math.Cos(i * Math.PI / (n - 1));
				weights[i] = (i % 2 == 0 ? 1 : -1) * (i == 0 || i == n - 1 ? 0.5 : 1);
			}
			return new Barycentric(nodes, values, weights);
		}

		#region Конвертеры
		
		public void MakeCoefCubicSpline(Cusp[] items, double dx1, double dxn)
		{
			x = Matrix<double>.Build.Dense(1, items.Length);
			Matrix<double> Y = Matrix<double>.Build.Dense(1, items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				x[0, i] = items[i].X;
				Y[0, i] = items[i].Y;
			}
			CalculateCubicCoeff(Y, dx1, dxn);
		}
		#endregion
	}
}
