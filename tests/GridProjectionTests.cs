/*
 * Checks coordinate conversions and grid corrections through Coord and Grid. A Gauss projection
 * with a raised projection height must round-trip under every expand method. The Cassini-Soldner
 * model must give fixed plane values and convert back. Binary grid files written here must give
 * exact values at nodes, values bounded by the surrounding nodes between them, and a fixed result
 * outside the grid.
 */
using System;
using System.IO;
using QUADATIA.CoordLib;
using Xunit;

// Coord.expandmethod and EllipsoidExpand are static, so these run alone.
[CollectionDefinition("GridProjection", DisableParallelization = true)]
public class GridProjectionCollection { }

// Projection height (EllipsoidExpand), Cassini-Soldner and the grid files (ZHDBINHead layout).
[Collection("GridProjection")]
public class GridProjectionTests
{
    /// <summary>
    /// Multiplying by D turns degrees into radians, the unit that Coord takes and returns for B and
    /// L.
    /// </summary>
    const double D = Math.PI / 180;

    [Theory]
    [InlineData(ExpandMethod.expand)]
    [InlineData(ExpandMethod.translation)]
    [InlineData(ExpandMethod.morph)]
    [InlineData(ExpandMethod.unknow)]
    public void GaussWithProjectionHeightRoundTrips(ExpandMethod method)
    {
        // The static expand method is set before converting and is put back to unknow after the
        // last assertion.
        Coord.expandmethod = method;
        var par = new QUADATIAProjPars(false) { Lo = 114 * D, Bc = 30 * D, PH = 800, EF = 500000 };
        double H = 35, x = 0, y = 0, B = 0, L = 0, h = 0;
        // Forward conversion from B, L and H to plane x and y. The reverse call below uses the
        // same projection, ellipsoid, parameters and flags.
        Coord.Btox(Coord.ProjectionEnum.Guass_Userdefine, 6378137, 298.257223563, par, 30.4 * D, 114.3 * D, ref H, ref x, ref y, true, true);
        Assert.Equal(35, H); // the raised ellipsoid moves x, y only
        Coord.XyToBlh(Coord.ProjectionEnum.Guass_Userdefine, 6378137, 298.257223563, par, x, y, H, ref B, ref L, ref h, true, true);
        Assert.Equal(30.4 * D, B, 9);
        Assert.Equal(114.3 * D, L, 9);
        // Height only has to come back to four decimals, which is looser than the nine used for B
        // and L.
        Assert.Equal(35, h, 4);
        Coord.expandmethod = ExpandMethod.unknow;
    }

    [Fact]
    public void CassiniSoldnerThroughBlhToXyhAndBack()
    {
        // The EPSG guidance example (Trinidad 1903, Clarke 1858 in links).
        var datum = new QUADATIADatumPar();
        datum.ProjModel = (int)Coord.ProjectionEnum.CassiniSoldner;
        datum.ProjParams.Bo = (10 + 26.5 / 60) * D;
        datum.ProjParams.Lo = -(61 + 20.0 / 60) * D;
        datum.ProjParams.NF = 325000;
        datum.ProjParams.EF = 430000;
        var temp = new QUADATIATempPar { pEllipser = new QUADATIAEllipser[3] };
        // All three ellipsoid slots are identical, so the same result comes out whichever slot the
        // datum selects.
        for (int i = 0; i < 3; i++)
            temp.pEllipser[i] = new QUADATIAEllipser { SemiMajorAxis = 31706587.88, Flattening = 294.2606764 };
        double x = 0, y = 0, h = 0, he = 0, B = 0, L = 0, H = 0;
        // BlhToXyh takes the datum and the ellipsoid table rather than raw parameters. The he
        // output is filled but not checked.
        Coord.BlhToXyh(datum, temp, 10 * D, -62 * D, 20, ref x, ref y, ref h, ref he);
        Assert.Equal(82536.22, x, 2);
        Assert.Equal(66644.94, y, 2);
        Coord.XyhToBlh(datum, temp, x, y, h, ref B, ref L, ref H);
        // The reverse conversion is held to ten decimals in radians for B and L, and to six for
        // height.
        Assert.Equal(10 * D, B, 10);
        Assert.Equal(-62 * D, L, 10);
        Assert.Equal(20, H, 6);
    }

    // Node (i, j) of the test grids: a quadratic surface, which models 2 and 4 reproduce between nodes.
    static double F(double i, double j) => 1 + 0.5 * i + 0.25 * j + 0.1 * i * i - 0.05 * i * j + 0.02 * j * j;

