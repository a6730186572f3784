/*
 * Drives the data-selection tab of the form. It edits rows in two edit grids and in the speed and
 * sound correction grids, saves the system, speed and sound corrections under m_ProjPathRoot, and
 * loads an ss file, later writing channel 0 back out. The loaded curves are drawn in picDataSelect
 * and the segment names in picHscroll, using shared view state: cur_ch (-1 means all channels),
 * the scroll offsets, scaleX, Vscale, Hwidth and Vwidth. btnOpenSsSel_Click sets that state and
 * the data arrays, and captures the raw lines that btnSaveSsEdited_Click needs. Fit arrays of
 * length 1 mean no fit exists yet.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
 
namespace OdataP
{
    public partial class frmDataProc : System.Windows.Forms.Form
    {
        /// <summary>
        /// Removes the selected rows from dgrdDatEdit and dgrdSSedit, each checked on its own, so
        /// if both grids are visible both lose their selections. The delete button is then
        /// disabled, so it stays off until something enables it again for a new selection.
        /// </summary>
        private void btnDatDel_Click(object sender, EventArgs e)
        {
            //删除选中行  Delete the selected row
            if (dgrdDatEdit.Visible == true)
            {
                if (dgrdDatEdit.SelectedRows.Count != 0)
                {
                    // 序列删除，不会删除复制和清除
                    foreach (DataGridViewRow r in dgrdDatEdit.SelectedRows)
                    {
                        // r.Index is read at the moment of removal, so it is the row's position
                        // after the earlier removals in this loop.
                        dgrdDatEdit.Rows.RemoveAt(r.Index);
                    }
                    btnDatDel.Enabled = false;
                }
            }
            if (dgrdSSedit.Visible == true)
            {
                if (dgrdSSedit.SelectedRows.Count != 0)
                {
                    // 序列删除，不会删除复制和清除
                    foreach (DataGridViewRow r in dgrdSSedit.SelectedRows)
                    {
                        dgrdSSedit.Rows.RemoveAt(r.Index);
                    }
                    btnDatDel.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Adds one blank row directly below the current row of each visible grid.
        /// </summary>
        private void btnDatAddif_Click(object sender, EventArgs e)
        {
            //在选中行下方添加一行。Insert a row below the selected row
            if (dgrdDatEdit.Visible == true)
            {
                int rowIndex = 0;
                if (dgrdDatEdit.CurrentRow == null)
                {
                    // This return leaves the whole method, so when dgrdDatEdit is visible without
                    // a current row, dgrdSSedit is not handled either.
                    return;
                }
                else
                {
                    rowIndex = this.dgrdDatEdit.CurrentRow.Index;
                }
                // Nothing is inserted below the last row. If the grid shows its row for new
                // records, that row is the last one, and DataGridView does not accept rows
                // inserted after it.
                if (rowIndex == dgrdDatEdit.Rows.Count - 1)
                {
                    return;
                }
                // The nine empty strings fill the new row's cells from left to right, one per
                // column.
                dgrdDatEdit.Rows.Insert(rowIndex + 1, "", "", "", "", "", "", "", "", "");
            }
            if (dgrdSSedit.Visible == true)
            {
                int rowIndex = 0;
                if (dgrdSSedit.CurrentRow == null)
                {
                    return;
                }
                else
                {
                    rowIndex = this.dgrdSSedit.CurrentRow.Index;
                }
                if (rowIndex == dgrdSSedit.Rows.Count - 1)
                {
                    return;
                }
                // This grid gets eight empty cells rather than nine, one for each of its columns.
                dgrdSSedit.Rows.Insert(rowIndex + 1, "", "", "", "", "", "", "", "");                
            }
        }

        private void btnFileSaveSysCorr_Click(object sender, EventArgs e)
        {
            string myPath = m_ProjPathRoot + "sysCorr.txt";

            mySysCorr.X = Convert.ToDouble(txtXcorrIn.Text);
            mySysCorr.Y = Convert.ToDouble(txtYcorrIn.Text);
            mySysCorr.S = Convert.ToDouble(txtScorrIn.Text);
            mySysCorr.H = Convert.ToDouble(txtHcorrIn.Text);
            // Any existing sysCorr.txt goes through MoveFilesToRecycleBin before StreamWriter
            // creates the file again.
            MoveFilesToRecycleBin(myPath);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(myPath);
            //向文件中写入要保存的数据
            sw.WriteLine(mySysCorr.X.ToString("F3"));
            sw.WriteLine(mySysCorr.Y.ToString("F3"));
            sw.WriteLine(mySysCorr.S.ToString("F3"));
            sw.WriteLine(mySysCorr.H.ToString("F3"));
            //完成操作后，需要关闭已打开的文件
            sw.Close();
            MessageBox.Show(DataProcessEnCHs.strwSaveSysMsgPath + m_ProjPathRoot + "sysCorr.txt");
        }

        private void btnSpeedSave_Click(object sender, EventArgs e)
        {
            // The grid is copied into g_SpdF first, so the file holds the values as currently
            // edited and not the values last loaded.
            DgrdSpdToArr(dgrdSpeedCorr, ref g_SpdF);
            SaveSpdEdited(m_ProjPathRoot + "speedCorr.txt", g_SpdF);
            MessageBox.Show(DataProcessEnCHs.strwSaveMsgPath01 + m_ProjPathRoot + "speedCorr.txt");
        }

        private void btnSoundSave_Click(object sender, EventArgs e)
        {
            // Same order as the speed save: the grid goes into g_SoundF, then g_SoundF is written
            // to soundCorr.txt.
            DgrdSoundToArr(dgrdSoundCorr, ref g_SoundF);
            SaveSoundEdited(m_ProjPathRoot + "soundCorr.txt", g_SoundF);
            MessageBox.Show(DataProcessEnCHs.strwSaveMsgPathSound01 + m_ProjPathRoot + "soundCorr.txt");
        }

        private void btnSpeedDelLine_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing, and the button keeps its state.
            if (dgrdSpeedCorr.SelectedRows.Count != 0)
            {
                // 序列删除，不会删除复制和清除
                foreach (DataGridViewRow r in dgrdSpeedCorr.SelectedRows)
                {
                    dgrdSpeedCorr.Rows.RemoveAt(r.Index);
                }
                btnSpeedDelLine.Enabled = false;
            }
        }

        /// <summary>
        /// Enables the delete button only when at least one row is selected and none of the
        /// selected rows is the last row. For example, with 5 rows and rows 1 and 4 selected, row 4
        /// is Rows.Count - 1, so the button is disabled.
        /// </summary>
        private void dgrdSpeedCorr_Click(object sender, EventArgs e)
        {
            if (dgrdSpeedCorr.SelectedRows.Count == 0)
            {
                btnSpeedDelLine.Enabled = false;
            }
            else
            {
                bool blnIsLast = false;
                foreach (DataGridViewRow r in dgrdSpeedCorr.SelectedRows)
                {
                    if (r.Index == dgrdSpeedCorr.Rows.Count - 1)
                    {
                        blnIsLast = true;
                    }
                }
                if (!blnIsLast)
                {
                    btnSpeedDelLine.Enabled = true;
                }
                else
                {
                    btnSpeedDelLine.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Same rule as dgrdSpeedCorr_Click, applied to the sound grid and its delete button.
        /// </summary>
        private void dgrdSoundCorr_Click(object sender, EventArgs e)
        {
            if (dgrdSoundCorr.SelectedRows.Count == 0)
            {
                btnSoundDelLine.Enabled = false;
            }
            else
            {
                bool blnIsLast = false;
                foreach (DataGridViewRow r in dgrdSoundCorr.SelectedRows)
                {
                    if (r.Index == dgrdSoundCorr.Rows.Count - 1)
                    {
                        blnIsLast = true;
                    }
                }
                if (!blnIsLast)
                {
                    btnSoundDelLine.Enabled = true;
                }
                else
                {
                    btnSoundDelLine.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Inserts a row of three empty cells below the current speed row. There must be a current
        /// row, and it must not be the last row.
        /// </summary>
        private void btnSpeedInsertLine_Click(object sender, EventArgs e)
        {
            int rowIndex = 0;
            if (dgrdSpeedCorr.CurrentRow == null)
            {
                return;
            }
            else
            {
                rowIndex = this.dgrdSpeedCorr.CurrentRow.Index;
            }
            if (rowIndex == dgrdSpeedCorr.Rows.Count - 1)
            {
                return;
            }
            dgrdSpeedCorr.Rows.Insert(rowIndex + 1, "", "", "");
        }

        private void btnSoundDelLine_Click(object sender, EventArgs e)
        {
            if (dgrdSoundCorr.SelectedRows.Count != 0)
            {
                // 序列删除，不会删除复制和清除
                foreach (DataGridViewRow r in dgrdSoundCorr.SelectedRows)
                {
                    dgrdSoundCorr.Rows.RemoveAt(r.Index);
                }
                btnSoundDelLine.Enabled = false;
            }
        }

        /// <summary>
        /// Same as btnSpeedInsertLine_Click for the sound grid, also with three cells.
        /// </summary>
        private void btnSoundInsertLine_Click(object sender, EventArgs e)
        {
            int rowIndex = 0;
            if (dgrdSoundCorr.CurrentRow == null)
            {
                return;
            }
            else
            {
                rowIndex = this.dgrdSoundCorr.CurrentRow.Index;
            }
            if (rowIndex == dgrdSoundCorr.Rows.Count - 1)
            {
                return;
            }
            dgrdSoundCorr.Rows.Insert(rowIndex + 1, "", "", "");
        }

        /// <summary>
        /// Ticking the box is accepted only when a fit exists. SsS_fit is set to a 1-by-1 array,
        /// which has Length 1, whenever a new file is loaded.
        /// </summary>
        private void chkAutoMnlUsed_CheckedChanged(object sender, EventArgs e)
        {

            if (chkAutoMnlUsed.Checked == true)
            {
                if (SsS_fit.Length <= 1)
                {
                    MessageBox.Show(DataProcessEnCHs.strwMsgNoneMethodIsSel);
                    // Unticking raises CheckedChanged again, but with Checked false this handler
                    // does nothing, so it does not loop.
                    chkAutoMnlUsed.Checked = false;
                }
            }
        }

        /// <summary>
        /// The paint handler writes into this box itself, so this handler also runs during a
        /// repaint. With "" no value parses, and with cur_ch &lt; 0 nothing is stored. A repaint
        /// writes the value with all its decimals, so 0.127 reads back as 0.127.
        /// </summary>
        private void txtConstScorr_TextChanged(object sender, EventArgs e)
        {
            float constScorr;
            if (cur_ch >= 0 && float.TryParse(txtConstScorr.Text, out constScorr))
            {               
                ssconst0[cur_ch] = constScorr;
            }
        }

        /// <summary>
        /// Draws the loaded data for the visible sample columns. Each column j maps to x = (j -
        /// HscrollValue) * scaleX. Each value v maps to y = (v - VscrollValue) / Vscale * scaleY,
        /// and the hh curves also subtract surfaceH_Up. All channels are drawn when cur_ch &lt; 0,
        /// and only cur_ch otherwise.
        /// </summary>
        private void picDataSelect_Paint(object sender, PaintEventArgs e)
        {
            bool blnDrawLineChara = false;
            int blnDrawlineChara_i = 0;
            // Nothing is drawn until blnPaintSsSelNow is set, so an empty box does not read arrays
            // that were never filled.
            if (blnPaintSsSelNow == false)
            {
                return;
            }
            // The horizontal dashed grid spacing is fixed at one sixth of the box height, whatever
            // Vwidth is. For example, with Height 300, i = 1 gives y = 50 and i = 3 gives y = 150.
            for (int i = 1; i <= Vwidth; i++)
            {
                // A new Pen is created and disposed on each pass, so no GDI pen is kept between
                // passes.
                Pen myPen = new Pen(System.Drawing.Color.Gray, 1);
                float[] dashValues = { 5, 2, 15, 4 };
                myPen.DashPattern = dashValues;
                PointStart.X = 0;
                PointStart.Y = picDataSelect.Height * i / 6;
                PointLast.X = picDataSelect.Width;
                PointLast.Y = picDataSelect.Height * i / 6;
                e.Graphics.DrawLine(myPen, PointStart, PointLast);
                myPen.Dispose();
            }
            // Goes one column past the visible width, so the segment that runs into the right edge
            // is still drawn.
            for (int j = HscrollValue; j <= Hwidth + HscrollValue + 1; j++)
            {
                if (j >= MaxSsRow)
                {
                    // Returning here ends the whole paint at the last sample. No later column is
                    // needed, because every segment reaches only to j + 1.
                    return;
                }
                PointStart.X = (j - HscrollValue) * scaleX;
                // For example, with hh[j] = 120, VscrollValue 10, surfaceH_Up 0, Vscale 2 and
                // scaleY 3, the point is at y = 110 / 2 * 3 = 165.
                PointStart.Y = (hh[j] - VscrollValue - surfaceH_Up) / Vscale * scaleY;
                // A line to the next sample is drawn only when j + 1 is still a valid index. The
                // point itself is drawn for every j.
                if (j <= MaxSsRow - 2)
                { //以前上述画线从0开始的，MaxSsRow-2即MaxSsRow-1长度的起点。MaxSsRow长度的话，MaxSsRow-1是最后一个。
                    PointLast.X = (j + 1 - HscrollValue) * scaleX;
                    PointLast.Y = (hh[j + 1] - VscrollValue - surfaceH_Up) / Vscale * scaleY;
                    e.Graphics.DrawLine(System.Drawing.Pens.Green, PointStart, PointLast);
                }
                myPointRads = 5;
                // The rectangle is myPointRads wide and high and centred on the point, so
                // myPointRads is the circle's diameter.
                RectangleF myRectangleF = new RectangleF(PointStart.X - myPointRads / 2, PointStart.Y - myPointRads / 2, myPointRads, myPointRads);
                e.Graphics.DrawEllipse(System.Drawing.Pens.Green, myRectangleF);

                // The blue hh_fit curve appears only after a fit has filled hh_fit, because
                // loading a file sets it back to length 1.
                if (!(hh_fit.Length < 2))
                {//长度至少为2
                    PointStart.X = (j - HscrollValue) * scaleX;
                    PointStart.Y = (hh_fit[j] - VscrollValue - surfaceH_Up) / Vscale * scaleY;

                    if (j <= MaxSsRow - 2)
                    {
                        PointLast.X = (j + 1 - HscrollValue) * scaleX;
                        PointLast.Y = (hh_fit[j + 1] - VscrollValue - surfaceH_Up) / Vscale * scaleY;
                        e.Graphics.DrawLine(System.Drawing.Pens.Blue, PointStart, PointLast);
                    }
                    myPointRads = 5;
                    myRectangleF = new RectangleF(PointStart.X - myPointRads / 2, PointStart.Y - myPointRads / 2, myPointRads, myPointRads);
                    e.Graphics.DrawEllipse(System.Drawing.Pens.Blue, myRectangleF);
                }

                // All-channel mode. Clearing txtConstScorr runs its TextChanged handler, which
                // ignores the empty text. blnDrawlineChara_i is set to 1 again for each column, so
                // the marker lines below are drawn for the first enabled channel only.
                if (cur_ch < 0)
                {
                    blnDrawlineChara_i = 1;
                    txtConstScorr.Text = "";
                    for (int k = 0; k <= chvNum - 1; k++)
                    {
                        // Only channels with chon[k] set are drawn. Each one gets a gray SsSconst
                        // line, a blue SsS line, a gray point circle and, when a fit exists, a red
                        // SsS_fit line.
                        if (chon[k])
                        {  //这个chon确定画哪个ch，对比以上用来区分辅助点种类的zb[k,j]设定在读取37文件时决定了。
                            PointStart.X = (j - HscrollValue) * scaleX;
                            PointStart.Y = (SsSconst[k, j] - VscrollValue) / Vscale * scaleY;
                            if (j <= MaxSsRow - 2)
                            {//std校正线，zb==true标识的辅助点（中值滤波和快升慢降法获取的点由zb）
                                PointLast.X = (j + 1 - HscrollValue) * scaleX;
                                PointLast.Y = (SsSconst[k, j + 1] - VscrollValue) / Vscale * scaleY;
                                e.Graphics.DrawLine(System.Drawing.Pens.Gray, PointStart, PointLast);
                            }
                            PointStart.X = (j - HscrollValue) * scaleX;
                            PointStart.Y = (SsS[k, j] - VscrollValue) / Vscale * scaleY;
                            if (j <= MaxSsRow - 2)
                            {//压缩后的ss线数据，【35文件显示的线，可能和fit拟合后数据一致，是由CorrSSSpeed赋值的ss线数据】
                                PointLast.X = (j + 1 - HscrollValue) * scaleX;
                                PointLast.Y = (SsS[k, j + 1] - VscrollValue) / Vscale * scaleY;
                                e.Graphics.DrawLine(System.Drawing.Pens.Blue, PointStart, PointLast);
                            }
                            // Samples with a nonzero SsErr get a circle of 10 instead of 5. The
                            // red fit circle below uses the same size.
                            if (SsErr[k, j] == 0)
                            {
                                myPointRads = 5;
                            }
                            else
                            {
                                myPointRads = 10;
                            }
                            // The gray circle sits on the SsS point, because PointStart was last
                            // set from SsS[k, j].
                            myRectangleF = new RectangleF(PointStart.X - myPointRads / 2, PointStart.Y - myPointRads / 2, myPointRads, myPointRads);
                            e.Graphics.DrawEllipse(System.Drawing.Pens.Gray, myRectangleF);

                            // On a 2-D array Length counts all elements, so the 1-by-1 placeholder
                            // gives 1 and the red fit is skipped.
                            if (SsS_fit.Length >= 2)
                            {//长度至少为2
                                PointStart.X = (j - HscrollValue) * scaleX;
                                PointStart.Y = (SsS_fit[k, j] - VscrollValue) / Vscale * scaleY;
                                if (j <= MaxSsRow - 2)
                                {
                                    PointLast.X = (j + 1 - HscrollValue) * scaleX;
                                    PointLast.Y = (SsS_fit[k, j + 1] - VscrollValue) / Vscale * scaleY;
                                    e.Graphics.DrawLine(System.Drawing.Pens.Red, PointStart, PointLast);
                                }
                                myRectangleF = new RectangleF(PointStart.X - myPointRads / 2, PointStart.Y - myPointRads / 2, myPointRads, myPointRads);
                                e.Graphics.DrawEllipse(System.Drawing.Pens.Red, myRectangleF);
                            }

                            // A gray dashed vertical line marks the first column of each SsName
                            // segment: column 0, or any column whose name is larger than the one
                            // before it. For example, names 3, 3, 4 put a line at j = 2.
                            if (blnDrawlineChara_i == 1)
                            {
                                if (j == 0)
                                {
                                    blnDrawLineChara = true;
                                }
                                else if (SsName[k, j] > SsName[k, j - 1])
                                {
                                    blnDrawLineChara = true;
                                }
                                else
                                {
                                    blnDrawLineChara = false;
                                }
                                if (blnDrawLineChara)
                                {
                                    PointStart.X = (j - HscrollValue) * scaleX;
                                    PointStart.Y = 0;
                                    PointLast.X = (j - HscrollValue) * scaleX;
                                    PointLast.Y = Vwidth * scaleY;
                                    Pen blueDashedLine = new Pen(System.Drawing.Color.Gray, 1);
                                    float[] dashValues = { 5, 2, 15, 4 };
                                    blueDashedLine.DashPattern = dashValues;
                                    e.Graphics.DrawLine(blueDashedLine, PointStart, PointLast);
                                    blueDashedLine.Dispose();
                                }

                                //标识左右边界每段条，包括起始点和最后边界点，与fm-*.txt中的点对应，但添加了起始和终止线。
                                if (zb[k, j])
                                {
                                    PointStart.X = (j - HscrollValue) * scaleX;
                                    PointStart.Y = 0;
                                    PointLast.X = (j - HscrollValue) * scaleX;
                                    PointLast.Y = Vwidth * scaleY;
                                    e.Graphics.DrawLine(System.Drawing.Pens.Red, PointStart, PointLast);
                                }
                                // Setting this to 0 stops the other enabled channels from drawing
                                // the same vertical markers again in this column.
                                blnDrawlineChara_i = 0;//这个小循环是为了避免画线时按通道数，重复画线太多。

                            }
                        }
                    }
                }

                else
                {

                    // Single-channel mode. The red zb line is drawn here and again after the
                    // curves and the dashed marker, so it ends up on top of them.
                    if (zb[cur_ch, j])
                    {
                        PointStart.X = (j - HscrollValue) * scaleX;
                        PointStart.Y = 0;
                        PointLast.X = (j - HscrollValue) * scaleX;
                        PointLast.Y = Vwidth * scaleY;
                        e.Graphics.DrawLine(System.Drawing.Pens.Red, PointStart, PointLast);
                    }


                    PointStart.X = (j - HscrollValue) * scaleX;
                    // Same layering as in the all-channel branch, using row cur_ch only: gray
                    // SsSconst, blue SsS, a gray circle sized by SsErr, then the red fit.
                    PointStart.Y = (SsSconst[cur_ch, j] - VscrollValue) / Vscale * scaleY;
                    if (j <= MaxSsRow - 2)
                    {//画std校正线
                        PointLast.X = (j + 1 - HscrollValue) * scaleX;
                        PointLast.Y = (SsSconst[cur_ch, j + 1] - VscrollValue) / Vscale * scaleY;
                        e.Graphics.DrawLine(System.Drawing.Pens.Gray, PointStart, PointLast);
                    }
                    PointStart.X = (j - HscrollValue) * scaleX;
                    PointStart.Y = (SsS[cur_ch, j] - VscrollValue) / Vscale * scaleY;
                    if (j <= MaxSsRow - 2)
                    {//画压缩后的ss线
                        PointLast.X = (j + 1 - HscrollValue) * scaleX;
                        PointLast.Y = (SsS[cur_ch, j + 1] - VscrollValue) / Vscale * scaleY;
                        e.Graphics.DrawLine(System.Drawing.Pens.Blue, PointStart, PointLast);
                    }
                    if (SsErr[cur_ch, j] == 0)
                    {
                        myPointRads = 5;
                    }
                    else
                    {
                        myPointRads = 10;
                    }
                    myRectangleF = new RectangleF(PointStart.X - myPointRads / 2, PointStart.Y - myPointRads / 2, myPointRads, myPointRads);
                    e.Graphics.DrawEllipse(System.Drawing.Pens.Gray, myRectangleF);

                    if (SsS_fit.Length >= 2)
                    {
                        PointStart.X = (j - HscrollValue) * scaleX;
                        PointStart.Y = (SsS_fit[cur_ch, j] - VscrollValue) / Vscale * scaleY;
                        if (j <= MaxSsRow - 2)
                        {
                            PointLast.X = (j + 1 - HscrollValue) * scaleX;
                            PointLast.Y = (SsS_fit[cur_ch, j + 1] - VscrollValue) / Vscale * scaleY;
                            e.Graphics.DrawLine(System.Drawing.Pens.Red, PointStart, PointLast);
                        }
                        myRectangleF = new RectangleF(PointStart.X - myPointRads / 2, PointStart.Y - myPointRads / 2, myPointRads, myPointRads);
                        e.Graphics.DrawEllipse(System.Drawing.Pens.Red, myRectangleF);
                    }

                    // Segment starts are found by the same SsName rule as in the all-channel
                    // branch.
                    if (j == 0)
                    {
                        blnDrawLineChara = true;
                    }
                    else if (SsName[cur_ch, j] > SsName[cur_ch, j - 1])
                    {
                        blnDrawLineChara = true;
                    }
                    else
                    {
                        blnDrawLineChara = false;
                    }
                    if (blnDrawLineChara)
                    {
                        PointStart.X = (j - HscrollValue) * scaleX;
                        PointStart.Y = 0;
                        PointLast.X = (j - HscrollValue) * scaleX;
                        PointLast.Y = Vwidth * scaleY;
                        Pen blueDashedLine = new Pen(System.Drawing.Color.Gray, 1);
                        float[] dashValues = { 5, 2, 15, 4 };
                        blueDashedLine.DashPattern = dashValues;
                        e.Graphics.DrawLine(blueDashedLine, PointStart, PointLast);
                        blueDashedLine.Dispose();
                    }
                    if (zb[cur_ch, j])
                    {
                        PointStart.X = (j - HscrollValue) * scaleX;
                        PointStart.Y = 0;
                        PointLast.X = (j - HscrollValue) * scaleX;
                        PointLast.Y = Vwidth * scaleY;
                        e.Graphics.DrawLine(System.Drawing.Pens.Red, PointStart, PointLast);
                    }

                    // Shows this channel's constant with at least two decimals and all of its own.
                    // Setting the text fires txtConstScorr_TextChanged, which stores the same
                    // value back.
                    txtConstScorr.Text = ssconst0[cur_ch].ToString("0.00######");

                }
            }
        }

        /// <summary>
        /// Writes each segment's SsName as text along picHscroll, in the column where the segment
        /// starts. It only runs after btnOpenSsSel_Click has set blnDrawPicHscroll.
        /// </summary>
        private void picHscroll_Paint(object sender, PaintEventArgs e)
        {
            if (blnDrawPicHscroll == false)
            {
                return;
            }
            bool blnDrawLineCharater = false;
            for (int j = HscrollValue; j <= Hwidth + HscrollValue + 1; j++)
            {
                // Set to true again for each column, so in all-channel mode only the first enabled
                // channel's names are drawn.
                blnDrawLineCharater = true;
                if (j >= MaxSsRow)
                {
                    return;
                }
                if (cur_ch < 0)
                {
                    for (int k = 0; k <= chvNum - 1; k++)
                    {
                        if (chon[k])
                        {
                            if (blnDrawLineCharater == true)
                            {
                                bool blnDraw = false;
                                if (j == 0)
                                {
                                    blnDraw = true;
                                }
                                else if (SsName[k, j] > SsName[k, j - 1])
                                {
                                    blnDraw = true;
                                }
                                else
                                {
                                    blnDraw = false;
                                }
                                if (blnDraw)
                                {
                                    string drawString = SsName[k, j].ToString();
                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 8);
                                    System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                                    PointF drawPointStr = new PointF();
                                    // The label is centred on the column, taking about 8 pixels
                                    // per character. For example, name "12" at column x = 100
                                    // starts at 100 - 8 * 2 / 2 = 92.
                                    drawPointStr.X = (j - HscrollValue) * scaleX - 8 * drawString.Length / 2;
                                    drawPointStr.Y = picHscroll.Height / 2;
                                    e.Graphics.DrawString(drawString, drawFont, drawBrush, drawPointStr);
                                    drawFont.Dispose(); drawBrush.Dispose();
                                }
                                blnDrawLineCharater = false;
                            }

                        }
                    }
                }
                else
                {
                    bool blnDraw = false;
                    if (j == 0)
                    {
                        blnDraw = true;
                    }
                    else if (SsName[cur_ch, j] > SsName[cur_ch, j - 1])
                    {
                        blnDraw = true;
                    }
                    else
                    {
                        blnDraw = false;
                    }
                    if (blnDraw)
                    {
                        string drawString = SsName[cur_ch, j].ToString();
                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 8);
                        System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                        PointF drawPointStr = new PointF();
                        drawPointStr.X = (j - HscrollValue) * scaleX - 8 * drawString.Length / 2;
                        drawPointStr.Y = picHscroll.Height / 2;
                        e.Graphics.DrawString(drawString, drawFont, drawBrush, drawPointStr);
                        drawFont.Dispose(); drawBrush.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Moves cur_ch to the next channel with chon set, skipping channels that are off. For
        /// example, with chvNum 4, chon = T, F, T, T and cur_ch 0, channel 1 is skipped and cur_ch
        /// becomes 2. Past the end, cur_ch stays at chvNum - 1.
        /// </summary>
        private void btnChnNext_Click(object sender, EventArgs e)
        {
            bool blnNext = false;
            do
            {
                cur_ch = cur_ch + 1;
                if (cur_ch <= chvNum - 1)
                {
                    if (!chon[cur_ch])
                    {
                        blnNext = true;
                    }
                    else
                    {
                        blnNext = false;
                    }
                }
                else
                {
                    cur_ch = chvNum - 1;
                    blnNext = false;
                }
            }
            while (blnNext);
            // A single-frequency sounder has only channel 0, so the stepping above is replaced by
            // 0.
            if (SounderType == 1) { cur_ch = 0; }
            if (cur_ch == -1)
            {
                lblChvName.Text = DataProcessEnCHs.strwAllChnnls01;
            }
            else
            {
                switch (SounderType)
                {
                    case 1:
                        lblChvName.Text = DataProcessEnCHs.strwSingleChnnl01;
                        break;
                    case 2:
                        if (cur_ch == 0)
                        {
                            lblChvName.Text = DataProcessEnCHs.strwDgrdColHighf_S;
                        }
                        else
                        {
                            lblChvName.Text = DataProcessEnCHs.strwDgrdColLowf_S;
                        }
                        break;
                    default:
                        // The int addition happens before the string concatenation, so cur_ch 2
                        // shows as "3" followed by the suffix, a 1-based channel number.
                        lblChvName.Text = cur_ch + 1 + DataProcessEnCHs.strwDgrdColChnnl;
                        break;
                }
            }
            // Repainting also refreshes txtConstScorr with the new channel's constant.
            picDataSelect.Invalidate();
        }

        /// <summary>
        /// Moves cur_ch to the previous channel with chon set. Stepping below 0 ends at -1, which
        /// is all-channel mode.
        /// </summary>
        private void btnChnPrev_Click(object sender, EventArgs e)
        {
            bool blnNext = false;
            do
            {
                cur_ch = cur_ch - 1;
                if (cur_ch > -1)
                {
                    if (!chon[cur_ch])
                    {
                        blnNext = true;
                    }
                    else
                    {
                        blnNext = false;
                    }
                }
                else
                {
                    cur_ch = -1;
                    blnNext = false;
                }
            }
            while (blnNext);
            // A single-frequency sounder stays on channel 0, so it never reaches the all-channel
            // view.
            if (SounderType == 1) { cur_ch = 0; }
            if (cur_ch == -1)
            {
                lblChvName.Text = DataProcessEnCHs.strwAllChnnls01; 
            }
            else
            {
                switch (SounderType)
                {
                    case 1:
                        lblChvName.Text = DataProcessEnCHs.strwSingleChnnl01;
                        break;
                    case 2:
                        if (cur_ch == 0)
                        {
                            lblChvName.Text = DataProcessEnCHs.strwDgrdColHighf_S;
                        }
                        else
                        {
                            lblChvName.Text = DataProcessEnCHs.strwDgrdColLowf_S;
                        }
                        break;
                    default:
                        lblChvName.Text = cur_ch + 1 + DataProcessEnCHs.strwDgrdColChnnl;
                        break;
                }
            }
            picDataSelect.Invalidate();
        }

        /// <summary>
        /// The four menu items act as one exclusive choice. When this item ends up checked, the
        /// other three are cleared. Unchecking it leaves all four off.
        /// </summary>
        private void mnuItemSsHandle_Click(object sender, EventArgs e)
        {
            if (mnuItemSsHandle.Checked)
            {
                mnuItemSsAuto.Checked = false;
                mnuItemHhandle.Checked = false;
                mnuItemHauto.Checked = false;
            }
        }

        private void mnuItemSsAuto_Click(object sender, EventArgs e)
        {
            if (mnuItemSsAuto.Checked)
            {
                mnuItemSsHandle.Checked = false;
                mnuItemHhandle.Checked = false;
                mnuItemHauto.Checked = false;
            }
        }

        private void mnuItemHhandle_Click(object sender, EventArgs e)
        {
            if (mnuItemHhandle.Checked)
            {
                mnuItemHauto.Checked = false;
                mnuItemSsAuto.Checked = false;
                mnuItemSsHandle.Checked = false;
            }
        }

        private void mnuItemHauto_Click(object sender, EventArgs e)
        {
            if (mnuItemHauto.Checked)
            {
                mnuItemHhandle.Checked = false;
                mnuItemSsAuto.Checked = false;
                mnuItemSsHandle.Checked = false;
            }
        }

        /// <summary>
        /// Loads an ss file chosen by the user. The file must lie under the project root. The view
        /// is reset, the file is read, the raw lines are kept for saving, and the labels, scroll
        /// limits and fit placeholders are set before all three boxes are repainted.
        /// </summary>
        private void btnOpenSsSel_Click(object sender, EventArgs e)
        {

            string path = "";
            if (m_UT.openDialog(DataProcessEnCHs.strwOpDialogSS_Title01, DataProcessEnCHs.strwOpDialogSSandSS1_Filter, ref path) == false)
            {
                return;
            }                       
            // A file outside the project root is rejected with a message, and no view state is
            // changed.
            if (IsPathRootEqualToProjRoot(m_ProjPathRoot, path) == false)
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgDirectoryDif);
                path = "";
            }
            else
            {
                HscrollPic.Value = 0;
                VscrollPic.Value = 0;
                // The scroll positions and Vscale go back to their defaults before reading.
                // depthMax starts at 0 and is read after readSsFile to set the vertical scroll
                // range.
                Vscale = 2;
                btnDepthLarg.Enabled = true;
                btnDepthSmall.Enabled = true;
                depthMax = 0;
                bool blnDataFine = readSsFile(path);
                // When readSsFile fails only a message is shown. The reset scroll and zoom values
                // stay as they are.
                if (blnDataFine == false)
                {
                    MessageBox.Show("There is something wrong with ss file, please check it.");
                }
                else
                {
                    // The raw lines are read only after readSsFile has accepted the file, so the
                    // save step uses lines from a file that was parsed.
                    ReadSsFileLineForSsEditedFile(path);
                    m_pathSsNow = path;
                    // Writing channel 0 back out is allowed only for single-frequency data.
                    if (SounderType == 1)
                    {
                        btnSaveSsEdited.Enabled = true;
                    }
                    else
                    {
                        btnSaveSsEdited.Enabled = false;
                    }
                    // This may raise Vscale above 2 when the first samples are deep, so that the
                    // curve fits the box.
                    CalHscrollHupAuto();
                    txtConstScorr.Text = "0.000";
                    // The constant box is disabled here, and only a multi-frequency sounder (type
                    // 3) enables it again.
                    txtConstScorr.Enabled = false;
                    switch (SounderType)
                    {
                        case 1:
                            lblChvName.Text = DataProcessEnCHs.strwSingleChnnl01;
                            lblSounderType.Text = DataProcessEnCHs.strwSingleFreqSnd01;
                            break;
                        case 2:
                            lblChvName.Text = DataProcessEnCHs.strwAllChnnls01;
                            lblSounderType.Text = DataProcessEnCHs.strwDualFreqSounder01;
                            break;
                        case 3:
                            lblChvName.Text = DataProcessEnCHs.strwAllChnnls01;
                            lblSounderType.Text = DataProcessEnCHs.strwMultiFreqSounder01;
                            txtConstScorr.Enabled = true;
                            break;
                    }

                    // One-element arrays mark "no fit yet". The paint checks and chkAutoMnlUsed
                    // test for this, so a tick left from the last file's fit is cleared.
                    hh_fit = new float[1]; SsS_fit = new float[1, 1];
                    chkAutoMnlUsed.Checked = false;

                    // Convert.ToInt32 rounds to the nearest integer, so with depthMax 57.6 the
                    // maximum is 58 + 10 = 68.
                    VscrollPic.Maximum = System.Convert.ToInt32(depthMax) + 10;
                    blnDrawPicHscroll = true;
                    HscrollPic.Value = 0;
                    lblSsSelFromPath.Text = DataProcessEnCHs.strwPath03 + path;
                    lblProjFilePath.Text = DataProcessEnCHs.strwPath03 + path;
                    // Convert.ToSingle throws on text that is not a number, so txtDSelInterval
                    // must hold a number before a file is opened.
                    g_fltSsSelInterval = System.Convert.ToSingle(txtDSelInterval.Text);
                    SelectSsByDistance(0);
                    // The list is emptied and then holds only the file just opened.
                    lstSsFilesForCorr.Items.Clear();
                    lstSsFilesForCorr.Items.Add(System.IO.Path.GetFileName(path));
                    picDataSelect.Invalidate(); picHscroll.Invalidate(); picVscroll.Invalidate();

                }
            }
        }
 
        /// <summary>
        /// Loads every line of the file except those starting with "V", using the system ANSI
        /// code page. This keeps a header line ("Version…" or "V6.0 CH…"), which readSsFile skips,
        /// from being written into a new one as data.
        /// </summary>
        private void ReadSsFileLineForSsEditedFile(string path)
        {
            System.IO.StreamReader sr = new System.IO.StreamReader(path,Encoding.Default);
            string str = "";

            // Clearing first keeps lines from a previously opened file out of the next save.
            m_SsFileLineForSsEdited.Clear();
            str = sr.ReadLine();
            while (str != null)
            {
                // The ordinal comparison is case-sensitive, so a line starting with a lowercase
                // "v" is kept.
                if (!str.StartsWith("V", StringComparison.Ordinal))//否则会把新的SS文件的Ver记录下来
                {
                    m_SsFileLineForSsEdited.Add(str);
                }               
                str = sr.ReadLine();
            }
            sr.Close();
        }

        private void btnSaveSsEdited_Click(object sender, EventArgs e)
        {
            // Line i is written using SsS[0, i], so SsS needs at least as many columns as there
            // are stored lines. For example, 100 lines against 90 columns only shows the message
            // and writes nothing.
            if (SsS.GetLength(1) < m_SsFileLineForSsEdited.Count)
            {
                MessageBox.Show(DataProcessEnCHs.strMsgNoDataToSave);
                return;
            }
            // A ".ss" file (in any case) is never overwritten: the edit goes to the same name with
            // "1" appended. Any other file is rewritten in place.
            string path = m_pathSsNow + "1";
            bool blnisDot_ss = false;
            if (!m_pathSsNow.EndsWith(".ss", StringComparison.OrdinalIgnoreCase))
            {
                path = m_pathSsNow;
                blnisDot_ss = true;
            }

            using System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false, Encoding.Default);
            string strW = "";
            //向文件中写入要保存的数据
            sw.WriteLine("VersionSsEdited:1.0");

            int Mindex = -1;
            for (int i = 0; i < m_SsFileLineForSsEdited.Count; i++)
            {                
                if (blnisDot_ss)
                {
                    // For a file other than ".ss", each line is cut at its first 'M' (a line
                    // without one is kept whole) and a new depth is appended after it. For
                    // ".ss" files "M" and the depth are appended to the whole line. Only
                    // channel 0 is written, with two decimals.
                    Mindex = m_SsFileLineForSsEdited[i].IndexOf('M');
                    // A cut at 'M' replaces any depth written by an earlier save. For example,
                    // "abcM1.00" with SsS[0, i] = 4.366 becomes "abcM4.37".
                    strW = Mindex < 0 ? m_SsFileLineForSsEdited[i] : m_SsFileLineForSsEdited[i].Substring(0,Mindex);
                    strW = strW + "M" + SsS[0, i].ToString("F2");
                }
                else
                {
                    strW = m_SsFileLineForSsEdited[i] + "M" + SsS[0, i].ToString("F2");
                }
                sw.WriteLine(strW);                
            }
            //完成操作后，需要关闭已打开的文件
            sw.Close();
            MessageBox.Show(DataProcessEnCHs.strSuccessToSaveSS1 + path);
        }

        /// <summary>
        /// Raises Vscale so that a deep curve starts inside the box. The average of the first six
        /// SsSconst values of channel 0 is divided by the visible depth Vwidth * Vscale. With fewer
        /// than six samples nothing changes.
        /// </summary>
        private void CalHscrollHupAuto()
        {
            int blnSsConstN = 6;
            if (SsSconst.GetLength(1) >= blnSsConstN)
            {
                double sumSsConst = 0;
                for (int i = 0; i <= blnSsConstN - 1; i++)
                {
                    sumSsConst = sumSsConst + SsSconst[0, i];
                }
                sumSsConst = sumSsConst / (double)blnSsConstN;
                int m_surfH = 0;
                // The cast applies to sumSsConst before the integer division. For example, an
                // average of 250.7 with Vwidth 6 and Vscale 2 gives 250 / 12 = 20, and Vscale
                // becomes 2 * 21 = 42.
                m_surfH = (int)sumSsConst / (Vwidth * Vscale);
                if (m_surfH >= 1)
                {
                    Vscale = Vscale * (m_surfH + 1);
                }

               
            }
        }

        /// <summary>
        /// Draws a full-height vertical line at the mouse x.
        /// </summary>
        private void DrawSelLineMove(Graphics g, int eXmouseIn, Pen myPenIn)
        {
            // These local points hide the PointStart and PointLast fields, so a call here does not
            // change the points used by the paint handler.
            Point PointStart = new Point(); Point PointLast = new Point();
            PointStart.X = eXmouseIn;
            PointStart.Y = 0;
            PointLast.X = eXmouseIn;
            PointLast.Y = picDataSelect.Height;
            g.DrawLine(myPenIn, PointStart, PointLast);
        }

        private void VscrollPic_ValueChanged(object sender, EventArgs e)
        {
            // Only the boxes that depend on the vertical offset are repainted. The names in
            // picHscroll do not depend on it.
            VscrollValue = VscrollPic.Value;
            picDataSelect.Invalidate(); picVscroll.Invalidate();
        }

        private void HscrollPic_ValueChanged(object sender, EventArgs e)
        {
            // A horizontal scroll moves both the curves and the segment names, so both boxes are
            // repainted.
            HscrollValue = HscrollPic.Value;
            picDataSelect.Invalidate(); picHscroll.Invalidate();
        }

        /// <summary>
        /// A larger Vscale divides every value by more, which compresses depth. For example, with
        /// scaleY 1 a value of 100 is drawn at y 50 with Vscale 2 and at y 25 with Vscale 4. The
        /// button turns off when Vscale is exactly 10.
        /// </summary>
        private void btnDepthLarg_Click(object sender, EventArgs e)
        {
            Vscale = Vscale + 1;
            if (Vscale > 1)
            {
                btnDepthSmall.Enabled = true;
            }
            if (Vscale == 10)
            {
                btnDepthLarg.Enabled = false;
            }
            picDataSelect.Invalidate(); picVscroll.Invalidate(); picHscroll.Invalidate();
        }

        /// <summary>
        /// Vscale never goes below 1, because at 1 or less it is set to 1 and the button is
        /// disabled.
        /// </summary>
        private void btnDepthSmall_Click(object sender, EventArgs e)
        {
            Vscale = Vscale - 1;
            if (Vscale < 10)
            {
                btnDepthLarg.Enabled = true;
            }
            if (Vscale <= 1)
            {
                Vscale = 1;
                btnDepthSmall.Enabled = false;
            }
            picDataSelect.Invalidate(); picVscroll.Invalidate(); picHscroll.Invalidate();
        }

        /// <summary>
        /// Each click takes 2 pixels off the column spacing. The button turns off when scaleX
        /// reaches exactly 6. Hwidth, the number of visible columns, is recomputed; for example,
        /// width 600 with scaleX 10 gives 60.
        /// </summary>
        private void ViewSmall_Click(object sender, EventArgs e)
        {
            scaleX = scaleX - 2;
            if (scaleX < 30)
            {
                ViewLarge.Enabled = true;
            }
            if (scaleX == 6)
            {
                ViewSmall.Enabled = false;
            }
            Hwidth = System.Convert.ToInt32(picDataSelect.Width / scaleX);
            picDataSelect.Invalidate(); picVscroll.Invalidate(); picHscroll.Invalidate();
        }

        /// <summary>
        /// Each click adds 2 pixels to the column spacing, up to 30, with the same recalculation of
        /// Hwidth.
        /// </summary>
        private void ViewLarge_Click(object sender, EventArgs e)
        {
            scaleX = scaleX + 2;
            if (scaleX > 6)
            {
                ViewSmall.Enabled = true;
            }
            if (scaleX == 30)
            {
                ViewLarge.Enabled = false;
            }
            Hwidth = System.Convert.ToInt32(picDataSelect.Width / scaleX);
            picDataSelect.Invalidate(); picVscroll.Invalidate(); picHscroll.Invalidate();
        }

        /// <summary>
        /// Sets the offset subtracted from hh and hh_fit in the paint. The cast truncates toward
        /// zero, so 3.9 becomes 3 and -3.9 becomes -3. Text that does not parse leaves the old
        /// offset in place.
        /// </summary>
        private void txtHeightPan_TextChanged(object sender, EventArgs e)
        {
            double hPan = 0;
            if (double.TryParse(txtHeightPan.Text, out hPan)==true)
            {
                // No repaint is requested here, so the new offset appears at the next repaint of
                // picDataSelect.
                surfaceH_Up = (int)hPan;
            }
        }
    }
}
