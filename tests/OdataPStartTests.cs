/*
 * Checks the data-processing form as it opens. There must be seven step tabs with the first one
 * selected and checked, and default correction tables in the project root. After those tables are
 * rewritten and the load handler runs again, the boxes and grids must show the new values. A
 * second test builds the form under a zh-CN UI culture and expects that culture's ellipsoid names.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    [Collection("OdataPForm")]
    public class OdataPStartTests
    {
        [Fact]
        public void OpensOnStepOneWithTheCorrectionTablesOfTheProjectRoot()
        {
            using (var f = new OdataPForm())
            {
                TabControl tabs = f.Get<TabControl>("tabProcMain");
                Assert.Equal(7, tabs.TabPages.Count);
                Assert.Same(f.Get<TabPage>("tabPgSorData"), tabs.SelectedTab);
                Assert.True(f.Get<bool[]>("arrIsChkChecked")[0]);
                // Load created the default tables in the root; tables written there are read on the next Load.
                Assert.Equal(6, f.Get<DataGridView>("dgrdSpeedCorr").Rows.Count - 1);
                // sysCorr.txt holds one value per line. The test expects the second value in
                // txtYcorrIn and the fourth in txtHcorrIn.
                File.WriteAllLines(f.PathOf("sysCorr.txt"), new[] { "0.120", "-0.340", "0.500", "1.250" });
                File.WriteAllLines(f.PathOf("speedCorr.txt"), new[] { "0,0.000", "8,0.050" });
                File.WriteAllLines(f.PathOf("soundCorr.txt"), new[] { "0,0.000", "20,0.100", "40,0.200" });
                f.Click("frmDataProc_Load");
                Assert.Equal("-0.340", f.Get<TextBox>("txtYcorrIn").Text);
                Assert.Equal("1.250", f.Get<TextBox>("txtHcorrIn").Text);
                DataGridView speed = f.Get<DataGridView>("dgrdSpeedCorr");
                DataGridView sound = f.Get<DataGridView>("dgrdSoundCorr");
                // Here the new-row line is subtracted only when the grid lets users add rows.
                Assert.Equal(2, speed.Rows.Count - (speed.AllowUserToAddRows ? 1 : 0));
                Assert.Equal(3, sound.Rows.Count - (sound.AllowUserToAddRows ? 1 : 0));
            }
        }

        [Fact]
        public void OpenedWithoutTheEnglishFlagKeepsTheSystemLanguage()
        {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            // The culture is changed before the form is built and restored in finally, so later
            // tests run under the original culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            try
            {
                using (var f = new OdataPForm())
                    Assert.Equal("Beijing54", f.Form.m_TempPar.pEllipser[0].Name);   // the Chinese name column
            }
            finally { Thread.CurrentThread.CurrentUICulture = ui; }
        }
    }
}
