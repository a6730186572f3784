/*
 * Exercises the coordinate library end to end. The static constructor writes small grid files into
 * a per-run temporary folder, helpers build a fully filled datum and push it through a .dam file,
 * and each test converts a point or fits parameters and checks the result against known values or
 * against the starting point. Coord keeps processingmode, helmertformula, e2formula, IsEncrypted
 * and other settings in statics, so each test sets what it needs just before converting, and tests
 * that change a setting other tests depend on put it back in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using QUADATIA.CoordLib;
using Xunit;

// Coord keeps its settings (processingmode, helmertformula, IsEncrypted, ReceiverID, ...) in statics,
// and Parse needs the working directory for a moment, so these run alone.
[CollectionDefinition("CoordLib", DisableParallelization = true)]
public class CoordLibCollection { }

// QUADATIA.CoordLib as OdataP and the coordinate-system dialog use it: datum files, conversions both
// ways, parameter solving, angle text and encrypted datums.
[Collection("CoordLib")]
public class CoordLibTests
{
    /// <summary>
    /// D turns degrees into radians; B0, L0, H0 (31.2°, 117.6°, 50 m) are the geodetic point that
    /// most tests convert.
    /// </summary>
    const double D = Math.PI / 180;
    const double B0 = 31.2 * D, L0 = 117.6 * D, H0 = 50;
    /// <summary>
    /// Created once, when the class is first used, with a fresh GUID in the name so that concurrent
    /// runs do not share files; every grid and .dam file the tests write goes here.
    /// </summary>
    static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "coordlib_" + Guid.NewGuid().ToString("N"))).FullName;
    /// <summary>
    /// Ellipse.csv is read from the CoordSet folder beside the test binaries, not from Dir.
    /// </summary>
    static readonly string EllipseCsv = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoordSet", "Ellipse.csv");

    /// <summary>
    /// Runs before any test, so Datum and the grid head test can count on xy.zgf and h.zgf being
    /// present.
    /// </summary>
    static CoordLibTests()
    {
        // 4 x 4 node grids in the ZHDBINHead layout, the same value(s) at every node: a plane grid
        // (north 0.3 m, east -0.2 m) and a height grid (12.345 m over 30..33N, 116..119E).
        WriteGrid("xy.zgf", 3440000, 500000, 10000, 0.3f, -0.2f);
        WriteGrid("h.zgf", 30, 116, 1, 12.345f);
    }

    /// <summary>
    /// The header is six doubles and two ints, followed by 16 nodes that each hold every value of
    /// node in turn, so the plane grid stores two floats per node and the height grid one.
    /// </summary>
    static void WriteGrid(string name, double la0, double lo0, double step, params float[] node)
    {
        using (var w = new BinaryWriter(File.Create(Path.Combine(Dir, name))))
        {
            // Each axis spans three steps, so xy.zgf runs from 3440000 to 3470000 and from 500000
            // to 530000, and h.zgf from 30 to 33 and from 116 to 119.
            w.Write(la0); w.Write(la0 + 3 * step); w.Write(lo0); w.Write(lo0 + 3 * step);
            // The literal 4 is an int, so BinaryWriter writes the node counts as 4-byte integers
            // after the two step doubles.
            w.Write(step); w.Write(step); w.Write(4); w.Write(4);
            for (int i = 0; i < 16; i++)
                foreach (float v in node) w.Write(v);
        }
    }

    /// <summary>
    /// Absolute tolerance check: passes when actual lies within tol of expected, on either side.
    /// </summary>
    static void Near(double expected, double actual, double tol) => Assert.InRange(actual, expected - tol, expected + tol);

    // The ellipsoid table OdataP loads (0 Beijing 1954, 1 Xian 1980, 2 WGS 84, 3 CGCS2000), plus (a, 1/f) pairs.
    static QUADATIATempPar Table(params double[] extra)
    {
        // The four CSV ellipsoids keep indices 0 to 3, and each (a, 1/f) pair is appended after
        // them, so the last pair sits at index Length − 1.
        var list = new System.Collections.Generic.List<QUADATIAEllipser>(DatumReader.ReadEllipses(EllipseCsv));
        for (int i = 0; i < extra.Length; i += 2)
            list.Add(new QUADATIAEllipser { SemiMajorAxis = extra[i], Flattening = extra[i + 1] });
        return new QUADATIATempPar { pEllipser = list.ToArray() };
    }

    // WGS 84 to Beijing 1954 on a user-defined Gauss meridian, every parameter set filled (values with
    // few digits, so a .dam reads them back exactly).
    static QUADATIADatumPar Datum(int cm, int pane, int hm, int hfix, int mode, int helm)
    {
        // Every parameter set is filled on every call, so the model numbers alone decide which
        // sets a conversion uses, and a model that reads the wrong set changes the result.
        var p = new QUADATIADatumPar { ConvertModel = cm, PaneModel = pane, HeightModel = hm, HFixModel = hfix, processingmode = mode, helmertformula = helm };
        p.ProjModel = (int)Coord.ProjectionEnum.Guass_Userdefine;
        // ProjParams angles are in radians: 2.05 rad is about 117.46°, close to L0, so the test
        // point lies near the central meridian.
        p.ProjParams.Lo = 2.05;
        p.ProjParams.EF = 500000;
        p.SevenParams = new QUADATIASevenPar { DX = -15.4, DY = 150.2, DZ = 80.1, sWX = 1.2, sWY = -0.8, sWZ = 2.5, K = 3.1 };
        p.FourParams = new QUADATIAFourPar { DX = 30.5, DY = -12.25, T = 2e-5, K = 1.000015 };
        p.TgoFourParams = new ZHDTGOFourPar { DX = 1.5, DY = -2.5, T = 1e-5, K = 1.00001, X0 = 3450000, Y0 = 550000 };
        p.FreeFourParams = new QUADATIAFreeFourPar { DX = 3452000, DY = 556000, T = 3e-5, K = 0.99999, X0 = -3450000, Y0 = -550000 };
        // At B0 and L0 in degrees these give North 1.2 + 0.01·31.2 = 1.512, East −0.8 +
        // 0.002·117.6 = −0.5648 and Up 2.5 + 0.0001·117.6·31.2 ≈ 2.867, before any unit scaling.
        p.PolyRegression.North = new ParaPolyRegressionOne { A00 = 1.2, A01 = 0.01 };
        p.PolyRegression.East = new ParaPolyRegressionOne { A00 = -0.8, A10 = 0.002 };
        p.PolyRegression.Up = new ParaPolyRegressionOne { A00 = 2.5, A11 = 0.0001 };
        // OriRso and OriCsni differ by 10 north and by −10 east, so the polynomial fit moves
        // points noticeably even though R and the slopes are small.
        p.PolyFit.NorthFit = new ParaPolyFitOne { OriRso = 171500, OriCsni = 171510, R = 0.3, A1 = 0.01 };
        p.PolyFit.EastFit = new ParaPolyFitOne { OriRso = 27600, OriCsni = 27590, R = -0.2, A2 = 0.02 };
        p.HFixParams = new ZHDHFixPar { Offset = 12.5, Factor1 = 1e-5, Factor2 = -2e-5, Factor3 = 1e-10, Factor4 = 2e-10, Factor5 = -1e-10, OriginX = 3450000, OriginY = 550000 };
        p.TgoHFixParams = new TgoHorizontalFixPar { Height = 11.1, ScaleB = 2, ScaleL = -3, Northing = 3450000, Easting = 550000 };
        // Latitude 0.545 rad is about 31.23°, close to B0.
        p.FreeHFixParams = new QUADATIAFreeHFixPar { Height = -10.5, ScaleB = 20, ScaleL = -30, Latitude = 0.545, Longitude = 2.05 };
        // Grid heads are read only for the grid models (pane 3, height 3); the head reader takes
        // Dir and the bare file name, and the full FilePath is set once pXYGrid has been filled.
        if (pane == 3)
        {
            p.XYGridFile = "xy.zgf";
            DatumReader.GetXYGridHead(Dir, ref p);
            p.pXYGrid.FilePath = Path.Combine(Dir, p.XYGridFile);
        }
        if (hm == 3)
        {
            p.HGridFile = "h.zgf";
            // GetHGridHead returns whether it succeeded; the assert makes a missing h.zgf fail
            // here rather than in a later conversion.
            Assert.True(DatumReader.GetHGridHead(Dir, ref p));
            p.pHFixGrid.FilePath = Path.Combine(Dir, p.HGridFile);
        }
        // These are statics, so the most recent Datum call decides the mode; a reference datum has
        // to be built before the datum under test, never after it.
        Coord.processingmode = mode; // as reading the datum's .dam sets them
        Coord.helmertformula = helm;
        return p;
    }

    /// <summary>
    /// Saves through DataTextOut, reads the file back with ReadDatumPar resolving grid names
    /// against Dir, and fails the test if the reader reports not ok.
    /// </summary>
    static QUADATIADatumPar WriteAndRead(QUADATIADatumPar p, string name)
    {
        string dam = Path.Combine(Dir, name + ".dam");
        using (var sw = new StreamWriter(dam))
            p.DataTextOut(sw, null, true);
        bool ok = false;
        QUADATIADatumPar read = DatumReader.ReadDatumPar(dam, ref ok, Dir);
        Assert.True(ok);
        return read;
    }

    [Fact]
    public void ReadmeExample()
    {
        // A minimal Bursa datum on a 3-degree Gauss zone with central meridian 117°; every other
        // model stays at its default.
        var saved = new QUADATIADatumPar { ConvertModel = (int)Coord.ConvertEnum.Bursa };
        saved.ProjModel = (int)Coord.ProjectionEnum.Guas3;
        saved.ProjParams.Lo = 117 * D;
        saved.ProjParams.EF = 500000;
        saved.SevenParams = new QUADATIASevenPar { DX = -15.4, DY = 150.2, DZ = 80.1, sWX = 1.2, sWY = -0.8, sWZ = 2.5, K = 3.1 };
        using (var sw = new StreamWriter(Path.Combine(Dir, "Harbour.dam")))
            saved.DataTextOut(sw, null, true);

        // The README's lines (OdataP keeps these files in its CoordSet folder).
        bool ok = false;
        QUADATIADatumPar datum = DatumReader.ReadDatumPar(Path.Combine(Dir, "Harbour.dam"), ref ok, Dir);
        QUADATIATempPar table = new QUADATIATempPar();
        table.pEllipser = DatumReader.ReadEllipses(EllipseCsv);
        // Type 3 is degrees:minutes:seconds with a hemisphere letter, so 31:12:00N is exactly
        // 31.2°, the same as B0.
        double B = Coord.DMSParser(3, "31:12:00N"), L = Coord.DMSParser(3, "117:36:00E");
        double x = 0, y = 0, h = 0, hEllip = 0;
        Coord.BlhToXyh(datum, table, B, L, 50.0, ref x, ref y, ref h, ref hEllip);
        double B2 = 0, L2 = 0, H2 = 0;
        Coord.XyhToBlh(datum, table, x, y, h, ref B2, ref L2, ref H2);

        Assert.True(ok);
        Assert.InRange(x, 3450000, 3460000);
        Assert.InRange(y, 39550000, 39560000); // 3-degree zone 39 leads the easting
        Near(B, B2, 1e-9);
        Near(L, L2, 1e-9);
        Assert.Equal(50.0, H2, 3);
    }

    [Theory]
    // Gauss 6-degree zone 20 on Krasovsky, 31N 118E and 120E (the zone edge): hand-computed with the Krueger n-series.
    [InlineData(Coord.ProjectionEnum.Guass6, 6378245, 298.3, 0, 117, 0, 0, 1, 0, 500000, 31, 118, 3431464.569, 20595508.161, 3)]
    [InlineData(Coord.ProjectionEnum.Guass6, 6378245, 298.3, 0, 117, 0, 0, 1, 0, 500000, 31, 120, 3434901.622, 20786579.527, 3)]
    // UTM (k0 0.9996) on Clarke 1866, 40.5N 73.5W, meridian 75W: Snyder, Map Projections (1987), p. 61.
    [InlineData(Coord.ProjectionEnum.UTM, 6378206.4, 294.9786982, 0, -75, 0, 0, 0.9996, 0, 0, 40.5, -73.5, 4484124.4, 127106.5, 1)]
    // EPSG guidance note 7-2 examples: Jamaica National Grid (Lambert 1SP), Texas South Central in US feet
    // (Lambert 2SP), RSO Borneo (Hotine oblique Mercator, variants A and B), Makassar / NEIEZ (Mercator, 3S).
    [InlineData(Coord.ProjectionEnum.Lambert_1CCP, 6378206.4, 294.9786982, 18, -77, 0, 0, 1, 150000, 250000,
        17 + 55 / 60.0 + 55.80 / 3600, -(76 + 56 / 60.0 + 37.26 / 3600), 142493.51, 255966.58, 2)]
    [InlineData(Coord.ProjectionEnum.Lambert_2CCP, 6378206.4, 294.9786982, 27 + 50 / 60.0, -99, 28 + 23 / 60.0, 30 + 17 / 60.0, 1, 0, 609601.2192,
        28.5, -96, 77650.94, 903277.80, 2)]
    [InlineData(Coord.ProjectionEnum.Mecator_Hotine_Oblique, 6377298.556, 300.8017, 4, 115, 53 + 18 / 60.0 + 56.9537 / 3600, 53 + 7 / 60.0 + 48.3685 / 3600, 0.99984, 0, 0,
        5 + 23 / 60.0 + 14.1129 / 3600, 115 + 48 / 60.0 + 19.8196 / 3600, 596562.78, 679245.73, 2)]
    [InlineData(Coord.ProjectionEnum.Mecator_Oblique, 6377298.556, 300.8017, 4, 115, 53 + 18 / 60.0 + 56.9537 / 3600, 53 + 7 / 60.0 + 48.3685 / 3600, 0.99984, 442857.65, 590476.87,
        5 + 23 / 60.0 + 14.1129 / 3600, 115 + 48 / 60.0 + 19.8196 / 3600, 596562.78, 679245.73, 2)]
    [InlineData(Coord.ProjectionEnum.Mecator, 6377397.155, 299.15281, 0, 110, 0, 0, 0.997, 900000, 3900000, -3, 120, 569150.82, 5009726.58, 2)]
    // The others there and back only.
    [InlineData(Coord.ProjectionEnum.Guas3, 6378245, 298.3, 0, 117, 0, 0, 1, 0, 500000, 31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Guass_Userdefine, 6378245, 298.3, 0, 117.5, 0, 0, 1, 0, 500000, 31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Mecator, 6378137, 298.257223563, 0, 117, 0, 0, 1, 0, 500000, 31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.TM_South, 6378137, 298.257223563, 0, 117, 0, 0, 0.9996, 10000000, 500000, -31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Oblique_Stereo, 6378137, 298.257223563, 30, 117, 0, 0, 0.9999, 0, 500000, 31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Double_Stereographic, 6378137, 298.257223563, 52, 5, 0, 0, 0.9999, 0, 0, 52.5, 5.5, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Mecator_Oblique, 6378137, 298.257223563, 30, 117, 40, 0, 0.9999, 0, 500000, 31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Mecator_Hotine_Oblique, 6378137, 298.257223563, 30, 117, 40, 0, 0.9999, 0, 500000, 31.2, 117.6, double.NaN, 0, 0)]
    [InlineData(Coord.ProjectionEnum.Mecator_Hotine_Oblique, 6378137, 298.257223563, 30, 117, 90, 0, 1, 0, 0, 31.2, 117.6, double.NaN, 0, 0)]
    public void ProjectionsThereAndBack(Coord.ProjectionEnum pm, double a, double invF, double bo, double lo, double b1, double b2, double ko,
        double nf, double ef, double lat, double lon, double north, double east, int digits)
    {
        // Each case appends its own ellipsoid and chooses it as the source ellipsoid through the
        // last index.
        var t = Table(a, invF);
        var p = new QUADATIADatumPar { SouceEllips = t.pEllipser.Length - 1 };
        p.ProjModel = (int)pm;
        var pp = p.ProjParams;
        pp.Bo = bo * D; pp.Lo = lo * D; pp.B1 = b1 * D; pp.B2 = b2 * D; pp.Ko = ko; pp.NF = nf; pp.EF = ef;
        // Set directly because this datum is not built by Datum, which would otherwise set the
        // mode.
        Coord.processingmode = 0;
        double x = 0, y = 0, h = 0, hEllip = 0, B = 0, L = 0, H = 0;
        Coord.BlhToXyh(p, t, lat * D, lon * D, H0, ref x, ref y, ref h, ref hEllip);
        // NaN in north marks a case that is checked by round trip only; the other cases are also
        // compared to their expected plane values to the given number of decimals.
        if (!double.IsNaN(north))
        {
            Assert.Equal(north, x, digits);
            Assert.Equal(east, y, digits);
        }
        pp.Add = 0; // a 6-degree datum whose zone is not set yet
        Coord.XyhToBlh(p, t, x, y, h, ref B, ref L, ref H);
        Near(lat * D, B, 1e-9);
        Near(lon * D, L, 1e-9);
        // Only a projection is involved, with no datum shift, so the height must come back to six
        // decimals.
        Assert.Equal(H0, H, 6);
    }

    [Theory]
    // ConvertModel: none, Bursa (simple; strict in mode 1), Molodensky, one-touch, polynomial regression, none in mode 1
    [InlineData(0, 0, 0, 0, 0, 0)]
    [InlineData(1, 0, 0, 0, 0, 0)]
    [InlineData(1, 0, 0, 0, 1, 1)]
    [InlineData(2, 0, 0, 0, 0, 1)]
    [InlineData(3, 0, 0, 0, 0, 0)]
    [InlineData(4, 0, 0, 0, 1, 0)]
    [InlineData(0, 0, 0, 0, 1, 0)]
    // PaneModel: four-parameter (alone, on the source plane with Bursa in mode 0 with and without a height
    // fix, after Bursa in mode 1), TGO, XY grid, free, polynomial fit
    [InlineData(0, 1, 0, 0, 0, 0)]
    [InlineData(1, 1, 1, 1, 0, 0)]
    [InlineData(1, 1, 0, 0, 0, 0)]
    [InlineData(1, 1, 0, 0, 1, 0)]
    [InlineData(0, 2, 0, 0, 0, 0)]
    [InlineData(0, 3, 0, 0, 0, 0)]
    [InlineData(0, 4, 0, 0, 0, 0)]
    [InlineData(0, 5, 0, 0, 0, 0)]
    // Height: fix constant / plane / curve, plane after Bursa in mode 0, constant after Bursa in mode 1,
    // TGO, grid, free (alone, after Bursa)
    [InlineData(0, 0, 1, 1, 0, 0)]
    [InlineData(0, 0, 1, 2, 0, 0)]
    [InlineData(0, 0, 1, 3, 0, 0)]
    [InlineData(1, 0, 1, 2, 0, 0)]
    [InlineData(1, 0, 1, 1, 1, 0)]
    [InlineData(0, 0, 2, 0, 0, 0)]
    [InlineData(0, 0, 3, 0, 0, 0)]
    [InlineData(0, 0, 4, 0, 0, 0)]
    [InlineData(1, 0, 4, 0, 0, 0)]
    // the second XY grid
    [InlineData(0, 0, 0, 0, 0, 0, true)]
    public void ModelsThereAndBack(int cm, int pane, int hm, int hfix, int mode, int helm, bool grid2 = false)
    {
        // Reference plane coordinates with no model at all; Datum(0, …) also resets processingmode
        // and helmertformula to 0, and the datum under test then sets them again.
        var t = Table();
        double x0 = 0, y0 = 0, h0 = 0, x = 0, y = 0, h = 0, hEllip = 0;
        Coord.BlhToXyh(Datum(0, 0, 0, 0, 0, 0), t, B0, L0, H0, ref x0, ref y0, ref h0, ref hEllip);
        var p = Datum(cm, pane, hm, hfix, mode, helm);
        if (grid2)
        {
            p.IsEnable2ndXYGrid = 1;
            p.XYGridFile2 = "xy.zgf";
            DatumReader.GetXYGrid2Head(Dir, ref p);
            p.pXYGrid2.FilePath = Path.Combine(Dir, p.XYGridFile2);
        }
        Coord.BlhToXyh(p, t, B0, L0, H0, ref x, ref y, ref h, ref hEllip);
        // Only the all-zero case without a second grid may leave the point unmoved; every other
        // case must move x, y and h by more than 1 cm in total, so a model that silently does
        // nothing fails.
        if (cm + pane + hm + mode > 0 || grid2)
            Assert.True(Math.Abs(x - x0) + Math.Abs(y - y0) + Math.Abs(h - h0) > 0.01, "the model changes nothing");

        double B = 0, L = 0, H = 0; // as the README passes them
        Coord.XyhToBlh(p, t, x, y, h, ref B, ref L, ref H);
        // Latitude and longitude must return to within 1e-9 rad, about 6 mm on the ground, and
        // height to within three decimals.
        Near(B0, B, 1e-9);
        Near(L0, L, 1e-9);
        Assert.Equal(H0, H, 3);
    }

    [Theory]
    [InlineData(1, 2, 1, 1)]
    [InlineData(0, 0, 0, 1)] // four parameters from the source plane, h the input height
    [InlineData(0, 0, 0, 3)] // an expert user's h stays 0
    [InlineData(0, 0, 0, 1, true)] // the second XY grid moves x, y last
    public void ConvertBlhToXyhAgreesWithBlhToXyhAndGivesTheLocalLatitude(int hm, int hfix, int mode, int userType, bool grid2 = false)
    {
        var t = Table();
        // Bursa followed by the four-parameter plane, with the height model and fix taken from the
        // case.
        var p = Datum(1, 1, hm, hfix, mode, 0);
        p.UserType = userType;
        if (grid2)
        {
            p.IsEnable2ndXYGrid = 1;
            p.XYGridFile2 = "xy.zgf";
            DatumReader.GetXYGrid2Head(Dir, ref p);
            p.pXYGrid2.FilePath = Path.Combine(Dir, p.XYGridFile2);
        }
        double x = 0, y = 0, h = 0, hEllip = 0, x2 = 0, y2 = 0, h2 = 0, x3 = 0, y3 = 0, h3 = 0, B54 = 0, L54 = 0, H54 = 0;
        Coord.BlhToXyh(p, t, B0, L0, H0, ref x, ref y, ref h, ref hEllip);
        Coord.ConvertBlhToXyh(p, t, B0, L0, H0, ref x2, ref y2, ref h2);
        Coord.ConvertBlhToXyhWithGeodetic(p, t, B0, L0, H0, ref x3, ref y3, ref h3, ref B54, ref L54, ref H54);
        Near(x, x2, 1e-6); Near(y, y2, 1e-6); Near(h, h2, 1e-6);
        // In mode 0 the output height is exactly the input height, unless UserType is 3 or more,
        // in which case it is exactly 0.
        if (mode == 0) Assert.Equal(userType >= 3 ? 0 : H0, h);
        // ConvertBlhToXyhWithGeodetic must give bit-identical x, y, h to ConvertBlhToXyh, while
        // BlhToXyh only has to agree to a micrometre.
        Assert.Equal(x2, x3); Assert.Equal(y2, y3); Assert.Equal(h2, h3);
        // B54, L54 are the Beijing 1954 latitude and longitude under the final x, y.
        double hh = 0, xb = 0, yb = 0;
        // Projecting B54, L54 on the Beijing 1954 ellipsoid (6378245, 1/298.3) with the datum's
        // own projection must reproduce x and y to within 1 mm.
        Coord.Btox(Coord.ProjectionEnum.Guass_Userdefine, 6378245, 298.3, p.ProjParams, B54, L54, ref hh, ref xb, ref yb, true, true);
        Near(x, xb, 1e-3);
        Near(y, yb, 1e-3);
    }

    [Fact]
    public void LocalXyzIsTheSevenParameterShiftOfTheInput()
    {
        var t = Table();
        var p = Datum(1, 0, 0, 0, 0, 0);
        double X = 0, Y = 0, Z = 0, Xl = 0, Yl = 0, Zl = 0, B = 0, L = 0, H = 0, Bl = 0, Ll = 0, Hl = 0;
        // The input is the WGS 84 geocentric XYZ of B0, L0, H0.
        Coord.BlhToXyz(6378137, 298.257223563, B0, L0, H0, ref X, ref Y, ref Z);
        Coord.XyzToLocalXyzBlh(p, t, X, Y, Z, ref Xl, ref Yl, ref Zl, ref B, ref L, ref H);
        // The test applies the same Bursa shift itself, in place, so X, Y, Z become the expected
        // local XYZ, and XyzToBlh on the Beijing 1954 ellipsoid gives the expected local B, L, H.
        Coord.ApplyDatumTransform(Coord.ConvertEnum.Bursa, p.SevenParams, ref X, ref Y, ref Z);
        Coord.XyzToBlh(6378245, 298.3, X, Y, Z, ref Bl, ref Ll, ref Hl);
        Near(X, Xl, 1e-3); Near(Y, Yl, 1e-3); Near(Z, Zl, 1e-3);
        Near(Bl, B, 1e-9);
        Near(Ll, L, 1e-9);
        Assert.Equal(Hl, H, 3);
    }

    [Fact]
    public void E2Formula1TakesTheXian1980Eccentricity()
    {
        // e2formula 1 takes fixed e² values for the ellipsoids it knows; Xian 1980's is 2/f - 1/f².
        double X = 0, Y = 0, Z = 0, X1 = 0, Y1 = 0, Z1 = 0, B = 0, L = 0, H = 0, x = 0, y = 0, h = 0;
        // Reference XYZ taken with the default e2formula, before the static is changed.
        Coord.BlhToXyz(6378140, 298.257, B0, L0, H0, ref X, ref Y, ref Z);
        Coord.e2formula = 1;
        try
        {
            Coord.BlhToXyz(6378140, 298.257, B0, L0, H0, ref X1, ref Y1, ref Z1);
            // The fixed e² and the computed one must be close enough for XYZ to match to a
            // micrometre.
            Near(X, X1, 1e-6); Near(Y, Y1, 1e-6); Near(Z, Z1, 1e-6);
            Coord.XyzToBlh(6378140, 298.257, X, Y, Z, ref B, ref L, ref H);
            Near(B0, B, 1e-10);
            Assert.Equal(H0, H, 4);
            Coord.Gauss_Btox(6378140, 298.257, 0, 0, B0, L0, ref h, 117 * D, ref x, ref y);
            // A Gauss forward and inverse pair under e2formula 1 must close on B0, L0, so both
            // directions use the same e².
            Coord.Gauss_xtoB(6378140, 298.257, 0, 0, x, y, 0, 117 * D, ref B, ref L, ref H);
            Near(B0, B, 1e-9);
            Near(L0, L, 1e-9);
        }
        finally
        {
            Coord.e2formula = 0;
        }
    }

    [Theory]
    [InlineData(Coord.ConvertEnum.Bursa, 0)]
    [InlineData(Coord.ConvertEnum.Bursa, 1)]
    [InlineData(Coord.ConvertEnum.Modensky, 0)]
    [InlineData(Coord.ConvertEnum.Onetouch, 0)]
    public void GetSevenParFindsTheParametersThePointsWereMadeWith(Coord.ConvertEnum model, int helm)
    {
        // The static helmertformula holds for both the point generation and the solve, and it is
        // not put back afterwards.
        Coord.helmertformula = helm;
        // Molodensky points carry translations only, so the solver must return 0 for the rotations
        // and the scale.
        var known = new QUADATIASevenPar { DX = -15.4, DY = 150.2, DZ = 80.1 };
        if (model != Coord.ConvertEnum.Modensky)
            known = new QUADATIASevenPar { DX = -15.4, DY = 150.2, DZ = 80.1, sWX = 1.2, sWY = -0.8, sWZ = 2.5, K = 3.1 };
        var par = new QUADATIAProjPars { Lo = 117 * D, EF = 500000 };
        // Five points within about 0.3° of 31.1°N, 117.1°E, with heights from 10 to 80 m.
        double[] lat = { 31.0, 31.3, 30.8, 31.1, 31.4 }, lon = { 116.8, 117.4, 117.2, 116.9, 117.1 }, hgt = { 20, 35, 50, 80, 10 };
        var pts = new QUADATIACalusSeven[5];
        for (int i = 0; i < 5; i++)
        {
            double X = 0, Y = 0, Z = 0, B = lat[i] * D, L = lon[i] * D, H = hgt[i], h = H, x = 0, y = 0;
            // One-touch points are WGS 84 plane coordinates and height shifted directly, with no
            // geocentric step.
            if (model == Coord.ConvertEnum.Onetouch)
            {
                // one-touch works on the WGS 84 plane and height
                Coord.Btox(Coord.ProjectionEnum.Guass_Userdefine, 6378137, 298.257223563, par, B, L, ref h, ref x, ref y, true, true);
                Coord.ApplyDatumTransform(model, known, ref x, ref y, ref h);
            }
            else
            {
                Coord.BlhToXyz(6378137, 298.257223563, B, L, H, ref X, ref Y, ref Z);
                Coord.ApplyDatumTransform(model, known, ref X, ref Y, ref Z);
                Coord.XyzToBlh(6378245, 298.3, X, Y, Z, ref B, ref L, ref h);
                // Btox takes the height by ref, so a copy goes in and h keeps the ellipsoidal
                // height that XyzToBlh produced.
                double hc = h;
                Coord.Btox(Coord.ProjectionEnum.Guass_Userdefine, 6378245, 298.3, par, B, L, ref hc, ref x, ref y, true, true);
            }
            // Each control point pairs the source WGS 84 B, L, H with the target x, y, h that the
            // known parameters produced.
            pts[i] = new QUADATIACalusSeven { B = lat[i] * D, L = lon[i] * D, H = H, x = x, y = y, h = h };
        }
        var s = new QUADATIASevenPar();
        // Translations must be recovered to within 1 cm, and rotations and scale to within 0.001
        // in their own units.
        Assert.True(Coord.GetSevenPar(pts, model, Coord.ProjectionEnum.Guass_Userdefine, par, 6378137, 298.257223563, 6378245, 298.3, ref s));
        Near(known.DX, s.DX, 0.01); Near(known.DY, s.DY, 0.01); Near(known.DZ, s.DZ, 0.01);
        Near(known.sWX, s.sWX, 0.001); Near(known.sWY, s.sWY, 0.001); Near(known.sWZ, s.sWZ, 0.001);
        Near(known.K, s.K, 0.001);
    }

    [Fact]
    public void SevenParameterSolverKeepsAStartThatFitsExactly()
    {
        // Points made with the solver's own start values: the corrections are 0 from the first step.
        Type solver = typeof(Coord).Assembly.GetType("SevenParameterTransform.SevenParameterSolver");
        var start = new QUADATIASevenPar { TranslationX = 10, TranslationY = 10, TranslationZ = 10, RotationX = 0.1, RotationY = 0.1, RotationZ = 0.1 };
        var src = new SpatialPoint[4];
        var dst = new SpatialPoint[4];
        for (int i = 0; i < 4; i++)
        {
            // Y varies with i², so the four points do not lie on one line.
            src[i].X = -2400000 + 1000 * i; src[i].Y = 4800000 - 700 * i * i; src[i].Z = 3300000 + 500 * i;
            // TransformPoint only needs an instance, built here from src twice, and applies the
            // start parameters to each source point.
            dst[i] = (SpatialPoint)solver.GetMethod("TransformPoint").Invoke(Activator.CreateInstance(solver, src, src), new object[] { src[i], start });
        }
        var s = (QUADATIASevenPar)solver.GetMethod("Solve").Invoke(Activator.CreateInstance(solver, src, dst), null);
        // Exact equality: the residuals are already zero, so the solver must not move the start at
        // all, and Scale stays 0 because start sets none.
        Assert.Equal(10, s.TranslationX);
        Assert.Equal(0.1, s.RotationZ);
        Assert.Equal(0, s.Scale);
    }

    [Fact]
    public void GetFourParFindsTheParametersThePointsWereMadeWith()
    {
        var known = new QUADATIAFourPar { DX = 30.5, DY = -12.25, T = 2e-5, K = 1.000015 };
        double[] sx = { 3450000, 3460000, 3455000 }, sy = { 550000, 560000, 545000 };
        var pts = new QUADATIACalusFour[3];
        for (int i = 0; i < 3; i++)
        {
            double x = sx[i], y = sy[i];
            // Each target comes from the forward four-parameter transform, applied in place to a
            // copy of the source point.
            Coord.FourParamXYTransform(known, ref x, ref y);
            pts[i] = new QUADATIACalusFour { SX = sx[i], SY = sy[i], DX = x, DY = y };
        }
        var f = new QUADATIAFourPar();
        Assert.True(Coord.GetFourPar(pts, 3, ref f));
        Near(known.DX, f.DX, 1e-4); Near(known.DY, f.DY, 1e-4);
        // Rotation and scale must match to 1e-10, translations to 0.1 mm.
        Near(known.T, f.T, 1e-10); Near(known.K, f.K, 1e-10);
        Assert.False(Coord.GetFourPar(pts, 1, ref f)); // two points at least
        Assert.False(Coord.GetFourPar(new QUADATIACalusFour[2], 2, ref f)); // coincident points
        for (int i = 0; i < 3; i++) // a quarter turn: the cosine sum is exactly zero
            pts[i] = new QUADATIACalusFour { SX = sx[i], SY = sy[i], DX = 30.5 - sy[i], DY = sx[i] - 12.25 };
        Assert.True(Coord.GetFourPar(pts, 3, ref f));
        Near(Math.PI / 2, f.T, 1e-12); Near(1, f.K, 1e-12);
        Near(30.5, f.DX, 1e-6); Near(-12.25, f.DY, 1e-6);
        var s = new QUADATIASevenPar();
        Assert.False(Coord.GetSevenPar_Bursa(2, new SpatialPoint[2], new SpatialPoint[2], ref s)); // three at least
        var same = new SpatialPoint[3];
        for (int i = 0; i < 3; i++)
            same[i] = new SpatialPoint { X = 100, Y = 200, Z = 300 };
        Assert.False(Coord.GetSevenPar_Bursa(3, same, same, ref s)); // coincident points: the solver fails
    }

    [Theory]
    [InlineData(Coord.HFixEnum.Constant)]
    [InlineData(Coord.HFixEnum.Pane)]
    [InlineData(Coord.HFixEnum.Curve)]
    public void GetHFixParFindsTheHeightFitThePointsWereMadeWith(Coord.HFixEnum model)
    {
        // Resets statics that an earlier test may have left at other values.
        Coord.processingmode = 0;
        Coord.IsEncrypted = 0;
        double[] xs = { 3450000, 3452000, 3449000, 3455000, 3451000, 3453000, 3448000, 3454000 };
        double[] ys = { 550000, 551000, 553000, 548000, 547000, 554000, 549500, 552500 };
        var known = new ZHDHFixPar { Offset = 12.5 };
        if (model != Coord.HFixEnum.Constant) { known.Factor1 = 2e-5; known.Factor2 = -3e-5; }
        if (model == Coord.HFixEnum.Curve)
        {
            // the curve fit is taken about the last point
            known.Factor3 = 1e-9; known.Factor4 = 2e-9; known.Factor5 = -1e-9;
            known.OriginX = xs[7]; known.OriginY = ys[7];
        }
        var pts = new QUADATIACalusH[10]; // two unused entries behind the eight
        for (int i = 0; i < 8; i++)
            pts[i] = new QUADATIACalusH { X = xs[i], Y = ys[i], H = 30 + i, Z = 30 + i + Coord.HFixCalus(model, known, xs[i], ys[i]) };
        var p = new ZHDHFixPar();
        var p2 = new ZHDHFixPar();
        var matrix = new Algorithm.Matrix();
        double rms = 0, sigma = 0;
        // The counted overload fits only the first eight entries, so the two default entries
        // behind them are never read.
        Assert.True(Coord.GetHFixPar(pts, 8, model, ref p));
        Array.Resize(ref pts, 8); // the overload below fits the whole array
        Assert.True(Coord.GetHFixPar(pts, model, ref p2, ref matrix, ref rms, ref sigma));
        Assert.Equal(xs[2], pts[2].X); // the caller's points stay as they were
        foreach (ZHDHFixPar r in new[] { p, p2 })
        {
            Near(known.Offset, r.Offset, 1e-6);
            Near(known.Factor1, r.Factor1, 1e-11); Near(known.Factor2, r.Factor2, 1e-11);
            Near(known.Factor3, r.Factor3, 1e-15); Near(known.Factor4, r.Factor4, 1e-15); Near(known.Factor5, r.Factor5, 1e-15);
            Assert.Equal(known.OriginX, r.OriginX);
            Assert.Equal(known.OriginY, r.OriginY);
        }
        // The four-argument HFixCalus with the fitted parameters must reproduce the third point's
        // correction to a micrometre from absolute x and y.
        Near(pts[2].Z - pts[2].H, Coord.HFixCalus(model, p, xs[2], ys[2]), 1e-6);
        // the overload with the cofactor matrix takes x, y about the origin
        Near(pts[2].Z - pts[2].H, Coord.HFixCalus(model, p2, xs[2] - p2.OriginX, ys[2] - p2.OriginY, matrix, ref sigma), 1e-6);
    }

    /// <summary>
    /// Each text must parse to the same radians and be written back character for character.
    /// 30°15′30.5″ is 30 + 15/60 + 30.5/3600 = 30.258472°, shown as decimal degrees (1), colon DMS
    /// (3), packed DD.MMSS (5), symbols (7) and plain radians (8); type 4 writes degrees and
    /// decimal minutes.
    /// </summary>
    [Theory]
    [InlineData(1, "30.2584722222222S", -30.258472222222222, true)]
    [InlineData(3, "030:15:30.50000N", 30.258472222222222, true)]
    [InlineData(4, "117:30.00000000W", -117.5, false)]
    [InlineData(5, "30.1530500000E", 30.258472222222222, false)]
    [InlineData(7, "030°15′30.500000″S", -30.258472222222222, true)]
    [InlineData(8, "0.528109966901023", 30.258472222222222, true)]
    public void AngleTextBothWays(int type, string text, double degrees, bool lat)
    {
        Assert.Equal(degrees * D, Coord.DMSParser(type, text), 11);
        Assert.Equal(degrees * D, Coord.GetRadian(type, text, lat), 11);
        // Exact text equality fixes the zero padding and the number of decimals for every type.
        Assert.Equal(text, Coord.RadianStrOut(type, degrees * D, lat));
    }

    [Fact]
    public void AngleTextEdges()
    {
        double r = 30.258472222222222 * D;
        // Without a hemisphere letter, a negative angle keeps its minus sign.
        Assert.Equal("-030:15:30.50000", Coord.Radian2DMS(3, -r, false, true));
        Assert.Equal("030:00:00.00000", Coord.Radian2DMS(3, (29 + 59 / 60.0 + 59.999999 / 3600) * D, false, true)); // rounding carries
        Assert.Equal("", Coord.Radian2DMS(2, r, true, true));
        Assert.Equal(-117.5 * D, Coord.DMSParser(3, "-117：30：00"), 12); // full-width colons
        // Too few fields, an unknown type, empty text and a bare hemisphere letter all give 0
        // rather than throwing.
        Assert.Equal(0, Coord.DMSParser(3, "30:15"));
        Assert.Equal(0, Coord.DMSParser(9, "30"));
        Assert.Equal(0, Coord.DMSParser(3, ""));
        Assert.Equal(0, Coord.DMSParser(3, "N"));
        Assert.Equal(0, Coord.MyDoubleParser(""));
        // A malformed exponent also gives 0, while a plain signed decimal parses normally.
        Assert.Equal(0, Coord.MyDoubleParser("1.5e"));
        Assert.Equal(-1.5, Coord.MyDoubleParser("-1.5"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DamFileReadsBackEqual(bool encrypted)
    {
        // Mode 1 and helmertformula 1, so the file carries settings that differ from the defaults.
        var p = Datum(1, 1, 1, 3, 1, 1);
        p.expandmethod = ExpandMethod.morph;
        p.XYGridFile = "a.grd"; p.HGridFile = "b.bin"; p.XYGridFile2 = "c.zgf"; p.BGridFile = "d.grd"; p.LGridFile = "e.grd";
        if (encrypted)
        {
            p.IsEncrypted = 1; p.EncryptionPWD = 1234.5;
            p.expirDateYear = 2031; p.expirDateMonth = 5; p.expirDateDay = 17; p.UserType = 2;
            p.IsLimitDevice = true; p.LimitedDeviceID = "R1,R2";
        }
        QUADATIADatumPar read = WriteAndRead(p, "copy");
        // The datum type overloads == and !=; the two must agree, including when either side is
        // compared with null.
        Assert.True(read == p);
        Assert.False(read != p);
        Assert.False(read == null);
        Assert.True(read != null);
        // Reading the file sets the static Coord.expandmethod; it is reset to unknow so later
        // tests do not inherit morph.
        Assert.Equal(ExpandMethod.morph, Coord.expandmethod);
        Coord.expandmethod = ExpandMethod.unknow;
        Assert.Equal(1, Coord.helmertformula);

        bool ok = false;
        // The project reader finds copy.dam from a folder and a name.
        Assert.True(DatumReader.ReadProjectDatumPar(Dir, Dir, "copy", ref ok) == p);
        Assert.True(ok);
        // With a project folder that does not exist, the read fails and ok is cleared.
        DatumReader.ReadProjectDatumPar(Dir, Path.Combine(Dir, "none"), "copy", ref ok);
        Assert.False(ok);

        // Parse writes the text beside the library. Under Mono the folder it takes from the code base
        // has lost its leading '/', so it is found from the root.
        var parsed = new QUADATIADatumPar();
        string cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = "/";
        try { Assert.True(parsed.Parse(File.ReadAllText(Path.Combine(Dir, "copy.dam")))); }
        finally { Environment.CurrentDirectory = cwd; }
        Assert.True(parsed == p);

        // a file of a later version is refused
        File.WriteAllText(Path.Combine(Dir, "later.dam"), "12\n");
        // The file holds only a version line; the reader returns null and clears ok.
        Assert.Null(DatumReader.ReadDatumPar(Path.Combine(Dir, "later.dam"), ref ok, Dir));
        Assert.False(ok);
    }

    [Fact]
    public void DC2FileGivesCoordsModelNumbers()
    {
        // Fixed-width fields: 8 decimals, invariant culture, left-padded to 16 characters after
        // each record tag.
        string F(double v) => v.ToString("F8", CultureInfo.InvariantCulture).PadLeft(16);
        string file = Path.Combine(Dir, "site.dc");
        File.WriteAllLines(file, new[]
        {
            "64TM4" + F(0) + F(117) + F(0) + F(0) + F(500000) + F(0) + F(0.9996) + F(0) + F(0), // UTM
            "65TM" + F(6378140) + F(298.257),                                                 // Xian 1980
            "49TM2" + F(0) + F(0) + F(0.001) + F(-0.0002) + F(0.0005) + F(-15.4) + F(150.2) + F(80.1) + F(1.0000031),
            "50TM" + F(3450000) + F(550000) + F(1.5) + F(-2.5) + F(0.001) + F(1.00001),
            "81TM1" + F(3450000) + F(550000) + F(11.1) + F(0.000002) + F(-0.000003),
            "99TM ignored",
        });
        var t = Table();
        // ReadDC2Datum turns the record numbers into model numbers and parameter sets, using the
        // table to find the ellipsoid index.
        QUADATIADatumPar p = DatumReader.ReadDC2Datum(file, t);
        Assert.Equal((int)Coord.ProjectionEnum.UTM, p.ProjModel);
        Assert.Equal(117 * D, p.ProjParams.Lo, 12);
        Assert.Equal(0.9996, p.ProjParams.Ko);
        Assert.Equal(500000, p.ProjParams.EF);
        // The 65 record's a and 1/f match the Xian 1980 row, which is index 1 in the table.
        Assert.Equal(1, p.LocalEllips);
        Assert.Equal((int)Coord.ConvertEnum.Bursa, p.ConvertModel);
        // Values derived from the records: rotation 0.001 becomes 0.001 × 3600 = 3.6, scale
        // 1.0000031 becomes (1.0000031 − 1) × 10⁶ = 3.1, the TGO angle 0.001 becomes 0.001·D, and
        // the height slope −0.000003 becomes −3.
        Near(3.6, p.SevenParams.sWX, 1e-9);
        Assert.Equal(150.2, p.SevenParams.DY);
        Assert.Equal(3.1, p.SevenParams.K, 6);
        Assert.Equal((int)Coord.PaneEnum.TGO, p.PaneModel);
        Assert.Equal(0.001 * D, p.TgoFourParams.T, 12);
        Assert.Equal(550000, p.TgoFourParams.Y0);
        Assert.Equal((int)HeightEnum.EightPar, p.HeightModel);
        Near(-3, p.TgoHFixParams.ScaleL, 1e-9);
        Assert.Equal(3450000, p.TgoHFixParams.Northing);

        // The parsed datum must also round-trip a point; processingmode is set because it is a
        // static.
        Coord.processingmode = 0;
        double x = 0, y = 0, h = 0, hEllip = 0, B = 0, L = 0, H = 0;
        Coord.BlhToXyh(p, t, B0, L0, H0, ref x, ref y, ref h, ref hEllip);
        Coord.XyhToBlh(p, t, x, y, h, ref B, ref L, ref H);
        Near(B0, B, 1e-9);
        Near(L0, L, 1e-9);
        Assert.Equal(H0, H, 3);
    }

    [Theory]
    [InlineData("", "WGS 84", "China")] // invariant UI culture (LANG=C under Mono): no language part
    [InlineData("en-US", "WGS 84", "China")]
    [InlineData("zh-CN", "WGS84", "ZhongGuo")]
    public void EllipseAndCountryListsTakeTheNameColumnOfTheUICulture(string culture, string wgs84, string china)
    {
        string countries = Path.Combine(Dir, "Country.csv");
        // The second row has spaces around the comma, and the expected names show that they are
        // trimmed.
        File.WriteAllLines(countries, new[] { "China,ZhongGuo", "Japan , RiBen" });
        CultureInfo old = Thread.CurrentThread.CurrentUICulture;
        // An empty name gives the invariant culture.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        try
        {
            QUADATIAEllipser[] e = DatumReader.ReadEllipses(EllipseCsv);
            // The table has exactly four ellipsoids, with WGS 84 at index 2.
            Assert.Equal(4, e.Length);
            Assert.Equal(wgs84, e[2].Name);
            Assert.Equal(6378137, e[2].A);
            Assert.Equal(298.257223563, e[2].F);
            string[] c = DatumReader.ReadCountry(countries);
            Assert.Equal(china, c[0]);
            // The invariant and English cultures take the first column, Chinese the second.
            Assert.Equal(china == "China" ? "Japan" : "RiBen", c[1]);
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = old;
        }
    }

    [Fact]
    public void GridHeadReadersTakeTheModelFromTheExtension()
    {
        // Copies of the generated grids under other extensions; the head readers choose the grid
        // model from the extension alone, giving 4 for .grd, 2 for .ggf and 3 for .bin.
        foreach (string name in new[] { "xy.grd", "xy.ggf", "h.bin" })
            File.Copy(Path.Combine(Dir, name.StartsWith("h") ? "h.zgf" : "xy.zgf"), Path.Combine(Dir, name), true);
        var p = new QUADATIADatumPar { XYGridFile = "xy.grd", XYGridFile2 = "xy.ggf", HGridFile = "h.bin" };
        DatumReader.GetXYGridHead(Dir, ref p);
        DatumReader.GetXYGrid2Head(Dir, ref p);
        Assert.True(DatumReader.GetHGridHead(Dir, ref p));
        Assert.Equal(4, p.pXYGrid.Model);
        Assert.Equal(2, p.pXYGrid2.Model);
        Assert.Equal(3, p.pHFixGrid.Model);
        // GLAMX 3470000 is the second header double, 3440000 + 3 × 10000, and the height grid's
        // GLOMN 116 is its third.
        Assert.Equal(3470000, p.pXYGrid.GLAMX);
        Assert.Equal(10000, p.pXYGrid2.DLO);
        Assert.Equal(4, p.pHFixGrid.NLO);
        Assert.Equal(116, p.pHFixGrid.GLOMN);
        p.HGridFile = "none.zgf";
        // A missing height grid makes GetHGridHead return false rather than throw.
        Assert.False(DatumReader.GetHGridHead(Dir, ref p));
    }

    static QUADATIADatumPar Encrypted(QUADATIADatumPar plain, double pwd, string name)
    {
        // Clones so that the plain datum keeps its values, then encrypts each parameter set with
        // the password; the TGO and free sets stay plain.
        var e = (QUADATIADatumPar)plain.Clone();
        e.IsEncrypted = 1;
        e.EncryptionPWD = pwd;
        e.ProjParams.Encrypt(pwd);
        e.SevenParams.Encrypt(pwd);
        e.FourParams.Encrypt(pwd);
        e.HFixParams.Encrypt(pwd);
        e.PolyFit.Encrypt(pwd);
        e.PolyRegression.Encrypt(pwd);
        return WriteAndRead(e, name); // the reader hands the password to each set
    }

    [Theory]
    [InlineData(1234.5, 0, 1, 1, 1)] // Bursa, four-parameter, height plane
    [InlineData(6, 1, 0, 5, 1)]      // mode 1 without datum, polynomial fit; 6 draws a 0 among the seven-parameter divisors
    [InlineData(29, 1, 4, 1, 1)]     // polynomial regression; 29 draws a 0 among the height-fix divisors
    public void EncryptedDatumGivesThePlainResult(double pwd, int mode, int cm, int pane, int hm)
    {
        var t = Table();
        // Height fix 2 in every case; cm, pane and hm choose which encrypted sets are actually
        // used.
        var plain = Datum(cm, pane, hm, 2, mode, 0);
        var enc = Encrypted(plain, pwd, "enc");
        double x = 0, y = 0, h = 0, hEllip = 0, x2 = 0, y2 = 0, h2 = 0;
        Coord.BlhToXyh(plain, t, B0, L0, H0, ref x, ref y, ref h, ref hEllip);
        Coord.BlhToXyh(enc, t, B0, L0, H0, ref x2, ref y2, ref h2, ref hEllip);
        // Encrypted and plain datums must give the same forward result to within a micrometre,
        // through both entry points.
        Near(x, x2, 1e-6); Near(y, y2, 1e-6); Near(h, h2, 1e-6);
        Coord.ConvertBlhToXyh(plain, t, B0, L0, H0, ref x, ref y, ref h);
        Coord.ConvertBlhToXyh(enc, t, B0, L0, H0, ref x2, ref y2, ref h2);
        Near(x, x2, 1e-6); Near(y, y2, 1e-6); Near(h, h2, 1e-6);
        double B = B0, L = L0, H = 0, B2 = B0, L2 = L0, H2 = 0;
        Coord.XyhToBlh(plain, t, x, y, h, ref B, ref L, ref H);
        Coord.XyhToBlh(enc, t, x, y, h, ref B2, ref L2, ref H2);
        // The inverse must match the plain one to 1e-12 rad and still return to B0.
        Near(B, B2, 1e-12); Near(L, L2, 1e-12); Near(H, H2, 1e-6);
        Near(B0, B2, 1e-9);
    }

    [Theory]
    [InlineData(-1, "", "", true)]        // expired yesterday
    [InlineData(0, "", "", false)]        // expires today: still works
    [InlineData(30, "R1,R2", "R3", true)] // this receiver is not on the list
    [InlineData(30, "R1,R2", "R2", false)]
    public void EncryptedDatumRefusesPastExpiryOrOnOtherDevices(int days, string devices, string receiver, bool refused)
    {
        var t = Table();
        var plain = Datum(1, 0, 0, 0, 0, 0);
        // Expiry is set relative to today, so every case keeps its meaning whenever it runs; an
        // offset of 0 must still work.
        DateTime expiry = DateTime.Today.AddDays(days);
        plain.expirDateYear = expiry.Year; plain.expirDateMonth = expiry.Month; plain.expirDateDay = expiry.Day;
        // The device limit is on only when a list is given.
        plain.IsLimitDevice = devices != "";
        plain.LimitedDeviceID = devices;
        var enc = Encrypted(plain, 77, "limited");
        bool shown = Coord.IsMsgBoxShowed;
        Coord.IsMsgBoxShowed = true; // the expiry message box was shown already (under Xvfb it would wait for a click)
        Coord.ReceiverID = receiver;
        try
        {
            double x = 0, y = 0, h = 0, hEllip = 0, x2 = 0, y2 = 0, h2 = 0, x3 = 0, y3 = 0, h3 = 0, b = 0, l = 0, hh = 0;
            // All three forward entry points must refuse or accept alike.
            Coord.BlhToXyh(enc, t, B0, L0, H0, ref x, ref y, ref h, ref hEllip);
            Coord.ConvertBlhToXyh(enc, t, B0, L0, H0, ref x2, ref y2, ref h2);
            Coord.ConvertBlhToXyhWithGeodetic(enc, t, B0, L0, H0, ref x3, ref y3, ref h3, ref b, ref l, ref hh);
            // A refused datum sets every output of all three conversions to −9999; an accepted one
            // must produce none.
            foreach (double v in new[] { x, y, h, x2, y2, h2, x3, y3, h3 })
                Assert.Equal(refused, v == -9999);
        }
        finally
        {
            Coord.IsMsgBoxShowed = shown;
            // ReceiverID is cleared rather than restored, so later tests run with no receiver set.
            Coord.ReceiverID = null;
        }
    }
}