    /// <summary>
    /// Writes a 6 by 6 grid. The header holds the first axis start and end (start + 5 steps) and
    /// the second axis start and end as doubles, then both steps as doubles, then both counts as
    /// Int32. The nodes follow row by row as floats. When r is 2, each node also carries -F(j, i),
    /// the transposed surface negated, as its second value.
    /// </summary>
    static string WriteGrid(double la0, double lo0, double step, int r)
    {
        string path = Path.Combine(Path.GetTempPath(), "grid_" + Guid.NewGuid().ToString("N") + ".grd");
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(la0); w.Write(la0 + 5 * step); w.Write(lo0); w.Write(lo0 + 5 * step);
            w.Write(step); w.Write(step); w.Write(6); w.Write(6);
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 6; j++)
                {
                    // Node values are rounded to float, which is why the comparisons below use
                    // four decimals.
                    w.Write((float)F(i, j));
                    if (r == 2) w.Write((float)-F(j, i));
                }
        }
        return path;
    }

    /// <summary>
    /// Bounds v between the least and the greatest of four corner values. This is the only check
    /// applied between nodes for models 1 and 3.
    /// </summary>
    static void AssertBetween(double v, double a, double b, double c, double d) =>
        Assert.InRange(v, Math.Min(Math.Min(a, b), Math.Min(c, d)), Math.Max(Math.Max(a, b), Math.Max(c, d)));

    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    [InlineData(3, false)]
    [InlineData(4, true)]
    public void GridModelsGiveNodesBetweenAndOutside(int model, bool quadratic)
    {
        // Height grid over latitude 30..32.5 and longitude 347..349.5 (given as -13..-10.5).
        var hg = new ZHDBINHead();
        // A start of 347 with 0.5° steps ends at 349.5. A latitude of 31° is (31 − 30) / 0.5 = row
        // 2, and a longitude of −12° taken as 348° is column 2, which gives F(2, 2).
        string path = WriteGrid(30, 347, 0.5, 1);
        Assert.True(ZHDBINHead.ReadHGridFileHead(path, model, ref hg));
        hg.FilePath = path;
        Assert.Equal(F(2, 2), Grid.GridFixHeight(hg, 31 * D, -12 * D), 4);
        // 31.1° is 2.2 steps in and 348.4° is 2.8 steps in. The quadratic models must reproduce
        // F(2.2, 2.8), and every model must stay within that cell's four nodes.
        double v = Grid.GridFixHeight(hg, 31.1 * D, -11.6 * D);
        if (quadratic)
            Assert.Equal(F(2.2, 2.8), v, 4);
        AssertBetween(v, F(2, 2), F(2, 3), F(3, 2), F(3, 3));
        // 29° lies below the grid's first row, and the value there is 0.
        Assert.Equal(0, Grid.GridFixHeight(hg, 29 * D, -12 * D));

        // Plane grid: north from 3000000 and east from 500000 m, two shifts per node.
        var xy = new ZHDBINHead();
        // Covers north 3000000 to 3005000 and east 500000 to 505000 in 1000 m steps.
        path = WriteGrid(3000000, 500000, 1000, 2);
        ZHDBINHead.ReadXYGridFileHead(path, model, ref xy);
        xy.FilePath = path;
        double east = 0, north = 0;
        // 3002000, 503000 falls on node i 2, j 3. North gets that node's first value F(2, 3), east
        // gets its second value −F(3, 2), and the call returns 0.
        Assert.Equal(0, Grid.GridFixXY(xy, 3002000, 503000, ref east, ref north));
        Assert.Equal(F(2, 3), north, 4);
        Assert.Equal(-F(3, 2), east, 4);
        // The point is 2.2 and 3.8 steps in. East is bounded by the negated transposed surface
        // over the same cell, with i and j swapped.
        Grid.GridFixXY(xy, 3002200, 503800, ref east, ref north);
        if (quadratic)
            Assert.Equal(F(2.2, 3.8), north, 4);
        AssertBetween(north, F(2, 3), F(2, 4), F(3, 3), F(3, 4));
        AssertBetween(east, -F(3, 2), -F(4, 2), -F(3, 3), -F(4, 3));
        // The outputs are preset to 7 to show that a point south of the grid returns −1 and leaves
        // both outputs unwritten.
        east = north = 7;
        Assert.Equal(-1, Grid.GridFixXY(xy, 2990000, 503500, ref east, ref north));
        Assert.Equal(7, east);
        Assert.Equal(7, north);
    }
}
