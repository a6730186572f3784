/*
 * Drives the coordinate-system dialog through OK and Cancel and checks what reaches the project's
 * datum file. OpenDialog builds the form over a fresh temporary project folder with three test
 * ellipsoids and a given datum, and shows that datum in the control. Each test then types into
 * boxes found by control name and clicks a button from the Shown event, so that ShowDialog can
 * return. Saved values are read back with DatumReader.ReadProjectDatumPar, and each test deletes
 * its own folder at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;
using Xunit;

// The coordinate-system dialog as OdataP's btnCoordSet_Click drives it (needs Xvfb).
public class CoordSysDialogTests
{
    static FrmCoordSysSet OpenDialog(string proj, QUADATIADatumPar datum)
    {
        var temp = new QUADATIATempPar();
        // Each of the three entries gets its own semi-major axis, 6378137 + i, so the entries can
        // be told apart.
        temp.pEllipser = new QUADATIAEllipser[3];
        for (int i = 0; i < 3; i++)
            temp.pEllipser[i] = new QUADATIAEllipser { Name = "E" + i, SemiMajorAxis = 6378137 + i, Flattening = 298.257 };
        var frm = new FrmCoordSysSet();
        // Every path, the ellipsoid table, the datum and its name are assigned before InitControl
        // and ShowDatum run.
        frm.datumSet1.SysPath = frm.datumSet1.GeoPath;
        frm.datumSet1.ProjPath = proj;
        frm.datumSet1.tempPar = temp;
        frm.datumSet1.datumPar = datum;
        frm.datumSet1.DatumName = "Survey";
        frm.datumSet1.InitControl();
        frm.datumSet1.ShowDatum();
        return frm;
    }

    /// <summary>
    /// Searches the whole control tree below root. Find returns an empty array when no control has
    /// that name, so a misspelt name throws IndexOutOfRangeException here.
    /// </summary>
    static void Set(Control root, string name, string text) => root.Controls.Find(name, true)[0].Text = text;

    static string NewProject()
    {
        // A GUID in N format gives each test a separate empty folder, so one test's .dam files are
        // not read by another.
        string proj = Path.Combine(Path.GetTempPath(), "coordsys_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(proj);
        return proj;
    }

    [Fact]
    public void OkSavesEditedValuesToProjectDam()
    {
        string proj = NewProject();
        var frm = OpenDialog(proj, new QUADATIADatumPar());
        Set(frm, "tbName", "Harbour");
        Set(frm, "tbLo", "117:30:00");
        Set(frm, "tbdx", "-12.5");
        ((ComboBox)frm.Controls.Find("cbConvertModel", true)[0]).SelectedIndex = (int)Coord.ConvertEnum.Bursa;
        // ShowDialog blocks until the form closes, so the OK click is queued on Shown to run
        // inside the dialog's own message loop.
        frm.Shown += (s, e) => ((Button)frm.Controls.Find("btnOK", true)[0]).PerformClick();
        Assert.Equal(DialogResult.OK, frm.ShowDialog());
        Assert.Equal("Harbour", frm.datumSet1.DatumName);

        bool ok = false;
        QUADATIADatumPar read = DatumReader.ReadProjectDatumPar(frm.datumSet1.GeoPath, proj, "Harbour", ref ok);
        Assert.True(ok);
        // 117:30:00 is read as degrees, minutes and seconds, which is 117.5°. It is stored in
        // radians and compared to nine decimals.
        Assert.Equal(117.5 * Math.PI / 180, read.ProjParams.Lo, 9);
        Assert.Equal(-12.5, read.SevenParams.DX);
        Assert.Equal((int)Coord.ConvertEnum.Bursa, read.ConvertModel);
        Assert.Equal(2, read.SouceEllips); // untouched values are kept
        Directory.Delete(proj, true);
    }

    /// <summary>
    /// Each row names two boxes of one parameter set, the seven parameters or the north polynomial.
    /// The first box gets 4, which parses, and the second gets x, which does not.
    /// </summary>
    [Theory]
    [InlineData("tbdx", "tbdy")]
    [InlineData("tbna00", "tbna01")]
    public void OkKeepsAParameterSetWhoseBoxDoesNotParse(string good, string bad)
    {
        string proj = NewProject();
        var frm = OpenDialog(proj, new QUADATIADatumPar());
        Set(frm, good, "4");
        Set(frm, bad, "x");
        frm.Shown += (s, e) => ((Button)frm.Controls.Find("btnOK", true)[0]).PerformClick();
        Assert.Equal(DialogResult.OK, frm.ShowDialog());

        bool ok = false;
        // The name box is not edited here, so the datum is saved and read under the name
        // OpenDialog set.
        QUADATIADatumPar read = DatumReader.ReadProjectDatumPar(frm.datumSet1.GeoPath, proj, "Survey", ref ok);
        Assert.True(ok);
        Assert.Equal(0.0, read.SevenParams.DX); // the old set whole, not half of the new one
        Assert.Equal(0.0, read.PolyRegression.North.A00);
        Directory.Delete(proj, true);
    }

    [Fact]
    public void CancelLeavesDatumAndFilesAlone()
    {
        string proj = NewProject();
        var datum = new QUADATIADatumPar();
        double lo = datum.ProjParams.Lo;
        var frm = OpenDialog(proj, datum);
        Set(frm, "tbLo", "99:00:00");
        Set(frm, "tbdx", "7");
        // Cancel is pressed through the form's CancelButton property, whichever button that is
        // bound to.
        frm.Shown += (s, e) => frm.CancelButton.PerformClick();
        Assert.Equal(DialogResult.Cancel, frm.ShowDialog());
        Assert.Equal(lo, datum.ProjParams.Lo);
        Assert.Equal(0.0, datum.SevenParams.DX);
        // After Cancel, nothing may have been written into the project folder.
        Assert.Empty(Directory.GetFiles(proj));
        Directory.Delete(proj, true);
    }
}
