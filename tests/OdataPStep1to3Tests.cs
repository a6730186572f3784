// OdataP steps 1-3 through the form's own code: step buttons, navigation project and .nvg, the
// coordinate system's .dam, .dat and .ss grid editing, system/speed/sound corrections (needs Xvfb).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OdataP;
using QUADATIA.CoordLib;
using Xunit;

namespace Tests
{
    [Collection("OdataPForm")]
    public class OdataPStep1to3Tests
    {
        static T C<T>(OdataPForm f, string name) where T : Control { return f.Get<T>(name); }

        /// <summary>
        /// Builds a datum with central meridian loDeg in radians, false easting 500000 and
        /// projection model 0. All other fields keep their defaults.
        /// </summary>
        static QUADATIADatumPar Datum(double loDeg)
        {
            var d = new QUADATIADatumPar();
            d.ProjParams.Lo = loDeg * Math.PI / 180;
            d.ProjParams.EF = 500000;
            d.ProjModel = 0;
            return d;
        }

        static void WriteDam(string path, QUADATIADatumPar d)
        {
            // DataTextOut writes the datum as .dam text. The using block closes the stream before
            // anything reads the file.
            using (var sw = new StreamWriter(path)) d.DataTextOut(sw, null, true);
        }

        /// <summary>Clicks while a timer answers what the click opens: an open-file dialog is given
        /// path, a message box is closed. Gives the texts of the boxes.</summary>
        static System.Collections.Generic.List<string> ClickAnswering(OdataPForm f, string handler, string path)
        {
            // Private instance fields of the open forms are read by name. This only works where
            // the message box and file dialog forms carry exactly these type and field names.
            const BindingFlags Field = BindingFlags.Instance | BindingFlags.NonPublic;
            var boxes = new System.Collections.Generic.List<string>();
            // A WinForms timer ticks on the UI thread, so it keeps firing while the clicked
            // handler's modal dialog runs its own message loop. It checks every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a box inside the loop would change the
                // collection being iterated.
                foreach (Form w in new System.Collections.ArrayList(Application.OpenForms))
                    if (w.GetType().Name == "MessageBoxForm")
                    {
                        boxes.Add((string)w.GetType().GetField("msgbox_text", Field).GetValue(w));
                        w.Close();
                    }
                    else if (w.GetType().Name == "DialogForm")
                    {
                        // The dialog form's owner is the FileDialog itself. The path is typed into
                        // its file-name box and its open button is clicked, as a user would. With
                        // a null path, only message boxes are expected.
                        object d = w.GetType().GetField("owner", Field).GetValue(w);
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Field).GetValue(d)).Text = path;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", Field).GetValue(d)).PerformClick();
                    }
            };
            timer.Start();
            // The timer is stopped in finally, so it cannot tick into the next test even if the
            // handler throws.
            try { f.Click(handler); }
            finally { timer.Stop(); }
            return boxes;
        }

        [Fact]
        public void StepButtonsAndBackNextMoveBetweenPages()
        {
            using (var f = new OdataPForm())
            {
                var tab = C<TabControl>(f, "tabProcMain");
                // OnClick is protected, so it is invoked by reflection. Because the method is
                // virtual, the checkbox's own override runs, and its Click handlers fire as they
                // would on a user click.
                MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                click.Invoke(C<CheckBox>(f, "chkSpeedCorr"), new object[] { EventArgs.Empty });
                // Clicking the speed-correction step selects page 2 and checks only that step.
                Assert.Equal(2, tab.SelectedIndex);
                Assert.True(C<CheckBox>(f, "chkSpeedCorr").Checked);
                Assert.False(C<CheckBox>(f, "chkDatSsEdit").Checked);
                // Next moves one page forward and moves the check to that page's step, clearing
                // the previous one.
                f.Click("btnNext_Click");
                Assert.Equal(3, tab.SelectedIndex);
                Assert.True(C<CheckBox>(f, "chkDatSel").Checked && !C<CheckBox>(f, "chkSpeedCorr").Checked);
                click.Invoke(C<CheckBox>(f, "chkDataOut"), new object[] { EventArgs.Empty });
                // On page 6, the last of 0 to 6, Next is disabled, and Back enables it again.
                Assert.Equal(6, tab.SelectedIndex);
                Assert.False(C<Button>(f, "btnNext").Enabled);
                f.Click("btnBack_Click");
                Assert.Equal(5, tab.SelectedIndex);
                Assert.True(C<Button>(f, "btnNext").Enabled);
                click.Invoke(C<CheckBox>(f, "chkDatSsEdit"), new object[] { EventArgs.Empty });
                Assert.Equal(0, tab.SelectedIndex);
                Assert.False(C<Button>(f, "btnBack").Enabled);
                // After jumping back to step 0, only the first of the seven flags is set, and Back
                // is disabled on the first page.
                Assert.Equal(new[] { true, false, false, false, false, false, false }, f.Get<bool[]>("arrIsChkChecked"));
            }
        }

        [Fact]
        public void NavProjectFillsTheSurveyParameters()
        {
            using (var f = new OdataPForm())
            {
                string nav = f.PathOf("survey.nav");
                // A version 5.0 nav file of key:value lines under project, ellipsoid and
                // projection sections. L0 is given in degrees, and the scale factor is given as 0.
                File.WriteAllLines(nav, new[] { "NavProject VER 5.0", "[Project]", "Name:Survey01", "Zone:117", "XS:3380000",
                    "YW:38500000", "Width:5000", "Height:4000", "[Ellipsoid]", "CoordSys:Beijing54", "a:6378245", "f:298.3",
                    "[Projection]", "Type:2", "B0:0", "L0:117", "c0:0", "x0:0", "y0:500000" });
                // readNavPrj is called directly with the path, so no open-file dialog is involved.
                f.Call("readNavPrj", nav);
                SurveyPar p = f.Get<SurveyPar>("SPar");
                Assert.Equal("Survey01", p.gno);
                Assert.Equal(117, p.c);
                Assert.Equal(38500000, p.YW);
                Assert.Equal("Beijing54", p.idute);
                Assert.Equal(298.3, p.e);
                Assert.Equal(2, p.ty);
                // L0 is expected in radians, converted from the file's 117°.
                Assert.Equal(117 * Math.PI / 180, p.L0, 12);
                Assert.Equal(1, p.c0); // a scale factor of 0 falls back to 1
                Assert.Equal(500000, p.y0);
            }
        }

        [Fact]
        public void NvgProjectNamesItsCoordinateSystem()
        {
            using (var f = new OdataPForm())
            {
                string nvg = f.PathOf("survey.nvg");
                File.WriteAllLines(nvg, new[] { "Version:0.1", "CoordSys:Beijing54", "Country:China", "XS:3380000",
                    "YW:38500000", "Width:5000", "Height:4000" });
                f.Call("ReadNvgFile", nvg);
                SurveyPar p = f.Get<SurveyPar>("SPar");
                Assert.Equal("Beijing54", p.coordsys);
                Assert.Equal("China", p.country);
                Assert.Equal(3380000, p.XS);
                Assert.Equal(4000, p.th);
            }
        }

        [Fact]
        public void ClosingCopiesTheProjectDamToCoordSetAndTheBoxShowsTheProjection()
        {
            using (var f = new OdataPForm())
            {
                // A GUID-based name keeps the shared CoordSet copy apart from any real file, and
                // the finally removes it.
                string name = "t" + Guid.NewGuid().ToString("N");
                string shared = Path.Combine(Application.StartupPath, "CoordSet", name + ".dam");
                SurveyPar p = f.Get<SurveyPar>("SPar");
                p.coordsys = name;
                f.Set("SPar", p);
                // The project copy holds 120° and the shared copy 117°. After the call the two
                // files can only match if the project version was copied over the shared one.
                WriteDam(f.PathOf(name + ".dam"), Datum(120));
                WriteDam(shared, Datum(117));
                try
                {
                    f.Call("checkDamWhenSaveNvg");
                    Assert.Equal(File.ReadAllText(f.PathOf(name + ".dam")), File.ReadAllText(shared));
                }
                finally { File.Delete(shared); }
                bool ok = false;
                // Reads from f.Root with an empty first path, so the value shown comes from the
                // project .dam.
                f.Form.m_DatumPar = DatumReader.ReadProjectDatumPar("", f.Root, name, ref ok);
                Assert.True(ok);
                // The projection text must show the 120° meridian with one decimal and the Gauss3
                // label for model 0.
                string text = (string)f.Call("ReturnStrProjShow", "Survey01", name, f.Form.m_DatumPar.ProjParams.Lo, 0, 0.0, 0.0);
                Assert.Contains("120.0", text);
                Assert.Contains("Gauss3", text);
            }
        }

        [Fact]
        public void DatRowShowsPlaneXYAndTheEditedGridIsSavedAsShown()
        {
            using (var f = new OdataPForm())
            {
                string dat = f.PathOf("line1.dat");
                // A header line, then one row per point: name, time, B and L as
                // degrees:minutes:seconds, then five numbers.
                File.WriteAllLines(dat, new[] { "Survey01,2020-03-15,L01,3380000,38500000,NewVersion1.0,*,*,*",
                    "P001,10:00:01,30:30:10.1234,117:20:30.5678,1.2,9,1.250,0.000,2.000",
                    "P002,10:00:02,30:30:10.5234,117:20:31.0678,1.3,9,1.260,0.000,2.000",
                    "P003,10:00:03,30:30:10.9234,117:20:31.5678,1.1,10,1.270,5.100,2.000" });
                var grid = C<DataGridView>(f, "dgrdDatEdit");
                // read[1] and read[2] are used after the call as the filled header and the filled
                // row array.
                object[] read = { dat, new DatFileHead(), new DatFileFormat[99] };
                Assert.True((bool)f.Call("ReadTxtDatToArr", read));
                f.Call("ViewDatEditInDgrd", grid, read[2]);
                C<TextBox>(f, "txtDatDate").Text = "2020-03-15";
                C<TextBox>(f, "txtDatLineName").Text = "L01";
                grid.Visible = true;
                // A datum with a 117° central meridian is set before the row click, so the click
                // converts that row's B and L to plane values.
                f.Form.m_DatumPar = Datum(117);

                grid.CurrentCell = grid[0, 1];
                f.Call("dgrdDatEdit_CellClick", grid, new DataGridViewCellEventArgs(0, 1));
                Assert.InRange(double.Parse(C<TextBox>(f, "txtDatB").Text), 3370000, 3390000);
                Assert.InRange(double.Parse(C<TextBox>(f, "txtDatL").Text), 39530000, 39540000);

                grid.CurrentCell = grid[0, 0];
                // Inserting while row 0 is current puts a blank row at index 1, which is then
                // filled in as point P001A.
                f.Click("btnDatAddif_Click");
                string[] added = { "P001A", "10:00:01", "30:30:10.3234", "117:20:30.8178", "1.2", "9", "1.255", "0.000", "2.000" };
                for (int i = 0; i < 9; i++) grid[i, 1].Value = added[i];
                // The original rows P002 and P003, now at indexes 2 and 3, are selected and
                // deleted. The saved file keeps only the header, P001 and P001A.
                grid.ClearSelection();
                grid.Rows[2].Selected = true;
                grid.Rows[3].Selected = true;
                f.Click("btnDatDel_Click");
                object[] save = { grid, read[2] };
                // The grid is read back into the row array before saving, so edits made only in
                // the cells reach the file.
                f.Call("ReadDgrdDat2Arr", save);
                f.Call("SaveDatEdited", f.PathOf("line1b.dat"), read[1], save[1]);
                Assert.Equal(new[] { "Survey01,2020-03-15,L01,3380000,38500000,NewVersion1.0,*,*,*",
                    "P001,10:00:01,30:30:10.1234,117:20:30.5678,1.2,9,1.250,0.000,2.000",
                    "P001A,10:00:01,30:30:10.3234,117:20:30.8178,1.2,9,1.255,0.000,2.000" }, File.ReadAllLines(f.PathOf("line1b.dat")));
            }
        }

        [Theory]
        [InlineData(null, "X3380100.123Y38500200.456S12.345E0H1.250", "")]
        [InlineData("V6.0 CH2POS2H1SD2", "X109810123Y422430567S12.345E0H1.250", "Z12.800")]
        [InlineData("V6.0 CH3POS1H1", "X3380100.123Y38500200.456S12.345E0H1.250", "ID2")]
        public void SsGridIsSavedAsShownAndOpensAgain(string header, string body, string tail)
        {
            using (var f = new OdataPForm())
            {
                string ss = f.PathOf("a.ss"), saved = f.PathOf("b.ss");
                var lines = new System.Collections.Generic.List<string>();
                if (header != null) lines.Add(header);
                // Lines N1 to N3 share the body and tail, and differ only in the point number and
                // the last digit of the time.
                for (int n = 1; n <= 3; n++) lines.Add("N" + n + "D03-15-2020T10:00:0" + n + body + tail);
                File.WriteAllLines(ss, lines);
                var grid = C<DataGridView>(f, "dgrdSSedit");
                // read[1] receives the rows and read[2] a flag that reading the saved file must
                // reproduce.
                object[] read = { ss, null, false };
                f.Call("ReadSs", read);
                f.Call("ViewSsEditInDgrd", grid, read[1]);
                grid.Visible = true;
                C<DataGridView>(f, "dgrdDatEdit").Visible = false;

                grid.CurrentCell = grid[0, 0];
                f.Click("btnDatAddif_Click");
                // The new row at index 1 copies row 0 cell by cell and then gets number 9.
                for (int i = 0; i < grid.ColumnCount; i++) grid[i, 1].Value = grid[i, 0].Value.ToString();
                grid[0, 1].Value = "9";
                object[] save = { grid, read[1] };
                f.Call("ReadDgrdSs2Arr", save);
                f.Call("SaveSsEdited", saved, save[1]);

                // The copy of N1, renamed N9, is expected right after N1. The position is counted
                // from the end so it works with or without a header. With a header there are four
                // lines, so lines[1] is copied and inserted at index 2.
                lines.Insert(lines.Count - 2, "N9" + lines[lines.Count - 3].Substring(2));
                Assert.Equal(lines.ToArray(), File.ReadAllLines(saved));
                object[] again = { saved, null, false };
                f.Call("ReadSs", again);
                var arr = (SsFileFormat[])again[1];
                // Reading the saved file must give the rows in grid order 1, 9, 2, 3 and the same
                // flag as before.
                Assert.Equal(new[] { 1, 9, 2, 3 }, Array.ConvertAll(arr, s => s.N));
                Assert.Equal(read[2], again[2]);
            }
        }

        [Fact]
        public void SysOffsetsAreCreatedAndLoadWithTheProject()
        {
            using (var f = new OdataPForm())
            {
                // Opening the form has already created sysCorr.txt with four zero offsets.
                Assert.Equal(new[] { "0.000", "0.000", "0.000", "0.000" }, File.ReadAllLines(f.PathOf("sysCorr.txt")));
                File.WriteAllLines(f.PathOf("sysCorr.txt"), new[] { "0.100", "-0.200", "0.300", "0.400" });
                // The path is joined by plain concatenation, which only matches PathOf if f.Root
                // ends with a separator.
                f.Call("initializeSysControl", f.Root + "sysCorr.txt");
                Assert.Equal("-0.200", C<TextBox>(f, "txtYcorrIn").Text);
                Assert.Equal("0.400", C<TextBox>(f, "txtHcorrIn").Text);
            }
        }

        [Fact]
        public void SpeedAndSoundTablesSaveTheirEditsAndLoadAgain()
        {
            using (var f = new OdataPForm())
            {
                var spd = C<DataGridView>(f, "dgrdSpeedCorr");
                // Seven rows are six speeds plus the grid's new-row line.
                Assert.Equal(7, spd.RowCount); // the default table of six speeds
                spd.CurrentCell = spd[0, 1];
                // Inserting while row 1 is current adds a blank row at index 2, filled as speed 4
                // with 0.020. Deleting row 0 then leaves 3, 4, 5, 10, 50 and 100.
                f.Click("btnSpeedInsertLine_Click");
                spd[0, 2].Value = "4";
                spd[1, 2].Value = "0.020";
                spd.ClearSelection();
                spd.Rows[0].Selected = true;
                f.Click("btnSpeedDelLine_Click");
                // a[1] starts as the form's current speed array and is what gets saved once
                // DgrdSpdToArr has run.
                object[] a = { spd, f.Get<SpdFileFormat[]>("g_SpdF") };
                f.Call("DgrdSpdToArr", a);
                f.Call("SaveSpdEdited", f.Root + "speedCorr.txt", a[1]);
                Assert.Equal(new[] { "3,0.000", "4,0.020", "5,0.000", "10,0.000", "50,0.000", "100,0.000" },
                    File.ReadAllLines(f.PathOf("speedCorr.txt")));

                var snd = C<DataGridView>(f, "dgrdSoundCorr");
                snd.CurrentCell = snd[0, 0];
                f.Click("btnSoundInsertLine_Click");
                snd[0, 1].Value = "2";
                snd[1, 1].Value = "0.010";
                object[] b = { snd, f.Get<SoundFileFormat[]>("g_SoundF") };
                f.Call("DgrdSoundToArr", b);
                f.Call("SaveSoundEdited", f.Root + "soundCorr.txt", b[1]);
                // Both tables are loaded again from the saved files rather than the edited grids,
                // so the grids now show only what was written. Row 1 holds 4 because row 0 was
                // deleted before saving.
                f.Call("initializeSpeedControl", f.Root + "speedCorr.txt");
                f.Call("initializeDgrdSound", f.Root + "soundCorr.txt");
                Assert.Equal("4", spd[0, 1].Value.ToString());
                Assert.Equal(7, spd.RowCount);
                Assert.Equal("0.010", snd[1, 1].Value.ToString());
                Assert.Equal(13, snd.RowCount);
            }
        }

        [Fact]
        public void OpenNvgProjectFillsTheBoxFromItsDam()
        {
            using (var f = new OdataPForm())
            {
                // The nvg names a coordinate system that only the project's .dam defines. Opening
                // it places a copy in the shared CoordSet folder, which finally removes.
                string name = "t" + Guid.NewGuid().ToString("N");
                File.WriteAllLines(f.PathOf("survey.nvg"), new[] { "Version:0.1", "CoordSys:" + name, "Country:China",
                    "XS:3380000", "YW:38500000", "Width:5000", "Height:4000" });
                WriteDam(f.PathOf(name + ".dam"), Datum(120));
                // No message box may appear while the open dialog is answered with the nvg path.
                try { Assert.Empty(ClickAnswering(f, "btnOpNvgProj_Click", f.PathOf("survey.nvg"))); }
                finally { File.Delete(Path.Combine(Application.StartupPath, "CoordSet", name + ".dam")); }
                Assert.NotEqual(0, f.Get<SurveyPar>("SPar").a); // the tide map draws
                Assert.Contains("120.0", C<TextBox>(f, "txtProjParaShow").Text);
            }
        }

        [Fact]
        public void RefusedOrUnreadableNavFileLeavesTheProjectAsItWas()
        {
            using (var f = new OdataPForm())
            {
                // Both files sit outside the project root. This lets the test check that a refused
                // file neither moves the root nor leaves .txt files beside it.
                string other = f.PathOf("other");
                Directory.CreateDirectory(other);
                // One file has an unsupported version line and the other a non-numeric zone. Each
                // must raise exactly one message box.
                File.WriteAllLines(Path.Combine(other, "v6.nav"), new[] { "NavProject VER 6.0" });
                File.WriteAllLines(Path.Combine(other, "bad.nav"), new[] { "NavProject VER 5.0", "[Project]", "Name:Other", "Zone:x" });
                foreach (string nav in new[] { "v6.nav", "bad.nav" })
                    Assert.Single(ClickAnswering(f, "btnReadNavProj_Click", Path.Combine(other, nav)));
                Assert.Equal(f.Root, f.Form.m_ProjPathRoot);
                Assert.Empty(Directory.GetFiles(other, "*.txt"));
                Assert.Null(f.Get<SurveyPar>("SPar").gno);
            }
        }

        [Fact]
        public void DatBAndLWithHemisphereLettersKeepTheirSeconds()
        {
            using (var f = new OdataPForm())
            {
                // Both rows hold the same position, the second with N and E suffixes. Their plane
                // values must be identical, so the letters must be dropped without losing the
                // seconds.
                File.WriteAllLines(f.PathOf("line2.dat"), new[] { "Survey01,2020-03-15,L02,3380000,38500000,NewVersion1.0,*,*,*",
                    "P001,10:00:01,31:12:03.2150,117:36:05.4120,1.2,9,1.250,0.000,2.000",
                    "P002,10:00:02,31:12:03.2150N,117:36:05.4120E,1.2,9,1.250,0.000,2.000" });
                Assert.Empty(ClickAnswering(f, "btnOpenDat_Click", f.PathOf("line2.dat")));
                // The datum is set after the file is opened and before the row clicks that convert
                // positions.
                f.Form.m_DatumPar = Datum(117);
                var grid = C<DataGridView>(f, "dgrdDatEdit");
                var xy = new string[2];
                for (int r = 0; r < 2; r++)
                {
                    grid.CurrentCell = grid[0, r];
                    f.Call("dgrdDatEdit_CellClick", grid, new DataGridViewCellEventArgs(0, r));
                    xy[r] = C<TextBox>(f, "txtDatB").Text + " " + C<TextBox>(f, "txtDatL").Text;
                }
                Assert.Equal(xy[0], xy[1]);
            }
        }

        [Fact]
        public void OpenSsReadsTheEditedDepthFile()
        {
            using (var f = new OdataPForm())
            {
                // An edited .ss1 file with a version line and an M field after H. Column 3 must
                // show X, and the last column must show H with three decimals.
                File.WriteAllLines(f.PathOf("a.ss1"), new[] { "VersionSsEdited:1.0",
                    "N1D03-15-2020T10:00:01X3380100.123Y38500200.456S8.12E0H0.60M7.97" });
                Assert.Empty(ClickAnswering(f, "btnOpenSS_Click", f.PathOf("a.ss1")));
                var grid = C<DataGridView>(f, "dgrdSSedit");
                Assert.Equal("3380100.123", grid[3, 0].Value.ToString());
                Assert.Equal("0.600", grid[grid.ColumnCount - 1, 0].Value.ToString());
                // A plain file with B/L positions, tagged B and L.
                File.WriteAllLines(f.PathOf("b.ss"), new[] { "N1D03-15-2020T10:00:01B109810123L422430567S8.12E0H0.60" });
                Assert.Empty(ClickAnswering(f, "btnOpenSS_Click", f.PathOf("b.ss")));
                // Columns 0, 3 and 4 show the number and the raw B and L values, and column 3's
                // header changes to latitude.
                Assert.Equal(new[] { "1", "109810123", "422430567" }, new[] { 0, 3, 4 }.Select(c => grid[c, 0].Value.ToString()));
                Assert.Equal("Lat(secs*1000)", grid.Columns[3].HeaderCell.Value);
            }
        }

        [Fact]
        public void BlankRowsInTheSpeedAndSoundGridsAreNotSaved()
        {
            using (var f = new OdataPForm())
            {
                // The same steps run for both tables, with control and handler names built from
                // Speed and Sound.
                foreach (string t in new[] { "Speed", "Sound" })
                {
                    string file = f.PathOf(t.ToLower() + "Corr.txt");
                    int rows = File.ReadAllLines(file).Length;
                    var grid = C<DataGridView>(f, "dgrd" + t + "Corr");
                    // A blank row is inserted at row 2. Saving answers only a message box, and the
                    // file must keep the line count it had before.
                    grid.CurrentCell = grid[0, 2];
                    f.Click("btn" + t + "InsertLine_Click");
                    Assert.Single(ClickAnswering(f, "btn" + t + "Save_Click", null));
                    Assert.Equal(rows, File.ReadAllLines(file).Length);
                }
            }
        }
    }
}
