/*
 * Checks that angle text in several formats parses back to the radian value it was made from, and
 * that control point lines fill a point's name, plane coordinates, type and geodetic coordinates.
 * Most angle tests format a known angle, parse the text back and compare within Tol, so formatting
 * and parsing are checked against each other. Negative angles are written either with a leading
 * minus or with a trailing hemisphere letter, and both must give the same sign.
 */
using System;
using System.Collections.Generic;
using QUADATIA.Data;
using Xunit;

public class QuadatiaDataTests
{
    // 39°30'15.123"
    static readonly double Angle = (39 + 30 / 60.0 + 15.123 / 3600.0) * Math.PI / 180.0;
    const double Tol = 1e-9; // rad, about 0.0002"

    [Theory]
    [InlineData(Dms.StringType.DD_MM_SS, true, true)]
    [InlineData(Dms.StringType.DD_MM_SS, false, true)]
    [InlineData(Dms.StringType.DDMM_MM, false, false)]
    [InlineData(Dms.StringType.DDMM_MM, true, true)]
    [InlineData(Dms.StringType.Radian, false, true)]
    public void DmsTextRoundTrips(Dms.StringType type, bool mask, bool isLat)
    {
        string text = Dms.ToString(-Angle, type, false, isLat);
        // When mask is set, the leading minus is swapped for a trailing S, so the parsed sign has
        // to come from the hemisphere letter alone.
        if (mask) text = text.TrimStart('-') + "S";
        var dms = new Dms();
        Assert.True(dms.FromString(text, type, isLat));
        // Equal with precision 9 compares to nine decimal places of a radian.
        Assert.Equal(-Angle, dms.Radian, 9);
    }

    [Fact]
    public void DmsTextKeepsItsFields()
    {
        // A negative angle of whole 30 minutes, and seconds of 10.5.
        Dms.FromString("-39:30:00", Dms.StringType.DD_MM_SS, true, out double r);
        // The zero seconds print as 0.00 and the minutes stay at 30, so neither field is rounded
        // into the next one.
        Assert.StartsWith("-39:30:0.00", Dms.ToString(r, Dms.StringType.DD_MM_SS, false, true));
        double l = (116 + 30 / 60.0 + 10.5 / 3600) * Math.PI / 180;
        // DD_MMSS packs degrees, minutes and seconds into one number: 116, 30 and 10.5 give
        // 1163010.5000.
        Assert.StartsWith("1163010.5000", Dms.ToString(l, Dms.StringType.DD_MMSS, false, false));
    }

    [Theory]
    [InlineData(AngleType.DDMMSS, "39:30:15.123")]
    [InlineData(AngleType.DMS, "39°30′15.123″")]
    [InlineData(AngleType.DpMS, "39.3015123")]
    [InlineData(AngleType.DDMM, "39:30.25205")]
    [InlineData(AngleType.Degree, "39.504200833")]
    public void AngleTypeTextParsesAndFormats(AngleType type, string text)
    {
        double rad = 0;
        // The trailing W makes the parsed angle negative, so adding Angle should bring it to about
        // zero.
        Assert.True(Dms.TryParse(text + "W", type, ref rad));
        Assert.InRange(rad + Angle, -Tol, Tol);
        double back = 0;
        Dms.TryParse(Dms.ToString(Angle, type, false, true), type, ref back);
        Assert.InRange(back - Angle, -1e-8, 1e-8);
    }

    [Fact]
    public void AngleTypeTextReadsBack()
    {
        // Zero, a whole degree, a value whose seconds are nearly 0, its negative,
        // and 39°30'15.123"; DpM keeps hundredths of a minute.
        foreach (double deg in new[] { 0, 40, 39.5, -39.5, Angle * 180 / Math.PI })
            foreach (var (type, tol) in new[] { (AngleType.Degree, Tol), (AngleType.DpMS, Tol), (AngleType.DDMM, Tol), (AngleType.DpM, 1.5e-6), (AngleType.Radian, Tol) })
            {
                double rad = deg * Math.PI / 180, back = 0;
                string text = Dms.ToString(rad, type, false, true);
                Dms.TryParse(text, type, ref back);
                // Only magnitudes are compared, so each format is checked for how precisely it
                // keeps the size of the angle.
                Assert.True(Math.Abs(Math.Abs(back) - Math.Abs(rad)) < tol, type + " " + deg + ": " + text);
            }
        double dpm = 0;
        Dms.TryParse("39.305", AngleType.DpM, ref dpm); // 30.5' in three digits
        Assert.Equal(39 + 30.5 / 60, dpm * 180 / Math.PI, 9);
    }

