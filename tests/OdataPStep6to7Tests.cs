// OdataP steps 6-7 through the form's own code: the merged correction to .htt (SStoHtt, as
// btnMultiCorr_Click runs it before its closing message) with the tide by time and by zone, and the
// .htt conversion (btnHttDataTrans_Click) in each layout (needs Xvfb). Expected values worked out by
// hand: Gauss-Krüger on WGS 84 at 117°E, corrections and tides interpolated as the tables say.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUADATIA.CoordLib;
using Xunit;

namespace Tests
{
    [Collection("OdataPForm")]
    public class OdataPStep6to7Tests
    {
        // Project: datum, system (x +0.5, y -0.3, depth +0.10), speed and sound tables, stations
        // ST1-ST3 (north, east) with tides every 30 min from 09:00 (cm), regions along the track:
        // 1 (ST1), 2 (ST1-ST2), 3 (ST1-ST2-ST3).
        static void Project(OdataPForm f)
        {
            var d = new QUADATIADatumPar();
            d.SouceEllips = 2; d.LocalEllips = 2;
            d.ProjParams.Lo = 117 * Math.PI / 180; d.ProjParams.EF = 500000;
            d.ProjModel = 2;
            f.Form.m_DatumPar = d;
            File.WriteAllText(f.PathOf("sysCorr.txt"), "0.500\n-0.300\n0.100\n0.000\n");
            File.WriteAllText(f.PathOf("speedCorr.txt"), "0,0.000\n5,0.020\n10,0.060\n20,0.100\n");
            File.WriteAllText(f.PathOf("soundCorr.txt"), "0,0.000\n10,0.050\n20,0.090\n50,0.200\n");
            f.Call("initializeSysControl", f.Root + "sysCorr.txt");
            f.Call("initializeSpeedControl", f.Root + "speedCorr.txt");
            f.Call("initializeDgrdSound", f.Root + "soundCorr.txt");
            string[] st = { "ST1, 4307000, 551000", "ST2, 4314000, 551000", "ST3, 4311000, 554000" };
            File.WriteAllLines(f.PathOf("TideStasXYPath.txt"), st.Select(s => f.Root + s).ToArray());
            for (int k = 1; k <= 3; k++)
                File.WriteAllLines(f.PathOf("ST" + k + ".cxx"), Enumerable.Range(0, 8).Select(j =>
                    string.Format("04-28-2008, {0:00}:{1:00}, {2}.00", 9 + j / 2, 30 * (j % 2), 100 * k + 10 * j)).ToArray());
            Func<int, string, int, int, string> reg = (n, mabc, x0, x1) => string.Format(
                "Region{0}: X, Y\n{1},3\n{2}, 551000\n{2}, 553000\n{3}, 553000\n{3}, 551000\n", n, mabc, x0, x1);
            File.WriteAllText(f.PathOf("TidePolyXY.txt"), reg(1, "1,1,0,0", 4307000, 4309000)
                + reg(2, "2,1,2,0", 4309000, 4311000) + reg(3, "3,1,2,3", 4311000, 4314000));
            f.Call("LoadTideIndex", true);
        }

        // 41 soundings, one a minute from 10:00, 150 m apart going north (x, y, or B, L in
        // thousandths of a second through the datum), depth 12.30 + 0.05 a row, surface height 1.50.
        static void Sounding(OdataPForm f, string name, string head, bool bl, string tail)
        {
            var lines = Enumerable.Range(0, 41).Select(i =>
            {
                double x = 4307573.674 + 150 * i, y = 552049.128, b = 0, l = 0, h = 0;
                Coord.XyhToBlh(f.Form.m_DatumPar, f.Form.m_TempPar, x, y, 0, ref b, ref l, ref h);
                double ms = 180 / Math.PI * 3600000;
                return string.Format("N{0}D04-28-2008T10:{1:00}:00X{2:F3}Y{3:F3}S{4:F2}E0H1.50{5}", i + 1, i,
                    bl ? b * ms : x, bl ? l * ms : y, 12.30 + 0.05 * i, tail == "Z" ? "Z" + (12.80 + 0.05 * i).ToString("F2") : tail);
            });
            File.WriteAllLines(f.PathOf(name), (head == "" ? lines : new[] { head }.Concat(lines)).ToArray());
            Assert.True((bool)f.Call("readSsFile", f.Root + name));
            f.Set("g_fltSsSelInterval", 1f);
            f.Call("SelectSsByDistance", 0);
        }

