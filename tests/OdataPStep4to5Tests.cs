// OdataP steps 4-5 through the form's own code (needs Xvfb): a sounding file opened as
// btnOpenSsSel_Click opens it after its dialog, drawn, scrolled, zoomed, read under the mouse,
// thinned, filtered and edited with the mouse; tide readings, stations and zones as the tide page
// keeps them, the map panned, zoomed and given a DXF background.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OdataP;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time, which these need: each builds a whole form,
    /// answers modal prompts through its message loop, and two of them set the static
    /// EvroriaShape.m_listColorLayer and the thread culture.
    /// </summary>
    [Collection("OdataPForm")]
    public class OdataPStep4to5Tests
    {
        /// <summary>
        /// Control.OnClick is protected, so it is fetched by reflection; invoking it on a text box
        /// raises that box's Click event and runs the form's handler for it without a real click.
        /// </summary>
        static readonly MethodInfo OnClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);

        // Ping i: one a second from 10:00:00, 2 m north and 1 m east a ping, GPS fix N every
        // three pings, depth 6.00 + i/10 with a 2.5 m spike at ping 17, surface height 1.20.
        static double Depth(int i) { return 6.0 + i / 10.0 + (i == 17 ? 2.5 : 0); }

        static string Ping(int i, int fix, double depth, string tail)
        {
            // Minutes are i/60 and seconds i%60, so i = 75 gives 10:01:15; for i = 17 the line
            // carries X 3000434.00, Y 500317.00 and S 10.20, and the tail goes after the surface
            // height unchanged, so any channel tag such as Z, M or ID must be part of it.
            return string.Format("N{0}D03-15-2020T10:{1:00}:{2:00}X{3:F2}Y{4:F2}S{5:F2}E0H1.20{6}", fix, i / 60, i % 60,
                3000400 + 2 * i, 500300 + i, depth, tail);
        }

        // What btnOpenSsSel_Click runs once its dialog has given the path.
        static void Open(OdataPForm f, string name, params string[] lines)
        {
            // The file is written before readSsFile runs, and the assertion stops the test at once
            // if that read returns false.
            File.WriteAllLines(f.PathOf(name), lines);
            Assert.True((bool)f.Call("readSsFile", f.Root + name));
            f.Call("ReadSsFileLineForSsEditedFile", f.Root + name);
            f.Set("m_pathSsNow", f.Root + name);
            f.Call("CalHscrollHupAuto");
            // Both fit arrays are reset to one element; the filter test relies on this, since a
            // SsS_fit whose Length is still 1 there shows that a cancelled run produced no fit.
            f.Set("hh_fit", new float[1]);
            f.Set("SsS_fit", new float[1, 1]);
            f.Set("blnDrawPicHscroll", true);
            // The spacing is read from the text box as it stands when Open runs, so a test that
            // wants another spacing, as the geodetic one with 400, must set the box before calling
            // Open.
            f.Set("g_fltSsSelInterval", Convert.ToSingle(f.Get<TextBox>("txtDSelInterval").Text));
            // This distance pass fills zb, the kept flags that Kept reads, so every test starts
            // from distance thinning.
            f.Call("SelectSsByDistance", 0);
        }

        static string[] Line60()
        {
            // The fix number is i/3 + 1, so it changes every third ping (pings 0-2 carry fix 1,
            // 3-5 fix 2), which is what the GPS-only selection later keeps.
            return Enumerable.Range(0, 60).Select(i => Ping(i, i / 3 + 1, Depth(i), "")).ToArray();
        }

        static int[] Kept(OdataPForm f)
        {
            // Returns the indexes of the rows flagged as kept on channel 0, checking rows 0 to
            // MaxSsRow - 1 only.
            bool[,] zb = f.Get<bool[,]>("zb");
            return Enumerable.Range(0, f.Get<int>("MaxSsRow")).Where(i => zb[0, i]).ToArray();
        }

        // Paints a picture box through its Paint handler and counts the pixels of one colour (Empty: not white).
        static int Pixels(OdataPForm f, string box, string handler, Color c)
        {
            var pic = f.Get<PictureBox>(box);
            // The handler is given a Graphics over a bitmap of the box's size instead of the
            // screen, so the count does not depend on the window being visible.
            using (var bmp = new Bitmap(pic.Width, pic.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Clearing to white first is what lets Color.Empty mean anything at all the
                    // handler drew.
                    g.Clear(Color.White);
                    f.Call(handler, pic, new PaintEventArgs(g, pic.ClientRectangle));
                }
                int n = 0;
                // Pixels are compared by ARGB value, because Color equality also compares names
                // and a named colour would not equal one built from the same ARGB.
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (c.IsEmpty ? bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb() : bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) n++;
                return n;
            }
        }

        static void Mouse(OdataPForm f, string box, string evt, MouseButtons b, float x, float y)
        {
            // The handler is looked up as box + "_" + evt, for example picDataSelect_MouseMove;
            // coordinates are rounded to whole pixels, the click count is 1 and the wheel delta 0.
            f.Call(box + "_" + evt, f.Get<PictureBox>(box), new MouseEventArgs(b, 1, (int)Math.Round(x), (int)Math.Round(y), 0));
        }

        // Answers the prompt a handler opens while the timer lives: types text and presses OK, or cancels for null.
        static Timer Answer(OdataPForm f, string text)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, so its ticks arrive
            // while a handler shows a modal dialog, whose own loop keeps running; every 200 ms
            // each form other than the main one is answered.
            var t = new Timer { Interval = 200, Enabled = true };
            t.Tick += (s, e) =>
            {
                // With text, the prompt's first text box is filled and its AcceptButton pressed;
                // with null the form is closed, which dismisses prompts and message boxes alike.
                foreach (Form w in Application.OpenForms.Cast<Form>().Where(w => w != f.Form).ToArray())
                    if (text == null) w.Close(); else { w.Controls.OfType<TextBox>().First().Text = text; w.AcceptButton.PerformClick(); }
            };
            // The caller disposes the returned timer, normally through using, so answering stops
            // once the handler has returned.
            return t;
        }

        [Fact]
        public void ProfileIsDrawnScrolledZoomedAndReadUnderTheMouse()
        {
            using (var f = new OdataPForm())
            {
                Open(f, "line.ss", Line60());
                Assert.Equal(60, f.Get<int>("MaxSsRow"));
                Assert.True(Pixels(f, "picDataSelect", "picDataSelect_Paint", Color.Blue) > 300);
                Assert.True(Pixels(f, "picDataSelect", "picDataSelect_Paint", Color.Green) > 300);
                Assert.True(Pixels(f, "picVscroll", "picVscroll_Paint", Color.Black) > 20);
                Assert.True(Pixels(f, "picHscroll", "picHscroll_Paint", Color.Empty) > 20);   // the fix numbers

                // Ping n sits n times scaleX pixels from the left edge and one row is scaleY
                // pixels, so the point (8·sx, sy) is ping 8, one row down.
                float sx = f.Get<float>("scaleX"), sy = f.Get<float>("scaleY");
                Mouse(f, "picDataSelect", "MouseMove", MouseButtons.None, 8 * sx, sy);
                Assert.Equal("10:00:08", f.Get<Label>("lblTimeNowShow").Text);
                Assert.Equal("2020-3-15", f.Get<Label>("lblDateNowShow").Text);
                Assert.Equal("2.00", f.Get<Label>("lblDepthNowShow").Text);   // one row of Vscale 2

                // The scroll bars are moved before the depth scale grows to 3; reading at x 0 then
                // gives ping 10, the first ping the horizontal scroll value shows.
                f.Get<HScrollBar>("HscrollPic").Value = 10;
                f.Get<VScrollBar>("VscrollPic").Value = 3;
                f.Click("btnDepthLarg_Click");
                Mouse(f, "picDataSelect", "MouseMove", MouseButtons.None, 0, sy);
                Assert.Equal("10:00:10", f.Get<Label>("lblTimeNowShow").Text);
                Assert.Equal("6.00", f.Get<Label>("lblDepthNowShow").Text);   // 3 + one row of Vscale 3
                // Three steps down from 3 end at 1, so the scale stops at 1, and the button that
                // lowers it is disabled there.
                f.Click("btnDepthSmall_Click");
                f.Click("btnDepthSmall_Click");
                f.Click("btnDepthSmall_Click");
                Assert.Equal(1, f.Get<int>("Vscale"));
                Assert.False(f.Get<Button>("btnDepthSmall").Enabled);
                // ViewSmall narrows each ping by 2 pixels and Hwidth is recomputed as the picture
                // width over the new scaleX, rounded; ViewLarge undoes the change.
                f.Click("ViewSmall_Click");
                Assert.Equal(sx - 2, f.Get<float>("scaleX"));
                Assert.Equal(Convert.ToInt32(f.Get<PictureBox>("picDataSelect").Width / (sx - 2)), f.Get<int>("Hwidth"));
                f.Click("ViewLarge_Click");
                Assert.Equal(sx, f.Get<float>("scaleX"));
            }
        }

        /// <summary>
        /// Each row names the file kind, the SounderType and chvNum expected after reading, and the
        /// rows read; the multi file's 60 lines hold 20 pings of three IDs each.
        /// </summary>
        [Theory]
        [InlineData("single", 1, 1, 60)]
        [InlineData("dual", 2, 2, 60)]
        [InlineData("multi", 3, 3, 20)]
        [InlineData("edited", 1, 1, 60)]
        [InlineData("bl", 1, 1, 60)]
        public void EachSounderKindOpensWithItsChannels(string kind, int type, int channels, int rows)
        {
            using (var f = new OdataPForm())
            {
                // multi: line k is ping k/3 with ID k%3 + 1, 0.5 m deeper per ID; dual: a Z tail
                // 0.4 m deeper; edited: a version line, then an M tail 0.25 m shallower; otherwise
                // the plain 60 pings.
                string[] lines = kind == "multi"
                    ? new[] { "V6.0 CH3POS1H1" }.Concat(Enumerable.Range(0, 60).Select(k => Ping(k / 3, k / 6 + 1, Depth(k / 3) + 0.5 * (k % 3), "ID" + (k % 3 + 1)))).ToArray()
                    : kind == "dual" ? Enumerable.Range(0, 60).Select(i => Ping(i, i / 3 + 1, Depth(i), "Z" + (Depth(i) + 0.4).ToString("F2"))).ToArray()
                    : kind == "edited" ? new[] { "VersionSsEdited:1.0" }.Concat(Enumerable.Range(0, 60).Select(i => Ping(i, i / 3 + 1, Depth(i), "M" + (Depth(i) - 0.25).ToString("F2")))).ToArray()
                    : kind == "bl" ? Line60().Select(l => l.Replace('X', 'B').Replace('Y', 'L')).ToArray()   // B/L positions, tagged B and L
                    : Line60();
                // Only the edited kind is written with the ss1 extension.
                Open(f, kind == "edited" ? "line.ss1" : "line.ss", lines);
                Assert.Equal(type, f.Get<int>("SounderType"));
                Assert.Equal(channels, f.Get<int>("chvNum"));
                Assert.Equal(rows, f.Get<int>("MaxSsRow"));
                // SsSconst keeps the depth as read from S while SsS takes the edited M value where
                // one is present, so at ping 17 (10.20 with its spike) they differ by 0.25 only
                // for the edited file.
                float[,] s = f.Get<float[,]>("SsS"), s0 = f.Get<float[,]>("SsSconst");
                Assert.Equal(Depth(17), s0[0, 17], 2);
                Assert.Equal(kind == "edited" ? Depth(17) - 0.25 : Depth(17), s[0, 17], 2);
                // The last channel shows the channel offsets: dual +0.4 on channel 1, multi +1.0
                // on channel 2 (two 0.5 steps), and for edited channel 0 itself at -0.25.
                Assert.Equal(Depth(17) + (kind == "dual" ? 0.4 : kind == "multi" ? 1.0 : kind == "edited" ? -0.25 : 0), s[channels - 1, 17], 2);
                Assert.Equal(1.2, f.Get<float[]>("hh")[17], 2);
                // The lines kept for a save are the data lines, without the version header.
                Assert.Equal(60, f.Get<System.Collections.Generic.List<string>>("m_SsFileLineForSsEdited").Count);

                // cur_ch is recorded after each of next, next, previous, previous; a one-channel
                // file stays on 0 throughout, while dual and multi files must give the recorded
                // sequence.
                int[] seen = new int[4];
                string[] steps = { "btnChnNext_Click", "btnChnNext_Click", "btnChnPrev_Click", "btnChnPrev_Click" };
                for (int k = 0; k < 4; k++) { f.Click(steps[k]); seen[k] = f.Get<int>("cur_ch"); }
                Assert.Equal(type == 1 ? new[] { 0, 0, 0, 0 } : new[] { 0, 1, 0, -1 }, seen);
            }
        }

        [Fact]
        public void ReadingIntoAListTakesAnIntegerOrEmptyTrackHeight()
        {
            using (var f = new OdataPForm())
            {
                // The first line ends in a bare H and the second in H1Z7, so the track height
                // reads as 0 when empty and as the whole number 1 when present, and the Z value 7
                // lands in LowFreqS.
                File.WriteAllLines(f.PathOf("h.ss"), new[] { "N1D03-15-2020T10:00:01B109810123L422430567S8.12E0H",
                    "N2D03-15-2020T10:00:02B109810125L422430569S8.15E0H1Z7" });
                // The list travels inside the argument array so the same ArrayList can be read
                // back once readSsFile has filled it.
                object[] args = { f.Root + "h.ss", new System.Collections.ArrayList() };
                f.Call("readSsFile", args);
                var read = ((System.Collections.ArrayList)args[1]).Cast<SsFileFormat>().ToArray();
                Assert.Equal(new[] { 0f, 1f }, read.Select(s => s.surfaceH));
                Assert.Equal(new[] { 0f, 7f }, read.Select(s => s.LowFreqS));
            }
        }

        [Fact]
        public void EditedDepthsOfAFileWithAVHeaderAreSavedOnTheirOwnRows()
        {
            using (var f = new OdataPForm())
            {
                // The V header line comes first, then five pings whose S runs from 6 to 10, one
                // per row.
                Open(f, "bl.ss", new[] { "V6.0 CH1POS2H1SD1" }.Concat(Enumerable.Range(0, 5).Select(i => string.Format(
                    "N{0}D03-15-2020T10:00:{0:00}X140400000.000Y{1}.000S{2}.00E0H1.20", i + 1, 421200000 + 5000 * i, 6 + i))).ToArray());
                // Only row 1 is edited, from 7 to 9; reading the saved ss1 back must give 6, 9, 8,
                // 9, 10, so the header is never taken as a row and each depth stays on its own
                // row.
                f.Get<float[,]>("SsS")[0, 1] = 9;
                // btnSaveSsEdited_Click ends in a message box (as does a read that throws), which a timer closes.
                using (Answer(f, null))
                {
                    f.Click("btnSaveSsEdited_Click");
                    Open(f, "bl.ss1", File.ReadAllLines(f.PathOf("bl.ss1")));
                }
                float[,] s1 = f.Get<float[,]>("SsS");
                Assert.Equal(new[] { 6f, 9, 8, 9, 10 }, Enumerable.Range(0, 5).Select(i => s1[0, i]));
            }
        }

        [Fact]
        public void EditedDepthsOfAnUpperCaseSsFileGoToItsSs1AndLeaveItWhole()
        {
            using (var f = new OdataPForm())
            {
                // The name ends in upper-case SS, and the edited copy is written as up.SS1 beside
                // it; the source must come back line for line as written.
                Open(f, "up.SS", Line60());
                f.Get<float[,]>("SsS")[0, 1] = 9;
                using (Answer(f, null)) f.Click("btnSaveSsEdited_Click");   // closes the message box
                Assert.Equal(Line60(), File.ReadAllLines(f.PathOf("up.SS")));
                // Row 1 is at index 2 of the ss1 file, one line after row 0, with its edited depth
                // appended as an M tail with two decimals.
                Assert.Equal(Line60()[1] + "M9.00", File.ReadAllLines(f.PathOf("up.SS1"))[2]);
            }
        }

        [Fact]
        public void SoundingsAreKeptByDistanceByGpsFixOrByDraggingAMark()
        {
            using (var f = new OdataPForm())
            {
                Open(f, "line.ss", Line60());
                // 2.24 m a ping, 5 m apart: every second sounding from the first, and the last.
                Assert.Equal(Enumerable.Range(0, 30).Select(k => 2 * k).Concat(new[] { 59 }), Kept(f));
                // GPS-only keeps the first ping of each fix, 0, 3, and so on up to 57, plus the
                // last ping 59.
                f.Click("btnGpsOnly_Click");
                Assert.Equal(Enumerable.Range(0, 20).Select(k => 3 * k).Concat(new[] { 59 }), Kept(f));

                float sx = f.Get<float>("scaleX");
                // Dragging the kept mark at ping 3 to ping 4 moves it, so the kept list starts 0,
                // 4, 6.
                Mouse(f, "picDataSelect", "MouseDown", MouseButtons.Left, 3 * sx, 5);
                Mouse(f, "picDataSelect", "MouseUp", MouseButtons.Left, 4 * sx, 5);
                Assert.Equal(new[] { 0, 4, 6 }, Kept(f).Take(3));
                // The mark at 6 is dropped onto ping 0, which is already kept; afterwards 6 is
                // gone and 9 follows 4, so the two marks end as one.
                Mouse(f, "picDataSelect", "MouseDown", MouseButtons.Left, 6 * sx, 5);
                Mouse(f, "picDataSelect", "MouseUp", MouseButtons.Left, -2 * sx, 5);   // left of the plot: the first sounding
                Assert.Equal(new[] { 0, 4, 9 }, Kept(f).Take(3));

                // A new distance pass replaces the dragged marks; at 9 m and 2.24 m a ping it
                // keeps every fourth ping, 0 to 56, and the last.
                f.Get<TextBox>("txtDSelInterval").Text = "9";
                f.Click("btnSsDistanSel_Click");
                Assert.Equal(Enumerable.Range(0, 15).Select(k => 4 * k).Concat(new[] { 59 }), Kept(f));
            }
        }

        [Fact]
        public void DistanceOnAGeodeticTrackUsesTheRadiusOfEachDirection()
        {
            using (var f = new OdataPForm())
            {
                // 150 m a ping due east at 39°N on the method's ellipsoid, B and L in thousandths of a second.
                double b = 39 * Math.PI / 180, n = 6378245 / Math.Sqrt(1 - 0.00669342 * Math.Pow(Math.Sin(b), 2));
                // n above is the radius of curvature in the prime vertical, a / sqrt(1 - e² sin²
                // B) with a = 6378245 and e² = 0.00669342; 150 m along the parallel of radius n
                // cos B, in radians, turned to degrees and then to thousandths of an arcsecond, is
                // the L step between pings.
                double step = 150 / (n * Math.Cos(b)) * 180 / Math.PI * 3600000;
                // The spacing is set before Open, which reads it; at 150 m a ping, 400 m is first
                // reached at the third step, 450 m, giving 0, 3, 6, 9.
                f.Get<TextBox>("txtDSelInterval").Text = "400";
                // X 140400000 thousandths of a second is 39°, the latitude used for b, and Y
                // starts at 421200000, 117°, growing by one step each ping.
                Open(f, "lineBL.ss", new[] { "V6.0 CH1POS2H1SD1" }.Concat(Enumerable.Range(0, 10).Select(i => string.Format(
                    "N{0}D03-15-2020T10:00:{0:00}X140400000.000Y{1:F3}S6.00E0H1.20", i + 1, 421200000 + i * step))).ToArray());
                Assert.Equal(new[] { 0, 3, 6, 9 }, Kept(f));
            }
        }

        [Fact]
        public void FilterSmoothsAndPointsAreDraggedInTheModeChosenOnTheMenu()
        {
            using (var f = new OdataPForm())
            {
                Open(f, "line.ss", Line60());
                // A median window that is not a number or is negative, or weights that are not numbers,
                // cancel the run as an empty answer does.
                f.Get<ComboBox>("cboDatProcWay").SelectedIndex = 0;
                foreach (string size in new[] { "five", "-3" })
                    using (Answer(f, size)) f.Click("btnAutoDataProc_Click");
                // Weights are typed as colon-separated numbers, so 1:x:1 stops the run and SsS_fit
                // keeps the single element Open gave it.
                f.Get<ComboBox>("cboDatProcWay").SelectedIndex = 1;
                using (Answer(f, "1:x:1")) f.Click("btnAutoDataProc_Click");
                Assert.Equal(1, f.Get<float[,]>("SsS_fit").Length);
                f.Get<ComboBox>("cboDatProcWay").SelectedIndex = 2;   // the statistic method asks nothing
                f.Click("btnAutoDataProc_Click");
                // The statistic filter replaces the spike at ping 17 by the mean of its
                // neighbours, (7.6 + 7.8) / 2 = 7.7, and leaves ping 20, which fits its window, at
                // 8.0.
                float[,] fit = f.Get<float[,]>("SsS_fit");
                Assert.Equal((Depth(16) + Depth(18)) / 2, fit[0, 17], 3);
                Assert.Equal(Depth(20), fit[0, 20], 3);
                // hh_fit grows from its one element to all 60 rows, so the fit also covers the H
                // values.
                Assert.Equal(60, f.Get<float[]>("hh_fit").Length);
                var use = f.Get<CheckBox>("chkAutoMnlUsed");
                // The box is read back after being set, so what is tested is the checked state the
                // form keeps after its own handling.
                use.Checked = true;
                Assert.True(use.Checked);

                // The four menu items choose the mouse edit mode; checking one clears the others,
                // as the second click shows by leaving only the first item checked.
                var menu = new[] { "mnuItemSsHandle", "mnuItemSsAuto", "mnuItemHhandle", "mnuItemHauto" }.Select(n => f.Get<ToolStripMenuItem>(n)).ToArray();
                menu[2].PerformClick();
                menu[0].PerformClick();
                Assert.Equal(new[] { true, false, false, false }, menu.Select(m => m.Checked));

                float sx = f.Get<float>("scaleX"), sy = f.Get<float>("scaleY");
                // At depth scale 2, depth d is drawn d/2 rows down, so the press lands on ping 17
                // at 10.2 m and the release 4.5 rows down sets it to 9.0 m in SsS itself.
                Mouse(f, "picDataSelect", "MouseDown", MouseButtons.Left, 17 * sx, (float)Depth(17) / 2 * sy);
                Mouse(f, "picDataSelect", "MouseMove", MouseButtons.Left, 17 * sx, 4.5f * sy);
                Mouse(f, "picDataSelect", "MouseUp", MouseButtons.Left, 17 * sx, 4.5f * sy);
                Assert.Equal(9.0, f.Get<float[,]>("SsS")[0, 17], 1);

                // In the auto mode the same drag moves the fitted point instead: ping 20 goes to
                // 3.5 rows, 7.0 m, in SsS_fit, while SsS keeps 8.0.
                menu[1].PerformClick();
                Assert.Equal(new[] { false, true, false, false }, menu.Select(m => m.Checked));
                Mouse(f, "picDataSelect", "MouseDown", MouseButtons.Left, 20 * sx, (float)Depth(20) / 2 * sy);
                Mouse(f, "picDataSelect", "MouseMove", MouseButtons.Left, 20 * sx, 3.5f * sy);
                Mouse(f, "picDataSelect", "MouseUp", MouseButtons.Left, 20 * sx, 3.5f * sy);
                Assert.Equal(7.0, f.Get<float[,]>("SsS_fit")[0, 20], 1);
                Assert.Equal(Depth(20), f.Get<float[,]>("SsS")[0, 20], 3);
            }
        }

        // The three filters on 1,2,3,10,5,6,7: five-point windows, the two points at each end copied.
        [Theory]
        [InlineData("Average", new[] { 1f, 2, 3, 5, 6, 6, 7 })]                                   // median
        [InlineData("Weighted Average", new[] { 1f, 2, 186f / 42, 288f / 42, 270f / 42, 6, 7 })]   // 1:10:20:10:1
        [InlineData("Statistic", new[] { 1f, 2, 3, 4, 5, 6, 7 })]                                  // 10 is 4.8 from the mean, over 1.7 sd
        public void FiltersWorkOnCentredWindows(string way, float[] expected)
        {
            using (var f = new OdataPForm())
            {
                // WaysToFitted reads the first array and writes the filtered values into the
                // second; at index 3 the median window 2, 3, 10, 5, 6 gives 5, and the weighted
                // value at index 2 is (1·1 + 10·2 + 20·3 + 10·10 + 1·5) / 42 = 186/42.
                object[] args = { new float[] { 1, 2, 3, 10, 5, 6, 7 }, new float[7], way };
                f.Call("WaysToFitted", args);
                float[] got = (float[])args[1];
                for (int i = 0; i < 7; i++) Assert.Equal(expected[i], got[i], 4);
            }
        }

        // The solver kept beside the filters: column 1 is blank in rows 1 and 3, so row 1 needs row 2 as its pivot.
        [Fact]
        public void EquationsSolveWhenTheBottomRowIsBlankInThePivotColumnToo()
        {
            // CurveFit is reached by reflection and built through its non-public constructor,
            // since the test calls its solver directly.
            Type t = typeof(frmDataProc).Assembly.GetType("OdataP.CurveFit");
            // Rows 1 to 3 read x2 + x3 = 5, 2·x1 + x2 = 4 and x2 + 2·x3 = 8, so x3 = 3, x2 = 2 and
            // x1 = 1; row and column 0 are all zeros and x[0] is expected to stay 0.
            double[,] a = { { 0, 0, 0, 0 }, { 0, 0, 1, 1 }, { 0, 2, 1, 0 }, { 0, 0, 1, 2 } };
            double[] b = { 0, 5, 4, 8 }, x = new double[4];
            t.GetMethod("analyEquation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(t, true), new object[] { a, b, x });
            Assert.Equal(new[] { 0.0, 1, 2, 3 }, x);
        }

        [Fact]
        public void TideDayIsAddedEditedAndSavedAsDateTimeLevelLines()
        {
            using (var f = new OdataPForm())
            {
                var path = f.Get<Label>("lblWaveNowPath");
                string before = path.Text;
                // Cancelling the station-name prompt must leave the path label as it was and day
                // adding still disabled.
                using (Answer(f, null)) f.Click("btnNewWaveStat_Click");   // cancelled: no station
                Assert.Equal(before, path.Text);
                Assert.False(f.Get<Button>("btnWaveAddOneDay").Enabled);
                // A name typed into the prompt becomes a .cxx file for that station, shown in the
                // path label.
                using (Answer(f, "st4")) f.Click("btnNewWaveStat_Click");
                Assert.EndsWith("st4.cxx", path.Text);

                TextBox day = f.Get<TextBox>("txtWaveNewDay"), step = f.Get<TextBox>("txtWaveSplitTime");
                // Both boxes are emptied and then clicked; the click fills an empty box with the
                // default day and a 30-minute step.
                day.Text = step.Text = "";
                OnClick.Invoke(day, new object[] { EventArgs.Empty });
                OnClick.Invoke(step, new object[] { EventArgs.Empty });
                Assert.Equal(new[] { "12-29-2007", "30" }, new[] { day.Text, step.Text });
                var grid = f.Get<DataGridView>("dgrdWaveView");
                string shown = null;
                step.Text = "x";
                // The message box is read through its private msgbox_text field before it is
                // closed, so the wording of the refusal can be checked.
                using (var t = new Timer { Interval = 200, Enabled = true })
                {
                    t.Tick += (s, e) => { foreach (Form w in Application.OpenForms.Cast<Form>().Where(w => w != f.Form).ToArray())
                        { shown = (string)w.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(w); w.Close(); } };
                    f.Click("btnWaveAddOneDay_Click");
                }
                Assert.Equal("Interval must be 1-720 minutes.", shown);
                // The grid keeps its single row, so a bad step adds nothing.
                Assert.Equal(1, grid.Rows.Count);

                day.Text = "04-28-2008";
                step.Text = "60";
                // A 60-minute step gives 25 rows, row 23 showing 23:00; column 0 holds the day, 1
                // the time and 2 the level.
                f.Click("btnWaveAddOneDay_Click");
                Assert.Equal(25, grid.Rows.Count);
                Assert.Equal("23:00", grid[1, 23].Value);
                grid[2, 2].Value = "135.5";
                // The new row lands at index 4, below the current row 3, which is why the next
                // line fills row 4 with the 03:30 reading.
                grid.CurrentCell = grid[0, 3];
                f.Click("btnWaveRowInsert_Click");
                grid[0, 4].Value = "04-28-2008"; grid[1, 4].Value = "03:30"; grid[2, 4].Value = "150";
                grid.ClearSelection();
                // After the insert, row 6 holds 05:00, so deleting it takes that hour out, as the
                // saved lines show by going from 04:00 to 06:00.
                grid.Rows[6].Selected = true;
                f.Click("delWaveRowInsert_Click");

                // What btnNewWaveSave_Click runs before its closing message.
                string cxx = f.Root + "st4.cxx";
                // The grid is copied into a fixed array of 99 readings and then written; the
                // argument array lets the filled array be passed on to the writer.
                object[] arr = { grid, new cxxFileFormat[99] };
                f.Call("DgrdTideToArrCxx", arr);
                f.Call("ArrTideToCxxFile", arr[1], cxx);
                string[] saved = File.ReadAllLines(f.PathOf("st4.cxx"));
                // 24 lines: the day's readings plus the 03:30 one, less the deleted 05:00; empty
                // levels are written as 0.00 and every level with two decimals.
                Assert.Equal(24, saved.Length);
                Assert.Equal(new[] { "04-28-2008, 02:00, 135.50", "04-28-2008, 03:00, 0.00", "04-28-2008, 03:30, 150.00", "04-28-2008, 04:00, 0.00", "04-28-2008, 06:00, 0.00" },
                    saved.Skip(2).Take(5));
                // Reading the file back puts the 03:30 reading at index 4, so the typed level
                // survives the round trip.
                object[] back = { cxx, new cxxFileFormat[99] };
                f.Call("ReadCxxToArr", back);
                Assert.Equal(150f, ((cxxFileFormat[])back[1])[4].WaveCM);
            }
        }

        static void Stations(OdataPForm f, params string[] names)
        {
            // Stations fill cxno from index 1, so index 0 stays empty and at most 20 names fit;
            // station i sits at X 3000300 + 400i, y 500200 + 500i, which puts st2 at 3000700,
            // 500700.
            var cxno = new cxxnodat[21];
            for (int i = 0; i < names.Length; i++)
            {
                cxno[i + 1].nam = names[i];
                cxno[i + 1].fnam = f.Root + names[i];
                cxno[i + 1].X = 3000300 + 400 * i;
                cxno[i + 1].y = 500200 + 500 * i;
            }
            // cxno and cxxNoMax are set together before cxnoToFile_TideStasXYPath writes one line
            // per station: its file path, X and y.
            f.Set("cxno", cxno);
            f.Set("cxxNoMax", names.Length);
            f.Call("cxnoToFile_TideStasXYPath");
        }

        // Zone n in the layout btnTideAreaOK_Click writes: header, "m,a,b,c,n", n+1 vertices.
        static string Zone(int n, string mabc, int x, int y)
        {
            // The vertices run from (x, y) to (x, y+500), (x+500, y+500) and (x+500, y), a 500 m
            // square, so the last vertex index is 3.
            return string.Format("Region{0}: m,a,b,c,n (mode, stations a/b/c, last vertex index)\n{1},3\n{2}.000, {3}.000\n{2}.000, {4}.000\n{5}.000, {4}.000\n{5}.000, {3}.000\n",
                n, mabc, x, y, y + 500, x + 500);
        }

        [Fact]
        public void StationsSavedLoadAgainWithTheProjectAndADeletedOneLeavesItsZones()
        {
            using (var f = new OdataPForm())
            {
                Stations(f, "st1", "st2", "st3");
                Assert.Equal(f.Root + "st2, 3000700, 500700", File.ReadAllLines(f.PathOf("TideStasXYPath.txt"))[1]);
                // Zone 1 uses station 3 alone in mode 1, zone 2 stations 1 and 2 in mode 2.
                File.WriteAllText(f.PathOf("TidePolyXY.txt"), Zone(1, "1,3,0,0", 3000000, 500000) + Zone(2, "2,1,2,0", 3000500, 500000));
                // LoadTideIndex reads stations and zones back and shows the first zone, which is
                // why the first station box reads st3.
                f.Call("LoadTideIndex", true);
                var grid = f.Get<DataGridView>("dgrdTideStations");
                Assert.Equal(new[] { "st1", "st2", "st3" }, Enumerable.Range(0, 3).Select(r => grid[0, r].Value.ToString()));
                // Column 1 of the station grid is X, st3's 3000300 + 800.
                Assert.Equal("3001100", grid[1, 2].Value);
                Assert.Equal(3, f.Get<ComboBox>("cboTideCombin2").Items.Count);
                Assert.Equal("st3", f.Get<ComboBox>("cboTideCombin1").Text);

                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                // Deleting st1 renumbers the rest, so every zone link must follow: a link to 3
                // becomes 2, and a zone that used the deleted station falls back to a single
                // station.
                f.Click("btnDelWaveStat_Click");
                abcset[] ab = f.Get<abcset[]>("ab");
                Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { ab[2].m, ab[2].a, ab[2].b, ab[2].c });   // used st1: back to one station
                Assert.Equal(2, ab[1].a);                                                         // st3 is now the second row
                // Scrolling away and back redraws zone 1 from ab, which must still name st3.
                f.Get<HScrollBar>("HBarTideArea").Value = 2;
                f.Get<HScrollBar>("HBarTideArea").Value = 1;
                Assert.Equal("st3", f.Get<ComboBox>("cboTideCombin1").Text);
            }
        }

        [Fact]
        public void AStationRadioGivesTheZoneTheStationsItShowsAndAZoneShownKeepsItsOwn()
        {
            using (var f = new OdataPForm())
            {
                Stations(f, "TG01", "TG02", "TG03");
                // Zone 1 is mode 2 on stations 1 and 3, zone 2 mode 3 on stations 2, 3 and 1.
                File.WriteAllText(f.PathOf("TidePolyXY.txt"), Zone(1, "2,1,3,0", 3000000, 500000) + Zone(2, "3,2,3,1", 3000500, 500000));
                f.Call("LoadTideIndex", true);
                f.Click("btnTideAreaAdd_Click");   // zone 3 takes zone 1's links 1,3
                abcset[] ab = f.Get<abcset[]>("ab");
                var bar = f.Get<HScrollBar>("HBarTideArea");
                // Checking the three-station radio on the new zone 3 stores the stations the three
                // boxes show, 1, 2 and 3.
                f.Get<RadioButton>("radTideCorr3stat").Checked = true;
                Assert.Equal(new[] { 1, 2, 3 }, new[] { ab[3].a, ab[3].b, ab[3].c });
                Assert.Equal("TG01 TG02 TG03", string.Join(" ", new[] { 1, 2, 3 }.Select(n => f.Get<ComboBox>("cboTideCombin" + n).Text)));
                // Showing zones 1 and 2 again must not overwrite their links with what the boxes
                // held before.
                bar.Value = 1;
                bar.Value = 2;
                Assert.Equal(new[] { 1, 3, 2, 3, 1 }, new[] { ab[1].a, ab[1].b, ab[2].a, ab[2].b, ab[2].c });
                f.Get<RadioButton>("radTideCorr2stat").Checked = true;
                Assert.Equal(new[] { 1, 2 }, new[] { ab[2].a, ab[2].b });
            }
        }

        // One entity as ReadPointTextLineFromDxf hands it on (its name read) on a comma-decimal system, layer pier
        // magenta and off (-6): its colour, then north,east of each point.
        [Theory]
        [InlineData("LWPOLYLINE", "8|pier|62|256|90|8|70|129|10|1.5|20|2.5|42|0|10|3|20|4|0|TEXT", "255,0,255|2.5,1.5|4,3|2.5,1.5")]   // closed, bit 128 too
        [InlineData("TEXT", "8|pier|62|256|10|73|20|7.25|1|Pier", "255,0,255|7.25,73")]     // a value 73
        public void DxfEntityReadsEachValueAfterItsCodeAndByLayerColour(string kind, string lines, string expected)
        {
            // A minimal table holding only the pier layer is written to a temporary file, since
            // ReadColorOfLayerFromDxf takes a path; -6 is DXF colour index 6 with the minus sign
            // that marks a layer as off.
            string dxf = Path.GetTempFileName();
            File.WriteAllLines(dxf, new[] { "0", "LAYER", "100", "AcDbLayerTableRecord", "2", "pier", "70", "0", "62", "-6", "0", "EOF" });
            var layers = new System.Collections.Generic.List<CReadDxfList.LayerAndColorDxfIndex>();
            new CReadDxfList().ReadColorOfLayerFromDxf(dxf, layers);
            File.Delete(dxf);
            // The layer table is static on EvroriaShape, so an entity's colour 256, BYLAYER, is
            // looked up there; this shared state is one reason the collection runs its tests one
            // at a time.
            EvroriaShape.m_listColorLayer = layers;
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as the decimal sign, so the points can match 1.5 and 2.5
            // only if the reader parses with a point whatever the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // Group codes and values alternate line by line; in the TEXT entity the value 73
                // follows code 10, so it must be taken as the east coordinate and not as a code.
                var line = kind == "TEXT" ? null : new EvroriaGrapLine();
                var text = kind == "TEXT" ? new EvroriaGrapText() : null;
                ((EvroriaShape)line ?? text).ReadDxfFile(new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(lines.Replace('|', '\n')))));
                Color c = line != null ? line.m_color : text.m_color;
                var points = line != null ? line.m_line : new System.Collections.Generic.List<PointDbl> { text.m_posText };
                // The expected string is R,G,B and then north,east for each point, printed
                // invariant; the polyline's flag 129 has bit 1 set, so it closes back on (2.5,
                // 1.5).
                Assert.Equal(expected, c.R + "," + c.G + "," + c.B + string.Concat(points.Select(p =>
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, "|{0},{1}", p.north, p.east))));
            }
            finally
            {
                // The culture is restored in finally, so a failing assertion does not leave later
                // tests running under German culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ZonesUpToThirtyLoadAgainAndAreEditedOnThePannedZoomedMapWithADxfBackground()
        {
            using (var f = new OdataPForm())
            {
                // The project file gives the map corner XS 3000000, YW 500000 and its size, which
                // the map transform below uses.
                File.WriteAllLines(f.PathOf("p.nav"), new[] { "VER 5.0", "-", "Name:Bay", "Zone:117", "XS:3000000", "YW:500000",
                    "Width:2000", "Height:1500", "-", "CoordSys:Beijing54", "a:6378245", "f:298.3", "-", "Type:3", "B0:0", "L0:117", "c0:1", "x0:0", "y0:500000" });
                f.Call("readNavPrj", f.Root + "p.nav");
                Stations(f, "st1", "st2", "st3");
                // Twelve 500 m square zones, zone n starting at X 3000000 + 100n; only zone 12
                // uses mode 3 with all three stations.
                File.WriteAllText(f.PathOf("TidePolyXY.txt"), string.Concat(Enumerable.Range(1, 12).Select(n =>
                    Zone(n, n == 12 ? "3,1,2,3" : "1,2,0,0", 3000000 + 100 * n, 500000))));
                f.Call("LoadTideIndex", true);
                Assert.Equal(12, f.Get<int>("abcImax"));
                var bar = f.Get<HScrollBar>("HBarTideArea");
                // Showing zone 12 checks the three-station radio because its mode is 3.
                bar.Value = 12;
                Assert.EndsWith("12", f.Get<Label>("lblTideArea").Text);
                Assert.True(f.Get<RadioButton>("radTideCorr3stat").Checked);
                abcset[] ab = f.Get<abcset[]>("ab");
                // Vertex 1 of zone 2 is (x, y+500), that is (3000200, 500500).
                Assert.Equal(new[] { 3000200.0, 500500 }, new[] { ab[2].X[1], ab[2].y[1] });

                // Adding makes zone 13 current in ic; the two-station radio then sets its mode 2
                // with stations 1 and 2, and deleting it brings the count back to 12.
                f.Click("btnTideAreaAdd_Click");
                Assert.Equal(13, f.Get<int>("ic"));
                f.Get<RadioButton>("radTideCorr2stat").Checked = true;
                Assert.Equal(new[] { 2, 1, 2 }, new[] { ab[13].m, ab[13].a, ab[13].b });
                f.Click("btnTideAreaDel_Click");
                Assert.Equal(12, f.Get<int>("abcImax"));

                // Map: screen x = (y - YW) * scale + pan, screen y = (XS - X) * scale + pan.
                float s = f.Get<float>("TideScaleXY");
                // Zoom-in doubles TideScaleXY, so one metre is k = 2s pixels from here on.
                f.Click("btnTideZoomIn_Click");
                Assert.Equal(2 * s, f.Get<float>("TideScaleXY"));
                // In pan mode a left drag of (300, 700) moves the map and a right-button release
                // follows; the resulting pan values are read back, not predicted.
                f.Click("btnTidePan_Click");
                Mouse(f, "picTideCorr", "MouseDown", MouseButtons.Left, 10, 10);
                Mouse(f, "picTideCorr", "MouseUp", MouseButtons.Left, 310, 710);
                Mouse(f, "picTideCorr", "MouseUp", MouseButtons.Right, 310, 710);
                float px = f.Get<float>("TidePanX"), py = f.Get<float>("TidePanY"), k = 2 * s;
                // By the transform above, X 3001200 and y 500500 are drawn at px + 500k and py +
                // (3000000 - 3001200)k = py - 1200k, and the move must read those coordinates back
                // into the boxes.
                Mouse(f, "picTideCorr", "MouseMove", MouseButtons.None, px + 500 * k, py - 1200 * k);
                Assert.Equal(new[] { "3001200", "500500" }, new[] { f.Get<TextBox>("txtTideX").Text, f.Get<TextBox>("txtTideY").Text });

                // Zone 2's vertex 0 is (3000200, 500000), at screen (px, py - 200k); dragging it
                // 50k right and 50k up moves it 50 m in y and 50 m in X.
                f.Click("btnTidePolyPtEdit_Click");
                Mouse(f, "picTideCorr", "MouseDown", MouseButtons.Left, px, py - 200 * k);   // zone 2, vertex 0
                Mouse(f, "picTideCorr", "MouseUp", MouseButtons.Left, px + 50 * k, py - 250 * k);
                Assert.Equal(new[] { 3000250.0, 500050 }, new[] { Math.Round(ab[2].X[0]), Math.Round(ab[2].y[0]) });

                // What mnuWaveInputDxf_Click runs once its dialog has given the path.
                string dxf = f.PathOf("map.dxf");
                // The polyline has no colour of its own and takes the pier layer's colour 6; Pier
                // A carries colour 3 and Pier B none, so Pier B also takes the layer's colour.
                File.WriteAllLines(dxf, new[] { "0", "SECTION", "2", "TABLES", "0", "LAYER", "100", "AcDbLayerTableRecord", "2", "pier", "70", "0", "62", "6",
                    "0", "ENDSEC", "0", "SECTION", "2", "ENTITIES", "0", "LWPOLYLINE", "8", "pier", "100", "AcDbPolyline", "90", "3", "70", "1",
                    "10", "500010.0", "20", "3000010.0", "10", "500080.0", "20", "3000010.0", "10", "500080.0", "20", "3000060.0",
                    "0", "TEXT", "8", "pier", "62", "3", "10", "500020.0", "20", "3000040.0", "40", "2.0", "1", "Pier A",
                    "0", "TEXT", "8", "pier", "10", "500040.0", "20", "3000040.0", "40", "2.0", "1", "Pier B",
                    "0", "ENDSEC", "0", "EOF" });
                // The layer table is read and stored in the static list first, because colours by
                // layer are looked up there while the entities are read into the form's m_shapes,
                // which the map then draws.
                var layers = new System.Collections.Generic.List<CReadDxfList.LayerAndColorDxfIndex>();
                new CReadDxfList().ReadColorOfLayerFromDxf(dxf, layers);
                EvroriaShape.m_listColorLayer = layers;
                new CReadDxfList().ReadPointTextLineFromDxf(dxf, f.Get<System.Collections.Generic.List<EvroriaShape>>("m_shapes"));
                var line = (EvroriaGrapLine)f.Get<System.Collections.Generic.List<EvroriaShape>>("m_shapes")[0];
                Assert.Equal(4, line.m_line.Count);   // closed: the first vertex again
                Assert.Equal(Color.FromArgb(255, 0, 255), line.m_color);   // its layer's colour
                Assert.Equal(Color.FromArgb(255, 0, 255), ((EvroriaGrapText)f.Get<System.Collections.Generic.List<EvroriaShape>>("m_shapes")[2]).m_color);   // Pier B too
                Assert.True(Pixels(f, "picTideCorr", "picTideCorr_Paint", Color.FromArgb(255, 0, 255)) > 100);   // the pier
                Assert.True(Pixels(f, "picTideCorr", "picTideCorr_Paint", Color.FromArgb(0, 128, 0)) > 100);   // the map frame
            }
        }

        [Fact]
        public void AZoneOfTwelveVerticesHoldsItsPoints()
        {
            using (var f = new OdataPForm())
            {
                Stations(f, "st1");
                // Twelve vertices on a circle of radius 200 around (3000250, 500250), 30° apart;
                // the 11 in the header is the last vertex index.
                File.WriteAllText(f.PathOf("TidePolyXY.txt"), "Region1: m,a,b,c,n\n1,1,0,0,11\n" + string.Concat(Enumerable.Range(0, 12).Select(k =>
                    string.Format("{0:F3}, {1:F3}\n", 3000250 + 200 * Math.Cos(k * Math.PI / 6), 500250 + 200 * Math.Sin(k * Math.PI / 6)))));
                f.Call("LoadTideIndex", true);
                // funAbc gives the zone holding a point: (3000260, 500270), about 22 m from the
                // centre, lies in zone 1, and (3000500, 500500), about 354 m out, lies in none,
                // giving 0.
                Assert.Equal(1, (int)f.Call("funAbc", 3000260.0, 500270.0));
                Assert.Equal(0, (int)f.Call("funAbc", 3000500.0, 500500.0));
            }
        }

        [Fact]
        public void TidePointsAreSavedWithoutRowsLeftEmptyOrPartlyTyped()
        {
            using (var f = new OdataPForm())
            {
                string path = f.PathOf("CoordForTide.txt");
                File.WriteAllLines(path, new[] { "1, 3000000, 500000", "2, 3000500, 500000" });
                // The form is given the folder and shown, so its grid is loaded from
                // CoordForTide.txt before rows are added.
                using (var c = new frmCoordForTide(f.Root))
                {
                    c.Show();
                    var grid = (DataGridView)c.Controls["dgrdCoordTide"];
                    // A fully empty row is inserted between the two read rows and a row without Y
                    // is added; the save must write only the two complete rows, in their order.
                    grid.Rows.Insert(1, "", "", "", "");   // as Insert adds it
                    grid.Rows.Add("", "3", "3000500", null);   // Y not typed
                    // DgrdCoordTideToTxt is private and is called directly with the file path, as
                    // the form's own save would.
                    typeof(frmCoordForTide).GetMethod("DgrdCoordTideToTxt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { f.Root + "CoordForTide.txt" });
                    Assert.Equal(new[] { "1, 3000000, 500000", "2, 3000500, 500000" }, File.ReadAllLines(path));
                }
            }
        }
    }
}
