/*
 * Handles the data-processing window's interactive sounding chart, its automatic filtering and
 * point selection, the tide-level files, and the tide-correction map of stations and areas. A
 * press on the chart sets one of five drag flags, each move rewrites the grabbed curve value under
 * the cursor, and the release clears every flag and repaints. Chart, readout and filter code share
 * the depth arrays, the marked-point grid and the scroll and scale fields, which convert between
 * sounding index, stored value and pixel. The tide map converts mouse pixels to map coordinates
 * through a pan offset, a scale and a swap of axes, and paints in the same frame. Area polygons
 * and stations are kept in 1-based arrays: the buttons edit them, and the save buttons write them
 * to text files under the project root.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

////////////////////////////////////////////////////////////////////////////////
// 潮位改正相关
//      1. 界面配置：采用的是“格网验潮”还是采用“单站假定”法
//      2. “格网验潮”的潮位改正相关函数
//      3. “单站假定”法的潮位改正相关函数

namespace OdataP
{
    public partial class frmDataProc : System.Windows.Forms.Form
    {
        // 垂直尺度条绘制
        private void picVscroll_Paint(object sender, PaintEventArgs e)
        {
            // Draws Vwidth - 1 ticks, the first at one sixth of the strip's height and each
            // further tick one sixth lower, from four fifths of the width to the right edge. The
            // int pixel arithmetic is done before the float cast, so a 300-pixel-high strip puts
            // ticks at 50, 100, 150 and so on.
            for (int numi = 1; numi <= Vwidth - 1; numi++)
            {
                PointF ptFrom = new PointF();
                PointF ptTo = new PointF();
                ptFrom.X = (float)(4 * picVscroll.Width / 5);
                ptFrom.Y = (float)(numi * picVscroll.Height / 6);
                ptTo.X = picVscroll.Width;
                ptTo.Y = (float)(numi * picVscroll.Height / 6);
                e.Graphics.DrawLine(System.Drawing.Pens.Black, ptFrom, ptTo);

                string strScrollH = "";
                // The label is the top scroll value plus numi steps of Vscale: with VscrollValue
                // 10 and Vscale 2, the third tick reads 16. It is drawn 10 pixels above its tick.
                strScrollH = VscrollValue + numi * Vscale+"";
                Font myFont = new System.Drawing.Font("Arial", 10);
                System.Drawing.SolidBrush myBrush = new System.Drawing.SolidBrush(Color.Black);
                PointF ptText = new PointF();
                ptText.X = 0;
                ptText.Y = (float)(numi * picVscroll.Height / 6 - 10);
                e.Graphics.DrawString(strScrollH, myFont, myBrush, ptText);
                myFont.Dispose();
                myBrush.Dispose();
            }
        }
        private void picHscroll_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Hit-tests a press on the chart and sets the flag for the curve to drag. The order is:
        /// design draft, fitted draft, raw depth of channel cur_ch, filtered depth, and last the
        /// marked-point toggle. The first hit wins, and the fitted hits return at once.
        /// </summary>
        private void picDataSelect_MouseDown(object sender, MouseEventArgs e)
        {
            if (MaxSsRow > 0)
            {
                int intFindRow = 0;
                float deltaLine = 0;
                // The pixel X is turned back into a sounding index: pixels over scaleX plus the
                // first visible index, with a fractional quotient rounded by Convert.ToInt16.
                intFindRow = System.Convert.ToInt16(e.X / scaleX + HscrollValue);   // 鼠标位置对应的回波序号
                if (intFindRow >= hh.Length) return;
                // The distance between cursor and curve is taken in chart units, not pixels. The
                // draft is moved to the chart's top by subtracting VscrollValue and surfaceH_Up
                // and dividing by Vscale, and the cursor by dividing e.Y by scaleY. With hh 5.3,
                // VscrollValue 5, surfaceH_Up 0, Vscale 1 and a cursor at 0.28, the distance is
                // 0.02, under the 0.06 limit.
                deltaLine = Math.Abs((hh[intFindRow] - VscrollValue - surfaceH_Up) / Vscale - (e.Y / scaleY));
                // These three flags are cleared before any test so that a press that hits nothing
                // starts no drag. The fitted flags are cleared by MouseUp.
                mh = false;
                mp = false;
                ml = false;

                ////////////////////////////////////////////////////////////////
                // (灰线)操作中设计吃水的可否移动检查
                if (mnuItemHhandle.Checked && intFindRow <= MaxSsRow - 1 && deltaLine < 0.06)
                {
                    mh = true;
                }
                else
                {
                    // From here on a channel must be chosen and the index must fall within the
                    // soundings, or the press does nothing.
                    mh = false;

                    ////////////////////////////////////////////////////////////////
                    // (红线和蓝线)操作中（虚线、实线）第 cur_ch 条波束的可否移动检查
                    if (intFindRow >= MaxSsRow || cur_ch <= -1)
                    {
                        return;
                    }
                    // ---------- (蓝线)拟合吃水（可操作）
                    if (hh_fit.Length >= 2)
                    {
                        // hh_fit has at least two entries only after btnAutoDataProc_Click has
                        // filled it, so before that the fitted draft cannot be grabbed.
                        deltaLine = Math.Abs((hh_fit[intFindRow] - VscrollValue - surfaceH_Up) / Vscale - (e.Y / scaleY));
                        // 允许吃水线点击的误差范围（此条件可以接纳的值比较大，反正就是不可盲点）
                        if (mnuItemHauto.Checked && intFindRow <= MaxSsRow - 1 && deltaLine <= 0.07)
                        {
                            mh_fit = true;
                            return;
                        }
                        else
                        {
                            mh_fit = false;
                        }
                    }
                    // ---------- (红线)原始波束深度值（可操作）
                    deltaLine = Math.Abs((SsS[cur_ch, intFindRow] - VscrollValue) / Vscale - (e.Y / scaleY));
                    // 允许原始值点击的误差范围（此条件可以接纳的值比较大，反正就是不可盲点）
                    if (mnuItemSsHandle.Checked && deltaLine <= 0.07 && intFindRow <= MaxSsRow - 1)
                    {
                        // The raw-depth hit test uses SsS directly, without subtracting
                        // surfaceH_Up, and allows 0.07 chart units. The same conversion is used
                        // when MouseMove stores the new value.
                        mp = true;
                    }
                    else
                    {
                        mp = false;

                        // ---------- (蓝线)滤波数据（可操作）
                        if (SsS_fit.Length >= 2)
                        {
                            // The filtered depth is tested only when SsS_fit has been sized by a
                            // filter run. A hit returns before the marked-point logic below.
                            deltaLine = Math.Abs((SsS_fit[cur_ch, intFindRow] - VscrollValue) / Vscale - (e.Y / scaleY));
                            // 允许滤波点击的误差范围（此条件可以接纳的值比较大，反正就是不可盲点）
                            if (mnuItemSsAuto.Checked && intFindRow <= MaxSsRow - 1 && deltaLine <= 0.07)
                            {
                                mp_filt = true;
                                return;
                            }
                            else
                            {
                                mp_filt = false;
                            }
                        }
                        // A press on a marked sounding unmarks it and starts a mark drag. MouseUp
                        // then marks the sounding under the release point, so press, move and
                        // release together move a mark from one column to another.
                        if (zb[cur_ch, intFindRow] && !mp)
                        {
                            ml = true;
                            zb[cur_ch, intFindRow] = false;
                        }
                        else
                        {
                            ml = false;
                        }
                    }
                }
            }
        }

        private void picDataSelect_MouseUp(object sender, MouseEventArgs e)
        {
            if (ml)
            {
                // Re-marks the sounding at the release column, completing the move that MouseDown
                // started. A release past either end of the soundings marks the sounding at that end.
                int intSel1 = Convert.ToInt16(e.X / scaleX + HscrollValue);
                intSel1 = Math.Max(0, Math.Min(intSel1, MaxSsRow - 1));
                zb[cur_ch, intSel1] = true;
            }
            // All five flags are cleared so that later moves with no button held change nothing.
            // The repaint shows the values written during the drag.
            mh = false;
            mp = false;
            ml = false;
            mh_fit = false;
            mp_filt = false;
            picDataSelect.Invalidate();
        }

        private void picDataSelect_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the readouts for the cursor column on every move. While a drag flag is set, it
            // draws a preview straight onto the control and writes the cursor's value into the
            // grabbed array.
            Graphics g_1 = picDataSelect.CreateGraphics();
            // Unlike MouseDown, the scroll offset is added after the rounding. A column left of
            // the first sounding is clamped to index 0.
            int rawIntDataAcotherSide = Convert.ToInt16(e.X / scaleX) + HscrollValue;
            if (rawIntDataAcotherSide <= -1)
            {
                rawIntDataAcotherSide = 0;
            }

            // ---------- 以下是几个参数的实时显示：水深，_utc时间，日期
            if ((MaxSsRow > 0) && (rawIntDataAcotherSide <= MaxSsRow - 1))
            {
                // This is the inverse of the chart conversion: e.Y 120, scaleY 100, Vscale 2 and
                // VscrollValue 10 give a depth of 12.40.
                float targetAtPicture = e.Y / scaleY * Vscale + VscrollValue;
                lblDepthNowShow.Text = targetAtPicture.ToString("F2");
                System.DateTime rawTimeNow = Convert.ToDateTime("1990-01-01");
                // Channel 0 of SsTt holds seconds counted from 1990-01-01 00:00, so 86400 is shown
                // as 00:00:00 on 1990-1-2.
                System.DateTime fmtTimeNow = rawTimeNow.AddSeconds(SsTt[0, rawIntDataAcotherSide]);
                lblTimeNowShow.Text = fmtTimeNow.TimeOfDay.ToString();
                // The month and day are not zero-padded, so the second of January reads 1990-1-2.
                lblDateNowShow.Text = fmtTimeNow.Year + "-" + fmtTimeNow.Month + "-" + fmtTimeNow.Day;
            }
            else
            {
                lblDepthNowShow.Text = "";
                lblTimeNowShow.Text = "";
                lblDateNowShow.Text = "";
            }

            // These are the neighbour columns for the preview segments. At the first and last
            // sounding, the missing neighbour falls back to the column itself, so one segment has
            // zero length.
            int preIntDataAcotherSide = rawIntDataAcotherSide - 1;
            int sufIntDataAcotherSide = rawIntDataAcotherSide + 1;
            if (rawIntDataAcotherSide == 0)
            {
                preIntDataAcotherSide = rawIntDataAcotherSide;
            }
            if (rawIntDataAcotherSide == MaxSsRow - 1)
            {
                sufIntDataAcotherSide = rawIntDataAcotherSide;
            }

            // ---------- (灰线)设计吃水的曲线处理
            if (mh)
            {
                //寻找目标点的高度数据，从e.Y转换到屏幕坐标
                if (rawIntDataAcotherSide >= hh.Length) { g_1.Dispose(); return; }
                // This turns stored values into pixels, reversing the readout formula; surfaceH_Up
                // is subtracted because hh stores it added in.
                float target1H = (hh[rawIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//目标点指(intSsNM，hh(intSsNM))
                float preNeighbor1H = (hh[preIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//左边点指(intSsNM - 1，hh(intSsNM - 1))
                float sufNeighbor1H = (hh[sufIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//右边点指(intSsNM + 1，hh(intSsNM + 1))

                //屏幕上绘图erase，注意，要滚动上窗口的话，会出现痕迹残影，要每画一次重新绘图
                //  画新圆线的2个末端
                PointF from = new PointF();
                PointF to = new PointF();
                from.X = (rawIntDataAcotherSide - HscrollValue) * scaleX;
                from.Y = target1H;
                to.X = (preIntDataAcotherSide - HscrollValue) * scaleX;
                to.Y = preNeighbor1H;
                // Two blue segments join the grabbed column to its neighbours on the live control
                // Graphics. The Invalidate at the end repaints the chart, which wipes this preview
                // before the next move.
                g_1.DrawLine(Pens.Blue, from, to);
                to.X = (sufIntDataAcotherSide - HscrollValue) * scaleX;
                to.Y = sufNeighbor1H;
                g_1.DrawLine(Pens.Blue, from, to);
                // 只保留圆心，半径为myPointRad
                RectangleF myRec = new RectangleF(from.X - myPointRads / 2, from.Y - myPointRads / 2, myPointRads, myPointRads);
                // The preview uses the value stored before this move. The cursor's new value, with
                // surfaceH_Up added back, is written just below and appears on the repaint.
                g_1.DrawEllipse(Pens.Blue, myRec);

                //视频光标所在点被改变
                hh[rawIntDataAcotherSide] = e.Y / scaleY * Vscale + VscrollValue + surfaceH_Up;
            }

            // With no channel chosen, only the draft drag above can have run, so the Graphics is
            // released and the chart repainted without channel edits.
            if (cur_ch < 0)
            {//没有选择测深通道，则保留原值放弃处理代码
                g_1.Dispose();
                picDataSelect.Invalidate();
            }
            else
            {
                // ---------- 增加：(蓝线)拟合吃水的曲线处理
                if (mh_fit)
                {
                    //寻找目标点的高度数据，从e.Y转换到屏幕坐标
                    if (rawIntDataAcotherSide >= hh.Length) { g_1.Dispose(); return; }
                    // This does the same as the design-draft branch, but on the fitted copy hh_fit
                    // that the filter run produced.
                    float target1H = (hh_fit[rawIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//目标点指(intSsNM，hh(intSsNM))
                    float preNeighbor1H = (hh_fit[preIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//左边点指(intSsNM - 1，hh(intSsNM - 1))
                    float sufNeighbor1H = (hh_fit[sufIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//右边点指(intSsNM + 1，hh(intSsNM + 1))

                    //屏幕上绘图erase，注意，要滚动上窗口的话，会出现痕迹残影，要每画一次重新绘图
                    //  画新圆线的2个末端
                    PointF from = new PointF();
                    PointF to = new PointF();
                    from.X = (rawIntDataAcotherSide - HscrollValue) * scaleX;
                    from.Y = target1H;
                    to.X = (preIntDataAcotherSide - HscrollValue) * scaleX;
                    to.Y = preNeighbor1H;
                    g_1.DrawLine(Pens.Blue, from, to);
                    to.X = (sufIntDataAcotherSide - HscrollValue) * scaleX;
                    to.Y = sufNeighbor1H;
                    g_1.DrawLine(Pens.Blue, from, to);
                    // 只保留圆心，半径为myPointRad
                    RectangleF myRec = new RectangleF(from.X - myPointRads / 2, from.Y - myPointRads / 2, myPointRads, myPointRads);
                    g_1.DrawEllipse(Pens.Blue, myRec);

                    //视频光标所在点被改变
                    hh_fit[rawIntDataAcotherSide] = e.Y / scaleY * Vscale + VscrollValue + surfaceH_Up;
                }
                // ---------- (红线)原始测深数据的曲线处理
                if (mp)
                {
                    //寻找目标点的高度数据，从e.Y转换到屏幕坐标
                    float target2H = (SsS[cur_ch, rawIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//目标点指(intSsNM，hh(intSsNM))
                    // The preview subtracts surfaceH_Up here, but the stored raw depth below does
                    // not, which matches the raw-depth hit test in MouseDown.
                    float preNeighbor2H = (SsS[cur_ch, preIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//左边点指(intSsNM - 1，hh(intSsNM - 1))
                    float sufNeighbor2H = (SsS[cur_ch, sufIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//右边点指(intSsNM + 1，hh(intSsNM + 1))

                    //屏幕上绘图erase，注意，要滚动上窗口的话，会出现痕迹残影，要每画一次重新绘图
                    //  画新圆线的2个末端
                    PointF from = new PointF();
                    PointF to = new PointF();
                    from.X = (rawIntDataAcotherSide - HscrollValue) * scaleX;
                    from.Y = target2H;
                    to.X = (preIntDataAcotherSide - HscrollValue) * scaleX;
                    to.Y = preNeighbor2H;
                    g_1.DrawLine(Pens.Blue, from, to);
                    to.X = (sufIntDataAcotherSide - HscrollValue) * scaleX;
                    to.Y = sufNeighbor2H;
                    g_1.DrawLine(Pens.Blue, from, to);
                    // 只保留圆心，半径为myPointRad
                    RectangleF myRec = new RectangleF(from.X - myPointRads / 2, from.Y - myPointRads / 2, myPointRads, myPointRads);
                    g_1.DrawEllipse(Pens.Blue, myRec);

                    //视频光标所在点被改变
                    SsS[cur_ch, rawIntDataAcotherSide] = e.Y / scaleY * Vscale + VscrollValue;
                }
                // ---------- (蓝线)滤波数据的曲线处理
                if (mp_filt)
                {
                    //寻找目标点的高度数据，从e.Y转换到屏幕坐标
                    float target2H = (SsS_fit[cur_ch, rawIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//目标点指(intSsNM，hh(intSsNM))
                    float preNeighbor2H = (SsS_fit[cur_ch, preIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//左边点指(intSsNM - 1，hh(intSsNM - 1))
                    float sufNeighbor2H = (SsS_fit[cur_ch, sufIntDataAcotherSide] - VscrollValue - surfaceH_Up) / Vscale * scaleY;//右边点指(intSsNM + 1，hh(intSsNM + 1))

                    //屏幕上绘图erase，注意，要滚动上窗口的话，会出现痕迹残影，要每画一次重新绘图
                    //  画新圆线的2个末端
                    PointF from = new PointF();
                    PointF to = new PointF();
                    from.X = (rawIntDataAcotherSide - HscrollValue) * scaleX;
                    from.Y = target2H;
                    to.X = (preIntDataAcotherSide - HscrollValue) * scaleX;
                    to.Y = preNeighbor2H;
                    g_1.DrawLine(Pens.Blue, from, to);
                    to.X = (sufIntDataAcotherSide - HscrollValue) * scaleX;
                    to.Y = sufNeighbor2H;
                    g_1.DrawLine(Pens.Blue, from, to);
                    // 只保留圆心，半径为myPointRad
                    RectangleF myRec = new RectangleF(from.X - myPointRads / 2, from.Y - myPointRads / 2, myPointRads, myPointRads);
                    g_1.DrawEllipse(Pens.Blue, myRec);

                    //视频光标所在点被改变
                    SsS_fit[cur_ch, rawIntDataAcotherSide] = e.Y / scaleY * Vscale + VscrollValue;
                }
                // A mark drag draws a red marker at the cursor X through DrawSelLineMove. The mark
                // itself is placed on release.
                if (ml)
                {
                    DrawSelLineMove(g_1, e.X, Pens.Red);
                    picDataSelect.Invalidate();
                }
                g_1.Dispose();
                // This repaint runs after every channel branch, so the chart is redrawn on each
                // mouse move over it.
                picDataSelect.Invalidate();
            }
        }

        /// <summary>
        /// Runs the filter chosen in cboDatProcWay over the design draft and over every channel's
        /// depths, and stores the results in hh_fit and SsS_fit. Nothing happens when there are no
        /// soundings.
        /// </summary>
        private void btnAutoDataProc_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (MaxSsRow <= 0)
            {
                return;
            }

            // Index 0 asks for the median window size and index 1 for the weight string. Other
            // methods use fixed parameters. An empty answer, a window or weight that is not a whole
            // number, or a negative window cancels the whole run.
            switch (cboDatProcWay.SelectedIndex)
            {
                case 0:
                    {
                        string userInput = "";
                        short winSize;
                        userInput = Interaction.InputBox(DataProcessEnCHs.strwTaxisNumber, DataProcessEnCHs.strwFilterWindowsMax, "5");
                        if (userInput == "" || !short.TryParse(userInput, out winSize) || winSize < 0)
                        {
                            return;
                        }
                        else
                        {
                            // The accepted window size is kept in the form so that WaysToFitted
                            // can pass it to the median filter.
                            intMidfilterWinSize = winSize;
                        }
                        break;
                    }
                case 1:
                    {
                        strWeightAvePar = "";
                        strWeightAvePar = Interaction.InputBox(DataProcessEnCHs.strwWeight, DataProcessEnCHs.strwWeightValue, "1:10:20:10:1");
                        int weight;
                        // Every ':'-separated part must parse as an int: "1:10:20:10:1" passes,
                        // while "1::2" or "1:a" cancels. The checked string itself is what
                        // WeightedAverage later receives.
                        if (strWeightAvePar == "" || !Array.TrueForAll(strWeightAvePar.Split(':'), w => int.TryParse(w, out weight)))
                        {
                            return;
                        }
                        break;
                    }
            }
            
            // These buffers hold one channel at a time and are reused for each channel in the loop
            // below.
            float[] aryIn = new float[MaxSsRow];    // 输入序列
            float[] aryOut = new float[MaxSsRow];   // 输出序列
            string strFittedWay = cboDatProcWay.Text;
            // SsS_fit is passed with both dimensions of SsS so that each fitted value can be
            // stored under the same channel and sounding index.
            m_UT.ArrayResize(SsS_fit, SsS.GetLength(0), SsS.GetLength(1), ref SsS_fit);
            // hh is cut or zero-padded to MaxSsRow, so the draft lines up with the soundings;
            // after this, the MouseMove index checks against hh.Length and MaxSsRow agree.
            Array.Resize(ref hh, MaxSsRow);
            // A fresh hh_fit of MaxSsRow entries makes the fitted draft grabbable in MouseDown
            // once there are two or more soundings.
            hh_fit = new float[MaxSsRow];

            // 初值设计、TVG初值拟合
            WaysToFitted(hh, ref hh_fit, strFittedWay);

            // 分通道拟合曲线代码
            for (int ni = 0; ni <= chvNum - 1; ni++)
            {
                // Each channel row is copied into aryIn, fitted, and copied back into SsS_fit,
                // since the filters work on one-dimensional arrays.
                for (int mi = 0; mi <= MaxSsRow - 1; mi++)
                {
                    aryIn[mi] = SsS[ni, mi];	// 输入序列
                }
                WaysToFitted(aryIn, ref aryOut, strFittedWay);	    // 每个通道的拟合值
                for (int mi = 0; mi <= MaxSsRow - 1; mi++)
                {
                    SsS_fit[ni, mi] = aryOut[mi];	// 存储每个通道的拟合值
                }
            }

            // ---------- 刷新显示
            picDataSelect.Invalidate();
        }
        // ---------- 滤波
        private void WaysToFitted(float[] arrInput, ref float[] arrOutput, string fitWay)
        {
            // The combo text picks the routine, and the Chinese and English labels lead to the
            // same three filters. "Average" calls the median filter, and both weighted entries use
            // the weight string from the click handler.
            switch (fitWay)
            {
                case "中值滤波法":
                    {
                        CurveFit.midfilter(arrInput, intMidfilterWinSize, 99, ref arrOutput);	// 滤波
                        break;
                    }
                case "加权平均法":
                    {
                        CurveFit.WeightedAverage(arrInput, strWeightAvePar, ref arrOutput);	// 滤波
                        break;
                    }
                case "统计学方法":
                    {
                        // The statistical filter always receives 5 and 1.7, whatever was entered
                        // in the prompts.
                        CurveFit.StatisticMethod(arrInput, 5, 1.7f, ref arrOutput);	// 滤波
                        break;
                    }
                // 英文的代码
                case "Average":
                    {
                        CurveFit.midfilter(arrInput, intMidfilterWinSize, 99, ref arrOutput);	// 滤波
                        break;
                    }
                case "Weighted Average":
                    {
                        CurveFit.WeightedAverage(arrInput, strWeightAvePar, ref arrOutput);	// 滤波
                        break;
                    }
                case "Statistic":
                    {
                        CurveFit.StatisticMethod(arrInput, 5, 1.7f, ref arrOutput);	// 滤波
                        break;
                    }
                default:
                    {
                        // An unknown method name only shows a message; arrOutput keeps whatever it
                        // held, so the caller stores those values unchanged.
                        MessageBox.Show(DataProcessEnCHs.strMsgNoAvailableProcessingMethod);
                        break;
                    }
            }
        }

        /// <summary>
        /// For each channel, marks only the soundings whose SsName value is greater than the
        /// previous one. For 3, 3, 4, 4, 5 the marks are set, clear, set, clear, set. The first
        /// sounding is always marked.
        /// </summary>
        private void btnGpsOnly_Click(object sender, EventArgs e)
        {
            int intm4, intm5;
            for (intm4 = 0; intm4 <= chvNum - 1; intm4++)
            {
                zb[intm4, 0] = true;
                for (intm5 = 1; intm5 <= MaxSsRow - 1; intm5++)		// 总回波数
                {
                    // GPS 与深度的时间序列对比：
                    if (SsName[intm4, intm5] > SsName[intm4, intm5 - 1])
                    {
                        zb[intm4, intm5] = true;
                    }
                    else
                    {
                        zb[intm4, intm5] = false;
                    }
                }
                // The last sounding is marked even when its SsName value did not increase.
                zb[intm4, MaxSsRow - 1] = true;			// 总回波数，尾部获取
            }
            picDataSelect.Invalidate();
        }

        private void btnSsDistanSel_Click(object sender, EventArgs e)
        {
            // The interval text box is read into the shared field g_fltSsSelInterval, which
            // SelectSsByDistance can use.
            g_fltSsSelInterval = System.Convert.ToSingle(txtDSelInterval.Text);
            // The search starts at the first sounding visible in the chart.
            int i1filterStart = HscrollValue;    // 默认从第一个波束开始筛选
            for (int ni = 0; ni <= chvNum - 1; ni++)
            {
                if (chon[ni] == true)
                {
                    // For the first channel that is switched on, the start moves right to its
                    // first marked sounding. Channels after it are not checked.
                    while (!zb[ni, i1filterStart])
                    {
                        if (i1filterStart >= MaxSsRow) break;
                        i1filterStart++;
                    }
                    break;
                }
            }
            // The distance selection starts from that marked sounding.
            SelectSsByDistance(i1filterStart);
            picDataSelect.Invalidate();
        }

        // 动态切换潮位站数据
        private void btnNewWaveStat_Click(object sender, EventArgs e)
        {
            // Prepares an empty tide file for a new station: it sets the path and clears the grid,
            // but writes nothing to disk here.
            string userSetFileName = "";
            userSetFileName = Interaction.InputBox(DataProcessEnCHs.strwNewStatNamePrompt, DataProcessEnCHs.strwNewStatNameTitle, "tideStations01", -1, -1);
            // An empty answer (the prompt cancelled) leaves the page as it was.
            if (userSetFileName == "")
            {
                return;
            }

            // The loop stops one short of Rows.Count and leaves out the grid's last row, as every
            // station-grid loop in this file does. A name that matches an existing station stops
            // the action.
            for (int i = 0; i <= dgrdTideStations.Rows.Count - 2; i++)
            {
                if (userSetFileName == dgrdTideStations[0, i].Value.ToString())
                {
                    MessageBox.Show(DataProcessEnCHs.strwMsgboxSameTideName);
                    return;
                }
            }

            // The file goes in the project root as the entered name plus ".cxx", and this path
            // becomes the current tide file for later adds and saves.
            m_pathTideNow = m_ProjPathRoot + userSetFileName + ".cxx";
            lblWaveNowPath.Text = DataProcessEnCHs.strwTidalStationPath04 + m_pathTideNow;
            dgrdWaveView.Rows.Clear();
            btnWaveAddOneDay.Enabled = true;
            btnNewWaveSave.Enabled = true;
        }

        private void btnOpenWaveFile_Click(object sender, EventArgs e)
        {
            // A cancelled dialog, or a file outside the project root, clears the current tide
            // path, so no later save targets it.
            if (m_UT.openDialog(DataProcessEnCHs.strwOpDialogCxx_Title02, DataProcessEnCHs.strwOpDialogCxx_Filter02, ref m_pathTideNow) == false)
            {
                m_pathTideNow = "";
                return;
            }
            if (IsPathRootEqualToProjRoot(m_ProjPathRoot, m_pathTideNow) == false)
            {
                MessageBox.Show(DataProcessEnCHs.strwMsgDirectoryDif);
                m_pathTideNow = "";
                return;
            }

            // The array is passed by ref and may be replaced by the reader. The loop below uses
            // its final length.
            cxxFileFormat[] arrCxxFile = new cxxFileFormat[99];
            ReadCxxToArr(m_pathTideNow, ref arrCxxFile);
            int indArr = 0;

            dgrdWaveView.Rows.Clear();
            // 转换格式：Date、HH:mm、123.55
            for (indArr = 0; indArr <= arrCxxFile.Length - 1; indArr++)
            {
                // 转记录1：时、分
                string rawStrTimeString = ""; 
                DateTime rawWaveTime = new DateTime();
                rawWaveTime = Convert.ToDateTime(arrCxxFile[indArr].WaveTime);
                // Only hour and minute are kept, so a record time of 08:05:30 becomes "08:05".
                rawStrTimeString = rawWaveTime.ToString("HH") + ":" + rawWaveTime.ToString("mm");
                // 转记录3：cm
                float rawCmFloat = 0;
                rawCmFloat = Convert.ToSingle(arrCxxFile[indArr].WaveCM);
                // The tide value is shown with two decimals: 123.456 becomes "123.46".
                string rawStrCmString = rawCmFloat.ToString("F2");

                // 动态增加记录
                dgrdWaveView.Rows.Add(new object[] { arrCxxFile[indArr].WaveDate,   // UTC 的日期
                                                     rawStrTimeString,              // UTC 的时间
                                                     rawStrCmString });             // 潮位值
            }
            string outputFileName = Path.GetFileName(m_pathTideNow);
            lblWaveNowPath.Text = DataProcessEnCHs.strwTidalStationPath04 + m_pathTideNow;
            btnWaveAddOneDay.Enabled = true;
            btnNewWaveSave.Enabled = true;
        }
        #region MyRegion
        // 潮位改正界面配置：采用的是“格网验潮”还是采用“单站假定”法
        private void btnTidePan_Click(object sender, EventArgs e)
        {
            // In pan mode, left drags move the map and a right click leaves the mode. Turning it
            // on also ends any pending vertex edit.
            blnTidePan = true;
            picTideCorr.Cursor = Cursors.Hand;
            btnTidePan.Enabled = false;
            if (blnTidePolyEditClick)
            {
                blnTidePolyEditClick = false;
            }
        }
        private void picTideCorr_MouseMove(object sender, MouseEventArgs e)
        {
            double targetX = 0.0, targetY = 0.0, c1 = 0.0;
            // Converts pixels to map coordinates: the pan offset is removed, the result is divided
            // by the scale, YW and XS shift it, and then the axes swap, with X taking the negated
            // vertical value. With e.X 110, e.Y 60, pan 10,10, scale 0.5, YW 1000 and XS -3000,
            // the readout is X -3100, Y 1200.
            targetX = (e.X - TidePanX) / TideScaleXY;
            targetY = (e.Y - TidePanY) / TideScaleXY;
            targetX = targetX + SPar.YW;
            targetY = targetY - SPar.XS;
            c1 = targetY;
            targetY = targetX;
            targetX = -c1;
            txtTideX.Text = targetX.ToString("F0");
            txtTideY.Text = targetY.ToString("F0");
        }
        private void picTideCorr_MouseDown(object sender, MouseEventArgs e)
        {
            if (blnTidePan)
            {
                // The press point is stored so that MouseUp can add the whole drag to the pan
                // offset at once.
                TidePanXstart = e.X;
                TidePanYstart = e.Y;
                picTideCorr.ContextMenuStrip = null;
            }
            else
            {
                // The tide menu is attached only outside pan mode, so a right click that ends
                // panning opens no menu.
                picTideCorr.ContextMenuStrip = mnuWaveInputDxf; //可以暂时挂载一个右击菜单：专用于潮位改正功能
            }

            // 检查触边情况
            if (blnTidePolyEditClick && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                double targetX = 0.0, targetY = 0.0, c1 = 0.0;
                targetX = (e.X - TidePanX) / TideScaleXY;
                targetY = (e.Y - TidePanY) / TideScaleXY;
                targetX = targetX + SPar.YW;
                targetY = targetY - SPar.XS;
                c1 = targetY;
                targetY = targetX;
                targetX = -c1;
                // Areas are numbered from 1 and vertices from 0 to n. The first vertex found
                // within 5 screen pixels in both axes is grabbed for MouseUp to move.
                for (int i4 = 1; i4 <= abcImax; i4++)
                {
                    for(int j4 = 0;j4 <= ab[i4].n;j4++)
                    {
                        // The map distance is multiplied by the scale to give pixels: at scale
                        // 0.01, a vertex 300 map units away is 3 pixels off, which counts as a
                        // hit.
                        double deltaX1 = TideScaleXY * Math.Abs(ab[i4].X[j4] - targetX);
                        double deltaX2 = TideScaleXY * Math.Abs(ab[i4].y[j4] - targetY);
                        if (deltaX1 <= 5 && deltaX2 <= 5)//当视野大小改变的时候，这个值也要变化
                        {
                            blnTidePolyPan = true;
                            abIpolyEdit = i4;
                            abJPolyXY = j4;
                            return;
                        }
                    }
                }
            }
        }
        private void picTideCorr_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (blnTidePan && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The drag distance in pixels is added to the offset, so the map follows the
                // pointer; the map is repainted only on release, not during the drag.
                TidePanX = TidePanX + (e.X - TidePanXstart);
                TidePanY = TidePanY + (e.Y - TidePanYstart);
                picTideCorr.Invalidate();
            }
            if (blnTidePan && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right release leaves pan mode and restores the button and the cross cursor.
                blnTidePan = false;
                btnTidePan.Enabled = true;
                picTideCorr.Cursor = Cursors.Cross;
            }

            if (blnTidePolyPan && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                double targetX = 0.0, targetY = 0.0, c1 = 0.0;
                targetX = (e.X - TidePanX) / TideScaleXY;
                targetY = (e.Y - TidePanY) / TideScaleXY;
                targetX = targetX + SPar.YW;
                targetY = targetY - SPar.XS;
                c1 = targetY;
                targetY = targetX;
                targetX = -c1;

                // The dropped vertex takes the release point's map coordinates. Edit mode then
                // ends, so each further vertex move needs edit mode turned on again.
                ab[abIpolyEdit].X[abJPolyXY] = targetX;
                ab[abIpolyEdit].y[abJPolyXY] = targetY;
                blnTidePolyEditClick = false;
                blnTidePolyPan = false;
                picTideCorr.Cursor = Cursors.Cross;
                picTideCorr.Invalidate();
            }

        }
        private void picTideCorr_Paint(object sender, PaintEventArgs e)
        {
            // ----- 初步检查绘制的值
            if (SPar.a == 0)
            {
                // Nothing is drawn while SPar.a is zero.
                return;
            }
            // Outside the range from 9.8e-6 to 100000, the zoom button that would go further is
            // disabled and the map is not drawn; inside it, both buttons are enabled again.
            if (TideScaleXY <= 9.8e-6) //画布缩小到极限，不再提供动态调整图片大小的选项，但保留提供动态移动图片的选项
            {
                btnTideZoomOut.Enabled = false;
                picTideCorr.Invalidate();
                return;
            }
            btnTideZoomOut.Enabled = true;
            if (TideScaleXY >= 100000) //画布放大到极限，不再提供动态调整图片大小的选项，但保留提供动态移动图片的选项
            {
                btnTideZoomIn.Enabled = false;
                picTideCorr.Invalidate();
                return;
            }
            btnTideZoomIn.Enabled = true;

            // ---------- 潮位仪站位框架绘制
            e.Graphics.TranslateTransform(TidePanX, TidePanY);		// 平移
            // Translating before scaling maps a point p to p times TideScaleXY plus the pan
            // offset, which is the exact inverse of the mouse conversion. Sizes meant to stay
            // fixed on screen are therefore divided by the scale.
            e.Graphics.ScaleTransform(TideScaleXY, TideScaleXY);		// 按原点缩放

            // ---------- 画图框
            DrawMapFrame(e.Graphics, SPar.XS, SPar.YW, (float)SPar.tw, (float)SPar.th);

            Font myFont = new System.Drawing.Font("Arial", 20);
            System.Drawing.SolidBrush myBrush = new System.Drawing.SolidBrush(Color.Black);

            // ---------- 画潮位仪点和名称。StartPointValue = 1，每经过一点的时候显示一个数字 1,2, 3, ...
            for (int intHereTidStationNM = 1; intHereTidStationNM <= cxxNoMax; intHereTidStationNM++)
            {
                // 1. 横纵坐标的转换
                // 字的位置
                float textX = xSubtractWS(cxno[intHereTidStationNM].y);
                // The station's y gives the horizontal position and its negated X the vertical,
                // the same swap that the mouse conversion undoes.
                float textY = ySubtractWS(-cxno[intHereTidStationNM].X);
                
                // 2. 站位表图表中的转换
                // 图案的放置、字的放置
                PointF myDataPoint = new PointF();
                float myPointRad = 0;
                // Dividing by the scale keeps the station circle myPointRads pixels wide at any
                // zoom.
                myPointRad = (float)(myPointRads / TideScaleXY);
                myDataPoint.X = xSubtractWS(cxno[intHereTidStationNM].y);
                myDataPoint.Y = ySubtractWS(-cxno[intHereTidStationNM].X);
                RectangleF myRec = new RectangleF(myDataPoint.X - myPointRad / 2, myDataPoint.Y - myPointRad / 2, myPointRad, myPointRad);
                e.Graphics.DrawEllipse(System.Drawing.Pens.Black, myRec);

                // 3. 图像上显示站位对应的字号
                myFont.Dispose();
                myBrush.Dispose();
                // The label font is 20 divided by the scale, so it stays 20 points on screen; it
                // shows the station's 1-based index, not its name.
                myFont = new System.Drawing.Font("Arial", (float)(20.0 / TideScaleXY));
                myBrush = new System.Drawing.SolidBrush(Color.Black);
                e.Graphics.DrawString(intHereTidStationNM.ToString(), myFont, myBrush, textX, textY);
            }

            // 另：地图上添加文字
            Pen myPen = new Pen(Color.Blue);    // 画笔
            // ---------- 显示文字
            if (m_shapes.Count >= 1)
            {
                float gTextX = 0.0f;//存储文字左边坐标的十字
                float gTextY = 0.0f;//存储文字上边坐标的十字
                float gLineX1 = 0.0f;//存储线左边坐标的十字, 开始端点
                float gLineY1 = 0.0f;//存储线左边坐标的十字, 开始端点
                float gLineX2 = 0.0f;//存储线左边坐标的十字, 结束端点
                float gLineY2 = 0.0f;//存储线左边坐标的十字, 结束端点
                for (int i = 0; i < m_shapes.Count; i++)
                {
                    if (m_shapes[i] is EvroriaGrapText)
                    {
                        // Text shapes are drawn at their east and north position with the same
                        // axis swap, in their own colour, at 10 points on screen.
                        myFont.Dispose();
                        myFont = new System.Drawing.Font("宋体", (float)(10.0 / TideScaleXY));
                        gTextX = xSubtractWS((m_shapes[i] as EvroriaGrapText).m_posText.east);//图框之外辅助点
                        gTextY = ySubtractWS(-(m_shapes[i] as EvroriaGrapText).m_posText.north);//图框之外辅助点
                        myBrush.Color = (m_shapes[i] as EvroriaGrapText).m_color;
                        e.Graphics.DrawString((m_shapes[i] as EvroriaGrapText).m_content, myFont, myBrush, gTextX, gTextY);
                    }
                    else if (m_shapes[i] is EvroriaGrapLine)
                    {
                        myPen.Color = (m_shapes[i] as EvroriaGrapLine).m_color;
                        // A line shape joins each pair of consecutive points, so a shape with k
                        // points gives k - 1 segments.
                        for (int j = 0; j < (m_shapes[i] as EvroriaGrapLine).m_line.Count - 1; j++)
                        {
                            gLineX1 = xSubtractWS((m_shapes[i] as EvroriaGrapLine).m_line[j].east);//图框之外辅助点
                            gLineY1 = ySubtractWS(-(m_shapes[i] as EvroriaGrapLine).m_line[j].north);//图框之外辅助点
                            gLineX2 = xSubtractWS((m_shapes[i] as EvroriaGrapLine).m_line[j + 1].east);//图框之外辅助点
                            gLineY2 = ySubtractWS(-(m_shapes[i] as EvroriaGrapLine).m_line[j + 1].north);//图框之外辅助点
                            e.Graphics.DrawLine(myPen, gLineX1, gLineY1, gLineX2, gLineY2);
                        }
                    }
                }
            }
            myPen.Dispose();

            // ---------- 地图上添加所有的区域多边形的曲线显示
            for (int ni = 1; ni <= abcImax; ni++)
            {
                // Every area is drawn in blue first, then the current area ic again in red, so
                // that it shows on top.
                DrawAbc(System.Drawing.Pens.Blue, ni, e.Graphics);
            }

            // ---------- 地图上添加当前修改（选择）的区域多边形 
            DrawAbc(System.Drawing.Pens.Red, ic, e.Graphics);

            myFont.Dispose();
            myBrush.Dispose();
        }

        // 按钮：确定区域
        private void btnTideAreaOK_Click(object sender, EventArgs e)
        {
            // An area whose first vertex has X or y equal to zero blocks the save, which catches
            // areas added but never given points.
            int inta = 1;
            for (; inta <= abcImax; inta++)
            {
                if (ab[inta].X[0] == 0 | ab[inta].y[0] == 0)
                {
                    MessageBox.Show(DataProcessEnCHs.strwMsgRegionIXY);
                    return;
                }
            }
            string strPathPolyXY = m_ProjPathRoot + "TidePolyXY.txt";
            // Any existing TidePolyXY.txt is sent to the recycle bin through
            // MoveFilesToRecycleBin, then rewritten in the system default encoding.
            MoveFilesToRecycleBin(strPathPolyXY);
            StreamWriter myPolyFile = new StreamWriter(strPathPolyXY, false, System.Text.Encoding.Default);
            for(inta = 1;inta <= abcImax;inta++)
            {
                string readFromLine1 = DataProcessEnCHs.strwTideRegionNum + inta + ": " + DataProcessEnCHs.strwTideRegionFileHeader;
                myPolyFile.WriteLine(readFromLine1);
                // For each area the file holds a header line, then "m,a,b,c,n", then n + 1
                // coordinate lines.
                string readFromLine2 = ab[inta].m + "," + ab[inta].a + "," + ab[inta].b + "," + ab[inta].c + "," + ab[inta].n;
                myPolyFile.WriteLine(readFromLine2);
                for (int intb = 0; intb <= ab[inta].n; intb++)
                {
                    double targetXiY = ab[inta].X[intb];
                    // Each vertex line has three decimals: 123.4 and 567 are written as "123.400,
                    // 567.000".
                    string readFromLine3 = targetXiY.ToString("F3") + ", " + ab[inta].y[intb].ToString("F3");
                    myPolyFile.WriteLine(readFromLine3);
                }
            }
            myPolyFile.Close();
            MessageBox.Show(DataProcessEnCHs.strwTideRegionSaveAsPath + strPathPolyXY);
        }

        // 按钮：编辑区域
        private void btnTideDrawPoly_Click(object sender, EventArgs e)
        {
            frmCoordForTide myfrm;
            myfrm = new frmCoordForTide(m_ProjPathRoot);
            if (myfrm.ShowDialog() == DialogResult.OK)
            {
                // On OK, the points from the dialog replace the current area's vertices; n becomes
                // the last index, so 4 points give n 3.
                int intTidePortNumber = myfrm.arrPtForTideArea.Length;    //XY,数组长度
                System.Drawing.PointF[] caseTide_1 = myfrm.arrPtForTideArea;
                ab[ic].n = intTidePortNumber - 1;
                for (int intD = 0; intD <= intTidePortNumber - 1; intD++)
                {
                    ab[ic].X[intD] = caseTide_1[intD].X;
                    ab[ic].y[intD] = caseTide_1[intD].Y;
                }
                picTideCorr.Invalidate();
            }
        }

        private void btnTideZoomOut_Click(object sender, EventArgs e)
        {
            // Halving the scale and moving the pan halfway toward the control's centre keeps the
            // map point at the centre in place, since (c - pan) / 2 + (c + pan) / 2 = c.
            TideScaleXY = TideScaleXY / 2;
            TidePanX = (picTideCorr.Width / 2 + TidePanX) / 2;
            TidePanY = (picTideCorr.Height / 2 + TidePanY) / 2;
            picTideCorr.Invalidate();
        }
        private void btnTideZoomIn_Click(object sender, System.EventArgs e)
        {
            // Doubling the scale with pan' = 2 * pan - c keeps the centre point fixed: a 400-pixel
            // width and pan 100 give pan 0.
            TideScaleXY = TideScaleXY * 2;
            TidePanX = 2 * TidePanX - picTideCorr.Width / 2;
            TidePanY = 2 * TidePanY - picTideCorr.Height / 2;
            picTideCorr.Invalidate();
        }

        // cbo: 
        private void cboTideCombin1_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Station choices are 1-based like cxno, so the first item in the list is station 1.
            ab[ic].a = cboTideCombin1.SelectedIndex + 1;
            picTideCorr.Invalidate();
        }
        private void cboTideCombin2_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ab[ic].b = cboTideCombin2.SelectedIndex + 1;
            picTideCorr.Invalidate();
        }
        private void cboTideCombin3_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            ab[ic].c = cboTideCombin3.SelectedIndex + 1;
            picTideCorr.Invalidate();
        }

        // 保存潮位站
        private void btnTideStatNXYSave_Click(object sender, EventArgs e)
        {
            // A grid holding only its last row is treated as having no stations. Both files are
            // sent to the recycle bin, the area and station arrays are recreated empty, and the
            // tide index is reloaded.
            if (dgrdTideStations.Rows.Count <= 1)
            {
                MoveFilesToRecycleBin(m_ProjPathRoot + "TideStasXYPath.txt");
                MoveFilesToRecycleBin(m_ProjPathRoot + "TidePolyXY.txt");
                ab = new abcset[31];
                cxno = new cxxnodat[21];
                cxxNoMax = 0;
                picTideCorr.Invalidate();
                LoadTideIndex(true);
            }
            else
            {
                // 检查
                for (int i = 0; i <= dgrdTideStations.Rows.Count - 2; i++)
                {
                    // Every station row needs a name and both coordinates, or nothing is saved.
                    if (dgrdTideStations[0, i].Value == null ||
                        dgrdTideStations[1, i].Value == null ||
                        dgrdTideStations[2, i].Value == null ||
                        dgrdTideStations[0, i].Value.ToString() == "" ||
                        dgrdTideStations[1, i].Value.ToString() == "" ||
                        dgrdTideStations[2, i].Value.ToString() == "")
                    {
                        MessageBox.Show(DataProcessEnCHs.strwMsgCxxXYDataNull);
                        return;
                    }
                }

                // 开始保存潮位站
                cxno = new cxxnodat[21];
                for (int i = 0; i <= dgrdTideStations.Rows.Count - 2; i++)
                {
                    // Grid row i becomes station i + 1, since index 0 of cxno is not used. The
                    // station file path is the project root plus the name.
                    cxno[i + 1].nam = dgrdTideStations[0, i].Value.ToString();
                    cxno[i + 1].X = System.Convert.ToDouble(dgrdTideStations[1, i].Value);
                    cxno[i + 1].y = System.Convert.ToDouble(dgrdTideStations[2, i].Value);
                    // 潮位文件的完整路径
                    cxno[i + 1].fnam = m_ProjPathRoot + cxno[i + 1].nam;
                }
                // The station count is the number of grid rows minus the last row.
                cxxNoMax = dgrdTideStations.Rows.Count - 1;

                cxnoToFile_TideStasXYPath();
                MessageBox.Show(DataProcessEnCHs.strwMultiTidalFilesSave + m_ProjPathRoot + "TideStasXYPath.txt");

                // After writing, the stations are read back from the file and the grid, the three
                // station combos and the area panel are refilled from them.
                readTideStasXYPath(m_ProjPathRoot + "TideStasXYPath.txt");
                cxnoToDgrd();
                dgrdTideNameTo3Comboxs();
                FreshWaveCorr();
                picTideCorr.Invalidate();
            }
        }
        
        // 按钮：增添、删除区域
        private void btnTideAreaAdd_Click(object sender, System.EventArgs e)
		{
			// Up to 30 areas are allowed; a further add leaves the count at 30 and changes nothing
			// else.
			abcImax++;
            if (abcImax > 30) { this.abcImax = 30; return; }
            HBarTideArea.Maximum = abcImax;
            // Setting Value also raises HBarTideArea_ValueChanged, which makes the new area
            // current and repaints.
            HBarTideArea.Value = abcImax;
            ic = abcImax;
            FreshWaveCorr();

            // 初始化区域
            for (int i = 0; i <= ab[i].X.Length - 1; i++)
            {
                // The new area starts with every vertex at zero, so btnTideAreaOK_Click refuses to
                // save until its points are set.
                ab[ic].X[i] = 0.0f;
                ab[ic].y[i] = 0.0f;
            }
            // 绘图
            picTideCorr.Invalidate();
		}
		private void btnTideAreaDel_Click(object sender, System.EventArgs e)
		{
            // 循环(当前区域开始 -> 最后1个区域)：当前照区号顺延
            for (int i = ic; i <= abcImax - 1; i++)
            {
                // Each area after the current one moves down one slot, overwriting the deleted
                // area. Vertex slots 0 to 10 are copied.
                ab[i].m = ab[i + 1].m;
                ab[i].n = ab[i + 1].n;
                ab[i].a = ab[i + 1].a;
                ab[i].b = ab[i + 1].b;
                ab[i].c = ab[i + 1].c;
                for (int j = 0; j <= 10; j++)
                {
                    ab[i].X[j] = ab[i + 1].X[j];
                    ab[i].y[j] = ab[i + 1].y[j];
                }
            }

            // 检查总区域个数有没有小于1：若有则把总区域个数改成1
            abcImax = abcImax - 1;
            // The count never drops below 1, so deleting the only area leaves one area.
            if (abcImax < 1)
            {
                abcImax = 1;
            }

            // 潮区个数的上限赋值；刷新潮区显示框；绘图
            HBarTideArea.Maximum = abcImax;
            FreshWaveCorr();
            picTideCorr.Invalidate();
        }
		private void HBarTideArea_ValueChanged(object sender, System.EventArgs e)
		{
            // The scroll bar value is the 1-based number of the area being edited.
            ic = HBarTideArea.Value;
            FreshWaveCorr();
            picTideCorr.Invalidate();
		}
		private void radTideCorr1stat_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radTideCorr1stat.Checked == true)
			{
				// Correction mode 1 uses one station, and the first station in the list is
				// selected for it.
				ab[ic].m = 1;
				if (cboTideCombin1.Items.Count >= 1)
                {
					cboTideCombin1.SelectedIndex = 0;
				}
				FreshWaveCorr();
				picTideCorr.Invalidate();
			}
		}
		private void radTideCorr2stat_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radTideCorr2stat.Checked == true)
			{
				// Switching to mode 2 from another mode resets both station choices, while
				// choosing mode 2 again keeps them. The first two stations are then selected.
				if (ab[ic].m != 2) { ab[ic].a = 0; ab[ic].b = 0; }
				ab[ic].m = 2;
				if (cboTideCombin1.Items.Count >= 1)
                {
					cboTideCombin1.SelectedIndex = 0;
				}
				if (cboTideCombin1.Items.Count >= 2)
                {
					cboTideCombin2.SelectedIndex = 1;
				}
				FreshWaveCorr();
				picTideCorr.Invalidate();
			}
		}
        #endregion
    }
}
