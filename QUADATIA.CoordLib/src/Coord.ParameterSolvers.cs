/*
 * Fits transformation parameters from matched control points by least squares: height corrections,
 * 2D four-parameter similarity transforms and 3D seven-parameter datum shifts. Most solvers fill a
 * row-major design matrix and a right-hand side, then call SolveCholesky, which on success leaves
 * the solved unknowns in the leading entries of the right-hand-side array. The public entry points
 * GetHFixPar, GetFourPar and GetSevenPar reset their output to a default instance and return false
 * when a checked field comes out NaN. The static settings processingmode and helmertformula pick
 * the height-difference sign and the seven-parameter solver. SolveOneTouchSeven chains GetFourPar,
 * SolveSixPar and XtoX_Bursa_False into one fit.
 */
namespace QUADATIA.CoordLib
{
    using System;
    using System.Linq;
    using SevenParameterTransform;

    public partial class Coord
    {
        /// <summary>
        /// Fits a height correction of the chosen model to the first nUsed points and writes it to
        /// par. It returns false when nUsed is outside 1..pXYZArray.Length, when any of the six
        /// checked fields is NaN (par is then reset to a default instance), or when anything
        /// throws. Otherwise it returns true. Only the constant model is solved here. The plane and
        /// curve models go to FitPlaneModel and FitCurveModel, and their RMS, sigma and matrix
        /// outputs land in locals.
        /// </summary>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, HFixEnum Model, ref ZHDHFixPar par)
        {
            bool bResult;
            try
            {
                double dRms = 0.0;
                double dSigma = 0.0;
                Algorithm.Matrix matrix = new Algorithm.Matrix(0, 0);
                int nCols;
                double[] pDesign;
                double[] pRhs;
                double[] pQ;
                int nSolved;
                double dMeanX;
                double dMeanY;
                int i;
                // The bound check keeps the loops and the Take(nUsed) calls inside the array. An
                // empty request gets false before any allocation.
                if ((nUsed > pXYZArray.Length) || (nUsed < 1))
                {
                    bResult = false;
                }
                else
                {
                    nCols = 0;
                    // Sets the column count that sizes pDesign: 1, 3 or 6 for the three models.
                    switch (Model)
                    {
                        case HFixEnum.Constant:
                            nCols = 1;
                            break;

                        case HFixEnum.Pane:
                            nCols = 3;
                            break;

                        case HFixEnum.Curve:
                            nCols = 6;
                            break;
                    }
                    // pDesign is row-major, nUsed rows by nCols columns, so entry (row i, column
                    // c) sits at i * nCols + c.
                    pDesign = new double[nUsed * nCols];
                    pRhs = new double[nUsed];
                    pQ = new double[nUsed * nUsed];
                    nSolved = 0;
                    dMeanX = 0.0;
                    dMeanY = 0.0;
                    for (i = 0; i < nUsed; i++)
                    {
                        dMeanX += pXYZArray[i].X;
                        dMeanY += pXYZArray[i].Y;
                    }
                    dMeanX /= nUsed;
                    dMeanY /= nUsed;
                    switch (Model)
                    {
                        case HFixEnum.Constant:
                            for (i = 0; i < nUsed; i++)
                            {
                                pDesign[i * nCols] = 1.0;
                                // processingmode, a static setting shared across the class, picks
                                // the sign of the observed difference: Z minus H when 0, H minus Z
                                // otherwise, so the offset's sign follows that setting. Example: Z
                                // 12.30 and H 12.00 give +0.30 in mode 0 and -0.30 otherwise.
                                if (processingmode == 0)
                                {
                                    pRhs[i] = pXYZArray[i].Z - pXYZArray[i].H;
                                }
                                else
                                {
                                    pRhs[i] = pXYZArray[i].H - pXYZArray[i].Z;
                                }
                            }
                            // Each row of the design matrix holds only a 1, so the fit reduces to
                            // the average height difference. pRhs is reused as the right-hand
                            // side and then as the solution vector, so its first entry becomes the
                            // offset.
                            nSolved = SolveCholesky(pDesign, nUsed, nCols, pRhs, pQ);
                            // When the solver reports failure, par.Offset keeps whatever value the
                            // caller passed in.
                            if (nSolved != 0)
                            {
                                par.Offset = pRhs[0];
                            }
                            break;

                        case HFixEnum.Pane:
                            // Only the first nUsed points are copied into a new array, so points
                            // past nUsed never reach the fit. The returned parameters replace par
                            // as a whole.
                            par = FitPlaneModel(pXYZArray.Take(nUsed).ToArray(), ref dRms, ref dSigma, ref matrix);
                            break;

                        case HFixEnum.Curve:
                            par = FitCurveModel(pXYZArray.Take(nUsed).ToArray(), ref dRms, ref dSigma, ref matrix);
                            break;
                    }
                    // A NaN in any checked field marks a failed fit, so the caller gets a default
                    // instance rather than NaN values in these fields.
                    if (((double.IsNaN(par.Offset) || double.IsNaN(par.Factor1)) || (double.IsNaN(par.Factor2) || double.IsNaN(par.Factor3))) || (double.IsNaN(par.Factor4) || double.IsNaN(par.Factor5)))
                    {
                        par = new ZHDHFixPar();
                        bResult = false;
                    }
                    else
                    {
                        bResult = true;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from the fit are reported as false, and par may then hold whatever
                // was assigned before the throw.
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Fits a tilted plane to the height differences H minus Z: an offset plus slopes in X and
        /// Y, measured from the centroid of the first nUsed points. Returns false for an
        /// out-of-range nUsed or a failed solve.
        /// </summary>
        private static bool SolveTgoHeightFix(QUADATIACalusH[] pXYZArray, int nUsed, ref TgoHorizontalFixPar par)
        {
            bool bResult;
            int nCols;
            double[] pDesign;
            double[] pRhs;
            double[] pQ;
            int nSolved;
            double dMeanX;
            double dMeanY;
            int i;
            if ((nUsed > pXYZArray.Length) || (nUsed < 1))
            {
                bResult = false;
            }
            else
            {
                nCols = 3;
                pDesign = new double[nUsed * nCols];
                pRhs = new double[nUsed];
                pQ = new double[nUsed * nUsed];
                nSolved = 0;
                dMeanX = 0.0;
                dMeanY = 0.0;
                for (i = 0; i < nUsed; i++)
                {
                    dMeanX += pXYZArray[i].X;
                    dMeanY += pXYZArray[i].Y;
                }
                dMeanX /= nUsed;
                dMeanY /= nUsed;
                // Centering X and Y on their means makes both slope columns sum to zero, so they
                // are orthogonal to the offset column of ones. Example: X values 100 and 102 have
                // mean 101 and enter the matrix as -1 and 1.
                for (i = 0; i < nUsed; i++)
                {
                    pDesign[i * nCols] = 1.0;
                    pDesign[(i * nCols) + 1] = pXYZArray[i].X - dMeanX;
                    pDesign[(i * nCols) + 2] = pXYZArray[i].Y - dMeanY;
                    pRhs[i] = pXYZArray[i].H - pXYZArray[i].Z;
                }
                nSolved = SolveCholesky(pDesign, nUsed, nCols, pRhs, pQ);
                if (nSolved != 0)
                {
                    par.Height = pRhs[0];
                    // The slopes are stored multiplied by 1e6, so a solved slope of 0.0000025 per
                    // unit is stored as 2.5. Northing and Easting receive the centroid that the
                    // slopes were measured from.
                    par.ScaleB = pRhs[1] * 1000000.0;
                    par.ScaleL = pRhs[2] * 1000000.0;
                    par.Northing = dMeanX;
                    par.Easting = dMeanY;
                }
                // False when the solver reports failure, in which case par keeps its previous
                // values.
                bResult = (nSolved != 0);
            }
            return bResult;
        }

        /// <summary>
        /// Fits the same offset-plus-slope model as SolveTgoHeightFix, but around the mean X and Y
        /// snapped to a grid, and stores the negated solution without rescaling. nUsed is not
        /// range-checked here, so the caller must pass a value in 1..pXYZArray.Length. Latitude and
        /// Longitude are written before the solve and stay set even when it returns false.
        /// </summary>
        private static bool SolveFreeHeightFix(QUADATIACalusH[] pXYZArray, int nUsed, ref QUADATIAFreeHFixPar par)
        {
            int nCols;
            double[] pDesign;
            double[] pRhs;
            double[] pQ;
            int nSolved;
            double dSumX = 0.0;
            double dSumY = 0.0;
            for (int i = 0; i < nUsed; i++)
            {
                dSumX += pXYZArray[i].X;
                dSumY += pXYZArray[i].Y;
            }
            // The mean is multiplied by 10800/π, rounded, and multiplied back by π/10800. This
            // snaps a non-negative mean to the nearest multiple of π/10800, while for negative
            // values the int cast truncates toward zero after the 0.5 is added. Example: a mean of
            // 0.0005 gives 1.719, then 2.219, then 2, so Latitude is 2π/10800, about 0.000582.
            par.Latitude = ((int) (((dSumX * 3437.7467707849396) / nUsed) + 0.5)) * Math.PI / 10800.0;
            par.Longitude = ((int) (((dSumY * 3437.7467707849396) / nUsed) + 0.5)) * Math.PI / 10800.0;
            nCols = 3;
            pDesign = new double[nUsed * nCols];
            pRhs = new double[nUsed];
            pQ = new double[nUsed * nUsed];
            for (int j = 0; j < nUsed; j++)
            {
                pDesign[j * nCols] = 1.0;
                // The slope columns are measured from the snapped point rather than the exact
                // centroid. They are only roughly centered, and the offset is the height
                // difference at that snapped point.
                pDesign[(j * nCols) + 1] = pXYZArray[j].X - par.Latitude;
                pDesign[(j * nCols) + 2] = pXYZArray[j].Y - par.Longitude;
                pRhs[j] = pXYZArray[j].H - pXYZArray[j].Z;
            }
            nSolved = SolveCholesky(pDesign, nUsed, nCols, pRhs, pQ);
            if (nSolved != 0)
            {
                // The three values are negated, so Height is Z minus H at the snapped point.
                // Unlike SolveTgoHeightFix, the slopes are not multiplied by 1e6.
                par.Height = -pRhs[0];
                par.ScaleB = -pRhs[1];
                par.ScaleL = -pRhs[2];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fits a 2D similarity transform (shift DX and DY, angle T and scale K) that takes the
        /// source points SX, SY onto the destination points DX, DY. Angle and scale come in closed
        /// form from centered coordinates, and the shift is then solved by least squares on the
        /// original coordinates. It needs at least two points and returns false for fewer, for a
        /// degenerate set, or when a field ends up NaN; in that last case fPar is reset to a
        /// default instance.
        /// </summary>
        public static bool GetFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFourPar fPar)
        {
            bool bResult;
            if (nNum < 2)
            {
                bResult = false;
            }
            else
            {
                // fourArray holds the centered copies. pFourArray itself is left unchanged and is
                // read again below for the shift.
                QUADATIACalusFour[] fourArray = new QUADATIACalusFour[nNum];
                double dMeanDY = 0.0;
                double dMeanDX = 0.0;
                double dMeanSY = 0.0;
                double dMeanSX = 0.0;
                for (int j = 0; j < nNum; j++)
                {
                    dMeanSX += pFourArray[j].SX;
                    dMeanSY += pFourArray[j].SY;
                    dMeanDX += pFourArray[j].DX;
                    dMeanDY += pFourArray[j].DY;
                }
                dMeanSX /= nNum;
                dMeanSY /= nNum;
                dMeanDX /= nNum;
                dMeanDY /= nNum;
                // Subtracting the centroids removes translation, so the sums below depend only on
                // rotation and scale.
                for (int k = 0; k < nNum; k++)
                {
                    fourArray[k].SX = pFourArray[k].SX - dMeanSX;
                    fourArray[k].SY = pFourArray[k].SY - dMeanSY;
                    fourArray[k].DX = pFourArray[k].DX - dMeanDX;
                    fourArray[k].DY = pFourArray[k].DY - dMeanDY;
                }
                double dSin = 0.0;
                double dCos = 0.0;
                double dSpread = 0.0;
                double dSumSYSY = 0.0;
                double dSumSXSX = 0.0;
                double dSumSYDY = 0.0;
                double dSumSXDX = 0.0;
                double dSumSYDX = 0.0;
                double dSumDYSX = 0.0;
                for (int i = 0; i < nNum; i++)
                {
                    dSumDYSX += fourArray[i].DY * fourArray[i].SX;
                    dSumSYDX += fourArray[i].SY * fourArray[i].DX;
                    dSumSXDX += fourArray[i].SX * fourArray[i].DX;
                    dSumSYDY += fourArray[i].SY * fourArray[i].DY;
                    dSumSXSX += fourArray[i].SX * fourArray[i].SX;
                    dSumSYSY += fourArray[i].SY * fourArray[i].SY;
                }
                // dSin is the sine-like sum and dCos the cosine-like sum. T is atan2 of the two,
                // and K is their length over the spread of the source points. For example, sums of
                // (0, 2) with a spread of 1 give T = 0 and K = 2.
                dSin = dSumDYSX - dSumSYDX;
                dCos = dSumSXDX + dSumSYDY;
                dSpread = dSumSXSX + dSumSYSY;
                // If the source or the destination points coincide, this returns false without
                // touching fPar. A quarter turn (cosine term exactly zero) is solved below.
                if (((dSin == 0.0) && (dCos == 0.0)) || (dSpread == 0.0))
                {
                    bResult = false;
                }
                else
                {
                    double dT = Math.Atan2(dSin, dCos);
                    double dK = Math.Sqrt((dSin * dSin) + (dCos * dCos)) / dSpread;
                    // a is the design matrix of 2·nNum rows by 2 columns, stored row-major. Point
                    // m fills rows 2m and 2m+1 with [1, 0] and [0, 1], so entry (row r, column c)
                    // sits at r * 2 + c.
                    double[] a = new double[(nNum * 2) * 2];
                    double[] rhs = new double[nNum * 2];
                    double[] q = new double[((nNum * 2) * 2) * (nNum * 2)];
                    for (int m = 0; m < nNum; m++)
                    {
                        int nRow = 0;
                        a[(m * 4) + (nRow * 2)] = 1.0;
                        a[((m * 4) + 1) + (nRow * 2)] = 0.0;
                        nRow++;
                        a[(m * 4) + (nRow * 2)] = 0.0;
                        a[((m * 4) + 1) + (nRow * 2)] = 1.0;
                        // Each right-hand side is the destination minus the source rotated by T
                        // and scaled by K, so the solved shift is the average of these residuals.
                        // Example: source (1, 0) to destination (0, 1) with T = π/2 and K = 1
                        // gives 0 - 1·cos(π/2) + 0 ≈ 0 and 1 - 0 - 1·sin(π/2) = 0.
                        rhs[m * 2] = ((pFourArray[m].DX - (pFourArray[m].SX * Math.Cos(dT) * dK)) + (pFourArray[m].SY * Math.Sin(dT) * dK));
                        rhs[(m * 2) + 1] = ((pFourArray[m].DY - (pFourArray[m].SY * Math.Cos(dT) * dK)) - (pFourArray[m].SX * Math.Sin(dT) * dK));
                    }
                    int nSolved = SolveCholesky(a, nNum * 2, 2, rhs, q);
                    if (nSolved != 0)
                    {
                        // On success the first two entries of rhs hold the solved shift. On
                        // failure fPar keeps its previous values, and the NaN check below decides
                        // the result.
                        fPar.DX = rhs[0];
                        fPar.DY = rhs[1];
                        fPar.T = dT;
                        fPar.K = dK;
                    }
                    if ((double.IsNaN(fPar.DX) || double.IsNaN(fPar.DY)) || (double.IsNaN(fPar.T) || double.IsNaN(fPar.K)))
                    {
                        fPar = new QUADATIAFourPar();
                        bResult = false;
                    }
                    else
                    {
                        bResult = true;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Computes the same closed-form angle and scale as GetFourPar, but stores the shift as the
        /// difference between the destination and source centroids, with the source centroid in X0
        /// and Y0. It returns false for fewer than two points or a degenerate set. Otherwise it
        /// returns true, even when the solve reports failure and leaves fPar unchanged.
        /// </summary>
        private static bool SolveTgoFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref ZHDTGOFourPar fPar)
        {
            bool bResult;
            if (nNum < 2)
            {
                bResult = false;
            }
            else
            {
                QUADATIACalusFour[] fourArray = new QUADATIACalusFour[nNum];
                double dMeanDY = 0.0;
                double dMeanDX = 0.0;
                double dMeanSY = 0.0;
                double dMeanSX = 0.0;
                for (int j = 0; j < nNum; j++)
                {
                    dMeanSX += pFourArray[j].SX;
                    dMeanSY += pFourArray[j].SY;
                    dMeanDX += pFourArray[j].DX;
                    dMeanDY += pFourArray[j].DY;
                }
                dMeanSX /= nNum;
                dMeanSY /= nNum;
                dMeanDX /= nNum;
                dMeanDY /= nNum;
                for (int k = 0; k < nNum; k++)
                {
                    fourArray[k].SX = pFourArray[k].SX - dMeanSX;
                    fourArray[k].SY = pFourArray[k].SY - dMeanSY;
                    fourArray[k].DX = pFourArray[k].DX - dMeanDX;
                    fourArray[k].DY = pFourArray[k].DY - dMeanDY;
                }
                double dSin = 0.0;
                double dCos = 0.0;
                double dSpread = 0.0;
                double dSumSYSY = 0.0;
                double dSumSXSX = 0.0;
                double dSumSYDY = 0.0;
                double dSumSXDX = 0.0;
                double dSumSYDX = 0.0;
                double dSumDYSX = 0.0;
                for (int i = 0; i < nNum; i++)
                {
                    dSumDYSX += fourArray[i].DY * fourArray[i].SX;
                    dSumSYDX += fourArray[i].SY * fourArray[i].DX;
                    dSumSXDX += fourArray[i].SX * fourArray[i].DX;
                    dSumSYDY += fourArray[i].SY * fourArray[i].DY;
                    dSumSXSX += fourArray[i].SX * fourArray[i].SX;
                    dSumSYSY += fourArray[i].SY * fourArray[i].SY;
                }
                dSin = dSumDYSX - dSumSYDX;
                dCos = dSumSXDX + dSumSYDY;
                dSpread = dSumSXSX + dSumSYSY;
                if (((dSin == 0.0) && (dCos == 0.0)) || (dSpread == 0.0))
                {
                    bResult = false;
                }
                else
                {
                    double dT = Math.Atan2(dSin, dCos);
                    double dK = Math.Sqrt((dSin * dSin) + (dCos * dCos)) / dSpread;
                    double[] a = new double[(nNum * 2) * 2];
                    double[] rhs = new double[nNum * 2];
                    double[] q = new double[((nNum * 2) * 2) * (nNum * 2)];
                    for (int m = 0; m < nNum; m++)
                    {
                        int nRow = 0;
                        a[(m * 4) + (nRow * 2)] = 1.0;
                        a[((m * 4) + 1) + (nRow * 2)] = 0.0;
                        nRow++;
                        a[(m * 4) + (nRow * 2)] = 0.0;
                        a[((m * 4) + 1) + (nRow * 2)] = 1.0;
                        rhs[m * 2] = ((pFourArray[m].DX - (pFourArray[m].SX * Math.Cos(dT) * dK)) + (pFourArray[m].SY * Math.Sin(dT) * dK));
                        rhs[(m * 2) + 1] = ((pFourArray[m].DY - (pFourArray[m].SY * Math.Cos(dT) * dK)) - (pFourArray[m].SX * Math.Sin(dT) * dK));
                    }
                    int nSolved = SolveCholesky(a, nNum * 2, 2, rhs, q);
                    if (nSolved != 0)
                    {
                        // Example: a source centroid of (100, 200) and a destination centroid of
                        // (103, 198) give DX = 3, DY = -2, X0 = 100 and Y0 = 200.
                        fPar.DX = dMeanDX - dMeanSX;
                        fPar.DY = dMeanDY - dMeanSY;
                        fPar.T = dT;
                        fPar.K = dK;
                        fPar.X0 = dMeanSX;
                        fPar.Y0 = dMeanSY;
                    }
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Stores the destination centroid in DX and DY, the negated source centroid in X0 and Y0,
        /// and then the closed-form angle and scale. It needs at least two points, and past that it
        /// always returns true. For a degenerate set, T and K keep their previous values while the
        /// centroids are already written.
        /// </summary>
        private static bool SolveFreeFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFreeFourPar fPar)
        {
            if (nNum < 2)
            {
                return false;
            }
            QUADATIACalusFour[] fourArray = new QUADATIACalusFour[nNum];
            double dMeanDY = 0.0;
            double dMeanDX = 0.0;
            double dMeanSY = 0.0;
            double dMeanSX = 0.0;
            for (int j = 0; j < nNum; j++)
            {
                dMeanSX += pFourArray[j].SX;
                dMeanSY += pFourArray[j].SY;
                dMeanDX += pFourArray[j].DX;
                dMeanDY += pFourArray[j].DY;
            }
            dMeanSX /= nNum;
            dMeanSY /= nNum;
            dMeanDX /= nNum;
            dMeanDY /= nNum;
            // X0 and Y0 take the negated source centroid, the opposite sign from SolveTgoFourPar,
            // while DX and DY take the destination centroid itself rather than a difference.
            fPar.DX = dMeanDX;
            fPar.DY = dMeanDY;
            fPar.X0 = -dMeanSX;
            fPar.Y0 = -dMeanSY;
            for (int k = 0; k < nNum; k++)
            {
                fourArray[k].SX = pFourArray[k].SX - dMeanSX;
                fourArray[k].SY = pFourArray[k].SY - dMeanSY;
                fourArray[k].DX = pFourArray[k].DX - dMeanDX;
                fourArray[k].DY = pFourArray[k].DY - dMeanDY;
            }
            double dSin = 0.0;
            double dCos = 0.0;
            double dSpread = 0.0;
            double dSumSYSY = 0.0;
            double dSumSXSX = 0.0;
            double dSumSYDY = 0.0;
            double dSumSXDX = 0.0;
            double dSumSYDX = 0.0;
            double dSumDYSX = 0.0;
            for (int i = 0; i < nNum; i++)
            {
                dSumDYSX += fourArray[i].DY * fourArray[i].SX;
                dSumSYDX += fourArray[i].SY * fourArray[i].DX;
                dSumSXDX += fourArray[i].SX * fourArray[i].DX;
                dSumSYDY += fourArray[i].SY * fourArray[i].DY;
                dSumSXSX += fourArray[i].SX * fourArray[i].SX;
                dSumSYSY += fourArray[i].SY * fourArray[i].SY;
            }
            dSin = dSumDYSX - dSumSYDX;
            dCos = dSumSXDX + dSumSYDY;
            dSpread = dSumSXSX + dSumSYSY;
            // This is the inverse of the guard in GetFourPar: T and K are set only when the sums
            // give a usable angle and the source points are spread out.
            if (((dSin != 0.0) || (dCos != 0.0)) && (dSpread != 0.0))
            {
                double dT = Math.Atan2(dSin, dCos);
                double dK = Math.Sqrt((dSin * dSin) + (dCos * dCos)) / dSpread;
                fPar.T = dT;
                fPar.K = dK;
            }
            return true;
        }

        /// <summary>
        /// Builds source and destination point sets for the chosen seven-parameter method and
        /// solves them. The source is the geodetic B, L, H on the ellipsoid given by sa and sf. The
        /// destination comes from the grid x, y, h, taken back to geodetic coordinates on the
        /// ellipsoid da, df through projection nModel and par. ConvertEnum.None solves nothing and
        /// returns false.
        /// </summary>
        public static bool GetSevenPar(QUADATIACalusSeven[] pSevenArray, ConvertEnum nConvert, ProjectionEnum nModel, QUADATIAProjPars par, double sa, double sf, double da, double df, ref QUADATIASevenPar sevenPar)
        {
            // nNum is the full array length, because there is no separate count argument, so every
            // element of pSevenArray is used.
            int nNum = pSevenArray.GetLength(0);
            bool bResult = false;
            switch (nConvert)
            {
                case ConvertEnum.None:
                    break;

                case ConvertEnum.Bursa:
                {
                    SpatialPoint[] sArray = new SpatialPoint[nNum];
                    SpatialPoint[] dArray = new SpatialPoint[nNum];
                    // dX, dY and dZ first receive the source Cartesian coordinates, then XyToBlh
                    // reuses them for the destination latitude and longitude. The source values
                    // must therefore be copied into sArray before that call.
                    for (int i = 0; i < nNum; i++)
                    {
                        double dX = 0.0;
                        double dY = 0.0;
                        double dZ = 0.0;
                        double dX2 = 0.0;
                        double dY2 = 0.0;
                        double dZ2 = 0.0;
                        BlhToXyz(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref dX, ref dY, ref dZ);
                        sArray[i].X = dX;
                        sArray[i].Y = dY;
                        sArray[i].Z = dZ;
                        double h = 0.0;
                        XyToBlh(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h, ref dX, ref dY, ref h, true, true);
                        BlhToXyz(da, df, dX, dY, pSevenArray[i].h, ref dX2, ref dY2, ref dZ2);
                        dArray[i].X = dX2;
                        dArray[i].Y = dY2;
                        dArray[i].Z = dZ2;
                    }
                    // helmertformula, a static setting shared across the class, chooses between
                    // two paths. SevenParameterSolver's result counts as success subject only to
                    // the NaN test below; the other path is the linearized least-squares fit in
                    // GetSevenPar_Bursa.
                    if (helmertformula == 1)
                    {
                        sevenPar = new SevenParameterSolver(sArray, dArray).Solve();
                        bResult = true;
                    }
                    else
                    {
                        bResult = GetSevenPar_Bursa(nNum, sArray, dArray, ref sevenPar);
                    }
                    break;
                }
                case ConvertEnum.Onetouch:
                    // One-touch works from the grid and geodetic values directly, so no Cartesian
                    // arrays are built for it.
                    bResult = SolveOneTouchSeven(pSevenArray, nNum, nModel, sa, sf, da, df, par, ref sevenPar);
                    break;

                case ConvertEnum.Modensky:
                {
                    SpatialPoint[] sPlanearray = new SpatialPoint[nNum];
                    SpatialPoint[] dPlanearray = new SpatialPoint[nNum];
                    for (int j = 0; j < nNum; j++)
                    {
                        double dX = 0.0;
                        double dY = 0.0;
                        double dZ = 0.0;
                        double dX2 = 0.0;
                        double dY2 = 0.0;
                        double dZ2 = 0.0;
                        BlhToXyz(sa, sf, pSevenArray[j].B, pSevenArray[j].L, pSevenArray[j].H, ref dX, ref dY, ref dZ);
                        sPlanearray[j].X = dX;
                        sPlanearray[j].Y = dY;
                        sPlanearray[j].Z = dZ;
                        // Here XyToBlh writes its height straight into pSevenArray[j].h, so the
                        // caller's array is changed, and BlhToXyz on the next line uses that
                        // returned height.
                        XyToBlh(nModel, da, df, par, pSevenArray[j].x, pSevenArray[j].y, pSevenArray[j].h, ref dX, ref dY, ref pSevenArray[j].h, true, true);
                        BlhToXyz(da, df, dX, dY, pSevenArray[j].h, ref dX2, ref dY2, ref dZ2);
                        dPlanearray[j].X = dX2;
                        dPlanearray[j].Y = dY2;
                        dPlanearray[j].Z = dZ2;
                    }
                    bResult = SolveModenskySeven(nNum, sPlanearray, dPlanearray, ref sevenPar);
                    break;
                }
            }
            // A NaN in any of the seven parameters marks a failed fit, whichever branch ran.
            if ((double.IsNaN(sevenPar.TranslationX) || double.IsNaN(sevenPar.TranslationY)) || ((double.IsNaN(sevenPar.TranslationZ) || double.IsNaN(sevenPar.RotationX)) || (double.IsNaN(sevenPar.RotationY) || double.IsNaN(sevenPar.RotationZ))) || double.IsNaN(sevenPar.Scale))
            {
                bResult = false;
                sevenPar = new QUADATIASevenPar();
            }
            return bResult;
        }

        /// <summary>
        /// Fits the seven parameters in stages. It projects each B, L to the grid and fits a 2D
        /// similarity from the projected points to the local grid points to get an angle. It passes
        /// the local points through FourParamXYTransform with the negated angle, no shift and unit
        /// scale, then fits six parameters between those points and the projected points. A mean
        /// height misfit above 0.02 is folded into TranslationZ. It needs at least three points,
        /// and past that it returns true whatever GetFourPar and SolveSixPar report.
        /// </summary>
        private static bool SolveOneTouchSeven(QUADATIACalusSeven[] SevenArray, int m, ProjectionEnum ProjModel, double sa, double sf, double da, double df, QUADATIAProjPars ProjPar, ref QUADATIASevenPar SevenPar)
        {
            bool bResult;
            if (m < 3)
            {
                bResult = false;
            }
            else
            {
                SpatialPoint[] pt = new SpatialPoint[m];
                SpatialPoint[] ptLocal = new SpatialPoint[m];
                QUADATIACalusFour[] curvearray = new QUADATIACalusFour[m];
                double dH = 0.0;
                for (int i = 0; i < m; i++)
                {
                    double dx = 0.0;
                    double dy = 0.0;
                    Btox(ProjModel, sa, sf, ProjPar, SevenArray[i].B, SevenArray[i].L, ref dH, ref dx, ref dy, true, true);
                    curvearray[i].SX = dx;
                    curvearray[i].SY = dy;
                    curvearray[i].DX = SevenArray[i].x;
                    curvearray[i].DY = SevenArray[i].y;
                    pt[i].X = dx;
                    pt[i].Y = dy;
                    // pt pairs each projected grid position with the ellipsoidal height H. ptLocal
                    // holds the local x, y and h. pt is both the destination of the six-parameter
                    // fit and the input to the height check.
                    pt[i].Z = SevenArray[i].H;
                    ptLocal[i].X = SevenArray[i].x;
                    ptLocal[i].Y = SevenArray[i].y;
                    ptLocal[i].Z = SevenArray[i].h;
                }
                QUADATIAFourPar fPar = new QUADATIAFourPar();
                GetFourPar(curvearray, m, ref fPar);
                // Only the angle T of the 2D fit is carried forward; its shift and scale are not
                // copied into SevenPar.
                double dRotation = -fPar.T;
                SpatialPoint[] xyzsArray = new SpatialPoint[m];
                for (int j = 0; j < m; j++)
                {
                    double dx = curvearray[j].DX;
                    double dy = curvearray[j].DY;
                    FourParamXYTransform(new QUADATIAFourPar { DX = 0.0, DY = 0.0, T = dRotation, K = 1.0 }, ref dx, ref dy);
                    xyzsArray[j].X = dx;
                    xyzsArray[j].Y = dy;
                    xyzsArray[j].Z = SevenArray[j].h;
                }
                // The rotated local points are the source and the projected points the destination
                // here. SolveSixPar leaves RotationZ at 0, and the next line sets it to the fitted
                // angle T.
                SolveSixPar(m, xyzsArray, pt, ref SevenPar);
                SevenPar.RotationZ = -dRotation;
                double dSumDZ = 0.0;
                // Each projected point is run through XtoX_Bursa_False with the fitted parameters,
                // and the resulting Z is compared with the local height of the same point.
                for (int k = 0; k < m; k++)
                {
                    double dX = pt[k].X;
                    double dY = pt[k].Y;
                    double dZ = pt[k].Z;
                    XtoX_Bursa_False(SevenPar, ref dX, ref dY, ref dZ);
                    double dDZ = dZ - ptLocal[k].Z;
                    dSumDZ += dDZ;
                }
                // Example: differences of 0.03 and 0.05 average 0.04, which exceeds 0.02 and is
                // added to TranslationZ. An average of 0.01 leaves it unchanged.
                if (Math.Abs(dSumDZ / m) > 0.02)
                {
                    SevenPar.TranslationZ += dSumDZ / m;
                }
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Linear Bursa model. Each point gives three rows over the seven unknowns [TX, TY, TZ, rX,
        /// rY, rZ, scale], with 21 entries per point. Three points are the minimum for 9
        /// equations.
        /// </summary>
        public static bool GetSevenPar_Bursa(int nNum, SpatialPoint[] pXYZSArray, SpatialPoint[] pXYZDArray, ref QUADATIASevenPar fPar)
        {
            bool bResult;
            if (nNum < 3)
            {
                bResult = false;
            }
            else
            {
                // rhs holds the nNum·3 coordinate differences on input and the seven solved values
                // in its first entries on output.
                double[] a = new double[(nNum * 3) * 7];
                double[] rhs = new double[nNum * 3];
                double[] q = new double[(nNum * 3) * (nNum * 3)];
                // The rows for each point are X [1, 0, 0, 0, -Z, Y, X], Y [0, 1, 0, Z, 0, -X, Y]
                // and Z [0, 0, 1, -Y, X, 0, Z]. Destination minus source is thus modeled as a
                // shift, plus small rotations of the source, plus scale times the source. Entry
                // (row r, column c) sits at r * 7 + c.
                for (int i = 0; i < nNum; i++)
                {
                    int nRow = 0;
                    a[(i * 21) + (nRow * 7)] = 1.0;
                    a[(i * 21) + 1 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 2 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 3 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 4 + (nRow * 7)] = -pXYZSArray[i].Z;
                    a[(i * 21) + 5 + (nRow * 7)] = pXYZSArray[i].Y;
                    a[(i * 21) + 6 + (nRow * 7)] = pXYZSArray[i].X;
                    nRow++;
                    a[(i * 21) + (nRow * 7)] = 0.0;
                    a[(i * 21) + 1 + (nRow * 7)] = 1.0;
                    a[(i * 21) + 2 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 3 + (nRow * 7)] = pXYZSArray[i].Z;
                    a[(i * 21) + 4 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 5 + (nRow * 7)] = -pXYZSArray[i].X;
                    a[(i * 21) + 6 + (nRow * 7)] = pXYZSArray[i].Y;
                    nRow++;
                    a[(i * 21) + (nRow * 7)] = 0.0;
                    a[(i * 21) + 1 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 2 + (nRow * 7)] = 1.0;
                    a[(i * 21) + 3 + (nRow * 7)] = -pXYZSArray[i].Y;
                    a[(i * 21) + 4 + (nRow * 7)] = pXYZSArray[i].X;
                    a[(i * 21) + 5 + (nRow * 7)] = 0.0;
                    a[(i * 21) + 6 + (nRow * 7)] = pXYZSArray[i].Z;
                    rhs[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
                    rhs[(i * 3) + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                    rhs[(i * 3) + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
                }
                int nSolved = SolveCholesky(a, nNum * 3, 7, rhs, q);
                if (nSolved != 0)
                {
                    fPar.TranslationX = rhs[0];
                    fPar.TranslationY = rhs[1];
                    fPar.TranslationZ = rhs[2];
                    fPar.RotationX = rhs[3];
                    fPar.RotationY = rhs[4];
                    fPar.RotationZ = rhs[5];
                    // Scale is stored multiplied by 1e6, so a solved 0.0000035 becomes 3.5. The
                    // rotations are stored in the units the solve returns.
                    fPar.Scale = rhs[6] * 1000000.0;
                }
                // False when the solver reports failure.
                bResult = (nSolved != 0);
            }
            return bResult;
        }

        /// <summary>
        /// Fits only a 3D shift. The design is an identity block per point, so, as with the
        /// constant height fit, the solve yields the mean of the coordinate differences. Example:
        /// differences of (1, 2, 3) and (3, 4, 5) give a shift of (2, 3, 4). On success the
        /// rotations and scale are set to 0. There is no point-count check, and the method returns
        /// true whether or not the solve succeeds.
        /// </summary>
        private static bool SolveModenskySeven(int nNum, SpatialPoint[] pXYZSArray, SpatialPoint[] pXYZDArray, ref QUADATIASevenPar fPar)
        {
            double[] a = new double[(nNum * 3) * 3];
            double[] rhs = new double[nNum * 3];
            double[] q = new double[(nNum * 3) * (nNum * 3)];
            for (int i = 0; i < nNum; i++)
            {
                int nRow = 0;
                a[(i * 9) + (nRow * 3)] = 1.0;
                a[((i * 9) + 1) + (nRow * 3)] = 0.0;
                a[((i * 9) + 2) + (nRow * 3)] = 0.0;
                nRow++;
                a[(i * 9) + (nRow * 3)] = 0.0;
                a[((i * 9) + 1) + (nRow * 3)] = 1.0;
                a[((i * 9) + 2) + (nRow * 3)] = 0.0;
                nRow++;
                a[(i * 9) + (nRow * 3)] = 0.0;
                a[((i * 9) + 1) + (nRow * 3)] = 0.0;
                a[((i * 9) + 2) + (nRow * 3)] = 1.0;
                rhs[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
                rhs[(i * 3) + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                rhs[(i * 3) + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
            }
            int nSolved = SolveCholesky(a, nNum * 3, 3, rhs, q);
            if (nSolved != 0)
            {
                fPar.TranslationX = rhs[0];
                fPar.TranslationY = rhs[1];
                fPar.TranslationZ = rhs[2];
                fPar.RotationX = 0.0;
                fPar.RotationY = 0.0;
                fPar.RotationZ = 0.0;
                fPar.Scale = 0.0;
            }
            return true;
        }

        /// <summary>
        /// Like the Bursa matrix with the Z rotation column dropped. There are 6 columns and 18 entries
        /// per point. RotationZ is forced to 0 so the caller can supply it.
        /// </summary>
        private static bool SolveSixPar(int nNum, SpatialPoint[] xyzsArray, SpatialPoint[] xyzdArray, ref QUADATIASevenPar fPar)
        {
            if (nNum < 3)
            {
                return false;
            }
            double[] a = new double[(nNum * 3) * 6];
            double[] rhs = new double[nNum * 3];
            double[] q = new double[(nNum * 3) * (nNum * 3)];
            // The rows for each point are X [1, 0, 0, 0, -Z, X], Y [0, 1, 0, Z, 0, Y] and Z [0, 0,
            // 1, -Y, X, Z], so entry (row r, column c) sits at r * 6 + c. Scale moves to column 5,
            // so rhs[5] is the scale term.
            for (int i = 0; i < nNum; i++)
            {
                int nRow = 0;
                a[(i * 18) + (nRow * 6)] = 1.0;
                a[((i * 18) + 1) + (nRow * 6)] = 0.0;
                a[((i * 18) + 2) + (nRow * 6)] = 0.0;
                a[((i * 18) + 3) + (nRow * 6)] = 0.0;
                a[((i * 18) + 4) + (nRow * 6)] = -xyzsArray[i].Z;
                a[((i * 18) + 5) + (nRow * 6)] = xyzsArray[i].X;
                nRow++;
                a[(i * 18) + (nRow * 6)] = 0.0;
                a[((i * 18) + 1) + (nRow * 6)] = 1.0;
                a[((i * 18) + 2) + (nRow * 6)] = 0.0;
                a[((i * 18) + 3) + (nRow * 6)] = xyzsArray[i].Z;
                a[((i * 18) + 4) + (nRow * 6)] = 0.0;
                a[((i * 18) + 5) + (nRow * 6)] = xyzsArray[i].Y;
                nRow++;
                a[(i * 18) + (nRow * 6)] = 0.0;
                a[((i * 18) + 1) + (nRow * 6)] = 0.0;
                a[((i * 18) + 2) + (nRow * 6)] = 1.0;
                a[((i * 18) + 3) + (nRow * 6)] = -xyzsArray[i].Y;
                a[((i * 18) + 4) + (nRow * 6)] = xyzsArray[i].X;
                a[((i * 18) + 5) + (nRow * 6)] = xyzsArray[i].Z;
                rhs[i * 3] = xyzdArray[i].X - xyzsArray[i].X;
                rhs[(i * 3) + 1] = xyzdArray[i].Y - xyzsArray[i].Y;
                rhs[(i * 3) + 2] = xyzdArray[i].Z - xyzsArray[i].Z;
            }
            int nSolved = SolveCholesky(a, nNum * 3, 6, rhs, q);
            if (nSolved != 0)
            {
                fPar.TranslationX = rhs[0];
                fPar.TranslationY = rhs[1];
                fPar.TranslationZ = rhs[2];
                fPar.RotationX = rhs[3];
                fPar.RotationY = rhs[4];
                fPar.RotationZ = 0.0;
                // Scale is stored multiplied by 1e6, as in GetSevenPar_Bursa.
                fPar.Scale = rhs[5] * 1000000.0;
            }
            // With at least three points this returns true even if the solve fails and leaves fPar
            // unchanged.
            return true;
        }
    }
}
