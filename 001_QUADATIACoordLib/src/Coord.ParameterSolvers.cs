namespace QUADATIA.CoordLib
{
    using System;
    using System.Linq;
    using SevenParameterTransform;

    public partial class Coord
    {
        /// <summary>
        /// Fits a height correction between H and Z over the first nUsed points, using the chosen
        /// surface model. Returns false on bad count, NaN results or any exception.
        /// </summary>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, HFixEnum Model, ref ZHDHFixPar par)
        {
            bool flag3;
            try
            {
                double num = 0.0;
                double num2 = 0.0;
                Algorithm.Matrix matrix = new Algorithm.Matrix(0, 0);
                int num5;
                double[] numArray;
                double[] numArray2;
                double[] numArray3;
                int num6;
                int num7;
                int num8;
                double num9;
                double num10;
                int num11;
                // nUsed must be between 1 and the array length. Only the first nUsed entries are
                // used, and any extra entries are ignored.
                if ((nUsed > pXYZArray.Length) || (nUsed < 1))
                {
                    flag3 = false;
                }
                else
                {
                    num5 = 0;
                    // Column count of the design matrix. Constant uses 1, plane uses 3 and curve
                    // uses 6. Any other enum value leaves it at 0, the arrays end up empty, and
                    // par is left as passed in.
                    switch (Model)
                    {
                        case HFixEnum.Constant:
                            num5 = 1;
                            break;

                        case HFixEnum.Pane:
                            num5 = 3;
                            break;

                        case HFixEnum.Curve:
                            num5 = 6;
                            break;
                    }
                    numArray = new double[nUsed * num5];
                    numArray2 = new double[nUsed];
                    numArray3 = new double[nUsed * nUsed];
                    num6 = nUsed;
                    num7 = num5;
                    num8 = 0;
                    num9 = 0.0;
                    num10 = 0.0;
                    // These centroid sums are computed for every model, but only the plane and
                    // curve helpers could use them, and they receive their own arguments.
                    for (num11 = 0; num11 < nUsed; num11++)
                    {
                        num9 += pXYZArray[num11].X;
                        num10 += pXYZArray[num11].Y;
                    }
                    num9 /= nUsed;
                    num10 /= nUsed;
                    switch (Model)
                    {
                        case HFixEnum.Constant:
                            for (num11 = 0; num11 < nUsed; num11++)
                            {
                                numArray[num11 * num5] = 1.0;
                                // The sign of the offset depends on the class-level
                                // processingmode. 0 gives Z minus H, and any other value gives H
                                // minus Z.
                                if (processingmode == 0)
                                {
                                    numArray2[num11] = pXYZArray[num11].Z - pXYZArray[num11].H;
                                }
                                else
                                {
                                    numArray2[num11] = pXYZArray[num11].H - pXYZArray[num11].Z;
                                }
                            }
                            // Each row of the design matrix holds only a 1, so the fit reduces to
                            // the average height difference. numArray2 is reused as the right-hand
                            // side and then as the solution vector, so its first entry becomes the
                            // offset.
                            num8 = SolveCholesky(numArray, num6, num7, numArray2, numArray3);
                            if (num8 != 0)
                            {
                                par.Offset = numArray2[0];
                            }
                            break;

                        case HFixEnum.Pane:
                            par = FitPlaneModel(pXYZArray.Take(nUsed).ToArray(), ref num, ref num2, ref matrix);
                            break;

                        case HFixEnum.Curve:
                            par = FitCurveModel(pXYZArray.Take(nUsed).ToArray(), ref num, ref num2, ref matrix);
                            break;
                    }
                    // Factors that this model never assigns keep whatever value par had on entry,
                    // so a caller passing a par containing NaN gets false even from the constant
                    // model.
                    if (((double.IsNaN(par.Offset) || double.IsNaN(par.Factor1)) || (double.IsNaN(par.Factor2) || double.IsNaN(par.Factor3))) || (double.IsNaN(par.Factor4) || double.IsNaN(par.Factor5)))
                    {
                        // On failure par is reset to default values, so callers never see a
                        // partial result.
                        par = new ZHDHFixPar();
                        flag3 = false;
                    }
                    else
                    {
                        flag3 = true;
                    }
                }
            }
            catch (Exception)
            {
                flag3 = false;
            }
            return flag3;
        }

        /// <summary>
        /// Fits a tilted plane of H minus Z about the XY centroid. The centroid is stored as the
        /// reference point so the tilt terms stay small and well conditioned.
        /// </summary>
        private static bool SolveTgoHeightFix(QUADATIACalusH[] pXYZArray, int nUsed, ref TgoHorizontalFixPar par)
        {
            bool flag3;
            int num5;
            double[] numArray;
            double[] numArray2;
            double[] numArray3;
            int num6;
            int num7;
            int num8;
            double num9;
            double num10;
            int num11;
            if ((nUsed > pXYZArray.Length) || (nUsed < 1))
            {
                flag3 = false;
            }
            else
            {
                num5 = 3;
                numArray = new double[nUsed * num5];
                numArray2 = new double[nUsed];
                numArray3 = new double[nUsed * nUsed];
                num6 = nUsed;
                num7 = num5;
                num8 = 0;
                num9 = 0.0;
                num10 = 0.0;
                for (num11 = 0; num11 < nUsed; num11++)
                {
                    num9 += pXYZArray[num11].X;
                    num10 += pXYZArray[num11].Y;
                }
                num9 /= nUsed;
                num10 /= nUsed;
                for (num11 = 0; num11 < nUsed; num11++)
                {
                    // Row layout is [1, dX, dY] with coordinates relative to the centroid. With
                    // one point at the centroid, both slope columns are 0.
                    numArray[num11 * num5] = 1.0;
                    numArray[(num11 * num5) + 1] = pXYZArray[num11].X - num9;
                    numArray[(num11 * num5) + 2] = pXYZArray[num11].Y - num10;
                    numArray2[num11] = pXYZArray[num11].H - pXYZArray[num11].Z;
                }
                num8 = SolveCholesky(numArray, num6, num7, numArray2, numArray3);
                if (num8 != 0)
                {
                    par.Height = numArray2[0];
                    // Slopes are stored scaled by 1e6. For example, a slope of 0.000002 per unit
                    // becomes 2.
                    par.ScaleB = numArray2[1] * 1000000.0;
                    par.ScaleL = numArray2[2] * 1000000.0;
                    par.Northing = num9;
                    par.Easting = num10;
                }
                // False when the solver reports failure, in which case par keeps its previous
                // values.
                flag3 = (num8 != 0);
            }
            return flag3;
        }

        /// <summary>
        /// Same plane fit as above, but the reference point is the mean X and Y rounded to whole
        /// units of 1/10800 of pi. With the radian-to-arc-minute factor, this rounds to the nearest
        /// arc minute. For example, a mean of 0.5236 rad, about 1800.0 minutes, becomes 1800
        /// minutes, which is 0.5235988 rad.
        /// </summary>
        private static bool SolveFreeHeightFix(QUADATIACalusH[] pXYZArray, int nUsed, ref QUADATIAFreeHFixPar par)
        {
            // There is no check on nUsed here, so nUsed = 0 divides by zero before the solver is
            // reached.
            int num4;
            double[] numArray;
            double[] numArray2;
            double[] numArray3;
            int num5;
            double num6 = 0.0;
            double num7 = 0.0;
            for (int i = 0; i < nUsed; i++)
            {
                num6 += pXYZArray[i].X;
                num7 += pXYZArray[i].Y;
            }
            par.Latitude = ((int) (((num6 * 3437.7467707849396) / ((double) nUsed)) + 0.5)) * 3.1415926535897931 / 10800.0;
            par.Longitude = ((int) (((num7 * 3437.7467707849396) / ((double) nUsed)) + 0.5)) * 3.1415926535897931 / 10800.0;
            num4 = 3;
            numArray = new double[nUsed * num4];
            numArray2 = new double[nUsed];
            numArray3 = new double[nUsed * nUsed];
            for (int j = 0; j < nUsed; j++)
            {
                numArray[j * num4] = 1.0;
                numArray[(j * num4) + 1] = pXYZArray[j].X - par.Latitude;
                numArray[(j * num4) + 2] = pXYZArray[j].Y - par.Longitude;
                numArray2[j] = pXYZArray[j].H - pXYZArray[j].Z;
            }
            num5 = SolveCholesky(numArray, nUsed, num4, numArray2, numArray3);
            if (num5 != 0)
            {
                // All three results are negated, so this parameter set describes Z minus H rather
                // than H minus Z.
                par.Height = -numArray2[0];
                par.ScaleB = -numArray2[1];
                par.ScaleL = -numArray2[2];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fits a 2-D similarity transform of (SX, SY) to (DX, DY): a rotation T, a scale K and a
        /// shift. At least two point pairs are needed.
        /// </summary>
        public static bool GetFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFourPar fPar)
        {
            bool flag4;
            int num = nNum;
            if (num < 2)
            {
                flag4 = false;
            }
            else
            {
                QUADATIACalusFour[] fourArray = new QUADATIACalusFour[nNum];
                double num3 = 0.0;
                double num4 = 0.0;
                double num5 = 0.0;
                double num6 = 0.0;
                for (int j = 0; j < num; j++)
                {
                    num6 += pFourArray[j].SX;
                    num5 += pFourArray[j].SY;
                    num4 += pFourArray[j].DX;
                    num3 += pFourArray[j].DY;
                }
                num6 /= num;
                num5 /= num;
                num4 /= num;
                num3 /= num;
                // Centering both point sets on their means removes the shift, so the rotation and
                // scale come from the centered cross products alone.
                for (int k = 0; k < num; k++)
                {
                    fourArray[k].SX = pFourArray[k].SX - num6;
                    fourArray[k].SY = pFourArray[k].SY - num5;
                    fourArray[k].DX = pFourArray[k].DX - num4;
                    fourArray[k].DY = pFourArray[k].DY - num3;
                }
                double num8 = 0.0;
                double num9 = 0.0;
                double num10 = 0.0;
                double num11 = 0.0;
                double num12 = 0.0;
                double num13 = 0.0;
                double num14 = 0.0;
                double num15 = 0.0;
                double num16 = 0.0;
                for (int i = 0; i < num; i++)
                {
                    num16 += fourArray[i].DY * fourArray[i].SX;
                    num15 += fourArray[i].SY * fourArray[i].DX;
                    num14 += fourArray[i].SX * fourArray[i].DX;
                    num13 += fourArray[i].SY * fourArray[i].DY;
                    num12 += fourArray[i].SX * fourArray[i].SX;
                    num11 += fourArray[i].SY * fourArray[i].SY;
                }
                // num8 is the sine-like sum and num9 the cosine-like sum. T is atan2 of the two,
                // and K is their length over the spread of the source points. For example, sums of
                // (0, 2) with a spread of 1 give T = 0 and K = 2.
                num8 = num16 - num15;
                num9 = num14 + num13;
                num10 = num12 + num11;
                // If the source or the destination points coincide, this returns false without
                // touching fPar. A quarter turn (cosine term exactly zero) is solved below.
                if (((num8 == 0.0) && (num9 == 0.0)) || (num10 == 0.0))
                {
                    flag4 = false;
                }
                else
                {
                    double num17 = Math.Atan2(num8, num9);
                    double num18 = Math.Sqrt((num8 * num8) + (num9 * num9)) / num10;
                    // The design matrix is two rows per point, identity in the shift columns.
                    // Solving then averages the residual shifts once T and K are fixed.
                    double[] a = new double[(num * 2) * 2];
                    double[] angle = new double[num * 2];
                    double[] coef = new double[((num * 2) * 2) * (num * 2)];
                    for (int m = 0; m < num; m++)
                    {
                        int num22 = 0;
                        a[(m * 4) + (num22 * 2)] = 1.0;
                        a[((m * 4) + 1) + (num22 * 2)] = 0.0;
                        num22++;
                        a[(m * 4) + (num22 * 2)] = 0.0;
                        a[((m * 4) + 1) + (num22 * 2)] = 1.0;
                        // Residual shift for each point: the destination minus the source, rotated
                        // by T and scaled by K, using the uncentered coordinates.
                        angle[m * 2] = ((pFourArray[m].DX - (pFourArray[m].SX * Math.Cos(num17) * num18)) + (pFourArray[m].SY * Math.Sin(num17) * num18));
                        angle[(m * 2) + 1] = ((pFourArray[m].DY - (pFourArray[m].SY * Math.Cos(num17) * num18)) - (pFourArray[m].SX * Math.Sin(num17) * num18));
                    }
                    int num23 = num * 2;
                    int num24 = 2;
                    int num25 = SolveCholesky(a, num23, num24, angle, coef);
                    if (num25 != 0)
                    {
                        fPar.DX = angle[0];
                        fPar.DY = angle[1];
                        fPar.T = num17;
                        fPar.K = num18;
                    }
                    // When the solver fails, fPar keeps its old values and only the NaN check can
                    // reject them.
                    if ((double.IsNaN(fPar.DX) || double.IsNaN(fPar.DY)) || (double.IsNaN(fPar.T) || double.IsNaN(fPar.K)))
                    {
                        fPar = new QUADATIAFourPar();
                        flag4 = false;
                    }
                    else
                    {
                        flag4 = true;
                    }
                }
            }
            return flag4;
        }

        /// <summary>
        /// Same rotation and scale fit as GetFourPar. The shift is stored as the difference of the
        /// two centroids, and the source centroid is stored as the rotation origin X0, Y0. The
        /// residual solve here does not feed any output.
        /// </summary>
        private static bool SolveTgoFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref ZHDTGOFourPar fPar)
        {
            bool flag3;
            int num = nNum;
            if (num < 2)
            {
                flag3 = false;
            }
            else
            {
                QUADATIACalusFour[] fourArray = new QUADATIACalusFour[nNum];
                double num3 = 0.0;
                double num4 = 0.0;
                double num5 = 0.0;
                double num6 = 0.0;
                for (int j = 0; j < num; j++)
                {
                    num6 += pFourArray[j].SX;
                    num5 += pFourArray[j].SY;
                    num4 += pFourArray[j].DX;
                    num3 += pFourArray[j].DY;
                }
                num6 /= num;
                num5 /= num;
                num4 /= num;
                num3 /= num;
                for (int k = 0; k < num; k++)
                {
                    fourArray[k].SX = pFourArray[k].SX - num6;
                    fourArray[k].SY = pFourArray[k].SY - num5;
                    fourArray[k].DX = pFourArray[k].DX - num4;
                    fourArray[k].DY = pFourArray[k].DY - num3;
                }
                double num8 = 0.0;
                double num9 = 0.0;
                double num10 = 0.0;
                double num11 = 0.0;
                double num12 = 0.0;
                double num13 = 0.0;
                double num14 = 0.0;
                double num15 = 0.0;
                double num16 = 0.0;
                for (int i = 0; i < num; i++)
                {
                    num16 += fourArray[i].DY * fourArray[i].SX;
                    num15 += fourArray[i].SY * fourArray[i].DX;
                    num14 += fourArray[i].SX * fourArray[i].DX;
                    num13 += fourArray[i].SY * fourArray[i].DY;
                    num12 += fourArray[i].SX * fourArray[i].SX;
                    num11 += fourArray[i].SY * fourArray[i].SY;
                }
                num8 = num16 - num15;
                num9 = num14 + num13;
                num10 = num12 + num11;
                if (((num8 == 0.0) && (num9 == 0.0)) || (num10 == 0.0))
                {
                    flag3 = false;
                }
                else
                {
                    double num17 = Math.Atan2(num8, num9);
                    double num18 = Math.Sqrt((num8 * num8) + (num9 * num9)) / num10;
                    double[] a = new double[(num * 2) * 2];
                    double[] angle = new double[num * 2];
                    double[] coef = new double[((num * 2) * 2) * (num * 2)];
                    for (int m = 0; m < num; m++)
                    {
                        int num22 = 0;
                        a[(m * 4) + (num22 * 2)] = 1.0;
                        a[((m * 4) + 1) + (num22 * 2)] = 0.0;
                        num22++;
                        a[(m * 4) + (num22 * 2)] = 0.0;
                        a[((m * 4) + 1) + (num22 * 2)] = 1.0;
                        angle[m * 2] = ((pFourArray[m].DX - (pFourArray[m].SX * Math.Cos(num17) * num18)) + (pFourArray[m].SY * Math.Sin(num17) * num18));
                        angle[(m * 2) + 1] = ((pFourArray[m].DY - (pFourArray[m].SY * Math.Cos(num17) * num18)) - (pFourArray[m].SX * Math.Sin(num17) * num18));
                    }
                    int num23 = num * 2;
                    int num24 = 2;
                    int num25 = SolveCholesky(a, num23, num24, angle, coef);
                    if (num25 != 0)
                    {
                        fPar.DX = num4 - num6;
                        fPar.DY = num3 - num5;
                        fPar.T = num17;
                        fPar.K = num18;
                        fPar.X0 = num6;
                        fPar.Y0 = num5;
                    }
                    flag3 = true;
                }
            }
            return flag3;
        }

        /// <summary>
        /// Like SolveTgoFourPar, but with no least-squares step. The shift is the destination
        /// centroid and the origin is the negated source centroid. Degenerate point sets leave T
        /// and K unchanged, and the method still returns true.
        /// </summary>
        private static bool SolveFreeFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFreeFourPar fPar)
        {
            int num = nNum;
            if (num < 2)
            {
                return false;
            }
            QUADATIACalusFour[] fourArray = new QUADATIACalusFour[nNum];
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = 0.0;
            double num6 = 0.0;
            for (int j = 0; j < num; j++)
            {
                num6 += pFourArray[j].SX;
                num5 += pFourArray[j].SY;
                num4 += pFourArray[j].DX;
                num3 += pFourArray[j].DY;
            }
            num6 /= num;
            num5 /= num;
            num4 /= num;
            num3 /= num;
            fPar.DX = num4;
            fPar.DY = num3;
            fPar.X0 = -num6;
            fPar.Y0 = -num5;
            for (int k = 0; k < num; k++)
            {
                fourArray[k].SX = pFourArray[k].SX - num6;
                fourArray[k].SY = pFourArray[k].SY - num5;
                fourArray[k].DX = pFourArray[k].DX - num4;
                fourArray[k].DY = pFourArray[k].DY - num3;
            }
            double num8 = 0.0;
            double num9 = 0.0;
            double num10 = 0.0;
            double num11 = 0.0;
            double num12 = 0.0;
            double num13 = 0.0;
            double num14 = 0.0;
            double num15 = 0.0;
            double num16 = 0.0;
            for (int i = 0; i < num; i++)
            {
                num16 += fourArray[i].DY * fourArray[i].SX;
                num15 += fourArray[i].SY * fourArray[i].DX;
                num14 += fourArray[i].SX * fourArray[i].DX;
                num13 += fourArray[i].SY * fourArray[i].DY;
                num12 += fourArray[i].SX * fourArray[i].SX;
                num11 += fourArray[i].SY * fourArray[i].SY;
            }
            num8 = num16 - num15;
            num9 = num14 + num13;
            num10 = num12 + num11;
            if (((num8 != 0.0) || (num9 != 0.0)) && (num10 != 0.0))
            {
                double num17 = Math.Atan2(num8, num9);
                double num18 = Math.Sqrt((num8 * num8) + (num9 * num9)) / num10;
                fPar.T = num17;
                fPar.K = num18;
            }
            return true;
        }

        /// <summary>
        /// Builds spatial point pairs for the requested method and solves the datum parameters.
        /// ConvertEnum.None leaves sevenPar untouched and returns false unless NaN handling fires.
        /// </summary>
        public static bool GetSevenPar(QUADATIACalusSeven[] pSevenArray, ConvertEnum nConvert, ProjectionEnum nModel, QUADATIAProjPars par, double sa, double sf, double da, double df, ref QUADATIASevenPar sevenPar)
        {
            int num = pSevenArray.GetLength(0);
            bool flag = false;
            switch (nConvert)
            {
                case ConvertEnum.None:
                    break;

                case ConvertEnum.Bursa:
                {
                    SpatialPoint[] sArray = new SpatialPoint[num];
                    SpatialPoint[] dArray = new SpatialPoint[num];
                    for (int i = 0; i < num; i++)
                    {
                        double num4 = 0.0;
                        double num5 = 0.0;
                        double num6 = 0.0;
                        double num7 = 0.0;
                        double num8 = 0.0;
                        double num9 = 0.0;
                        BlhToXyz(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref num4, ref num5, ref num6);
                        sArray[i].X = num4;
                        sArray[i].Y = num5;
                        sArray[i].Z = num6;
                        double h = 0.0;
                        // Destination points start as projected x, y with height h. They are taken
                        // back to geodetic B, L on the da/df ellipsoid and then to Cartesian XYZ,
                        // so that both sets are in the same XYZ frame.
                        XyToBlh(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h, ref num4, ref num5, ref h, true, true);
                        BlhToXyz(da, df, num4, num5, pSevenArray[i].h, ref num7, ref num8, ref num9);
                        dArray[i].X = num7;
                        dArray[i].Y = num8;
                        dArray[i].Z = num9;
                    }
                    // The class-level helmertformula flag chooses the external solver, whose
                    // result is always treated as success.
                    if (helmertformula == 1)
                    {
                        sevenPar = new SevenParameterSolver(sArray, dArray).Solve();
                        flag = true;
                    }
                    else
                    {
                        flag = GetSevenPar_Bursa(num, sArray, dArray, ref sevenPar);
                    }
                    break;
                }
                case ConvertEnum.Onetouch:
                    flag = SolveOneTouchSeven(pSevenArray, num, nModel, sa, sf, da, df, par, ref sevenPar);
                    break;

                case ConvertEnum.Modensky:
                {
                    SpatialPoint[] sPlanearray = new SpatialPoint[num];
                    SpatialPoint[] dPlanearray = new SpatialPoint[num];
                    for (int j = 0; j < num; j++)
                    {
                        double num13 = 0.0;
                        double num14 = 0.0;
                        double num15 = 0.0;
                        double num16 = 0.0;
                        double num17 = 0.0;
                        double ygh = 0.0;
                        BlhToXyz(sa, sf, pSevenArray[j].B, pSevenArray[j].L, pSevenArray[j].H, ref num13, ref num14, ref num15);
                        sPlanearray[j].X = num13;
                        sPlanearray[j].Y = num14;
                        sPlanearray[j].Z = num15;
                        // Unlike the Bursa branch, this writes the height output of XyToBlh back
                        // into the caller's array element h. The following BlhToXyz then uses that
                        // updated value.
                        XyToBlh(nModel, da, df, par, pSevenArray[j].x, pSevenArray[j].y, pSevenArray[j].h, ref num13, ref num14, ref pSevenArray[j].h, true, true);
                        BlhToXyz(da, df, num13, num14, pSevenArray[j].h, ref num16, ref num17, ref ygh);
                        dPlanearray[j].X = num16;
                        dPlanearray[j].Y = num17;
                        dPlanearray[j].Z = ygh;
                    }
                    flag = SolveModenskySeven(num, sPlanearray, dPlanearray, ref sevenPar);
                    break;
                }
            }
            if ((double.IsNaN(sevenPar.TranslationX) || double.IsNaN(sevenPar.TranslationY)) || ((double.IsNaN(sevenPar.TranslationZ) || double.IsNaN(sevenPar.RotationX)) || (double.IsNaN(sevenPar.RotationY) || double.IsNaN(sevenPar.RotationZ))) || double.IsNaN(sevenPar.Scale))
            {
                flag = false;
                sevenPar = new QUADATIASevenPar();
            }
            return flag;
        }

        /// <summary>
        /// Solves in projected coordinates. It first removes the planar rotation found by a
        /// four-parameter fit, then fits six parameters in three dimensions, and finally puts that
        /// rotation back as RotationZ.
        /// </summary>
        private static bool SolveOneTouchSeven(QUADATIACalusSeven[] SevenArray, int m, ProjectionEnum ProjModel, double sa, double sf, double da, double df, QUADATIAProjPars ProjPar, ref QUADATIASevenPar SevenPar)
        {
            bool flag3;
            if (m < 3)
            {
                flag3 = false;
            }
            else
            {
                SpatialPoint[] pt = new SpatialPoint[m];
                SpatialPoint[] array = new SpatialPoint[m];
                QUADATIACalusFour[] curvearray = new QUADATIACalusFour[m];
                double angle = 0.0;
                for (int i = 0; i < m; i++)
                {
                    double num3 = 0.0;
                    double num4 = 0.0;
                    Btox(ProjModel, sa, sf, ProjPar, SevenArray[i].B, SevenArray[i].L, ref angle, ref num3, ref num4, true, true);
                    curvearray[i].SX = num3;
                    curvearray[i].SY = num4;
                    curvearray[i].DX = SevenArray[i].x;
                    curvearray[i].DY = SevenArray[i].y;
                    pt[i].X = num3;
                    pt[i].Y = num4;
                    pt[i].Z = SevenArray[i].H;
                    array[i].X = SevenArray[i].x;
                    array[i].Y = SevenArray[i].y;
                    array[i].Z = SevenArray[i].h;
                }
                QUADATIAFourPar fPar = new QUADATIAFourPar();
                // The result of GetFourPar is ignored. If it fails or exits early, fPar stays at
                // default values, T is 0, and no rotation is removed.
                GetFourPar(curvearray, m, ref fPar);
                double num6 = -fPar.T;
                SpatialPoint[] xyzsArray = new SpatialPoint[m];
                for (int j = 0; j < m; j++)
                {
                    double num7 = curvearray[j].DX;
                    double num8 = curvearray[j].DY;
                    FourParamXYTransform(new QUADATIAFourPar { DX = 0.0, DY = 0.0, T = num6, K = 1.0 }, ref num7, ref num8);
                    xyzsArray[j].X = num7;
                    xyzsArray[j].Y = num8;
                    xyzsArray[j].Z = SevenArray[j].h;
                }
                SolveSixPar(m, xyzsArray, pt, ref SevenPar);
                SevenPar.RotationZ = -num6;
                double num13 = 0.0;
                for (int k = 0; k < m; k++)
                {
                    double num15 = pt[k].X;
                    double num16 = pt[k].Y;
                    double num17 = pt[k].Z;
                    XtoX_Bursa_False(SevenPar, ref num15, ref num16, ref num17);
                    double num19 = num17 - array[k].Z;
                    num13 += num19;
                }
                // Mean vertical residuals larger than 0.02 are folded into TranslationZ. Smaller
                // residuals are left as they are.
                if (Math.Abs((double) (num13 / ((double) m))) > 0.02)
                {
                    SevenPar.TranslationZ += num13 / ((double) m);
                }
                flag3 = true;
            }
            return flag3;
        }

        /// <summary>
        /// Linear Bursa model. Each point gives three rows over the seven unknowns [TX, TY, TZ, rX,
        /// rY, rZ, scale], with 0x15 = 21 entries per point. Three points are the minimum for 9
        /// equations.
        /// </summary>
        public static bool GetSevenPar_Bursa(int nNum, SpatialPoint[] pXYZSArray, SpatialPoint[] pXYZDArray, ref QUADATIASevenPar fPar)
        {
            bool flag3;
            int num = nNum;
            if (num < 3)
            {
                flag3 = false;
            }
            else
            {
                double[] a = new double[(num * 3) * 7];
                double[] angle = new double[num * 3];
                double[] coef = new double[(num * 3) * (num * 3)];
                for (int i = 0; i < num; i++)
                {
                    int num5 = 0;
                    a[(i * 0x15) + (num5 * 7)] = 1.0;
                    a[(i * 0x15) + 1 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 2 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 3 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 4 + (num5 * 7)] = -pXYZSArray[i].Z;
                    a[(i * 0x15) + 5 + (num5 * 7)] = pXYZSArray[i].Y;
                    a[(i * 0x15) + 6 + (num5 * 7)] = pXYZSArray[i].X;
                    num5++;
                    a[(i * 0x15) + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 1 + (num5 * 7)] = 1.0;
                    a[(i * 0x15) + 2 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 3 + (num5 * 7)] = pXYZSArray[i].Z;
                    a[(i * 0x15) + 4 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 5 + (num5 * 7)] = -pXYZSArray[i].X;
                    a[(i * 0x15) + 6 + (num5 * 7)] = pXYZSArray[i].Y;
                    num5++;
                    a[(i * 0x15) + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 1 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 2 + (num5 * 7)] = 1.0;
                    a[(i * 0x15) + 3 + (num5 * 7)] = -pXYZSArray[i].Y;
                    a[(i * 0x15) + 4 + (num5 * 7)] = pXYZSArray[i].X;
                    a[(i * 0x15) + 5 + (num5 * 7)] = 0.0;
                    a[(i * 0x15) + 6 + (num5 * 7)] = pXYZSArray[i].Z;
                    angle[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
                    angle[(i * 3) + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                    angle[(i * 3) + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
                }
                int num6 = num * 3;
                int num7 = 7;
                int num8 = SolveCholesky(a, num6, num7, angle, coef);
                if (num8 != 0)
                {
                    fPar.TranslationX = angle[0];
                    fPar.TranslationY = angle[1];
                    fPar.TranslationZ = angle[2];
                    fPar.RotationX = angle[3];
                    fPar.RotationY = angle[4];
                    fPar.RotationZ = angle[5];
                    // The scale is returned in parts per million. For example, a solved value of
                    // 3e-6 becomes 3.
                    fPar.Scale = angle[6] * 1000000.0;
                }
                // False when the solver reports failure.
                flag3 = (num8 != 0);
            }
            return flag3;
        }

        /// <summary>
        /// Fits translation only. Rotations and scale are set to zero, and there is no minimum
        /// point count.
        /// </summary>
        private static bool SolveModenskySeven(int nNum, SpatialPoint[] pXYZSArray, SpatialPoint[] pXYZDArray, ref QUADATIASevenPar fPar)
        {
            int num = nNum;
            double[] a = new double[(num * 3) * 3];
            double[] angle = new double[num * 3];
            double[] coef = new double[(num * 3) * (num * 3)];
            for (int i = 0; i < num; i++)
            {
                int num4 = 0;
                a[(i * 9) + (num4 * 3)] = 1.0;
                a[((i * 9) + 1) + (num4 * 3)] = 0.0;
                a[((i * 9) + 2) + (num4 * 3)] = 0.0;
                num4++;
                a[(i * 9) + (num4 * 3)] = 0.0;
                a[((i * 9) + 1) + (num4 * 3)] = 1.0;
                a[((i * 9) + 2) + (num4 * 3)] = 0.0;
                num4++;
                a[(i * 9) + (num4 * 3)] = 0.0;
                a[((i * 9) + 1) + (num4 * 3)] = 0.0;
                a[((i * 9) + 2) + (num4 * 3)] = 1.0;
                angle[i * 3] = pXYZDArray[i].X - pXYZSArray[i].X;
                angle[(i * 3) + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                angle[(i * 3) + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
            }
            int num5 = num * 3;
            int num6 = 3;
            int num7 = SolveCholesky(a, num5, num6, angle, coef);
            if (num7 != 0)
            {
                fPar.TranslationX = angle[0];
                fPar.TranslationY = angle[1];
                fPar.TranslationZ = angle[2];
                fPar.RotationX = 0.0;
                fPar.RotationY = 0.0;
                fPar.RotationZ = 0.0;
                fPar.Scale = 0.0;
            }
            return true;
        }

        /// <summary>
        /// Like the Bursa matrix with the Z rotation column dropped. There are 6 columns and 0x12 =
        /// 18 entries per point. RotationZ is forced to 0 so the caller can supply it.
        /// </summary>
        private static bool SolveSixPar(int nNum, SpatialPoint[] xyzsArray, SpatialPoint[] xyzdArray, ref QUADATIASevenPar fPar)
        {
            int num = nNum;
            if (num < 3)
            {
                return false;
            }
            double[] a = new double[(num * 3) * 6];
            double[] angle = new double[num * 3];
            double[] coef = new double[(num * 3) * (num * 3)];
            for (int i = 0; i < num; i++)
            {
                int num4 = 0;
                a[(i * 0x12) + (num4 * 6)] = 1.0;
                a[((i * 0x12) + 1) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 2) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 3) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 4) + (num4 * 6)] = -xyzsArray[i].Z;
                a[((i * 0x12) + 5) + (num4 * 6)] = xyzsArray[i].X;
                num4++;
                a[(i * 0x12) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 1) + (num4 * 6)] = 1.0;
                a[((i * 0x12) + 2) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 3) + (num4 * 6)] = xyzsArray[i].Z;
                a[((i * 0x12) + 4) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 5) + (num4 * 6)] = xyzsArray[i].Y;
                num4++;
                a[(i * 0x12) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 1) + (num4 * 6)] = 0.0;
                a[((i * 0x12) + 2) + (num4 * 6)] = 1.0;
                a[((i * 0x12) + 3) + (num4 * 6)] = -xyzsArray[i].Y;
                a[((i * 0x12) + 4) + (num4 * 6)] = xyzsArray[i].X;
                a[((i * 0x12) + 5) + (num4 * 6)] = xyzsArray[i].Z;
                angle[i * 3] = xyzdArray[i].X - xyzsArray[i].X;
                angle[(i * 3) + 1] = xyzdArray[i].Y - xyzsArray[i].Y;
                angle[(i * 3) + 2] = xyzdArray[i].Z - xyzsArray[i].Z;
            }
            int num5 = num * 3;
            int num6 = 6;
            int num7 = SolveCholesky(a, num5, num6, angle, coef);
            if (num7 != 0)
            {
                fPar.TranslationX = angle[0];
                fPar.TranslationY = angle[1];
                fPar.TranslationZ = angle[2];
                fPar.RotationX = angle[3];
                fPar.RotationY = angle[4];
                fPar.RotationZ = 0.0;
                fPar.Scale = angle[5] * 1000000.0;
            }
            return true;
        }
    }
}
