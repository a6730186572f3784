// Stand-in for Algorithm.LEquations, the linear-equation solver of an outside numerical-methods
// library that can't be had. Only the members QUADATIA.CoordLib calls; the numerics go through
// Matrix.InvertUV (MathNet.Numerics SVD).
namespace Algorithm
{
    /// <summary>
    /// The system coefficients * x = constants.
    /// </summary>
    public class LEquations
    {
        private Matrix coefficients;
        private Matrix constants;

        public LEquations(Matrix coefficients, Matrix constants)
        {
            this.coefficients = coefficients;
            this.constants = constants;
        }

        /// <summary>
        /// Least-squares (minimum-norm) solution through the generalized inverse of the
        /// coefficients: result = aplus * constants, with aplus, u and v as Matrix.InvertUV gives
        /// them. False when the inverse can't be formed.
        /// </summary>
        public bool GetRootsetGinv(Matrix result, Matrix aplus, Matrix u, Matrix v, double eps)
        {
            if (!coefficients.InvertUV(aplus, u, v, eps))
            {
                return false;
            }
            Matrix x = aplus * constants;
            result.SetFrom(x);
            return true;
        }
    }
}
