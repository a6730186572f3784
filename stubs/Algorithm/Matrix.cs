// Stand-in for Algorithm.Matrix, the matrix class of an outside numerical-methods library that
// can't be had. Only the members QUADATIA.CoordLib calls; the numerics are handed on to
// MathNet.Numerics (dense matrices, LU inverse, SVD).
using MathNet.Numerics.LinearAlgebra;

namespace Algorithm
{
    /// <summary>
    /// A dense matrix of doubles. A reference type: InvertUV and LEquations write their results
    /// into the instances passed in.
    /// </summary>
    public class Matrix
    {
        private Matrix<double> m;

        /// <summary>
        /// Tolerance for InvertUV (see there). 0: every nonzero singular value is inverted, which
        /// the uncentred normal equations of the plane height fit need.
        /// </summary>
        public double Eps = 0;

        /// <summary>1 x 1 zero matrix.</summary>
        public Matrix() : this(1, 1)
        {
        }

        /// <summary>rows x cols zero matrix.</summary>
        public Matrix(int rows, int cols)
        {
            m = Matrix<double>.Build.Dense(rows, cols);
        }

        /// <summary>rows x cols matrix filled from values row by row.</summary>
        public Matrix(int rows, int cols, double[] values)
        {
            m = Matrix<double>.Build.Dense(rows, cols, (i, j) => values[i * cols + j]);
        }

        public Matrix(double[,] values)
        {
            m = Matrix<double>.Build.DenseOfArray(values);
        }

        public Matrix(Matrix other)
        {
            m = other.m.Clone();
            Eps = other.Eps;
        }

        private Matrix(Matrix<double> values)
        {
            m = values;
        }

        /// <summary>Takes over the size and values of other (for results written into instances).</summary>
        internal void SetFrom(Matrix other)
        {
            m = other.m;
        }

        public double this[int row, int col]
        {
            get { return m[row, col]; }
            set { m[row, col] = value; }
        }

        /// <summary>Row-major copy of the values.</summary>
        public double[] GetData()
        {
            return m.ToRowMajorArray();
        }

        public Matrix Transpose()
        {
            return new Matrix(m.Transpose());
        }

        public static Matrix operator +(Matrix a, Matrix b)
        {
            return new Matrix(a.m + b.m);
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return new Matrix(a.m * b.m);
        }

        public static Matrix operator *(Matrix a, double k)
        {
            return new Matrix(a.m * k);
        }

        public int ComputeRankGauss()
        {
            return m.Rank();
        }

        /// <summary>The inverse of this square matrix (this is left unchanged).</summary>
        public Matrix InvertGaussJordan()
        {
            return new Matrix(m.Inverse());
        }

        /// <summary>
        /// Generalized (Moore-Penrose) inverse by singular value decomposition this = u * S * v
        /// (u the left singular vectors, v the transposed right ones). Singular values at or below
        /// eps times the largest are taken as zero. The inverse goes into aplus. False when the
        /// decomposition fails.
        /// </summary>
        public bool InvertUV(Matrix aplus, Matrix u, Matrix v, double eps)
        {
            try
            {
                var svd = m.Svd(true);
                var s = svd.S;
                double tol = eps * (s.Count > 0 ? s[0] : 0.0);
                var sInv = Matrix<double>.Build.Dense(m.ColumnCount, m.RowCount);
                for (int i = 0; i < s.Count; i++)
                {
                    if (s[i] > tol)
                    {
                        sInv[i, i] = 1.0 / s[i];
                    }
                }
                u.m = svd.U;
                v.m = svd.VT;
                aplus.m = svd.VT.Transpose() * sInv * svd.U.Transpose();
                return true;
            }
            catch (MathNet.Numerics.NonConvergenceException)
            {
                return false;
            }
        }
    }
}
