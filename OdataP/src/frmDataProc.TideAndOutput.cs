/*
 * Drives the tide, correction and output steps of this form: choosing tide stations and a zone's
 * station combination, editing tide readings and saving them to the current tide file, running the
 * sampled-file-to-.htt conversion, converting .htt files into one of five point formats, and
 * opening a .nvg project. Several handlers share form state: the zone links in ab (fields m, a, b,
 * c), the project root m_ProjPathRoot, the datum pair m_DatumPar/m_TempPar and the .htt path list
 * arrHttPathToISM. Opening a project sets the root, syncs its .dam datum file with the copy under
 * the application's CoordSet folder and loads the correction tables. The two conversion handlers
 * refuse to run while m_TempPar.pEllipser is null. Closing the form runs the .dam sync again in
 * one direction, from the project copy to the CoordSet copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;
using Microsoft.VisualBasic;
namespace OdataP
{
    public partial class frmDataProc : Form
    {
        #region 潮位改正
        /// <summary>
        /// Runs only when three-station mode becomes checked, not when it is cleared. It sets the
        /// current zone to three stations, preselects the first three stations in the combos where
        /// enough exist, then calls FreshWaveCorr and repaints the tide map so the new links show.
        /// </summary>
        private void radTideCorr3stat_CheckedChanged(object sender, EventArgs e)
        {
            if (radTideCorr3stat.Checked)
            {
                // Index ic selects the current entry in ab; m = 3 marks a three-station
                // combination, matching the three combos filled below. A zone switched to three
                // stations here drops its old links, so FreshWaveCorr takes the combos' choice.
                if (ab[ic].m != 3) { ab[ic].a = 0; ab[ic].b = 0; ab[ic].c = 0; }
                ab[ic].m = 3;
                // Each preselection is guarded by the first combo's item count, so with only two
                // stations just the first two combos are set and the third keeps its selection.
                if (cboTideCombin1.Items.Count >= 1)
                    cboTideCombin1.SelectedIndex = 0;
                if (cboTideCombin1.Items.Count >= 2)
                    cboTideCombin2.SelectedIndex = 1;
                if (cboTideCombin1.Items.Count >= 3)
                    cboTideCombin3.SelectedIndex = 2;
                FreshWaveCorr();
                picTideCorr.Invalidate();
            }
        }
        #endregion
        #region 潮位改正--潮汐图时段－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
        /// <summary>
        /// Only asks picDataSelect to repaint; no other state changes here.
        /// </summary>
        private void btnPicNewdate_Click(object sender, EventArgs e)
        {
            picDataSelect.Invalidate();
        }
        /// <summary>
        /// Delete is allowed only when rows are selected and none of them is the grid's last row,
        /// which is the empty entry row (the add loop below treats rows 0 to Count - 2 as real).
        /// For example, with rows 0–3 and row 3 among the selection the button stays off.
        /// </summary>
        private void dgrdTideStations_Click(object sender, EventArgs e)
        {
            if ((dgrdTideStations.SelectedRows.Count == 0))
            {
                btnDelWaveStat.Enabled = false;
            }
            else//选中几行（每一行第一列至少赋有值）
            {
                bool blnIfRange = false;//是否选定末尾行
                foreach (DataGridViewRow drItem in dgrdTideStations.SelectedRows)
                {
                    if (drItem.Index == dgrdTideStations.Rows.Count - 1)
                        blnIfRange = true;
                }
                if (!blnIfRange)
                    btnDelWaveStat.Enabled = true;
                else
                    btnDelWaveStat.Enabled = false;
            }
        }//dgrdTideStations_Click结束
        /// <summary>
        /// Fills a default date only into an empty box and selects it, so the first keystroke
        /// replaces it; existing text is left alone.
        /// </summary>
        private void txtWaveNewDay_Click(object sender, EventArgs e)
        {
            if (txtWaveNewDay.Text == "")
            {
                txtWaveNewDay.Text = "12-29-2007";
                txtWaveNewDay.SelectAll();
            }
        }
        /// <summary>
        /// Default split interval is 30 minutes, selected the same way so typing overwrites it.
        /// </summary>
        private void txtWaveSplitTime_Click(object sender, EventArgs e)
        {
            if (txtWaveSplitTime.Text == "")
            {
                txtWaveSplitTime.Text = "30";
                txtWaveSplitTime.SelectAll();
            }
        }
        /// <summary>
        /// Adds one station row per chosen file, named by the file name up to its first dot. For
        /// example "A01.x" gives "A01" with empty second and third columns.
        /// </summary>
        private void btnTideStasAdd_Click(object sender, EventArgs e)
        {
            string[] strFilesSel = new string[1];//存储打开文件的驱动器，文件夹名，文件名；
            if (m_UT.OpenDialogMul(DataProcessEnCHs.strwOpDialogCxx_Title02, DataProcessEnCHs.strwOpDialogCxx_Filter02, ref strFilesSel) == false)
            {
                return;
            }
            // The root check looks only at the first chosen file; a mismatch shows a message and
            // adds nothing.
            if (!IsPathRootEqualToProjRoot(m_ProjPathRoot, strFilesSel[0]))
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgDirectoryDif);
                strFilesSel = new string[1];
                return;
            }
            // When the grid holds only its entry row, the first file goes in directly and this
            // flag keeps the rest of this pick on the same path. The name comparison therefore
            // runs only for picks made into a grid that already has stations.
            bool blnAlreadyAdd1stRow = false;//已选择过一个文件的标志
            string strFileName, strStatName;
            bool blnStatNameEqual = false;
            for (int i = 0; i <= strFilesSel.Length - 1; i++)
            {
                strFileName = strFilesSel[i];
                strStatName = Path.GetFileName(strFileName);
                strStatName = strStatName.Substring(0, strStatName.IndexOf("."));
                if ((dgrdTideStations.Rows.Count == 1) || (blnAlreadyAdd1stRow == true))
                {
                    dgrdTideStations.Rows.Add(strStatName, "", "");
                    blnAlreadyAdd1stRow = true;
                }
                else
                {
                    blnStatNameEqual = false;
                    // Compares against every real row, 0 to Count - 2, skipping the entry row. A
                    // match shows a message and the file is skipped.
                    for (int j = 0; j <= dgrdTideStations.Rows.Count - 2; j++)
                    {
                        if (strStatName == dgrdTideStations[0, j].Value.ToString())
                        {
                            MessageBox.Show(DataProcessEnCHs.strwCxxNameExistInDgrd + strStatName + DataProcessEnCHs.strwCxxExistInDgrd);
                            blnStatNameEqual = true;
                        }
                    }
                    // A file whose name starts with a dot gives an empty station name and is not
                    // added.
                    if (blnStatNameEqual == false && strStatName != "")
                    {
                        dgrdTideStations.Rows.Add(strStatName, "", "");
                    }
                }
            }
            // Any completed pick enables saving, even if every file was skipped as a duplicate.
            btnTideStatNXYSave.Enabled = true;
        }//btnTideStasAdd_Click结束
        private void btnNewWaveSave_Click(object sender, EventArgs e)
        {
            // m_pathTideNow must already name a tide file; nothing is written without it.
            if (m_pathTideNow == "")
            {
                MessageBox.Show(DataProcessEnCHs.strMsgCreatCxxFileByManual);
                return;
            }
            // The size 99 is only a start value, because DgrdTideToArrCxx resizes the array to the
            // grid's row count.
            cxxFileFormat[] myCxxF = new cxxFileFormat[99];
            DgrdTideToArrCxx(dgrdWaveView, ref myCxxF);
            ArrTideToCxxFile(myCxxF, m_pathTideNow);
            MessageBox.Show(DataProcessEnCHs.strwMsgboxTideFileSav + m_pathTideNow);
        }
        /// <summary>
        /// Copies each real grid row into the array as date, time and tide value, trimming each
        /// cell. Resizing to RowCount - 1 drops the entry row, so a grid with 3 readings plus the
        /// entry row gives an array of length 3, filled for i = 0..2. Column 2 must parse as a
        /// number, or Convert.ToSingle throws.
        /// </summary>
        private void DgrdTideToArrCxx(DataGridView dgrd, ref cxxFileFormat[] arrCxxF)
        {
            Array.Resize<cxxFileFormat>(ref arrCxxF, dgrd.RowCount - 1);//会自动舍弃最后一行,从0到.Count-1，约减少一行
            for (int i = 0; i <= dgrd.RowCount - 2; i++)
            {
                arrCxxF[i].WaveDate = dgrd[0, i].Value.ToString().Trim();
                arrCxxF[i].WaveTime = dgrd[1, i].Value.ToString().Trim();
                arrCxxF[i].WaveCM = System.Convert.ToSingle(dgrd[2, i].Value.ToString().Trim());
            }
        }
        private void btnWaveRowInsert_Click(object sender, EventArgs e)
        {
            // Inserts a blank row just below the current row. With the entry row current, SelRow +
            // 1 equals Rows.Count and nothing happens. With the last reading current (index Count
            // - 2), the new row lands at Count - 1, just above the entry row.
            if (dgrdWaveView.CurrentRow == null)
                return;
            int SelRow = 0;
            SelRow = dgrdWaveView.CurrentRow.Index;
            if (SelRow + 1 >= dgrdWaveView.Rows.Count)
                return;
            dgrdWaveView.Rows.Insert(SelRow + 1, "", "", "");
        }
        private void delWaveRowInsert_Click(object sender, EventArgs e)
        {
            if (dgrdWaveView.SelectedRows.Count == 0)
                return;
            foreach (DataGridViewRow drItem in dgrdWaveView.SelectedRows)
            {
                dgrdWaveView.Rows.RemoveAt(drItem.Index);
            }//foreach结束
            // Delete is switched off after each removal; the next grid click switches it on again
            // through dgrdWaveView_Click.
            delWaveRowInsert.Enabled = false;
        }
        /// <summary>
        /// Appends one day of readings, all 0.00, at a fixed minute step: a 00:00 row, then one row
        /// per step while i &lt; 1440. With 30 this gives 48 rows from 00:00 to 23:30; with 50 it
        /// gives 29 rows ending 23:20; with 720 it gives 00:00 and 12:00.
        /// </summary>
        private void btnWaveAddOneDay_Click(object sender, EventArgs e)
        {
            int intTimeSpanInput = 0;
            DateTime tmStart = new DateTime();
            if (txtWaveNewDay.Text == "" || txtWaveSplitTime.Text == "")
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgboxDateInput);
                return;
            }
            // 720 is twelve hours in minutes, so the day always gets at least two rows. Text that
            // is no whole number gets the same message.
            if (!int.TryParse(txtWaveSplitTime.Text, out intTimeSpanInput) || intTimeSpanInput <= 0 || intTimeSpanInput > 720)//12小时分钟数
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgboxTimeIntervErr);
                return;
            }

            // The first row is written directly, so the loop below skips i = 0 and starts at one
            // step past midnight.
            dgrdWaveView.Rows.Add(txtWaveNewDay.Text, "00:00", "0.00");
            DateTime tmBase = System.Convert.ToDateTime("00:00");
            DateTime tmCurrent = new DateTime();
            for (int i = 0; i < 1440; i += intTimeSpanInput)
            {
                // tmStart begins at DateTime's default midnight, so each pass adds one step to it.
                // For a 30-minute step, i = 30 gives 00:30 and i = 60 gives 01:00.
                if (i != 0 && tmStart.AddMinutes(intTimeSpanInput) != tmBase)
                {
                    string strNewTime = "";
                    tmCurrent = tmStart.AddMinutes(intTimeSpanInput);
                    tmStart = tmCurrent;
                    // Formats as 24-hour HH:mm, matching the "00:00" of the first row.
                    strNewTime = tmCurrent.ToString("HH") + ":" + tmCurrent.ToString("mm");
                    dgrdWaveView.Rows.Add(txtWaveNewDay.Text, strNewTime, "0.00");
                }
            }
        }
        /// <summary>
        /// Same rule as the station grid: delete is allowed only when the selection avoids the
        /// last, empty entry row.
        /// </summary>
        private void dgrdWaveView_Click(object sender, EventArgs e)
        {
            if ((dgrdWaveView.SelectedRows.Count == 0))
            {
                delWaveRowInsert.Enabled = false;
            }
            else//选中几行（每一行第一列至少赋有值）
            {
                bool blnIfRange = false;//是否选定末尾行
                foreach (DataGridViewRow drItem in dgrdWaveView.SelectedRows)
                {
                    if (drItem.Index == dgrdWaveView.Rows.Count - 1)
                        blnIfRange = true;
                }
                if (!blnIfRange)
                    delWaveRowInsert.Enabled = true;
                else
                    delWaveRowInsert.Enabled = false;
            }
        }
        /// <summary>
        /// Removes the selected station rows and keeps the zone links in ab in step. Stations are
        /// numbered from 1, so row index k is station k + 1, and zones run from 1 to abcImax.
        /// </summary>
        private void btnDelWaveStat_Click(object sender, EventArgs e)
        {
            if ((dgrdTideStations.SelectedRows.Count == 0))
                return;
            foreach (DataGridViewRow drItem in dgrdTideStations.SelectedRows)
            {
                for (int i = 1; i <= abcImax; i++)
                {
                    // A zone that used the removed station falls back to single-station mode on
                    // station 1. For example, deleting row index 1 resets a zone with b = 2 to m =
                    // 1 and a = b = c = 1.
                    if (ab[i].a == drItem.Index + 1 || ab[i].b == drItem.Index + 1 || ab[i].c == drItem.Index + 1)
                    {
                        ab[i].m = 1;
                        ab[i].a = 1;
                        ab[i].b = 1;
                        ab[i].c = 1;
                    }
                    // Links to later stations move up with their rows.
                    if (ab[i].a > drItem.Index + 1) ab[i].a--;
                    // Continuing that example, a zone with c = 4 becomes c = 3. Links just reset
                    // to 1 are never above the removed number, so they stay at 1.
                    if (ab[i].b > drItem.Index + 1) ab[i].b--;
                    if (ab[i].c > drItem.Index + 1) ab[i].c--;
                }
                dgrdTideStations.Rows.RemoveAt(drItem.Index);
            }
        }
        /// <summary>
        /// Enters polygon-vertex edit mode on the tide map. Pan mode is cleared and its button
        /// enabled again, so the two mouse modes are not on together.
        /// </summary>
        private void btnTidePolyPtEdit_Click(object sender, EventArgs e)
        {
            picTideCorr.Cursor = Cursors.SizeAll;
            blnTidePolyEditClick = true;
            if (blnTidePan == true)
            {
                blnTidePan = false;
                btnTidePan.Enabled = true;
            }
        }
        /// <summary>
        /// Imports a DXF drawing onto the tide map. The layer-to-colour table is read first and
        /// stored in the static EvroriaShape.m_listColorLayer, then the points, text and lines are
        /// read into m_shapes and the map is repainted. Cancelling the dialog returns before
        /// anything is read.
        /// </summary>
        private void mnuWaveInputDxf_Click(object sender, EventArgs e)
        {
            String strDxfPathName;
            OpenFileDialog myDialog = new OpenFileDialog();
            myDialog.Title = "open dxf file"; //标题
            myDialog.Filter = "dxf2004|*.dxf";  //指定文件后缀
            strDxfPathName = "";
            DialogResult re = myDialog.ShowDialog();      //打开文件对话框  
            if (re == DialogResult.OK)
            {
                strDxfPathName = myDialog.FileName;
            }
            else
            {
                return;
            }
            CReadDxfList myReadDxf = new CReadDxfList();
            List<CReadDxfList.LayerAndColorDxfIndex> LayerColor = new List<CReadDxfList.LayerAndColorDxfIndex>();
            myReadDxf.ReadColorOfLayerFromDxf(strDxfPathName, LayerColor);
            EvroriaShape.m_listColorLayer = LayerColor;
            myReadDxf.ReadPointTextLineFromDxf(strDxfPathName, m_shapes);
            picTideCorr.Invalidate();
        }
        /// <summary>
        /// The single-station file button is usable only while single-station mode is checked.
        /// </summary>
        private void radSingleStat_CheckedChanged(object sender, EventArgs e)
        {
            if (radSingleStat.Checked)
            {
                btnTideStatSingle.Enabled = true;
            }
            else
            {
                btnTideStatSingle.Enabled = false;
            }
        }
        /// <summary>
        /// Stores the chosen tide file for single-station correction. Cancelling stores an empty
        /// string, which clears any earlier choice.
        /// </summary>
        private void btnTideStatSingle_Click(object sender, EventArgs e)
        {
            string cxxPathNowEach = "";
            bool blnfold = m_UT.openDialog(DataProcessEnCHs.strwOpDialogCxx_Title02, DataProcessEnCHs.strwOpDialogCxx_Filter02, ref cxxPathNowEach);
            if (blnfold)
            {
                strSingleTideCorr = cxxPathNowEach;
            }
            else
            {
                strSingleTideCorr = "";
            }
        }
        #endregion

        #region 传播速度、改正数、测深改正
        /// <summary>
        /// Converts the first file listed for correction into a .htt file in the project root,
        /// named after the input. Projection parameters are required first, and with auto mode
        /// ticked the fitted table SsS_fit replaces SsS before the run.
        /// </summary>
        private void btnMultiCorr_Click(object sender, EventArgs e)
        {
            if (m_TempPar.pEllipser == null)
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgNoneLoSet);
                return;
            }
            if (chkAutoMnlUsed.Checked)
            {
                // Copies element by element over SsS's own bounds, so SsS_fit must be at least as
                // large in both dimensions.
                for (int i = 0; i <= SsS.GetLength(0) - 1; i++)
                {
                    for (int j = 0; j <= SsS.GetLength(1) - 1; j++)
                        SsS[i, j] = SsS_fit[i, j];
                }
            }
            string inSsFile = "";
            if (lstSsFilesForCorr.Items.Count == 0)
            {
                MessageBox.Show(DataProcessEnCHs.strwNoneSsFileSampled);
                return;
            }
            // List entries are stored relative to the project root, so the root is put back in
            // front here.
            inSsFile = (m_ProjPathRoot + lstSsFilesForCorr.Items[0].ToString());
            string httOut = m_ProjPathRoot + Path.GetFileNameWithoutExtension(inSsFile) + ".htt";
            bool blnConvert = SStoHtt(inSsFile, httOut);
            // The single-station setup took over region 1 and station 1: the regions and stations
            // are read back from the project for the next run.
            if (radSingleStat.Checked) LoadTideIndex(false);
            // The index reload above runs before this check, so it happens whether or not the
            // conversion succeeded.
            if (blnConvert == false)
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgLoseToConvertToHtt);
                return;
            }
            lstMulCorrResult.Items.Clear();
            // The result list shows the names expected for the sounder type: one .htt for types 1
            // and 3, otherwise three files with the suffixes -1, -2 and -12.
            if(SounderType==1 || SounderType==3)//单频
                lstMulCorrResult.Items.Add(Path.GetFileNameWithoutExtension(inSsFile) + ".htt");
            else//双频
            {
                lstMulCorrResult.Items.Add(Path.GetFileNameWithoutExtension(inSsFile) + "-1.htt");
                lstMulCorrResult.Items.Add(Path.GetFileNameWithoutExtension(inSsFile) + "-2.htt");
                lstMulCorrResult.Items.Add(Path.GetFileNameWithoutExtension(inSsFile) + "-12.htt");
            }
            MessageBox.Show(System.Convert.ToString(DataProcessEnCHs.strwToHttFileOver));
        }
        private void btnCorrRclear_Click(object sender, EventArgs e)
        {
            lstMulCorrResult.Items.Clear();
        }
        #region --------------改正量(潮位、转播速度、测深)-------------------
        /// <summary>
        /// Ticking shows the tide-mode panel and resets it to a constant correction of 0.00, so a
        /// fresh tick never carries an old constant.
        /// </summary>
        private void chkMulTideCorr_CheckedChanged(object sender, EventArgs e)
        {
            if (chkMulTideCorr.Checked)
            {
                pnlTideCorrMode.Visible = true;
                radConstTide.Checked = true;
                txtTideConstCorr.Text = "0.00";
            }
            else
            {
                pnlTideCorrMode.Visible = false;
            }
        }
        /// <summary>
        /// Checks both radio buttons, so one handler can serve the pair. Tide mode ticks all four
        /// corrections, keeps speed editable and locks tide on. No-tide mode turns speed and tide
        /// off and locks both, leaving system and sounding on.
        /// </summary>
        private void radTide_CheckedChanged(object sender, EventArgs e)
        {
            if (radTide.Checked)
            {
                chkMulSysCorr.Checked = true;
                chkMulSpdCorr.Checked = true;
                chkMulSoundCorr.Checked = true;
                chkMulTideCorr.Checked = true;
                chkMulSpdCorr.Enabled = true;
                chkMulTideCorr.Enabled = false;
            }
            if (radTideNone.Checked)
            {
                chkMulSysCorr.Checked = true;
                chkMulSpdCorr.Checked = false;
                chkMulSoundCorr.Checked = true;
                chkMulTideCorr.Checked = false;
                chkMulSpdCorr.Enabled = false;
                chkMulTideCorr.Enabled = false;
            }
        }
        private void chkMulSysCorr_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Ticking copies the speed grid into g_SpdF, a snapshot of the grid at that moment;
        /// unticking changes nothing.
        /// </summary>
        private void chkMulSpdCorr_Click(object sender, EventArgs e)
        {
            if (chkMulSpdCorr.Checked)
            {
                DgrdSpdToArr(dgrdSpeedCorr, ref g_SpdF);
            }
            else
            {
            }
        }
        /// <summary>
        /// The same for the sounding grid into g_SoundF.
        /// </summary>
        private void chkMulSoundCorr_Click(object sender, EventArgs e)
        {
            if (chkMulSoundCorr.Checked)
            {
                DgrdSoundToArr(dgrdSoundCorr, ref g_SoundF);
            }
            else
            {
            }
        }
        #endregion
        #endregion

        #region 数据格式转为ism、svf、SCSG.dat、CASS.dat
        /// <summary>
        /// Adds chosen .htt files to the conversion list and path array. If any chosen name matches
        /// one already listed, the message appears and both lists and the path array are cleared,
        /// so nothing from this pick is kept.
        /// </summary>
        private void btnLstHttAdd_Click(object sender, EventArgs e)
        {
            string[] strFilesSel = new string[9];
            bool blnfold = false;
            blnfold = m_UT.OpenDialogMul(DataProcessEnCHs.strwOpDialogHtt_Name, DataProcessEnCHs.strwOpDialogHtt_filter, ref strFilesSel);
            if (blnfold == false) return;
            for (int j = 0; j <= lstDataInHtt.Items.Count - 1; j++)
            {
                for (int k = 0; k <= strFilesSel.Length - 1; k++)
                {
                    if (lstDataInHtt.Items[j].ToString() == Path.GetFileNameWithoutExtension(strFilesSel[k]))
                    {
                        MessageBox.Show(DataProcessEnCHs.strwMsgHttFileExist);
                        lstDataInHtt.Items.Clear();
                        lstDatasOut.Items.Clear();
                        arrHttPathToISM = new string[1];
                        strFilesSel = new string[9];
                        return;
                    }
                }
            }
            // A one-element array holding null is the empty marker set by btnLstHtt_Click, so the
            // pick fills the array fresh.
            if (arrHttPathToISM[0] == null)
            {
                Array.Resize<string>(ref arrHttPathToISM, strFilesSel.Length);
                for (int j = 0; j <= arrHttPathToISM.Length - 1; j++)
                {
                    arrHttPathToISM[j] = strFilesSel[j];
                }
            }
            else
            {
                int intNum = arrHttPathToISM.Length;
                // Otherwise the pick is appended. For example, with 2 paths held and 3 chosen, the
                // array grows to 5 and slots 2–4 take picks 0–2.
                Array.Resize<string>(ref arrHttPathToISM, strFilesSel.Length + intNum);
                for (int j = intNum; j <= arrHttPathToISM.Length - 1; j++)
                {
                    arrHttPathToISM[j] = strFilesSel[j - intNum];
                }
            }
            lstDataInHtt.Items.Clear();
            for (int j = 0; j <= arrHttPathToISM.Length - 1; j++)
            {
                lstDataInHtt.Items.Add(Path.GetFileNameWithoutExtension(arrHttPathToISM[j]));
            }
            // Outputs are written beside their inputs, so both labels show the folder of the first
            // chosen file.
            lblDataTrsSourcePath.Text = DataProcessEnCHs.strwSourceHttFilePath + Path.GetDirectoryName(strFilesSel[0]);
            lblDataTrsToPath.Text = DataProcessEnCHs.strwNewFilePath + Path.GetDirectoryName(strFilesSel[0]);
        }
        /// <summary>
        /// Resets the path array to the one-null marker that btnLstHttAdd_Click tests; the output
        /// list is left as it is.
        /// </summary>
        private void btnLstHtt_Click(object sender, EventArgs e)
        {
            lstDataInHtt.Items.Clear();
            arrHttPathToISM = new string[1];
        }
        /// <summary>
        /// Converts each listed .htt file into the format chosen in cboHttDataTrans, index 0 to 4.
        /// A first pass counts the lines of every file, because the SCSG and .cor layouts write the
        /// point count before the first record. A second pass projects each point and writes it.
        /// </summary>
        private void btnHttDataTrans_Click(object sender, EventArgs e)
        {
            if (m_TempPar.pEllipser == null)
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgNoneLoSet);
                return;
            }
            if (lstDataInHtt.Items.Count > 0)
            {
                if (cboHttDataTrans.SelectedIndex == -1)
                    return;
                lstDatasOut.Items.Clear();
                int[] ia = new int[arrHttPathToISM.Length];
                for (int i = 0; i <= arrHttPathToISM.Length - 1; i++)
                {
                    // Encoding.Default reads with the system's ANSI code page. A failing read
                    // shows the exception and leaves that file's count at the lines read so far.
                    StreamReader usd = new StreamReader(File.OpenRead(arrHttPathToISM[i]), Encoding.Default);
                    try
                    {
                        string strLine = usd.ReadLine();
                        int intLine = 0;
                        while (strLine != null)
                        {
                            intLine = intLine + 1;
                            strLine = usd.ReadLine();
                        }
                        ia[i] = intLine;
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); }
                    finally { usd.Close(); }
                }
                for (int i = 0; i <= arrHttPathToISM.Length - 1; i++)
                {
                    StreamReader usd = new StreamReader(File.OpenRead(arrHttPathToISM[i]), Encoding.Default);
                    string fdir = Path.GetDirectoryName(arrHttPathToISM[i]);

                    string fag = Path.GetFileNameWithoutExtension(arrHttPathToISM[i]);
                    string strOutPath = "";
                    switch (cboHttDataTrans.SelectedIndex)
                    {
                        case 0:
                            strOutPath = fdir + "\\" + fag + ".ism";
                            break;
                        case 1:
                            strOutPath = fdir + "\\" + fag + ".svf";
                            break;
                        case 2:
                            strOutPath = fdir + "\\" + fag + "_SCSG.dat";
                            break;
                        case 3:
                            strOutPath = fdir + "\\" + fag + "_CASS.dat";
                            break;
                        case 4:
                            strOutPath = fdir + "\\" + fag + ".cor";
                            break;
                    }
                    // The existing output is passed to MoveFilesToRecycleBin before the writer
                    // opens it in append mode.
                    MoveFilesToRecycleBin(strOutPath);
                    StreamWriter ism;
                    // If the output cannot be opened, the reader is closed and the exception is
                    // rethrown, which ends the conversion of the remaining files as well.
                    try { ism = new StreamWriter(strOutPath, true); }
                    catch { usd.Close(); throw; }
                    DmsDataP DmsD = new DmsDataP();

                    try
                    {
                        string strLine = usd.ReadLine();
                        int iLine = 1;
                        while (strLine != null)
                        {
                            #region//' 读取htt文件,seperate by comma
                            HttFileFormat HttFOne = new HttFileFormat();
                            // Each line holds seven comma-separated fields: number, date, time,
                            // latitude, longitude, S and depth. A short line or a bad number
                            // throws; the catch below shows it and ends this file, while the
                            // finally still closes both streams and lists the output.
                            string[] strLineCurr = strLine.Split(',');
                            HttFOne.N = Convert.ToInt16(strLineCurr[0]);
                            HttFOne.date = strLineCurr[1];
                            HttFOne.time = strLineCurr[2];
                            HttFOne.B = strLineCurr[3];
                            HttFOne.L = strLineCurr[4];
                            HttFOne.S = strLineCurr[5];
                            HttFOne.H = strLineCurr[6];
                            #endregion
                            // Latitude and longitude are parsed as degree-minute-second text into
                            // radians for the projection.
                            DmsD.FromString(HttFOne.B, DmsDataP.StringType.DD_MM_SS, true);
                            double B = DmsD.Radian;
                            DmsD.FromString(HttFOne.L, DmsDataP.StringType.DD_MM_SS, true);
                            double L = DmsD.Radian;
                            // The projection gets a height of 0, and only the plane x and y it
                            // returns are written; 999.99 is just the start value of both.
                            double x = 999.99, y = 999.99, hide = 0, ellheiAbso = 0, hEllip = 0;
                            Coord.BlhToXyh(m_DatumPar, m_TempPar, B, L, hide, ref x, ref y, ref ellheiAbso, ref hEllip);
                            // A "*" depth is written as 0.
                            if (HttFOne.H == "*")
                                HttFOne.H = "0";
                            float strHide = Convert.ToSingle(HttFOne.H);
                            // Flips depth into elevation, so a depth of 12.5 is written as -12.50
                            // in the ism layout and -12.500 in the others.
                            if (radDataOutHpic.Checked == true) //'深度值与高程值的转换
                            {
                                strHide = -strHide;
                            }
                            string strFileLine = "";
                            // iLine numbers the output points from 1. The ism and CASS layouts
                            // append the caption text; every layout except ism writes y before x.
                            switch (cboHttDataTrans.SelectedIndex)
                            {
                                case 0:
                                    // ism: number, x, y, value to two decimals, caption, one line
                                    // per point.
                                    strFileLine = strFileLine + iLine + "," + x.ToString("F3") + "," + y.ToString("F3");
                                    strFileLine = strFileLine + "," + strHide.ToString("F2") + "," + txtConvertCapt.Text;
                                    ism.WriteLine(strFileLine);
                                    break;
                                case 1:
                                    // svf: each point takes four lines, fixed lines before and
                                    // after the number, y, x, value record.
                                    strFileLine = iLine + "," + y.ToString("F3") + "," + x.ToString("F3") + "," + strHide.ToString("F3");
                                    ism.WriteLine("121");
                                    ism.WriteLine("1");
                                    ism.WriteLine(strFileLine);
                                    ism.WriteLine("0");

                                    break;
                                case 2:
                                    // SCSG: the file's line count goes once above the first point,
                                    // then five lines per point: number, "A", y, x, value.
                                    if (iLine == 1) { ism.WriteLine(Convert.ToString(ia[i])); }
                                    ism.WriteLine(iLine);
                                    ism.WriteLine("A");
                                    ism.WriteLine(y.ToString("F3"));
                                    ism.WriteLine(x.ToString("F3"));
                                    ism.WriteLine(strHide.ToString("F3"));
                                    break;
                                case 3:
                                    // CASS: one comma line per point: number, caption, y, x,
                                    // value.
                                    strFileLine = strFileLine + iLine + "," + txtConvertCapt.Text + "," + y.ToString("F3") + "," + x.ToString("F3") + "," + strHide.ToString("F3");
                                    ism.WriteLine(strFileLine);
                                    break;
                                case 4:
                                    // .cor: a fixed header carrying the line count, then one
                                    // space-separated line per point.
                                    if (iLine == 1) { ism.WriteLine("904       " + ia[i].ToString() + "         0"); }
                                    strFileLine = iLine + "        " + y.ToString("F3") + "        " + x.ToString("F3") + "       " + strHide.ToString("F3");
                                    ism.WriteLine(strFileLine);
                                    break;

                            }
                            strLine = usd.ReadLine();
                            iLine = iLine + 1;
                        }
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); }
                    finally
                    {
                        usd.Close();
                        ism.Close();
                        // Rebuilds the same suffix chosen for the output path, so the list shows
                        // the file actually written, even if the loop stopped early.
                        string strExt = "";
                        switch (cboHttDataTrans.SelectedIndex)
                        {
                            case 0: strExt = ".ism"; break;
                            case 1: strExt = ".svf"; break;
                            case 2: strExt = "_SCSG.dat"; break;
                            case 3: strExt = "_CASS.dat"; break;
                            case 4: strExt = ".cor"; break;
                        }
                        lstDatasOut.Items.Add(fag + strExt);
                    }
                }
            }
        }
        private void btnDatasOut_Click(object sender, EventArgs e)
        {
            lstDatasOut.Items.Clear();
        }
        #endregion
        #region NVG
        /// <summary>
        /// Syncs the project's .dam file with the copy in the coordinate dialog's GeoPath. With
        /// only the project copy, nothing is done; with only the GeoPath copy, it is copied into
        /// the project; with both, the project copy overwrites the other when their bytes differ;
        /// with neither, a message is shown.
        /// </summary>
        private void checkDamWhenSaveNvg()
        {
            FrmCoordSysSet myCoordSysSet = new FrmCoordSysSet();
            //***************************现阶段的测区
            string OldDam = Path.GetDirectoryName(m_ProjPathRoot) + "\\" + SPar.coordsys + ".dam";
            string NewDam = myCoordSysSet.datumSet1.GeoPath + "\\" + SPar.coordsys + ".dam";
            if (File.Exists(OldDam) && !File.Exists(NewDam))//读写至项目文件夹
            {
                return;
            }
            if (!File.Exists(OldDam) && File.Exists(NewDam))//读写至复位的数据文件源文件到测区
            {
                File.Copy(NewDam, OldDam);
                return;
            }
            if (File.Exists(OldDam) && File.Exists(NewDam))
            {
                string File1 = Path.GetDirectoryName(OldDam) + "\\" + SPar.coordsys + ".dam";
                string File2 = myCoordSysSet.datumSet1.GeoPath + "\\" + SPar.coordsys + ".dam";
                if (!FileCompare(File1, File2))
                {
                    File.Copy(File1, File2, true);
                }
                return;
            }
            MessageBox.Show(DataProcessEnCHs.strMsgNoCoordFile);
        }
        /// <summary>
        /// Returns true for identical path strings without opening anything. Otherwise files of
        /// different length are unequal, and equal-length files are read byte by byte until a
        /// mismatch or the end.
        /// </summary>
        private bool FileCompare(string file1, string file2)
        {
            // 定义文件1的流对象  防止潜在的错误  用using说明语句
            if (file1 == file2)
                return true;
            int file1byte = 0;
            int file2byte = 0;
            using (FileStream fs1 = new FileStream(file1, System.IO.FileMode.Open))
            {
                // 定义文件2的流对象  防止潜在的错误  用using说明语句
                using (FileStream fs2 = new FileStream(file2, System.IO.FileMode.Open))
                {
                    // 首先判断文件长度不相等，则返回假
                    if (fs1.Length != fs2.Length)
                    {
                        fs1.Close();
                        fs2.Close();
                        return false;
                    }
                    // 依次访问每一个字节，判断相应位置的字节是否相等，不等返回假
                    else
                    {
                        do
                        {
                            file1byte = fs1.ReadByte();
                            file2byte = fs2.ReadByte();
                        }
                        while ((file1byte == file2byte) && (file1byte != -1));
                        // 判断文件结束处的字符是否一致，如果一致返回真，否则返回假
                        fs1.Close();
                        fs2.Close();
                    }
                }
            }
            // The last pair of reads decides. Identical files both end at -1, giving true; a
            // mismatch stops the loop on two different bytes, giving false.
            return ((file1byte - file2byte) == 0);
        }
        /// <summary>
        /// Opens a .nvg project and makes its folder the project root. It then syncs the .dam with
        /// the CoordSet copy, reads the datum, fills the parameter box, loads the three correction
        /// tables from fixed file names in the root and reloads the tide index.
        /// </summary>
        private void btnOpNvgProj_Click(object sender, EventArgs e)
        {
            string nvgFilePath = "";
            OpenFileDialog nvgOpFn = new OpenFileDialog();
            nvgOpFn.Title = "open";
            nvgOpFn.Filter = "Nvg|*.nvg";
            nvgOpFn.InitialDirectory = Application.StartupPath;
            if (nvgOpFn.ShowDialog() == DialogResult.Cancel)
                return;
            nvgFilePath = nvgOpFn.FileName;
            ReadNvgFile(nvgFilePath);
            // The root always ends with a backslash; later paths such as m_ProjPathRoot +
            // "sysCorr.txt" rely on it.
            m_ProjPathRoot = Path.GetDirectoryName(nvgFilePath) + "\\";
            lblProjRoot.Text = DataProcessEnCHs.strwProjRootPath04 + m_ProjPathRoot;
            this.Text = nvgFilePath;
            FrmCoordSysSet myCoordSysSet = new FrmCoordSysSet();
            myCoordSysSet.datumSet1.ProjPath = m_ProjPathRoot;
            myCoordSysSet.datumSet1.GeoPath = Application.StartupPath + "\\CoordSet";
            myCoordSysSet.datumSet1.SysPath = Application.StartupPath + "\\CoordSet";
            // An empty coordinate-system name falls back to a default name from the string
            // resources.
            if (SPar.coordsys.Trim() == "")
                SPar.coordsys = DataProcessEnCHs.strCountryAndCity;
            String OldDam = myCoordSysSet.datumSet1.ProjPath + SPar.coordsys + ".dam";
            String NewDam = myCoordSysSet.datumSet1.GeoPath + "\\" + SPar.coordsys + ".dam";
            // Whichever side holds the only copy is copied to the other. When both exist, the
            // project copy replaces the CoordSet one.
            if (File.Exists(OldDam) && !File.Exists(NewDam))//读写至项目文件夹
            {
                File.Copy(OldDam, NewDam);
            }
            else if (File.Exists(NewDam) && !File.Exists(OldDam))//读写至复位的数据文件源文件到测区
            {
                File.Copy(NewDam, OldDam);
            }
            else if (File.Exists(OldDam))//测区保存的数据文件优先
            {
                File.Delete(NewDam);
                File.Copy(OldDam, NewDam);
            }
            // After the sync the datum is always read from the CoordSet copy; with no file there,
            // the method stops before any tables load.
            if (!File.Exists(Application.StartupPath + "\\CoordSet\\" + SPar.coordsys + ".dam"))
            {
                MessageBox.Show("The file does not exist:" + SPar.coordsys + ".dam");
                return;
            }
            bool blnSet = false;
            m_DatumPar = DatumReader.ReadDatumPar(Application.StartupPath + "\\CoordSet\\" + SPar.coordsys + ".dam", ref blnSet, Application.StartupPath + "\\CoordSet\\");
            // A .dam that could not be read gives null: the dialog's default datum is used instead.
            if (!blnSet)
            {
                m_DatumPar = myCoordSysSet.datumSet1.datumPar;
            }
            else
            { }
            SPar.gno = Path.GetFileNameWithoutExtension(nvgFilePath);
            string strCtlOut = "";
            // These are label-only lines, shown when the .dam could not be read; a read one
            // replaces them below.
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjectName + SPar.gno + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_CoordSys + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_CentMerd + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_Projection + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_semimajor + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_flattening + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_SouthWestX + "\r\n";
            strCtlOut = strCtlOut + DataProcessEnCHs.strwProjPara_SouthWestY + "\r\n";
            txtProjParaShow.Text = strCtlOut;
            // A .dam that was read fills the box with its values, and with them SPar.a, SPar.e and
            // SPar.L0, which the tide map needs to draw.
            if (blnSet)
                txtProjParaShow.Text = ReturnStrProjShow(SPar.gno, SPar.coordsys, m_DatumPar.ProjParams.Lo, m_DatumPar.ProjModel, SPar.XS, SPar.YW);
            initializeSysControl(m_ProjPathRoot + "sysCorr.txt");
            lblSysFilePath.Text = DataProcessEnCHs.strwPath02 + m_ProjPathRoot + "sysCorr.txt";
            initializeSpeedControl(m_ProjPathRoot + "speedCorr.txt");
            initializeDgrdSound(m_ProjPathRoot + "soundCorr.txt");
            lblPathSpeedCorr.Text = DataProcessEnCHs.strwPath01 + m_ProjPathRoot + "speedCorr.txt   ……\\soundCorr.txt";
            lblSsSelFromPath.Text = DataProcessEnCHs.strwPath01 + m_ProjPathRoot;
            lblWaveNowPath.Text = DataProcessEnCHs.strwTidalStationPath04 + m_ProjPathRoot;
            lblProjFilePath.Text = DataProcessEnCHs.strwPath03 + m_ProjPathRoot;
            lblDataTrsSourcePath.Text = DataProcessEnCHs.strwSourceHttFilePath + m_ProjPathRoot;
            lblDataTrsToPath.Text = DataProcessEnCHs.strwNewFilePath + m_ProjPathRoot;
            // Runs after the root and the tables are set, since the tide index is read from the
            // project.
            LoadTideIndex(true);
            cboIfOutofTidePoly.SelectedIndex = 0;
            btnCoordSet.Enabled = true;
        }
        #endregion

        #region 在用户选择了不合理的控件之后，图片框跳出该控件的对话框，再次提示用户本图片不合理
        /// <summary>
        /// Closing pushes the project's .dam to the CoordSet copy through checkDamWhenSaveNvg,
        /// except when the root holds either of the two marker values tested here.
        /// </summary>
        private void frmDataProc_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_ProjPathRoot == "SameDamAndCancelToExit" || this.m_ProjPathRoot == "C:\\ProjTest\\ProjOceanM01\\")
            {
                return;
            }
            checkDamWhenSaveNvg();
        }
        private void chkDatSel_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void tabPgSorData_Click(object sender, EventArgs e)
        {

        }
        private void chkDatSsEdit_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void chkTideCorr_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }//public partial class frmDataProc : Form结束
}//namespace OdataP结束