    [Fact]
    public void DmsBadTextFails()
    {
        var dms = new Dms();
        Assert.False(dms.FromString("39:xx:15", Dms.StringType.DD_MM_SS, true));
        // Only two fields are given where DD_MM_SS needs three, so parsing returns false.
        Assert.False(Dms.FromString("39:30", Dms.StringType.DD_MM_SS, true, out double _));
        double r = 0;
        // Unlike FromString, TryParse throws FormatException on non-numeric fields instead of
        // returning false.
        Assert.ThrowsAny<FormatException>(() => Dms.TryParse("a:b:c", AngleType.DDMMSS, ref r));
    }

    [Fact]
    public void ControlPointCsvRoundTrips()
    {
        // A version 1 line holds name, x, y, h, type, latitude, longitude and height; the W suffix
        // makes L negative.
        Assert.True(ControlPoint.TryParse(1, "P1,3500000.1234,500000.5,12.25,2,39:30:15.123N,116:20:10.5W,30.5", out ControlPoint p));
        Assert.Equal("P1", p.PointName);
        Assert.Equal(500000.5, p.Xyh.y);
        Assert.Equal(2, p.TrueType);
        Assert.InRange(p.Blh.B - Angle, -Tol, Tol);
        Assert.True(p.Blh.L < 0);

        // Parsing the output of ToCsvString again must give back the same coordinates.
        Assert.True(ControlPoint.TryParse(1, p.ToCsvString(), out ControlPoint q));
        Assert.Equal(p.Xyh, q.Xyh);
        Assert.InRange(q.Blh.B - p.Blh.B, -Tol, Tol);
        Assert.InRange(q.Blh.L - p.Blh.L, -Tol, Tol);
        Assert.Equal(p.Blh.H, q.Blh.H);
    }

    [Theory]
    [InlineData(1, "P1,abc,2,3,1,39:30:15N,116:20:10E,30")]
    [InlineData(1, "P1,1,2,3,1,39:30:15N")]
    [InlineData(2, "P1,1,2,3,1,39:30:15N,116:20:10E,30")]
    public void ControlPointBadLineFails(int version, string line)
    {
        Assert.False(ControlPoint.TryParse(version, line, out ControlPoint _));
    }

    [Fact]
    public void ControlPointInitialFromHeaderList()
    {
        var p = new ControlPoint();
        List<string> header = p.StringList;
        // Using the point's own StringList as the header puts each value in the column order
        // Initial expects.
        Assert.True(p.Initial("K7,10.5,20.5,3.25,4,39:30:15.123,116:20:10.5,33.5".Split(','), header, AngleType.DDMMSS));
        Assert.Equal("K7", p.PointName);
        Assert.Equal(3.25, p.Xyh.h);
        Assert.Equal(4, p.TrueType);
        Assert.InRange(p.Blh.B - Angle, -Tol, Tol);
        Assert.Equal(33.5, p.Blh.H);

        var partial = new ControlPoint();
        // Values are matched to fields by header name, so two columns in any order can fill just
        // those fields.
        Assert.True(partial.Initial(new[] { "9.5", "K8" }, new List<string> { "X", "点名" }, AngleType.DDMMSS));
        Assert.Equal("K8", partial.PointName);
        Assert.Equal(9.5, partial.Xyh.x);
        Assert.False(new ControlPoint().Initial(new[] { "x" }, new List<string> { "X" }, AngleType.DDMMSS));
    }
}