        static string[] Htt(OdataPForm f, string ss, string htt)
        {
            Assert.True((bool)f.Call("SStoHtt", f.Root + ss, f.Root + htt));
            return File.ReadAllLines(f.PathOf(htt));
        }

        static void TideMode(OdataPForm f, string mode)
        {
            f.Get<RadioButton>(mode == "none" ? "radTideNone" : "radTide").Checked = true;
            f.Get<RadioButton>(mode == "const" ? "radConstTide" : mode == "single" ? "radSingleStat" : "radMultiStats").Checked = true;
            f.Get<TextBox>("txtTideConstCorr").Text = "1.25";
        }

        [Theory]
        [InlineData("line.ss", "", false, "", "line.htt", "13.78,11.36")]
        [InlineData("lineBL.ss", "V6.0 CH1POS2H1SD1", true, "", "line.htt", "13.78,11.36")]
        [InlineData("dual.ss", "", false, "Z", "dual-2.htt", "14.28,11.86")]
        [InlineData("dual.ss", "", false, "Z", "dual-12.htt", "0.50,0.50")]
        public void MergedCorrectionWritesOneHttLinePerKeptSounding(string ss, string head, bool bl, string tail, string htt, string depths)
        {
            using (var f = new OdataPForm())
            {
                Project(f);
                Sounding(f, ss, head, bl, tail);
                TideMode(f, "multi");
                Assert.True((bool)f.Call("SStoHtt", f.Root + ss, f.Root + "line.htt"));
                string[] lines = File.ReadAllLines(f.PathOf(htt));
                Assert.Equal(41, lines.Length);
                // Row 27 (region 3, 10:26): x, y + system offsets back to B, L; depth 13.60 + 0.10 +
                // speed 0.0194 (4.86 kn) + sound 0.0644; tide 2.4253 m from the plane of the three stations.
                Assert.Equal("27,04-28-2008,10:26,38:56:06.4800,117:36:01.0529," + depths, lines[26]);
            }
        }

        [Theory]
        [InlineData("none", "12.51,11.01")]    // no speed, depth less the surface height
        [InlineData("const", "12.53,11.28")]   // 1.25 m
        [InlineData("single", "12.53,10.33")]  // ST2 at 10:01: 220.33 cm, though ST1 served the run before
        [InlineData("multi", "12.53,11.33")]   // region 1: ST1 at 10:01, 120.33 cm
        public void EachTideModeGivesItsTide(string mode, string depths)
        {
            using (var f = new OdataPForm())
            {
                Project(f);
                Sounding(f, "line.ss", "", false, "");
                TideMode(f, mode);
                f.Set("strSingleTideCorr", f.Root + "ST1.cxx");
                if (mode == "single") Htt(f, "line.ss", "line.htt");
                f.Set("strSingleTideCorr", f.Root + "ST2.cxx");
                Assert.EndsWith("," + depths, Htt(f, "line.ss", "line.htt")[1]);
            }
        }

        [Fact]
        public void TickingSpeedAndSoundTakesTheTablesAsTheyStandInTheirGrids()
        {
            using (var f = new OdataPForm())
            {
                Project(f);
                Sounding(f, "line.ss", "", false, "");
                TideMode(f, "const");
                f.Get<DataGridView>("dgrdSpeedCorr")[1, 1].Value = "0.520";
                f.Get<DataGridView>("dgrdSoundCorr")[1, 1].Value = "0.550";
                var click = typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                foreach (string box in new[] { "chkMulSpdCorr", "chkMulSpdCorr", "chkMulSoundCorr", "chkMulSoundCorr" })
                    click.Invoke(f.Get<CheckBox>(box), new object[] { EventArgs.Empty });
                // Row 2: 12.35 + 0.10 + speed 0.520 * 4.86 / 5 + sound 0.55 - 0.46 * 0.235; less 1.25 m.
                Assert.EndsWith(",13.40,12.15", Htt(f, "line.ss", "line.htt")[1]);
            }
        }

