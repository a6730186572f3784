/*
 * Converts between projected plane coordinates with height (x, y, h) and geodetic latitude,
 * longitude and height (B, L, H) under one QUADATIADatumPar. BlhToXyh runs forward: an optional
 * B/L grid shift, or a projection with an optional datum step (Cartesian seven-parameter or
 * polynomial regression), then a plane correction and a height correction, and last the
 * second-region XY grid and the height grid. XyhToBlh runs those steps in reverse order, undoing
 * the XY grid and plane correction before projecting back and undoing the datum step. Both methods
 * write the class-wide IsEncrypted and may write Model and FilePath on the grid descriptors in
 * datumPar. The remaining helpers pad strings by Encoding.Default byte width, solve linear systems
 * by full-pivot Gauss–Jordan elimination and iterate latitude from an isometric parameter.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标转换类。
    /// </summary>
    public partial class Coord
    {
        /// <summary>
        /// 平面坐标反算大地坐标。
        /// </summary>
        /// <param name="datumPar">基准参数。</param>
        /// <param name="tempPar">标准参数。</param>
        /// <param name="x">平面坐标x。</param>
        /// <param name="y">平面坐标y。</param>
        /// <param name="h">高程。</param>
        /// <param name="B">纬度。</param>
        /// <param name="L">经度。</param>
        /// <param name="H">大地高。</param>
        public static void XyhToBlh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h, ref double B, ref double L, ref double H)
        {
            // Set to true only when the B/L grid path below runs. All plane, datum and
            // height-correction steps are then skipped, and only the final height-grid correction
            // can still change H.
            bool bIsGridFromXy = false;
            // Copies the datum's encryption flag into the class-wide static IsEncrypted before any
            // conversion routine is called.
            IsEncrypted = datumPar.IsEncrypted;

            double X84, Y84, Z84;
            // Zeroed because C# requires ref arguments to be definitely assigned before the calls
            // that fill them.
            X84 = 0; Y84 = 0; Z84 = 0;
            // -1 means no simple height correction was made. In mode 0 under a datum the correction
            // is taken after the datum step, and a height of exactly -1.0 is treated as unset.
            double dFixH = -1;

            // Keeps the input plane coordinates before any grid or plane step changes x and y.
            // Outside processingmode 0, the simple and eight-parameter height corrections are
            // evaluated at this point.
            double saveX = x;
            double saveY = y;
            // If no branch below writes H, the output height equals the input height.
            H = h;

            //第二区域格网XY改正
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                // FilePath is not set in this method, so the file that pXYGrid2 already points to
                // must exist for the correction to run.
                if (datumPar.XYGridFile2 != "" )
                {
                    if (System.IO.File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double gx, gy, dx, dy;
                        // gx, gy will hold a first estimate of the point before the grid shift was
                        // added.
                        gx = x; gy = y;

                        dy = 0; dx = 0;

                        //先根据原始XY坐标，内插第二区域格网偏差值。
                        double dRet = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref dy, ref dx);
                        // A return of -1.0 from GridFixXY is taken as no value. gx and gy then
                        // stay equal to x and y. Note that the offsets come back in the order dy,
                        // dx.
                        if (dRet != -1.0)
                        {
                            gx = gx - dx;
                            gy = gy - dy;
                        }

                        //根据改正后的XY坐标，再内插一次第二区域格网偏差值，以此更精确地逼近实际内插值。
                        dRet = Grid.GridFixXY(datumPar.pXYGrid2, gx, gy, ref dy, ref dx);
                        // The shift found at the estimate is subtracted from the original x and y,
                        // not from gx and gy. If the forward step gave x1 = x0 + dx(x0), then gx =
                        // x1 − dx(x1) ≈ x0, and x = x1 − dx(gx) ≈ x0. If this second lookup
                        // returns -1.0, x and y stay unchanged even when the first lookup
                        // succeeded.
                        if (dRet != -1.0)
                        {
                            x = x - dx;
                            y = y - dy;
                        }
                    }
                }
            }

            // Both grid flags must be non-zero and both file names non-empty. Otherwise the normal
            // plane and datum chain below is used.
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0)
            {
                if (datumPar.BGridFile != "" && datumPar.LGridFile != "")
                {
                    // Projects on the local ellipsoid first, because the B and L grids are looked
                    // up at, and added to, geodetic coordinates.
                    XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                            datumPar.ProjParams, x, y, h, ref B, ref L, ref H, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                    #region 采用B方向格网改正
                    // The GeoPath folder under the application path is checked before the data
                    // folder. If neither holds the file, FilePath keeps its previous value.
                    string pathApp = GetAppPath();
                    // The B grid is always read in GRD format here, whatever its file extension.
                    datumPar.pBFixGrid.Model = (int)DataModelEnmu.GRD;
                    if (System.IO.File.Exists(pathApp + "\\GeoPath\\" + datumPar.BGridFile))
                    {
                        datumPar.pBFixGrid.FilePath = pathApp + "\\GeoPath\\" + datumPar.BGridFile;
                    }
                    else if (System.IO.File.Exists(pathApp + "\\data\\" + datumPar.BGridFile))
                    {
                        datumPar.pBFixGrid.FilePath = pathApp + "\\data\\" + datumPar.BGridFile;
                    }
                    // The lookup is made at the uncorrected B and L from the projection.
                    double bFix = Grid.GridFixHeight(datumPar.pBFixGrid, B, L);
                    // Converts grid units of ten-thousandths of an arc-second to radians. For
                    // example, 10000 becomes 1″, which is π/648000 ≈ 4.848e-6 rad.
                    bFix = bFix / (10000.0) / 3600.0 / 180.0 * Math.PI;
                    // Added here. BlhToXyh subtracts the same grid value.
                    B = B + bFix;
                    #endregion

                    #region 采用L方向格网改正
                    datumPar.pLFixGrid.Model = (int)DataModelEnmu.GRD;
                    if (System.IO.File.Exists(pathApp + "\\GeoPath\\" + datumPar.LGridFile))
                    {
                        datumPar.pLFixGrid.FilePath = pathApp + "\\GeoPath\\" + datumPar.LGridFile;
                    }
                    else if (System.IO.File.Exists(pathApp + "\\data\\" + datumPar.LGridFile))
                    {
                        datumPar.pLFixGrid.FilePath = pathApp + "\\data\\" + datumPar.LGridFile;
                    }
                    // B already includes bFix at this point, so the L lookup is made at the
                    // shifted latitude. BlhToXyh looks up both grids at the original saveB, saveL.
                    double lFix = Grid.GridFixHeight(datumPar.pLFixGrid, B, L);
                    lFix = lFix / (10000.0) / 3600.0 / 180.0 * Math.PI;
                    L = L + lFix;
                    #endregion

                    bIsGridFromXy = true;
                }
            }

            
            if (!bIsGridFromXy)
            {
                // ConvertModel 3 takes the else branch at the end. There, XtoX_Bursa acts on the
                // plane x, y and h, mirroring BlhToXyh, which applies its datum transform to the
                // projected x, y, h.
                if (datumPar.ConvertModel != 3)
                {
                    //投影面改正
                    if (datumPar.PaneModel == (int)PaneEnum.FourPar)
                    {
                        // Plane corrections are undone before projecting back, the reverse of
                        // BlhToXyh, which applies them after projection. Each branch calls the
                        // counterpart of the plane step that BlhToXyh uses for the same PaneModel.
                        xtox_false(datumPar.FourParams, ref x, ref y);
                    }
                    else if (datumPar.PaneModel == (int)PaneEnum.PolyFit)
                    {
                        Malaysian.CalPolyFitBackward(ref x, ref y, datumPar.PolyFit);
                    }
                    else if (datumPar.PaneModel == (int)PaneEnum.EightPar)
                    {
                        TGO_xtox_false(datumPar.TgoFourParams, ref x, ref y);
                    }
                    else if (datumPar.PaneModel == (int)PaneEnum.MultiQuadraticSurface)
                    {
                        Free_xtox_false(datumPar.FreeFourParams, ref x, ref y);
                    }
                    else if (datumPar.PaneModel == (int)PaneEnum.XyGrid)
                    {
                        // Here the file name is checked against null, not against an empty string,
                        // and the grid's existing FilePath must exist.
                        if (datumPar.XYGridFile != null)
                        {
                            if (System.IO.File.Exists(datumPar.pXYGrid.FilePath))
                            {
                                double dx2, dy2;
                                dx2 = 0; dy2 = 0;

                                // A single lookup at the current x, y, subtracted. Unlike the
                                // second-region grid above, there is no refining second lookup.
                                double dRet = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref dy2, ref dx2);
                                if (dRet != -1.0)
                                {
                                    x = x - dx2;
                                    y = y - dy2;
                                }
                            }
                        }
                    }


                    //高程改正
                    if (datumPar.HeightModel == (int)HeightEnum.Simple && datumPar.HFixModel != (int)HFixEnum.None)
                    {
                        // In processingmode 0 with ConvertModel 0, the correction at the
                        // plane-corrected x, y goes into H only. h stays uncorrected for the
                        // projection below. With other ConvertModel values in mode 0, only dFixH
                        // is recorded here. In other modes, the correction is taken at saveX,
                        // saveY and copied into h, so the datum step works from the corrected
                        // height.
                        if (processingmode == 0)//使用高程改正值
                        {
                            if (datumPar.ConvertModel == 0)
                            {
                                H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HFixParams, x, y);
                            }
                        }
                        else//不使用高程改正值
                        {
                            H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HFixParams, saveX, saveY);
                            h = H;
                        }

                        // Records that the simple correction branch ran. For mode 0 with a datum,
                        // this value is the uncorrected H.
                        dFixH = H;
                    }
                    else if (datumPar.HeightModel == (int)HeightEnum.EightPar)
                    {
                        // Evaluated at the input coordinates saveX, saveY and added to both h and
                        // H. BlhToXyh subtracts TGOHFixCalus at its output x, y.
                        h = h + TGOHFixCalus(datumPar.TgoHFixParams, saveX, saveY);
                        H = h;
                    }

                    if (datumPar.HeightModel == (int)HeightEnum.MultiQuadraticSurface)
                    {
                        // Evaluated at the point's own B, L, from x, y on the ellipsoid the step below
                        // projects on. This is a separate if, so it runs regardless of the simple or
                        // eight-parameter branch above.
                        int nEllips = processingmode == 1 || (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2 || datumPar.ConvertModel == 4) && datumPar.PaneModel != (int)PaneEnum.FourPar ? datumPar.LocalEllips : datumPar.SouceEllips;
                        // fH takes the projection's height output, so H is not overwritten. B and
                        // L are overwritten, and the transformation below sets them again.
                        double fH = h;
                        XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[nEllips].A, tempPar.pEllipser[nEllips].F,
                            datumPar.ProjParams, x, y, h, ref B, ref L, ref fH, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        // Added here. BlhToXyh subtracts FreeHFixCalus at its B, L.
                        h = h + FreeHFixCalus(datumPar.FreeHFixParams, B, L);
                        H = h;
                    }
                    //投影面改正及高程改正完成后，进行坐标转换
                    // In mode 0 the four-parameter plane of BlhToXyh comes from the source
                    // projection without any datum step, so its inverse takes the last branch.
                    if ((datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2) && (processingmode == 1 || datumPar.PaneModel != (int)PaneEnum.FourPar))
                    {
                        // Gives B, L on the local ellipsoid, which BlhToXyh produced after its
                        // datum step.
                        XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                            datumPar.ProjParams, x, y, h, ref B, ref L, ref H, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        // The Cartesian step uses h, not H. In mode 0, h is still uncorrected, and
                        // the corrected height is taken afterwards.
                        BlhToXyz(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, B, L, h, ref X84, ref Y84, ref Z84);
                        // A helmertformula of 0 selects XtoX_Bursa_Simple_False__, and any other
                        // value selects X2XBursa_Inverse. Either way, X84, Y84 and Z84 are
                        // replaced in place.
                        if (helmertformula == 0)
                            XtoX_Bursa_Simple_False__(datumPar.SevenParams, ref X84, ref Y84, ref Z84);
                        else
                            X2XBursa_Inverse(datumPar.SevenParams, ref X84, ref Y84, ref Z84);
                        // The result is read on the source ellipsoid, so B, L and H end in the
                        // source datum and H replaces any earlier value.
                        XyzToBlh(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, X84, Y84, Z84, ref B, ref L, ref H);
                    }
                    else if (datumPar.ConvertModel == 4 && (processingmode == 1 || datumPar.PaneModel != (int)PaneEnum.FourPar))
                    {
                        // Projects on the local ellipsoid, then hands the geodetic B, L, H to the
                        // regression counterpart of CalPolyRegForward.
                        XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.ProjParams, x, y, h, ref B, ref L, ref H, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        Malaysian.CalPolyRegBackward(ref B, ref L, ref H, datumPar.PolyRegression);
                    }
                    else
                    {
                        // With processingmode 1 and no datum model, the point passes from the
                        // local to the source ellipsoid through Cartesian coordinates with no
                        // parameter step in between. BlhToXyh's matching branch runs
                        // ApplyDatumTransform with every seven-parameter value set to 0.0.
                        if (processingmode == 1)
                        {
                            XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                                 datumPar.ProjParams, x, y, h, ref B, ref L, ref H, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                            // This call passes H, while the datum branch above passes h to
                            // BlhToXyz.
                            BlhToXyz(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, B, L, H, ref X84, ref Y84, ref Z84);
                            XyzToBlh(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, X84, Y84, Z84, ref B, ref L, ref H);
                        }
                        else
                        {
                            // The projection on the source ellipsoid writes its height into
                            // shadowH, so H keeps the value set by the height corrections, or the
                            // input height.
                            double shadowH = 0.0;
                            XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                                 datumPar.ProjParams, x, y, h, ref B, ref L, ref shadowH, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        }
                    }
                    // As BlhToXyh does: the correction at the source projection of the point's own B, L.
                    if (dFixH != -1.0 && processingmode == 0 && datumPar.ConvertModel != 0)
                    {
                        double hX = 0.0, hY = 0.0, hH = h;
                        // Reprojects the final source-datum B, L onto the source projection plane.
                        // hX and hY are where BlhToXyh evaluated this correction, as tempX, tempY.
                        // hH only receives the height output.
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                           datumPar.ProjParams, B, L, ref hH, ref hX, ref hY, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        // h here is still the uncorrected input height in processingmode 0, so
                        // this replaces whatever H the datum step produced.
                        H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HFixParams, hX, hY);
                    }
                }
                else
                {
                    // The seven-parameter step acts directly on the plane x, y and the height h,
                    // not on Cartesian coordinates.
                    XtoX_Bursa(datumPar.SevenParams, ref x, ref y, ref h);                   //Bursa转换
                    H = h;
                    XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                          datumPar.ProjParams, x, y, h, ref B, ref L, ref H, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                }
            }
            //大地高格网改正
            if (datumPar.HeightModel == (int)HeightEnum.GridFix)
            {
                // pHFixGrid's Model and FilePath are not set in this method and are used as they
                // stand, for instance as BlhToXyh last set them. A UserType above 1 or an empty
                // HGridFile skips the correction.
                if (datumPar.UserType <= 1)//只能15版
                {
                    if (datumPar.HGridFile != "")
                    {
                        double dGridH = Grid.GridFixHeight(datumPar.pHFixGrid, B, L);
                        // Replaces H with h plus the grid value at the final B, L. BlhToXyh
                        // computes h as the input height minus the grid value.
                        H = dGridH + h;
                    }
                }
            }
        }

        /// <summary>
        /// 二维坐标转换为加站心平面坐标系下的三维坐标。
        /// </summary>
        /// <param name="datumPar">基准参数。</param>
        /// <param name="tempPar">标准参数。</param>
        /// <param name="x">平面坐标x。</param>
        /// <param name="y">平面坐标y。</param>
        /// <param name="h">平面坐标h。</param>
        /// <param name="B">纬度。</param>
        /// <param name="L">经度。</param>
        /// <param name="H">高程。</param>
        /// <param name="X">站坐标X。</param>
        /// <param name="Y">站坐标Y。</param>
        /// <param name="Z">站坐标Z。</param>
        public static void XyhToLocalXyzBlh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h, ref double B, ref double L, ref double H, ref double X, ref double Y, ref double Z)
        {
            // Only the four-parameter plane step is undone here. Every other PaneModel, and any
            // height correction, is ignored.
            if (datumPar.PaneModel == (int)PaneEnum.FourPar)
            {
                xtox_false(datumPar.FourParams, ref x, ref y);
            }

            XyToBlh((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                 datumPar.ProjParams, x, y, h, ref B, ref L, ref H, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
            // Discards the height written by XyToBlh and keeps the caller's h as the ellipsoidal
            // height for the Cartesian conversion.
            H = h;

            // The Cartesian coordinates are on the local ellipsoid, the same one used to project
            // x, y back to B, L.
            BlhToXyz(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                 B, L, H, ref X, ref Y, ref Z);
        }

        /// <summary>
        /// 空间直角坐标转换为加站心平面坐标系下的三维坐标。
        /// </summary>
        /// <param name="datumPar">基准参数。</param>
        /// <param name="tempPar">标准参数。</param>
        /// <param name="X84">参心直角坐标系Ｘ轴坐标。</param>
        /// <param name="Y84">参心直角坐标系Ｙ轴坐标。</param>
        /// <param name="Z84">参心直角坐标系Ｚ轴坐标。</param>
        /// <param name="X">站坐标X。</param>
        /// <param name="Y">站坐标Y。</param>
        /// <param name="Z">站坐标Z。</param>
        /// <param name="B">纬度。</param>
        /// <param name="L">经度。</param>
        /// <param name="H">高程。</param>
        public static void XyzToLocalXyzBlh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double X84, double Y84, double Z84, 
            ref double X, ref double Y, ref double Z, ref double B, ref double L, ref double H)
        {
            double BH = 0.0, LH = 0.0, HH = 0.0;
            // Reads the input Cartesian point on the source ellipsoid as geodetic coordinates.
            XyzToBlh(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                 X84, Y84, Z84, ref BH, ref LH, ref HH);
            double hx = 0.0, hy = 0.0, hh = 0.0;
            // The plane result of ConvertBlhToXyh is fed into XyhToLocalXyzBlh, which returns B,
            // L, H and Cartesian X, Y, Z on the local ellipsoid.
            ConvertBlhToXyh(datumPar, tempPar, BH, LH, HH, ref hx, ref hy, ref hh);
            XyhToLocalXyzBlh(datumPar, tempPar, hx, hy, hh, ref B, ref L, ref H, ref X, ref Y, ref Z);
        }



        /// <summary>
        /// 从大地坐标（BLH）反算平面坐标
        /// </summary>
        /// <param name="B">当地纬度</param>
        /// <param name="L">当地经度</param>
        /// <param name="H">当地大地高</param>
        /// <param name="x">转换后当地x坐标</param>
        /// <param name="y">转换后当地y坐标</param>
        /// <param name="h">转换后的高程</param>
        /// <param name="Hellip">转换后的大地高</param>
        /// <returns></returns>
        public static void BlhToXyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h, ref double Hellip)
        {
            // Set to true only when the B/L grid path runs. The datum, plane and height-correction
            // chain is then skipped, while the second-region XY grid and the height grid still
            // run.
            bool bIsGridFromXy = false;
            IsEncrypted = datumPar.IsEncrypted;

            #region 限制使用范围
            // The device and expiry checks run only when IsEncrypted is 1.
            if (IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice)
                {
                    // LimitedDeviceID is split on commas and each piece is compared exactly with
                    // ReceiverID, with no trimming. For "A1,B2" the ID "B2" matches, but for "A1,
                    // B2" the piece is " B2" and does not match.
                    string[] sNumb = datumPar.LimitedDeviceID.Split(new char[]{','});
                    bool bMatched = false;
                    for (int i = 0; i < sNumb.Length; i++)
                    {
                        if (sNumb[i] == ReceiverID)
                        {
                            bMatched = true;
                            break;
                        }
                    }
                    if (!bMatched)
                    {
                        // -9999 marks a rejected conversion in x, y and h. Hellip is not written,
                        // so it keeps the caller's value.
                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }
                // The DateTime constructor throws ArgumentOutOfRangeException if the stored year,
                // month and day do not form a valid date.
                DateTime dtSetting = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                DateTime dtNow = new DateTime(Now_Year, Now_Month, Now_Day);
                
                // Only the date parts are compared, so conversion still works on the expiry day
                // itself and fails from the next day on.
                if (dtSetting < dtNow)
                {
                    // The static IsMsgBoxShowed flag limits the message box to one showing while
                    // the flag stays true. Every later call still returns -9999 silently.
                    if (IsMsgBoxShowed == false)
                    {
                        System.Windows.Forms.MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }
            }
            #endregion

            double X84, Y84, Z84;
            // Zeroed because C# requires ref arguments to be definitely assigned.
            X84 = 0; Y84 = 0; Z84 = 0;

            // Hellip defaults to the input height. Only the datum branches below overwrite it.
            Hellip = H;

            // The original B and L are kept because the datum step overwrites B and L. The B/L
            // grid and the height grid are both looked up at these original values.
            double saveB = B;
            double saveL = L;
            h = H;
            double dtB = 0, dtL = 0;

            // tempX, tempY receive the source projection of the input point. The simple height
            // correction in processingmode 0 is evaluated there.
            double tempX = 0.0;
            double tempY = 0.0;
            // Keeps the input ellipsoidal height. Both the mode-0 simple correction and the height
            // grid start from it rather than from h.
            double xyHight = H;

            #region 当地大地坐标网改正系统：按格网改正修正坐标XY值
            // Both grid flags must be non-zero and both file names non-empty.
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0)
            {
                if (datumPar.BGridFile != "" && datumPar.LGridFile != "")
                {
                    string pathApp = GetAppPath();
                    #region 采用B方向格网改正
                    datumPar.pBFixGrid.Model = (int)DataModelEnmu.GRD;
                    if (System.IO.File.Exists(pathApp + "\\GeoPath\\" + datumPar.BGridFile))
                    {
                        datumPar.pBFixGrid.FilePath = pathApp + "\\GeoPath\\" + datumPar.BGridFile;
                    }
                    else if (System.IO.File.Exists(pathApp + "\\data\\" + datumPar.BGridFile))
                    {
                        datumPar.pBFixGrid.FilePath = pathApp + "\\data\\" + datumPar.BGridFile;
                    }
                    // Subtracted here, while XyhToBlh adds it back. The grid value, in
                    // ten-thousandths of an arc-second, is converted to radians first.
                    double bFix = Grid.GridFixHeight(datumPar.pBFixGrid, saveB, saveL);
                    bFix = bFix / (10000.0) / 3600.0 / 180.0 * Math.PI;
                    dtB = saveB - bFix;
                    #endregion

                    #region 采用L方向格网改正
                    datumPar.pLFixGrid.Model = (int)DataModelEnmu.GRD;
                    if (System.IO.File.Exists(pathApp + "\\GeoPath\\" + datumPar.LGridFile))
                    {
                        datumPar.pLFixGrid.FilePath = pathApp + "\\GeoPath\\" + datumPar.LGridFile;
                    }
                    else if (System.IO.File.Exists(pathApp + "\\data\\" + datumPar.LGridFile))
                    {
                        datumPar.pLFixGrid.FilePath = pathApp + "\\data\\" + datumPar.LGridFile;
                    }
                    double lFix = Grid.GridFixHeight(datumPar.pLFixGrid, saveB, saveL);
                    lFix = lFix / (10000.0) / 3600.0 / 180.0 * Math.PI;
                    dtL = saveL - lFix;
                    #endregion
                    // Projects the shifted latitude and longitude on the local ellipsoid to give
                    // the output x, y.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                        datumPar.ProjParams, dtB, dtL, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                    bIsGridFromXy = true;
                }
            }
            #endregion

            // Runs whether or not the B/L grid path ran, always from the input B, L on the source
            // ellipsoid, and fills tempX, tempY.
            Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                 datumPar.ProjParams, B, L, ref h, ref tempX, ref tempY, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
            if (!bIsGridFromXy)
            {
                //转换计算
                if (datumPar.ConvertModel != 3)
                {
                    //大地坐标系下->传统投影面坐标xy
                    double HH;
                    double hX, hY;
                    HH = H; 
                    hX = 0; hY = 0; 
                    // hX, hY and HH are the plain source projection of the input. The
                    // four-parameter step outside processingmode 1 starts from them.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                        datumPar.ProjParams, B, L, ref HH, ref hX, ref hY, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                    // Models 1 and 2 go through Cartesian coordinates: source ellipsoid, then
                    // ApplyDatumTransform with the model number as the ConvertEnum, then back to
                    // geodetic coordinates on the local ellipsoid.
                    if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)
                    {
                        BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, 
                            B, L, H, ref X84, ref Y84, ref Z84);
                        ApplyDatumTransform((ConvertEnum)datumPar.ConvertModel, datumPar.SevenParams, ref X84, ref Y84, ref Z84);
                        XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, 
                            X84, Y84, Z84, ref B, ref L, ref H);

                        // From here on, h and Hellip are the ellipsoidal height in the local
                        // datum.
                        h = H;
                        Hellip = H;

                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                        if (datumPar.UserType >= 3)
                        {
                            h = 0.0;//用户类型为专家模式时，将一般模式下xyh的高程强行置为0。
                        }
                    }
                    else if (datumPar.ConvertModel == 4)
                    {
                        // Model 4 changes B, L, H directly by polynomial regression, with no
                        // Cartesian step, and the result is then projected on the local ellipsoid.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);

                        h = H;
                        Hellip = H;

                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        if (datumPar.UserType >= 3)
                        {
                            h = 0.0;//用户类型为专家模式时，将一般模式下xyh的高程强行置为0。
                        }
                    }
                    else if (processingmode == 1)//WF模式-反算
                    {
                        // All seven parameters are set to 0.0 and the set goes through the Bursa
                        // path, so the point moves from the source to the local ellipsoid through
                        // Cartesian coordinates.
                        QUADATIASevenPar sevenPar = new QUADATIASevenPar();
                        sevenPar.TranslationX = 0.0;
                        sevenPar.TranslationY = 0.0;
                        sevenPar.TranslationZ = 0.0;
                        sevenPar.RotationX = 0.0;
                        sevenPar.RotationZ = 0.0;
                        sevenPar.RotationY = 0.0;
                        sevenPar.Scale = 0.0;
                        // The datum's password is copied to the set, and Encrypt is called on it
                        // when the datum is encrypted, before ApplyDatumTransform reads it.
                        sevenPar.EncryptionPWD = datumPar.EncryptionPWD;
                        if (datumPar.IsEncrypted == 1)
                            sevenPar.Encrypt(datumPar.EncryptionPWD);

                        BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref X84, ref Y84, ref Z84);
                        ApplyDatumTransform(ConvertEnum.Bursa, sevenPar, ref X84, ref Y84, ref Z84);
                        XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, X84, Y84, Z84, ref B, ref L, ref H);

                        h = H;
                        Hellip = H;

                        // Unlike the other branches, this passes h rather than H by reference to
                        // Btox.
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F,
                             datumPar.ProjParams, B, L, ref h, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        if (datumPar.UserType >= 3)
                        {
                            h = 0.0;//用户类型为专家模式时，将一般模式下xyh的高程强行置为0。
                        }
                    }
                    else
                    {
                        // Any other ConvertModel outside processingmode 1 projects directly on the
                        // source ellipsoid, with no datum step.
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                             datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        h = H;
                        Hellip = H;
                    }

                    //---格网投影偏差系数及改正-开始-

                    //投影面改正
                    if (datumPar.PaneModel != (int)PaneEnum.None)
                    {

                        if (datumPar.PaneModel == (int)PaneEnum.FourPar)
                        {
                            // In processingmode 1, the four-parameter step is applied to the x, y
                            // produced by the datum branch.
                            if (processingmode == 1)
                                FourParamXYTransform(datumPar.FourParams, ref x, ref y);
                            else
                            {
                                // Outside mode 1, the four-parameter step starts from the source
                                // projection hX, hY, so the x, y produced by the datum branch
                                // above are discarded, and h is the height HH that goes with them
                                // (still 0.0 for an expert user).
                                FourParamXYTransform(datumPar.FourParams, ref hX, ref hY);
                                x = hX; y = hY; if (datumPar.UserType < 3) h = HH;
                            }
                        }

                        // FourPar matches none of these values, so at most one plane correction is
                        // applied.
                        if (datumPar.PaneModel == (int)PaneEnum.PolyFit)
                        {
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                        }
                        else if (datumPar.PaneModel == (int)PaneEnum.EightPar)
                        {
                            TGO_xtox(datumPar.TgoFourParams, ref x, ref y);
                        }
                        else if (datumPar.PaneModel == (int)PaneEnum.MultiQuadraticSurface)
                        {
                            Free_xtox(datumPar.FreeFourParams, ref x, ref y);
                        }
                        else if (datumPar.PaneModel == (int)PaneEnum.XyGrid)
                        {
                            if (datumPar.XYGridFile != null)
                            {
                                if (System.IO.File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double dx2, dy2;
                                    dx2 = 0; dy2 = 0;

                                    // One lookup at the current x, y, added. XyhToBlh subtracts it
                                    // using the same grid.
                                    double dRet = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref dy2, ref dx2);
                                    if (dRet != -1.0)
                                    {
                                        x = x + dx2;
                                        y = y + dy2;
                                    }
                                }
                            }
                        }
                    }

                    //---格网投影偏差系数及改正-结束-

                    //高程改正模式
                    if (datumPar.HeightModel == (int)HeightEnum.Simple)//三参数
                    {
                        if (datumPar.HFixModel != (int)HFixEnum.None)
                        {
                            // processingmode 0 restarts from the input height xyHight and
                            // subtracts the correction at the source projection tempX, tempY. This
                            // discards h from the datum branch, including the 0.0 set for UserType
                            // 3 and above. Other modes subtract the correction at the final x, y
                            // from the current h.
                            if (processingmode == 0)//使用高程改正值
                            {
                                h = xyHight;
                                h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HFixParams, tempX, tempY);
                            }
                            else//不使用高程改正值
                            {
                                h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HFixParams, x, y);
                            }
                        }
                    }
                    else if (datumPar.HeightModel == (int)HeightEnum.EightPar)//八参数
                    {
                        // Evaluated at the final plane x, y. XyhToBlh adds it, evaluated at its
                        // input x, y.
                        h = h - TGOHFixCalus(datumPar.TgoHFixParams, x, y);
                    }
                    else if (datumPar.HeightModel == (int)HeightEnum.MultiQuadraticSurface)//准高稳
                    {
                        // B and L are the local geodetic coordinates if a datum branch changed
                        // them, otherwise the input values.
                        h = h - FreeHFixCalus(datumPar.FreeHFixParams, B, L);
                    }
                    //---高程改正-结束-
                }
                //大地坐标系下作七参数转换
                else
                {
                    // ConvertModel 3 projects on the source ellipsoid first, then applies the
                    // datum transform to the plane x, y and the height h.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F,
                         datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                    h = H;
                    ApplyDatumTransform((ConvertEnum)datumPar.ConvertModel, datumPar.SevenParams, ref x, ref y, ref h);
                }
            }

            #region 第二区域格网XY改正
            // Applied last, to the final x, y, as a single lookup that is added. XyhToBlh undoes
            // it first with two lookups.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (System.IO.File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double dx2, dy2;
                        dx2 = 0; dy2 = 0;

                        double dRet = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref dy2, ref dx2);
                        if (dRet != -1.0)
                        {
                            x = x + dx2;
                            y = y + dy2;
                        }
                    }
                }
            }
            #endregion
            //大地高格网改正
            if (datumPar.HeightModel == (int)HeightEnum.GridFix)
            {
                if (datumPar.UserType <= 1)//只能15版
                {
                    // A length over 3 is needed for Substring to take the last three characters as
                    // the extension.
                    if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                    {
                        string pathApp = GetAppPath();
                        // The extension is compared in upper case, so "geoid.grd" selects GRD. An
                        // unlisted extension leaves Model at its previous value.
                        switch (datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper())
                        {
                            case "ZGF":
                                datumPar.pHFixGrid.Model = (int)DataModelEnmu.ZGF;
                                break;
                            case "GGF":
                                datumPar.pHFixGrid.Model = (int)DataModelEnmu.GGF;
                                break;
                            case "BIN":
                                datumPar.pHFixGrid.Model = (int)DataModelEnmu.BIN;
                                break;
                            case "GRD":
                                datumPar.pHFixGrid.Model = (int)DataModelEnmu.GRD;
                                break;
                        }
                        // The GeoPath folder is searched before the data folder. If neither holds
                        // the file, FilePath is not changed.
                        if (System.IO.File.Exists(pathApp + "\\GeoPath\\" + datumPar.HGridFile))
                        {
                            datumPar.pHFixGrid.FilePath = pathApp + "\\GeoPath\\" + datumPar.HGridFile;
                        }
                        else if (System.IO.File.Exists(pathApp + "\\data\\" + datumPar.HGridFile))
                        {
                            datumPar.pHFixGrid.FilePath = pathApp + "\\data\\" + datumPar.HGridFile;
                        }
                        // The lookup is made at the original input B, L, before any datum step.
                        double dGridH = Grid.GridFixHeight(datumPar.pHFixGrid, saveB, saveL);
                        // This replaces every earlier height correction. For example, xyHight
                        // 100.0 and dGridH 30.0 give h = 70.0.
                        h = xyHight - dGridH;
                    }
                }

                
            }
        }

        #region 补足字符函数
        /// <summary>
        /// Returns len spaces. Zero or a negative len gives an empty string.
        /// </summary>
        private static string CreateSpaces(int len)
        {
            string st = string.Empty;
            if (len > 0)
            {
                for (int i = 0; i < len; i++)
                    st += " ";
            }
            return st;
        }
        /// <summary>
        /// 字符串居中。
        /// </summary>
        /// <param name="strTemp">字符串。</param>
        /// <param name="len">所占字符长度。</param>
        /// <returns>居中后字符串。</returns>
        public static string myPadCenter(string strTemp, int len)
        {
            // Width is counted in bytes of Encoding.Default, not in characters, so a character
            // that takes two bytes fills two columns. Encoding.Default is the system ANSI code
            // page on .NET Framework and UTF-8 on .NET Core and later.
            byte[] oByte = Encoding.Default.GetBytes(strTemp);
            // Raising len to the byte length means the text is never cut short. The padding is
            // then zero.
            len = Math.Max(len, oByte.Length);
            // The odd space goes on the right. For "AB" with len 7, there are 2 bytes, nLeft = 2
            // and nRight = 3, giving "  AB   ".
            int nLeft = (len - oByte.Length) / 2;
            int nRight = len - oByte.Length - nLeft;

            byte[] oLByte = Encoding.Default.GetBytes(CreateSpaces(nLeft));
            string sStr = Encoding.Default.GetString(oLByte, 0, nLeft);

            byte[] oRByte = Encoding.Default.GetBytes(CreateSpaces(nRight));
            string sStr2 = Encoding.Default.GetString(oRByte, 0, nRight);

            string sRet = sStr + strTemp + sStr2;
            return sRet;
        }
        /// <summary>
        /// 字符串左对齐。
        /// </summary>
        /// <param name="strTemp">字符串。</param>
        /// <param name="len">所占字符长度。</param>
        /// <returns>左对齐后字符串。</returns>
        public static string myPadLeft(string strTemp, int len)
        {
            byte[] oByte = Encoding.Default.GetBytes(strTemp);
            len = Math.Max(len, oByte.Length);

            // Left alignment pads on the right. For "abc" with len 5, nRight = 2, giving "abc  ".
            int nRight = len - oByte.Length;

            byte[] oRByte = Encoding.Default.GetBytes(CreateSpaces(nRight));
            string sStr2 = Encoding.Default.GetString(oRByte, 0, nRight);

            string sRet = strTemp + sStr2;
            return sRet;
        }
        /// <summary>
        /// 字符串右对齐。
        /// </summary>
        /// <param name="strTemp">字符串。</param>
        /// <param name="len">所占字符长度。</param>
        /// <returns>右对齐后字符串。</returns>
        public static string myPadRight(string strTemp, int len)
        {
            byte[] oByte = Encoding.Default.GetBytes(strTemp);
            len = Math.Max(len, oByte.Length);
            // Right alignment pads on the left. For "abc" with len 5, nLeft = 2, giving "  abc".
            int nLeft = len - oByte.Length;

            byte[] oLByte = Encoding.Default.GetBytes(CreateSpaces(nLeft));
            string sStr = Encoding.Default.GetString(oLByte, 0, nLeft);
            string sRet = sStr + strTemp;
            return sRet;
        }

        #endregion


        #region 转换工具函数

        #region 线性方程组矩阵解法
        /// <summary>
        /// 全选主元消去法求解线性方程组。
        /// </summary>
        /// <param name="pd">系数矩阵（按行存放）。</param>
        /// <param name="nLen">方程阶数。</param>
        /// <param name="pB">常数向量，返回时为解向量。</param>
        /// <param name="pnIndex">列交换记录。</param>
        /// <returns>矩阵奇异时返回false。</returns>
        private static bool InvertMatrixGaussJordan(double[] pd, int nLen, double[] pB, int[] pnIndex)
        {
            // Solves pd·x = pB in place. pd is overwritten, pB returns the solution, and pnIndex
            // must hold at least nLen entries. For pd = [1,2,3,4] and pB = [5,6], the first pivot
            // 4 swaps both columns and rows, elimination gives pB = [4.5, -4], and undoing the
            // column swap returns [-4, 4.5].
            double dTemp = 0.0;
            double p = 0.0;
            int i = 0;
            int j = 0;
            int nPivotRow = 0;
            int k = 0;
            // Each pass searches the whole remaining submatrix, rows and columns from k onward,
            // for the entry with the largest absolute value. pnIndex[k] records its column and
            // nPivotRow its row.
            while (k < nLen)
            {
                p = 0.0;
                i = k;
                while (i < nLen)
                {
                    j = k;
                    while (j < nLen)
                    {
                        if (Math.Abs(pd[i * nLen + j]) > p)
                        {
                            p = Math.Abs(pd[i * nLen + j]);
                            pnIndex[k] = j;
                            nPivotRow = i;
                        }
                        j++;
                    }
                    i++;
                }
                // A pivot too small to change 1.0 in double arithmetic, including an all-zero
                // submatrix, ends the solve with false. pd and pB are left partly eliminated.
                if (p + 1.0 == 1.0)
                {
                    return false;
                }
                // Swapping whole columns reorders the unknowns. The swap is recorded in pnIndex[k]
                // and undone on the solution at the end.
                if (pnIndex[k] != k)
                {
                    i = 0;
                    while (i < nLen)
                    {
                        dTemp = pd[i * nLen + k];
                        pd[i * nLen + k] = pd[i * nLen + pnIndex[k]];
                        pd[i * nLen + pnIndex[k]] = dTemp;
                        i++;
                    }
                }
                // Only columns from k onward are swapped. Entries to the left of column k are no
                // longer read. pB is swapped with the row.
                if (nPivotRow != k)
                {
                    j = k;
                    while (j < nLen)
                    {
                        dTemp = pd[k * nLen + j];
                        pd[k * nLen + j] = pd[nPivotRow * nLen + j];
                        pd[nPivotRow * nLen + j] = dTemp;
                        j++;
                    }
                    dTemp = pB[k];
                    pB[k] = pB[nPivotRow];
                    pB[nPivotRow] = dTemp;
                }
                // The pivot entry itself is not overwritten, because pB[k] is divided by it
                // afterwards.
                j = k + 1;
                while (j < nLen)
                {
                    pd[k * nLen + j] = pd[k * nLen + j] / pd[k * nLen + k];
                    j++;
                }
                pB[k] = pB[k] / pd[k * nLen + k];

                // Column k is eliminated from every other row, above as well as below, so after
                // the last pass pB holds the solution with no back-substitution.
                i = 0;
                while (i < nLen)
                {
                    if (i != k)
                    {
                        j = k + 1;
                        while (j < nLen)
                        {
                            pd[i * nLen + j] = pd[i * nLen + j] - pd[i * nLen + k] * pd[k * nLen + j];
                            j++;
                        }
                        pB[i] = pB[i] - pd[i * nLen + k] * pB[k];
                    }
                    i++;
                }
                k++;
            }
            // The column swaps are undone in reverse order by swapping the matching solution
            // entries.
            int nBack = nLen - 1;
            while (nBack > -1)
            {
                if (pnIndex[nBack] != nBack)
                {
                    dTemp = pB[nBack];
                    pB[nBack] = pB[pnIndex[nBack]];
                    pB[pnIndex[nBack]] = dTemp;
                }
                nBack--;
            }
            return true;
        }
        #endregion

        #region 纬度迭代计算
        /// <summary>
        /// 迭代计算纬度（带加速收敛）。
        /// </summary>
        /// <param name="dLat">纬度初值，返回迭代结果。</param>
        /// <param name="dEps">收敛限差。</param>
        /// <param name="nMaxIter">最大迭代次数。</param>
        /// <param name="dT">等量纬度参数。</param>
        /// <param name="dE">椭球第一偏心率。</param>
        /// <returns>剩余迭代次数。</returns>
        private static int SolveLatitudeIteratively(ref double dLat, double dEps, int nMaxIter, double dT, double dE)
        {
            // Fixed-point iteration of LatitudeFromIsometric with Aitken Δ² acceleration. Each
            // pass evaluates twice, and the result is the second value once two successive values
            // differ by less than dEps.
            int nDone = 0;
            int nIter = 0;
            double bs1, bs2, cs;
            double bs = dLat;
            // A nMaxIter of 0 skips the loop and leaves dLat unchanged. A negative nMaxIter never
            // equals nIter, so only convergence ends the loop.
            while (nDone == 0 && nIter != nMaxIter)
            {
                ++nIter;
                bs1 = LatitudeFromIsometric(dT, dE, bs);
                bs2 = LatitudeFromIsometric(dT, dE, bs1);

                if (Math.Abs(bs1 - bs2) < dEps)
                {
                    bs = bs2;
                    nDone = 1;
                }
                else
                {
                    cs = (bs2 - bs1) * (bs2 - bs1);
                    // Aitken step: bs2 − (bs2 − bs1)² / (bs2 − 2·bs1 + bs), built from the three
                    // latest values.
                    bs = bs2 - cs / (bs2 - 2.0 * bs1 + bs);
                }
            }
            dLat = bs;

            // Returns the iterations left. Zero cannot tell convergence on the last pass from
            // running out of passes, and in the second case dLat holds the last accelerated
            // estimate.
            return nMaxIter - nIter;
        }

        /// <summary>
        /// 由等量纬度参数计算纬度的一次迭代。
        /// </summary>
        /// <param name="a">等量纬度参数。</param>
        /// <param name="b">椭球第一偏心率。</param>
        /// <param name="c">纬度近似值。</param>
        /// <returns>纬度。</returns>
        private static double LatitudeFromIsometric(double a, double b, double c)
        {
            // Computes π/2 − 2·atan(a·((1 − b·sin c)/(1 + b·sin c))^(b/2)). With b = 0 the result
            // is π/2 − 2·atan(a) whatever c is, so SolveLatitudeIteratively then converges on its
            // first pass.
            return 1.5707963267948966 - 2.0 * Math.Atan(a * Math.Pow((1.0 - b * Math.Sin(c)) / (1.0 + b * Math.Sin(c)), b / 2.0));
        }

        /// <summary>
        /// With dE = 0 this reduces to tan(π/4 + φ/2) − dTarget. For φ = 0 that is 1 − dTarget.
        /// </summary>
        private static double IsometricLatitudeResidual(double dE, double dTarget, double dLat)
        {
            // Here dE is the eccentricity, not t. The result is tan(π/4 + φ/2)·((1 − e·sinφ)/(1 +
            // e·sinφ))^(e/2) minus dTarget, with φ = dLat, and it is zero when dTarget matches φ.
            return Math.Tan(0.7853981633974483 + (dLat / 2.0)) * Math.Pow((1.0 - dE * Math.Sin(dLat)) / (1.0 + dE * Math.Sin(dLat)), dE / 2.0) - dTarget;
        }
        #endregion
        #endregion
    }
}
