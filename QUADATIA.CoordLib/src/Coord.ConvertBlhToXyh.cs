/*
 * Converts a geodetic position into projected plane coordinates x, y and a height h, applying the
 * datum, plane and height corrections that a QUADATIADatumPar selects; latitude B and longitude L
 * are in radians. Both conversion methods follow the same pipeline. First an encrypted-parameter
 * gate can return the -9999 sentinel. Next an optional latitude/longitude shift grid can bypass
 * the datum stage, otherwise ConvertModel and the static processingmode pick a datum branch, then
 * a PaneModel plane fit and a HeightModel height fit run. A second XY grid and a height grid then
 * run on every path. The second method also reports the latitude and longitude that belong to the
 * output. Calls share state: both methods write the static IsEncrypted and IsMsgBoxShowed flags
 * and store file paths and reader models into datumPar's grid objects, and GetAppPath supplies the
 * folder under which grid files are searched.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Text.RegularExpressions;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// Results come back only through x, y and h. B, L and H are value parameters, so the datum
        /// branches can overwrite them freely, while BSource and LSource keep the originals for the
        /// height grid at the end.
        /// </summary>
        public static void ConvertBlhToXyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h)
        {
            // Set once the B/L shift grid has produced x and y; it makes the method skip the whole
            // datum, plane-fit and height-fit stage, but not the second XY grid or the height
            // grid.
            bool bIsutilize = false;

            // Copied into the shared static flag, so other Coord code sees the encryption state of
            // the datum now being converted.
            IsEncrypted = datumPar.IsEncrypted;
            if (IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice == true)
                {
                    // The list is split on commas only and each entry is compared with ReceiverID
                    // by exact string equality, so "R1, R2" yields " R2" with a leading space,
                    // which does not match "R2"; an empty LimitedDeviceID gives a single empty
                    // entry.
                    string[] limitDeviceArray = datumPar.LimitedDeviceID.Split(new char[1] { ',' });

                    bool IsAllowed = false;
                    for (int i = 0; i < limitDeviceArray.Length; i++)
                    {
                        if (limitDeviceArray[i] == ReceiverID)
                        {
                            IsAllowed = true;
                            break;
                        }
                    }

                    if (IsAllowed == false)
                    {

                        // -9999 in all three outputs is the rejection value; a device mismatch
                        // returns it silently, without the message box.
                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }

                // The DateTime constructor throws ArgumentOutOfRangeException for an invalid
                // stored year, month or day. Only calendar dates are compared, so on the expiry
                // day itself both values are equal and conversion still proceeds; the current date
                // comes from the shared Now_Year, Now_Month and Now_Day members.
                DateTime ExpirDate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                DateTime Now = new DateTime(Now_Year, Now_Month, Now_Day);

                if (ExpirDate < Now)
                {
                    // IsMsgBoxShowed is static and is not reset here, so the warning appears once
                    // per process while every later call still returns -9999.
                    if (IsMsgBoxShowed == false)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }

                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }


            }


            double Xs = 0;
            double Ys = 0;
            double Zs = 0;
            // Keeps the input height; the four-parameter step, the processingmode 0 height fit and
            // the height grid restart from it, discarding any height produced by the datum branch.
            double h_utilize = H;
            double h_north = 0;
            h = H;
            // xNorth and yNorth receive the source-ellipsoid projection of the unmodified B, L for
            // every point; only the processingmode 0 height fit reads them.
            double xNorth = 0;
            double yNorth = 0;

            double BSource = B;
            double LSource = L;
            double HSource = H;

            double qB = 0;
            double qL = 0;
            // Both grids must be enabled and named; with only one of them the shift is skipped and
            // the normal datum stage runs.
            if (datumPar.IsEnableBGrid == 1
                && datumPar.IsEnableLGrid == 1
                && datumPar.BGridFile != ""
                && datumPar.LGridFile != "")
            {
                // Each grid file is looked up under GeoPath first and then under data; when
                // neither exists, FilePath keeps whatever value it already held. Model 4 is the
                // same reader code the height-grid step assigns to .GRD files.
                string applicationPath = GetAppPath();
                datumPar.pBFixGrid.Model = 4;
                if (File.Exists(applicationPath + "\\GeoPath\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = applicationPath + "\\GeoPath\\" + datumPar.BGridFile;
                }
                else
                {
                    if (File.Exists(applicationPath + "\\data\\" + datumPar.BGridFile))
                        datumPar.pBFixGrid.FilePath = applicationPath + "\\data\\" + datumPar.BGridFile;
                }
                // The grid value is divided by 10000 to give arc-seconds, then converted to
                // radians and subtracted from B; for example 36000 gives 3.6″ = 0.001° ≈ 1.745e-5
                // rad. Both lookups use the original B and L, so the L lookup does not see the
                // corrected latitude.
                double qB0 = Grid.GridFixHeight(datumPar.pBFixGrid, B, L);
                qB0 = qB0 / 10000.0 / 3600.0 / 180.0 * Math.PI;
                qB = B - qB0;

                datumPar.pLFixGrid.Model = 4;
                if (File.Exists(applicationPath + "\\GeoPath\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = applicationPath + "\\GeoPath\\" + datumPar.LGridFile;
                }
                else
                {
                    if (File.Exists(applicationPath + "\\data\\" + datumPar.LGridFile))
                        datumPar.pLFixGrid.FilePath = applicationPath + "\\data\\" + datumPar.LGridFile;
                }
                double qL0 = Grid.GridFixHeight(datumPar.pLFixGrid, B, L);
                qL0 = qL0 / 10000.0 / 3600.0 / 180.0 * Math.PI;
                qL = L - qL0;

                // The shifted position is projected straight onto the local ellipsoid, with no
                // datum transform on this path.
                Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, qB, qL, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                
                bIsutilize = true;
            }
            ////先由原坐标到目标坐标
            Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref h, ref xNorth, ref yNorth, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

            // When false, ConvertModel selects the datum stage; ConvertModel 3 takes the
            // plane-only branch at the bottom.
            if (bIsutilize == false)
            {
            // Values 1, 2 and 4 and the processingmode 1 case each have their own branch; any
            // other value projects on the source ellipsoid without a datum change. All of them
            // then pass through the PaneModel and HeightModel corrections.
            if (datumPar.ConvertModel != 3)//不做修订，则由原坐标直接到目标坐标
            {
                // xPlane and yPlane receive the source-ellipsoid plane coordinates. Four-parameter
                // mode in processing mode 0 and free mode (PaneModel 4) start from these instead
                // of from the x, y computed by the datum branch, so in those modes the
                // seven-parameter result is replaced; the four-parameter step also gives back the
                // input height h_utilize that goes with them (an expert user keeps 0).
                double hPlane = HSource;
                double xPlane = 0;
                double yPlane = 0;
                Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref hPlane, ref xPlane, ref yPlane, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                // The chain goes from geodetic to Cartesian on the source ellipsoid, applies the
                // seven-parameter transform in Cartesian space, returns to geodetic on the local
                // ellipsoid and then projects. B, L and H are overwritten with local values, which
                // the HeightModel 4 fit later reads.
                if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)//七参数/高斯7参数变换模型
                {
                    Coord.BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref Xs, ref Ys, ref Zs);

                    Coord.ApplyDatumTransform((Coord.ConvertEnum)datumPar.ConvertModel, datumPar.SevenParams, ref Xs, ref Ys, ref Zs);

                    Coord.XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, Xs, Ys, Zs, ref B, ref L, ref H);
                    h = H;
                    
                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);


                    // UserType 3 and above get a zero height from the datum branch; the
                    // four-parameter step and the height grid test UserType again before restoring
                    // a height.
                    if (datumPar.UserType >= 3)
                    {
                        h = 0;
                    }

                    
                }
                else if (datumPar.ConvertModel == 4)//马来西亚坐标转换
                {
                    // The polynomial regression rewrites B, L and H in place to local values,
                    // which are then projected on the local ellipsoid.
                    Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                    
                    h = H;
                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);


                    if (datumPar.UserType >= 3)
                    {
                        h = 0;
                    }

                }
                else if(processingmode == 1)
                {
                    // A parameter set with zero translations, rotations and scale is built, so the
                    // same XYZ round trip runs under the Bursa model. The datum password is copied
                    // into it, and the set is encrypted with that password when the datum is
                    // marked encrypted.
                    QUADATIASevenPar SevenPar = new QUADATIASevenPar();
                    SevenPar.TranslationX = 0;
                    SevenPar.TranslationY = 0;
                    SevenPar.TranslationZ = 0;
                    SevenPar.RotationX = 0;
                    SevenPar.RotationZ = 0;
                    SevenPar.RotationY = 0;
                    SevenPar.Scale = 0;
                    SevenPar.EncryptionPWD = datumPar.EncryptionPWD;

                    if (datumPar.IsEncrypted == 1)
                        SevenPar.Encrypt(datumPar.EncryptionPWD);
                    
                    Coord.BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref Xs, ref Ys, ref Zs);

                    Coord.ApplyDatumTransform(ConvertEnum.Bursa, SevenPar, ref Xs, ref Ys, ref Zs);

                    Coord.XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, Xs, Ys, Zs, ref B, ref L, ref H);
                    h = H;
                    
                    // Here h itself is passed by reference, where the branches above pass H.
                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B, L, ref h, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                    if (datumPar.UserType >= 3)
                    {
                        h = 0;
                    }
                    
                }
                else
                {
                    // This is the fallback for other ConvertModel values: a plain projection on
                    // the source ellipsoid with no datum change.
                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                    h = H;
                
                }

                    

                // Acts on the x, y left by the datum branch. The PaneModel 1 test and the chain
                // after it are separate ifs; value 1 matches none of the chain's cases, so values
                // 1 to 5 each apply exactly one correction and other non-zero values apply none.
                if (datumPar.PaneModel != 0)//进行平面拟合修订
                {
                    if (datumPar.PaneModel == 1)
                    {
                        if (processingmode == 1)
                        {
                            // In processingmode 1 the datum-stage result itself is adjusted.
                            Coord.FourParamXYTransform(datumPar.FourParams, ref x, ref y);
                        }
                        else
                        {
                            Coord.FourParamXYTransform(datumPar.FourParams, ref xPlane, ref yPlane);
                            x = xPlane;
                            y = yPlane;
                            if (datumPar.UserType < 3) h = h_utilize;
                        }
                    }
                    if (datumPar.PaneModel == 5)
                    {
                        Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                    }
                    else if (datumPar.PaneModel == 2)
                    {
                        Coord.TGO_xtox(datumPar.TgoFourParams, ref x, ref y);
                    }
                    else if (datumPar.PaneModel == 4)
                    {
                        Coord.Free_xtox(datumPar.FreeFourParams, ref xPlane, ref yPlane);
                        x = xPlane;
                        y = yPlane;
                    }
                    else if (datumPar.PaneModel == 3)
                    {
                        // The correction runs only if a grid name is set and the path already
                        // stored in pXYGrid exists; unlike the B/L and height grids, this step
                        // does not resolve the path itself. GridFixXY returns the y shift before
                        // the x shift, and a return of -1 leaves x, y unchanged.
                        if (datumPar.XYGridFile != null && File.Exists(datumPar.pXYGrid.FilePath))
                        {
                            double dy = 0;
                            double dx = 0;
                            double dRet = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref dy, ref dx);
                            if (dRet != -1)
                            {
                                x = x + dx;
                                y = y + dy;
                            }
                        }
                    }
                }

                // HFixModel 0 turns height fitting off even when HeightModel is 1. In
                // processingmode 0 the fit restarts from the input height and is evaluated at
                // xNorth, yNorth, e.g. h_utilize 50.0 minus a fitted 12.3 gives 37.7. Otherwise
                // the fit is subtracted from the current h at the final x, y.
                if (datumPar.HeightModel == 1 && datumPar.HFixModel != 0)
                {
                    if (processingmode == 0)
                    {
                        h = h_utilize;
                        h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HFixParams, xNorth, yNorth);
                    }
                    else
                    {
                        h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HFixParams, x, y);

                    }
                }
                else if (datumPar.HeightModel == 2)
                {
                    // The TGO height surface is evaluated at the plane coordinates left after the
                    // PaneModel step.
                    h = h - Coord.TGOHFixCalus(datumPar.TgoHFixParams, x, y);
                }
                else if (datumPar.HeightModel == 4)
                {
                    // B and L here are whatever the datum branch left: local values after
                    // ConvertModel 1, 2 or 4 or processingmode 1, the input values otherwise.
                    h = h - Coord.FreeHFixCalus(datumPar.FreeHFixParams, B, L);
                }
            }
            else
            {
                // ConvertModel 3 projects on the source ellipsoid first, then ApplyDatumTransform
                // acts on the plane x, y and height h rather than on Cartesian XYZ; no PaneModel
                // or HeightModel fit follows.
                Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                h = H;
                
                Coord.ApplyDatumTransform((Coord.ConvertEnum)datumPar.ConvertModel, datumPar.SevenParams, ref x, ref y, ref h);
            }
            }
                    
                #region 第二层面修正
                // Runs on every path, including the B/L grid path and ConvertModel 3, after all
                // earlier plane corrections. The name check only tests for an empty string; the
                // file actually read is pXYGrid2.FilePath, which must already be set.
                if (datumPar.IsEnable2ndXYGrid != 0)
                {
                    if (datumPar.XYGridFile2 != "")
                    {
                        if (File.Exists(datumPar.pXYGrid2.FilePath))
                        {
                            double dy = 0;
                            double dx = 0;
                            // As in the first grid, dy comes before dx, and -1 means no
                            // correction.
                            double dRet = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref dy, ref dx);
                            if (dRet != -1)
                            {
                                x = x + dx;
                                y = y + dy;
                            }
                        }
                    }
                }
                #endregion


                // Applies only for UserType 1 or lower, and it overrides every height computed
                // above. It takes the original input height minus the grid value at the original
                // BSource, LSource, e.g. H 50.0 and a grid value of 12.3 give h 37.7.
                if (datumPar.HeightModel == 3 && datumPar.UserType <= 1)
                {
                    // Length > 3 keeps the Substring on the last three characters in range. The
                    // upper-cased extension picks the reader model, and an unknown extension
                    // leaves Model as it was.
                    if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                    {
                        string applicationPath = GetAppPath();

                        string extension = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                        switch (extension)
                        {
                            case "ZGF": //zgf格式
                                datumPar.pHFixGrid.Model = 1;
                                break;
                            case "GGF": //ggf格式
                                datumPar.pHFixGrid.Model = 2;
                                break;
                            case "BIN": //bin格式
                                datumPar.pHFixGrid.Model = 3;
                                break;
                            case "GRD": //grid格式
                                datumPar.pHFixGrid.Model = 4;
                                break;
                        }
                        // The same GeoPath-then-data search as the B/L grids; a missing file keeps
                        // the previous FilePath.
                        if (File.Exists(applicationPath + "\\GeoPath\\" + datumPar.HGridFile))
                        {
                            datumPar.pHFixGrid.FilePath = applicationPath + "\\GeoPath\\" + datumPar.HGridFile;
                        }
                        else
                        {
                            if (File.Exists(applicationPath + "\\data\\" + datumPar.HGridFile))
                                datumPar.pHFixGrid.FilePath = applicationPath + "\\data\\" + datumPar.HGridFile;
                        }
                        h_north = Grid.GridFixHeight(datumPar.pHFixGrid, BSource, LSource);
                        h = h_utilize - h_north;

                    }
                }

            

        }
        /// <summary>
        /// Runs the same pipeline as ConvertBlhToXyh and also returns through B54, L54 the
        /// local-ellipsoid latitude and longitude that belong to the output. They start as the
        /// input B, L. They become the shifted values on the grid path, or the datum-stage values
        /// in ConvertModel 1, 2, 4 or processingmode 1. They are recomputed from x, y by inverse
        /// projection whenever PaneModel is non-zero or the second XY grid shifts x, y.
        /// </summary>
        public static void ConvertBlhToXyhWithGeodetic(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, 
                                    ref double x, ref double y, ref double h, ref double B54, ref double L54, ref double H54)
        {
            bool bIsutilize = false;

            IsEncrypted = datumPar.IsEncrypted;
            // The same device and expiry gate as ConvertBlhToXyh; it returns before B54 and L54
            // are assigned, so they keep the caller's values.
            if (IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice == true)
                {
                    string[] limitDeviceArray = datumPar.LimitedDeviceID.Split(new char[1] { ',' });

                    bool IsAllowed = false;
                    for (int i = 0; i < limitDeviceArray.Length; i++)
                    {
                        if (limitDeviceArray[i] == ReceiverID)
                        {
                            IsAllowed = true;
                            break;
                        }
                    }

                    if (IsAllowed == false)
                    {

                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }

                DateTime ExpirDate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                DateTime Now = new DateTime(Now_Year, Now_Month, Now_Day);

                // Only dates are compared, so the expiry day itself still converts.
                if (ExpirDate < Now)
                {
                    if (IsMsgBoxShowed == false)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }

                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }


            }


            double Xs = 0;
            double Ys = 0;
            double Zs = 0;
            // The input height, used by the four-parameter, processingmode 0 height-fit and
            // height-grid steps.
            double h_utilize = H;
            double h_north = 0;
            h = H;
            double xNorth = 0;
            double yNorth = 0;

            double BSource = B;
            double LSource = L;
            double HSource = H;
            // The default geodetic output is the unmodified input position, which ConvertModel 3
            // keeps unless the second XY grid later shifts x, y.
            B54 = B;
            L54 = L;

            double qB = 0;
            double qL = 0;

            // The same shift-grid path; here the shifted latitude and longitude also become B54,
            // L54.
            if (datumPar.IsEnableBGrid == 1
                && datumPar.IsEnableLGrid == 1
                && datumPar.BGridFile != ""
                && datumPar.LGridFile != "")
            {
                string applicationPath = GetAppPath();
                datumPar.pBFixGrid.Model = 4;
                if (File.Exists(applicationPath + "\\GeoPath\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = applicationPath + "\\GeoPath\\" + datumPar.BGridFile;
                }
                else
                {
                    if (File.Exists(applicationPath + "\\data\\" + datumPar.BGridFile))
                        datumPar.pBFixGrid.FilePath = applicationPath + "\\data\\" + datumPar.BGridFile;
                }
                // The value is divided by 10000 to give arc-seconds, then converted to radians.
                double qB0 = Grid.GridFixHeight(datumPar.pBFixGrid, B, L);
                qB0 = qB0 / 10000.0 / 3600.0 / 180.0 * Math.PI;
                qB = B - qB0;

                datumPar.pLFixGrid.Model = 4;
                if (File.Exists(applicationPath + "\\GeoPath\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = applicationPath + "\\GeoPath\\" + datumPar.LGridFile;
                }
                else
                {
                    if (File.Exists(applicationPath + "\\data\\" + datumPar.LGridFile))
                        datumPar.pLFixGrid.FilePath = applicationPath + "\\data\\" + datumPar.LGridFile;
                }
                double qL0 = Grid.GridFixHeight(datumPar.pLFixGrid, B, L);
                qL0 = qL0 / 10000.0 / 3600.0 / 180.0 * Math.PI;
                qL = L - qL0;
                B54 = qB;
                L54 = qL;

                Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B54, L54, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);


                bIsutilize = true;
            }
            // Projects the original position on the source ellipsoid for the processingmode 0
            // height fit.
            Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref h, ref xNorth, ref yNorth, datumPar.ProjParams.North, datumPar.ProjParams.Eath);


            if (bIsutilize == false)
            {
            // ConvertModel 3 skips this block, along with the PaneModel-driven update of B54, L54.
            if (datumPar.ConvertModel != 3)//不做修订，则由原坐标直接到目标坐标
            {
                double hPlane = HSource;
                double xPlane = 0;
                double yPlane = 0;
                Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref hPlane, ref xPlane, ref yPlane, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)//七参数/高斯7参数变换模型
                {
                    Coord.BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref Xs, ref Ys, ref Zs);

                    Coord.ApplyDatumTransform((Coord.ConvertEnum)datumPar.ConvertModel, datumPar.SevenParams, ref Xs, ref Ys, ref Zs);

                    Coord.XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, Xs, Ys, Zs, ref B, ref L, ref H);

                    // The geodetic output takes the local-ellipsoid position before projection.
                    B54 = B;
                    L54 = L;
                    h = H;

                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);


                    if (datumPar.UserType >= 3)
                    {
                        h = 0;
                    }


                }
                else if (datumPar.ConvertModel == 4)//马来西亚坐标转换
                {
                    // The regression output also becomes B54, L54.
                    Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                    B54 = B;
                    L54 = L;
                    h = H;

                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);


                    if (datumPar.UserType >= 3)
                    {
                        h = 0;
                    }

                }
                else if (processingmode == 1)
                {
                    // A zero-valued Bursa parameter set, encrypted with the datum password when
                    // the datum is encrypted.
                    QUADATIASevenPar SevenPar = new QUADATIASevenPar();
                    SevenPar.TranslationX = 0;
                    SevenPar.TranslationY = 0;
                    SevenPar.TranslationZ = 0;
                    SevenPar.RotationX = 0;
                    SevenPar.RotationZ = 0;
                    SevenPar.RotationY = 0;
                    SevenPar.Scale = 0;
                    SevenPar.EncryptionPWD = datumPar.EncryptionPWD;

                    if (datumPar.IsEncrypted == 1)
                        SevenPar.Encrypt(datumPar.EncryptionPWD);

                    Coord.BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref Xs, ref Ys, ref Zs);

                    Coord.ApplyDatumTransform(ConvertEnum.Bursa, SevenPar, ref Xs, ref Ys, ref Zs);

                    Coord.XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, Xs, Ys, Zs, ref B, ref L, ref H);
                    
                    B54 = B;
                    L54 = L;

                    h = H;
                    
                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams, B, L, ref h, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);

                    if (datumPar.UserType >= 3)
                    {
                        h = 0;
                    }

                }
                else
                {
                    // Fallback: B54, L54 stay at the input unless the PaneModel step below
                    // recomputes them.
                    Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                    h = H;

                }



                if (datumPar.PaneModel != 0)//进行平面拟合修订
                {
                    if (datumPar.PaneModel == 1)
                    {
                        if (processingmode == 1)
                        {
                            // processingmode 1 adjusts the datum-stage x, y.
                            Coord.FourParamXYTransform(datumPar.FourParams, ref x, ref y);
                        }
                        else
                        {
                            Coord.FourParamXYTransform(datumPar.FourParams, ref xPlane, ref yPlane);
                            x = xPlane;
                            y = yPlane;
                            if (datumPar.UserType < 3) h = h_utilize;
                        }
                    }
                    if (datumPar.PaneModel == 5)
                    {
                        Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                    }
                    else if (datumPar.PaneModel == 2)
                    {
                        Coord.TGO_xtox(datumPar.TgoFourParams, ref x, ref y);
                    }
                    else if (datumPar.PaneModel == 4)
                    {
                        //无地方坐标系模式
                        Coord.Free_xtox(datumPar.FreeFourParams, ref xPlane, ref yPlane);
                        x = xPlane;
                        y = yPlane;
                    }
                    else if (datumPar.PaneModel == 3)
                    {
                        // Requires a grid name and an existing stored path; -1 from GridFixXY
                        // leaves x, y untouched.
                        if (datumPar.XYGridFile != null && File.Exists(datumPar.pXYGrid.FilePath))
                        {
                            double dy = 0;
                            double dx = 0;
                            double dRet = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref dy, ref dx);
                            if (dRet != -1)
                            {
                                x = x + dx;
                                y = y + dy;
                            }
                        }

                    }
                    // After any non-zero PaneModel, B54 and L54 are recomputed by inverse
                    // projection of the corrected x, y on the local ellipsoid, so they describe
                    // the plane output rather than the datum-stage position; the height from that
                    // call goes to an unused local.
                    double H56 = 0;

                    Coord.XyToBlh((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams,
                       x, y, h, ref B54, ref L54, ref H56, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                }



                // The same height fit as ConvertBlhToXyh, with processingmode 0 evaluated at
                // xNorth, yNorth.
                if (datumPar.HeightModel == 1 && datumPar.HFixModel != 0)
                {
                    if (processingmode == 0)
                    {
                        h = h_utilize;
                        h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HFixParams, xNorth, yNorth);
                    }
                    else
                    {
                        h = h - Coord.HFixCalus((Coord.HFixEnum)datumPar.HFixModel, datumPar.HFixParams, x, y);

                    }
                }
                else if (datumPar.HeightModel == 2)
                {
                    h = h - Coord.TGOHFixCalus(datumPar.TgoHFixParams, x, y);
                }
                else if (datumPar.HeightModel == 4)
                {
                    // This uses the datum-stage B, L, not B54, L54, which may have been recomputed
                    // above.
                    h = h - Coord.FreeHFixCalus(datumPar.FreeHFixParams, B, L);
                }
            }
            else
            {
                // ConvertModel 3 applies the datum transform in plane space; B54, L54 stay at the
                // input.
                Coord.Btox((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.ProjParams, B, L, ref H, ref x, ref y, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                h = H;

                Coord.ApplyDatumTransform((Coord.ConvertEnum)datumPar.ConvertModel, datumPar.SevenParams, ref x, ref y, ref h);
            }
            }
            #region 第二层面修正
            // Runs on every path after the earlier plane corrections.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double dy = 0;
                        double dx = 0;
                        double dRet = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref dy, ref dx);
                        if (dRet != -1)
                        {
                            x = x + dx;
                            y = y + dy;
                            // B54 and L54 follow the shifted x, y as after the first plane correction.
                            double H57 = 0;
                            Coord.XyToBlh((Coord.ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.ProjParams,
                               x, y, h, ref B54, ref L54, ref H57, datumPar.ProjParams.North, datumPar.ProjParams.Eath);
                        }
                    }
                }
            }
            #endregion

            // The height grid uses the original position and the input height and does not change
            // B54 or L54.
            if (datumPar.HeightModel == 3 && datumPar.UserType <= 1)
            {
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    string applicationPath = GetAppPath();

                    // The last three characters, upper-cased, choose the grid reader; an unknown
                    // extension keeps the previous Model.
                    string extension = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (extension)
                    {
                        case "ZGF": //zgf格式
                            datumPar.pHFixGrid.Model = 1;
                            break;
                        case "GGF": //ggf格式
                            datumPar.pHFixGrid.Model = 2;
                            break;
                        case "BIN": //bin格式
                            datumPar.pHFixGrid.Model = 3;
                            break;
                        case "GRD": //grid格式
                            datumPar.pHFixGrid.Model = 4;
                            break;
                    }
                    if (File.Exists(applicationPath + "\\GeoPath\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = applicationPath + "\\GeoPath\\" + datumPar.HGridFile;
                    }
                    else
                    {
                        if (File.Exists(applicationPath + "\\data\\" + datumPar.HGridFile))
                            datumPar.pHFixGrid.FilePath = applicationPath + "\\data\\" + datumPar.HGridFile;
                    }
                    // The result is the input height minus the grid value at the original B, L,
                    // replacing any earlier height.
                    h_north = Grid.GridFixHeight(datumPar.pHFixGrid, BSource, LSource);
                    h = h_utilize - h_north;

                }
            }



        }
        /// <summary>
        /// Returns the folder of the executing assembly, with a trailing backslash, taken from its
        /// CodeBase URI; it throws when the pattern does not match.
        /// </summary>
        public static string GetAppPath()
        {
            string AppPath = "";
            Match pathMatch = Regex.Match(Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("/", @"\"),
                @"(?<=file:\\\\\\|^)(?:[^\\]+)?(\\[^\\]+)+(?=\\[^\\]+)");
            if (!pathMatch.Success)
            {
                throw new Exception("Get execute path error.Can not run on this system.");
            }
            // The added backslash lets callers append a folder name directly.
            AppPath = pathMatch.Value + @"\";
            return AppPath;
        }

    }
}