        [Theory]
        [InlineData("09:10", 103.333)]  // first interval: the first reading counts
        [InlineData("10:15", 125.0)]
        [InlineData("12:30", 170.0)]    // the last reading itself
        [InlineData("09:00", -9999.0)]  // the first reading itself is not bracketed
        [InlineData("12:31", -9999.0)]
        public void TideIsInterpolatedInTime(string time, double cm)
        {
            using (var f = new OdataPForm())
            {
                Project(f);
                object[] args = { "04-28-2008", time, 0.0, 1 };
                f.Call("getTiCxx", args);
                Assert.Equal(cm, (double)args[2], 3);
            }
        }

        [Theory]
        [InlineData(4307500, 552000, 1)]
        [InlineData(4310000, 552000, 2)]
        [InlineData(4312000, 552000, 3)]
        [InlineData(4311000, 553500, 3)]  // outside every polygon, inside the ST1-ST2-ST3 triangle
        [InlineData(4306000, 552000, 0)]
        public void ZoneIsThePolygonOrTriangleHoldingThePoint(double x, double y, int zone)
        {
            using (var f = new OdataPForm())
            {
                Project(f);
                Assert.Equal(zone, (int)f.Call("funAbc", x, y));
            }
        }

        // The angle text the conversion reads back, as DmsDataP writes it with the hemisphere letter; blank text is refused.
        [Theory]
        [InlineData(-0.62, OdataP.DmsDataP.StringType.DD_MM_SS)]   // -35:-31:-22.9...S
        [InlineData(0.62, OdataP.DmsDataP.StringType.DDMM_MM)]   // 3531.38...N
        public void AngleTextWithItsHemisphereReadsBack(double radian, OdataP.DmsDataP.StringType type)
        {
            OdataP.DmsDataP a = new OdataP.DmsDataP(), b = new OdataP.DmsDataP();
            a.Radian = radian;
            Assert.True(b.FromString(a.ToString(type, true, true), type, true));
            Assert.Equal(radian, b.Radian, 7);
            Assert.False(b.FromString(" ", type, true));
        }

        [Theory]
        [InlineData(0, false, "a.ism", "1,4307573.673,552049.128,11.28,C7|2,4307724.174,552048.827,0.00,C7")]
        [InlineData(1, false, "a.svf", "121|1|1,552049.128,4307573.673,11.280|0|121|1|2,552048.827,4307724.174,0.000|0")]
        [InlineData(2, true, "a_SCSG.dat", "2|1|A|552049.128|4307573.673|-11.280|2|A|552048.827|4307724.174|0.000")]
        [InlineData(3, false, "a_CASS.dat", "1,C7,552049.128,4307573.673,11.280|2,C7,552048.827,4307724.174,0.000")]
        [InlineData(4, false, "a.cor", "904       2         0|1        552049.128        4307573.673       11.280|2        552048.827        4307724.174       0.000")]
        public void HttConvertsToEachLayout(int format, bool height, string output, string expected)
        {
            using (var f = new OdataPForm())
            {
                Project(f);
                File.WriteAllLines(f.PathOf("a.htt"), new[] { "1,04-28-2008,10:00,38:54:00.0000,117:36:00.0000,12.48,11.28",
                    "2,04-28-2008,10:01,38:54:04.8803,117:36:00.0286,12.53,*" });
                f.Set("arrHttPathToISM", new[] { f.Root + "a.htt" });
                f.Get<ListBox>("lstDataInHtt").Items.Add("a");
                f.Get<ComboBox>("cboHttDataTrans").SelectedIndex = format;
                f.Get<RadioButton>(height ? "radDataOutHpic" : "radDataOutSpic").Checked = true;
                f.Get<TextBox>("txtConvertCapt").Text = "C7";
                f.Click("btnHttDataTrans_Click");
                Assert.Equal(expected, string.Join("|", File.ReadAllLines(f.PathOf(output))));
                Assert.Equal(output, f.Get<ListBox>("lstDatasOut").Items[0]);
            }
        }
    }
}
