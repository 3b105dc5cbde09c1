using System;

namespace com.taldaza.Common
{
	/// <summary>
	/// A dense matrix of doubles.
	/// </summary>
	public interface IMatrix
	{
		/// <summary>
		/// Number of rows.
		/// </summary>
		int Rows { get; }

		/// <summary>
		/// Number of columns.
		/// </summary>
		int Columns { get; }

		/// <summary>
		/// Element at a row and a column.
		/// </summary>
		double this[int row, int column] { get; set; }

		/// <summary>
		/// The transposed matrix.
		/// </summary>
		IMatrix Transpose();

		/// <summary>
		/// The product of this matrix with another.
		/// </summary>
		IMatrix Multiply(IMatrix b);

		/// <summary>
		/// The solution X of A*X = B; least squares when A has more rows than columns.
		/// </summary>
		IMatrix Solve(IMatrix b);

		/// <summary>
		/// The inverse of a square matrix.
		/// </summary>
		IMatrix Inverse { get; }
	}

	/// <summary>
	/// Dense matrix of doubles. Internal, so that it does not hide the DirectX Matrix in
	/// files that import both namespaces.
	/// </summary>
	internal class Matrix : IMatrix
	{
		private double[,] _data;

		public int Rows
		{
			get { return _data.GetLength(0); }
		}

		public int Columns
		{
			get { return _data.GetLength(1); }
		}

		public double this[int row, int column]
		{
			get { return _data[row, column]; }
			set { _data[row, column] = value; }
		}

		public Matrix(int rows, int columns)
		{
			_data = new double[rows, columns];
		}

		public IMatrix Transpose()
		{
			Matrix t = new Matrix(Columns, Rows);
			for (int i = 0; i < Rows; i++)
				for (int j = 0; j < Columns; j++)
					t[j, i] = _data[i, j];
			return t;
		}

		public IMatrix Multiply(IMatrix b)
		{
			if (Columns != b.Rows)
				throw new ArgumentException("Matrix dimensions do not agree");

			Matrix c = new Matrix(Rows, b.Columns);
			for (int i = 0; i < Rows; i++)
				for (int j = 0; j < b.Columns; j++)
				{
					double s = 0;
					for (int k = 0; k < Columns; k++)
						s += _data[i, k] * b[k, j];
					c[i, j] = s;
				}
			return c;
		}

		/// <summary>
		/// Gaussian elimination with partial pivoting; a matrix with more rows than columns
		/// is solved through its normal equations (least squares).
		/// </summary>
		public IMatrix Solve(IMatrix b)
		{
			if (Rows != b.Rows)
				throw new ArgumentException("Matrix row dimensions must agree");
			if (Rows > Columns)
			{
				IMatrix t = Transpose();
				return t.Multiply(this).Solve(t.Multiply(b));
			}
			if (Rows != Columns)
				throw new ArgumentException("Matrix has fewer rows than columns");

			int n = Rows;
			int m = b.Columns;
			double[,] a = (double[,])_data.Clone();
			Matrix x = new Matrix(n, m);
			for (int i = 0; i < n; i++)
				for (int j = 0; j < m; j++)
					x[i, j] = b[i, j];

			for (int k = 0; k < n; k++)
			{
				int p = k;
				for (int i = k + 1; i < n; i++)
					if (Math.Abs(a[i, k]) > Math.Abs(a[p, k])) p = i;
				if (a[p, k] == 0)
					throw new InvalidOperationException("Matrix is singular");

				for (int j = 0; j < n; j++) { double s = a[k, j]; a[k, j] = a[p, j]; a[p, j] = s; }
				for (int j = 0; j < m; j++) { double s = x[k, j]; x[k, j] = x[p, j]; x[p, j] = s; }

				for (int i = k + 1; i < n; i++)
				{
					double f = a[i, k] / a[k, k];
					for (int j = k; j < n; j++) a[i, j] -= f * a[k, j];
					for (int j = 0; j < m; j++) x[i, j] -= f * x[k, j];
				}
			}

			for (int k = n - 1; k >= 0; k--)
				for (int j = 0; j < m; j++)
				{
					double s = x[k, j];
					for (int i = k + 1; i < n; i++) s -= a[k, i] * x[i, j];
					x[k, j] = s / a[k, k];
				}
			return x;
		}

		public IMatrix Inverse
		{
			get
			{
				Matrix identity = new Matrix(Rows, Rows);
				for (int i = 0; i < Rows; i++) identity[i, i] = 1;
				return Solve(identity);
			}
		}
	}
}
