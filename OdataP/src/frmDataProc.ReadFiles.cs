/*
 * Reads sounder (ss) files, the comma-separated point (dat) file and the speed, sound-speed and
 * system correction files into arrays, a list or text boxes of the form, and writes edited grid
 * rows back into arrays and files. Each of the three sounder file readers first calls
 * GetSsVersion, which sets the form's SounderType and reports the version, channel count,
 * coordinate kind and whether an H field is present; fltVersion and SounderType then decide
 * whether a header line is skipped and how lines are grouped into points or rows. The sounder
 * readers share form state: depthMax holds the largest depth seen, strMultiSsHead holds the
 * skipped header, and per-channel arrays such as SsName, SsTt and SsB are filled row by row.
 * Arrays filled from text files grow in steps while reading and are cut to the number of lines
 * read at the end. A correction file that does not exist is first written with default rows of
 * zero correction, then loaded into its grid or text boxes.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;


namespace OdataP
{
    public partial class frmDataProc : Form
    {
        /// <summary>
        /// 读取声纳文件值写入ArrayList中，(仿照ReadAml)-------已检查
        /// </summary> 
        /// <param name="PathSs"></param>声纳数据文件的路劲
        /// <param name="alSsOutput"></param> 返回的ArrayList
        private void readSsFile(string PathSs, ref ArrayList alSsOutput)
        {
            // j counts the lines in a row under the same point number that type 3 has marked new;
            // k counts every line read, so k == 0 marks the first depth.
            int j = 0;//次序内
            int k = 0;//次序间
            // NLastO starts at -999, so the first line never matches a previous point number and
            // is always marked new.
            int NLastO = -999;//上一行数据点名, 为了区分ss单双通道
            SsFileFormat myFormat = new SsFileFormat();

            //AML声纳双通道为输出的高频和低频（高频行和低频行呈相间出现，其中第奇行为高频，第偶行为低频）
            float fltVersion = 0;
            int curCHvNum = -1;
            int curBLorXY = -1;
            int rtkH = -1;
            // GetSsVersion has to run before this reader opens the file, because it sets
            // SounderType, which the header skip and the isNewDat rules below depend on; its
            // channel, position and rtkH results are not used here.
            GetSsVersion(PathSs, ref fltVersion, ref curCHvNum, ref curBLorXY, ref rtkH);//得到srd版的声纳数据的版本和信道个数  
            using (StreamReader srSource = new StreamReader(File.OpenRead(PathSs), Encoding.Default))
            {
                try
                {
                    string LineSs = "";
                    // A header line is present for versions above 5, which includes the 991 and
                    // 992 codes from the Version headers, and for multichannel type 3; version 4
                    // files begin with data, so nothing is skipped for them.
                    if ((fltVersion > 5)||(SounderType == 3))
                    {
                        strMultiSsHead = srSource.ReadLine(); //读老版本ss文件第一行
                    }
                    else
                    {
                        strMultiSsHead = "";
                    }

                    LineSs = srSource.ReadLine();
                    while (LineSs != null) // 对读出的每行声纳数据进行操作
                    {
                        //读每个点的编号、时间、B（纬度）、L(经度）、深度S(改正前悬空高）,可能没有H(轨道高度),可能没有Err,可能没有Z
                         String pattnSs = "N(?<Name1>\\d+)D(?<date>(?:0?[1-9]|1[012])\\-(?:[012]?\\d|3[01])\\-\\d{4})T(?<time>\\d{2}:\\d{2}:\\d{2})B(?<lat>\\d+)L(?<lot>\\d+)S(?<depth>\\d+(?:\\.\\d+)?)E(?<err>\\d+)H(?<surfaceH>\\s?((\\d+)?\\.?\\d+)?)(Z(?<LowS>\\s?(\\d+)?\\.?\\d+))?(ID(?<chvNum>\\d{1,2}))?";
                        
                        // The pattern needs N, a month-day-year date, an hh:mm:ss time,
                        // whole-number B and L, a depth S with optional decimals, a whole-number E
                        // and an H whose value may be empty; Z and ID are optional. Lines with X
                        // and Y in place of B and L do not match. The match is not anchored, so
                        // text before N is ignored.
                        Match lineFlagSs = Regex.Match(LineSs, pattnSs);// 读声纳数据文件的每一行

                        if (lineFlagSs.Success)
                        {
                            // A new object is created for each line, so every entry added to
                            // alSsOutput is a separate record.
                            myFormat = new SsFileFormat();
                            myFormat.N = Convert.ToInt32(lineFlagSs.Groups["Name1"].ToString());
                            myFormat.date = lineFlagSs.Groups["date"].ToString();
                            myFormat.time = lineFlagSs.Groups["time"].ToString();
                            myFormat.north = Convert.ToDouble(lineFlagSs.Groups["lat"].ToString());
                            myFormat.east = Convert.ToDouble(lineFlagSs.Groups["lot"].ToString());
                            myFormat.S = Convert.ToSingle(lineFlagSs.Groups["depth"].ToString());
                            myFormat.Err = Convert.ToInt32(lineFlagSs.Groups["err"].ToString());
                            // An empty optional group leaves surfaceH, LowFreqS or chvNum at the
                            // value a new SsFileFormat starts with.
                            if (lineFlagSs.Groups["surfaceH"].ToString() != "")
                            {
                                myFormat.surfaceH = Convert.ToSingle(lineFlagSs.Groups["surfaceH"].ToString());
                            }
                            if (lineFlagSs.Groups["LowS"].ToString() != "")
                            {
                                myFormat.LowFreqS = Convert.ToSingle(lineFlagSs.Groups["LowS"].ToString());
                            }
                            if (lineFlagSs.Groups["chvNum"].ToString() != "")
                            {
                                myFormat.chvNum = Convert.ToInt16(lineFlagSs.Groups["chvNum"].ToString());
                            }


                            // For types 1 and 2 only the first line of a point number is marked
                            // new, so a dual-channel low-frequency line under the same N is marked
                            // false: N 7, 7, 8 gives true, false, true.
                            if ((SounderType == 1)||(SounderType ==2))
                           {
                                if (myFormat.N != NLastO)//这样针对低频的来判断
                                {
                                   myFormat.isNewDat = true;
                                }
                                else
                                {
                                   myFormat.isNewDat = false;
                                }
                            }
                            else if (SounderType == 3)
                            {
                                // For type 3 the first SoundMulRoadCount lines of each point
                                // number are marked new and any further ones false. With
                                // SoundMulRoadCount 3 and four lines of N 5: the first sets j to
                                // 1, the second and third pass j <= 2 and raise j to 2 and then 3,
                                // which becomes 999, and the fourth is false.
                                if (myFormat.N != NLastO)
                                {
                                    myFormat.isNewDat = true;
                                    j = 1;
                                }
                                else
                                {
                                    if (j <= (SoundMulRoadCount - 1))
                                    {
                                        myFormat.isNewDat = true;                                       
                                        j++;
                                        if (j == (SoundMulRoadCount))
                                        {
                                            j = 999;
                                        }
                                    }
                                    else if (j > (SoundMulRoadCount - 1))
                                    {
                                        myFormat.isNewDat = false;
                                    }
                                }
                            }

                            alSsOutput.Add(myFormat);

                            NLastO = myFormat.N; //记录上一行数据的声纳数据编号，便于检查是否换行(换行前注意处理尾部)
                           
                            // The first line sets depthMax, so a value from an earlier file does
                            // not carry over; later lines raise it to the largest S.
                            if (k == 0)
                            {
                                depthMax = myFormat.S;
                            }
                            else
                            {
                                if (myFormat.S > depthMax)
                                {
                                    depthMax = myFormat.S;
                                }
                            }
                        }
                        else
                        {
                            // A line that fails the pattern stops reading: a message is shown and
                            // the lines already added stay in alSsOutput.
                            System.Windows.Forms.MessageBox.Show(DataProcessEnCHs.strwMsgSsFormatErr);
                            srSource.Close();
                            return;
                        }
                        LineSs = srSource.ReadLine(); //读声纳数据文件的下一行
                        k = k + 1;
                    }
                }
                catch (Exception Err)
                {
                    // A conversion error, for example a value in N too large for Int32, is shown
                    // as a message, and the list keeps what was read before it.
                    System.Windows.Forms.MessageBox.Show(Err.ToString());
                }
                finally
                {
                    srSource.Close();
                }
            } 
        }
        /// <summary>
        /// 读取声纳数据并分别存入数组中
        /// </summary>
        /// <param name="PathSs"></param> //声纳文件路径
        /// <param name="arrSs"></param> //输出的声纳数据存储的数据
        private void ReadSs(string PathSs, ref SsFileFormat[] arrSs, ref bool isXY) 
        {
            // Same counters as in readSsFile: j for type 3 lines under one point number, k for
            // lines read, which is also the next array slot.
            int j = 0;//次序内
            int k = 0;//次序间
            int NLastO = -999;//上一行数据点名, 为了区分ss单双通道
            float fltVersion = 0;
            int curCHvNum = -1;
            int curBLorXY = -1;
            int rtkH = -1; //老版本无该项
            GetSsVersion(PathSs, ref fltVersion, ref curCHvNum, ref curBLorXY, ref rtkH);

            // isXY reports whether GetSsVersion found X and Y coordinates (BLorXY 1) rather than B
            // and L.
            if (curBLorXY == 1)
            {
                isXY = true;
            }
            else
                isXY = false;

            // The array starts with 99 slots and grows by 100 whenever k reaches its length, then
            // is cut to k at the end: 150 lines use 99, then 199 slots, and end with 150.
            int inew = 99;
            arrSs = new SsFileFormat[inew];
           
            using (StreamReader srSource = new StreamReader(PathSs, Encoding.Default))
            {
                try
                {
                    string LineSs = "";
                    // Same header rule as readSsFile: for versions above 5 or type 3 the first
                    // line is kept in strMultiSsHead and not parsed.
                    if ((fltVersion > 5)||(SounderType == 3))
                    {
                        strMultiSsHead = srSource.ReadLine(); //读老版本ss文件第一行
                    }
                    else
                    {
                        strMultiSsHead = "";
                    }

                    LineSs = srSource.ReadLine();
                    while (LineSs != null) // 对读出的每行声纳数据进行操作
                    {
                        // ReadSsLine cuts the line by letter positions rather than a pattern, so
                        // it also accepts X and Y lines; a line it cannot cut raises an exception,
                        // which ends reading before the final resize, so arrSs keeps its grown
                        // length.
                        ReadSsLine(LineSs, ref arrSs[k]);
                
                        // Types 1 and 2 mark only the first line of each point number new; every
                        // other SounderType takes the type 3 rule, whereas readSsFile leaves
                        // isNewDat unset for types other than 1, 2 and 3.
                        if ((SounderType == 1) || (SounderType == 2))
                        {
                            if (arrSs[k].N != NLastO)
                            {
                                arrSs[k].isNewDat = true;
                            }
                            else
                            {
                                arrSs[k].isNewDat = false;
                            }
                        }
                        else
                        {
                            if (arrSs[k].N != NLastO)
                            {
                                arrSs[k].isNewDat = true;
                                j = 1;
                            }
                            else
                            {
                                if (j <= (SoundMulRoadCount - 1))
                                {
                                    arrSs[k].isNewDat = true;
                                    j = j + 1;

                                    if (j == (SoundMulRoadCount))
                                    {
                                        j = 999;
                                    }
                                }
                                else if (j > (SoundMulRoadCount - 1))
                                {
                                    arrSs[k].isNewDat = false;
                                }
                            }
                        }
                        

                        NLastO = arrSs[k].N; //记录上一行数据的声纳数据编号，便于检查是否换行(换行前注意处理尾部)
                        // As in readSsFile, the first line resets depthMax and later lines raise
                        // it to the largest S.
                        if (k == 0)
                        {
                            depthMax = arrSs[k].S;
                        }
                        else
                        {
                            if (arrSs[k].S > depthMax)
                            {
                                depthMax = arrSs[k].S;
                            }
                        }
                        LineSs = srSource.ReadLine(); //读声纳数据文件的下一行

                        //序数变大后更改数组的大小
                        k = k + 1;//次序间
                        if (k >= inew)
                        {
                            inew = inew + 100; //增加数组的大小
                            Array.Resize(ref arrSs, inew);//重新调整数组的大小
                        }

                    }
                    inew = k;//单双声纳数据的通道总数
                    //重新调整数组的大小
                    Array.Resize(ref arrSs, inew);//重新调整数组的大小
                }
                catch (Exception Err)
                {
                    System.Windows.Forms.MessageBox.Show(Err.ToString());
                }
                finally
                {
                    srSource.Close();
                }
            }
        }

        //定义一个读取声纳文件每行数据的方法
        /// <summary>
        /// 读取声纳文件的每行
        /// </summary>
        /// <param name="LineSs"></param> //声纳文件的带读行
        /// <param name="SsFormat"></param> //声纳文件的格式 
        private void ReadSsLine(string LineSs, ref SsFileFormat SsFormat)
        {
            // The fields are cut out by the position of each letter, in the fixed order N D T X Y
            // (or B L) S E H, then either Z or ID. Each search starts after the previous letter, so a
            // letter that also appears inside the date or time text is not matched too early.
            int startIndex = 0;
            int NextstartIndex = 0;
            string tempSsData = "";

            // Each field is the text between one letter and the next. For a line starting N12D, N
            // is at 0 and D at 3, so Substring(1, 3 - 0 - 1) gives 12. N goes through
            // Convert.ToInt16, so point numbers above 32767 throw.
            startIndex = LineSs.IndexOf("N");
            NextstartIndex = LineSs.IndexOf("D", startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.N = Convert.ToInt16(tempSsData);

            startIndex = NextstartIndex;
            NextstartIndex = LineSs.IndexOf("T", startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.date = tempSsData;

            startIndex = NextstartIndex;
            // The time ends at X or B, whichever comes first, so both coordinate forms go through
            // the same code: north is the value after X or B, and east the value after Y or L.
            NextstartIndex = LineSs.IndexOfAny(new char[] { 'X', 'B' }, startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.time = tempSsData;

            startIndex = NextstartIndex;
            NextstartIndex = LineSs.IndexOfAny(new char[] { 'Y', 'L' }, startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.north = Convert.ToDouble(tempSsData);

            startIndex = NextstartIndex;
            NextstartIndex = LineSs.IndexOf("S", startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.east = Convert.ToDouble(tempSsData);

            startIndex = NextstartIndex;
            NextstartIndex = LineSs.IndexOf("E", startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.S = Convert.ToSingle(tempSsData);

            startIndex = NextstartIndex;
            // Err runs up to the H; a line without H makes IndexOf return -1 and Substring throw.
            NextstartIndex = LineSs.IndexOf("H", startIndex + 1);
            tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
            SsFormat.Err = Convert.ToInt16(tempSsData);

            startIndex = NextstartIndex;
            // After H the line ends in one of three ways: Z and a low-frequency depth, ID and a
            // channel number, or neither.
            NextstartIndex = LineSs.IndexOf("Z", startIndex + 1);
            if (NextstartIndex >= 0)
            {
                tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
                SsFormat.surfaceH = Convert.ToSingle(tempSsData);

                // Everything after Z is taken as LowFreqS, so Z has to be the last field.
                startIndex = NextstartIndex + 1;
                tempSsData = LineSs.Substring(startIndex);
                SsFormat.LowFreqS = Convert.ToSingle(tempSsData);
            }
            else
            {
                NextstartIndex = LineSs.IndexOf("ID", startIndex + 1);
                if (NextstartIndex >= 0)
                {
                    tempSsData = LineSs.Substring((startIndex + 1), NextstartIndex - startIndex - 1);
                    SsFormat.surfaceH = Convert.ToSingle(tempSsData);

                    // ID is two characters long: startIndex moves to the D, and
                    // Substring(startIndex + 1) starts after it. For a line ending H1.5ID3,
                    // surfaceH is 1.5 and chvNum is 3.
                    startIndex = NextstartIndex + 1;
                    tempSsData = LineSs.Substring(startIndex + 1);
                    SsFormat.chvNum = Convert.ToInt16(tempSsData);
                }
                else
                {
                    // A line with neither Z nor ID ends with the track height, up to the M of an
                    // edited depth where there is one, and that text is parsed as surfaceH.
                    NextstartIndex = LineSs.IndexOf("M", startIndex + 1);
                    tempSsData = NextstartIndex >= 0 ? LineSs.Substring(startIndex + 1, NextstartIndex - startIndex - 1) : LineSs.Substring(startIndex + 1);
                    SsFormat.surfaceH = Convert.ToSingle(tempSsData);
                }
            }

        }

        /// <summary>
        /// Reads a comma-separated file whose first line is a header and each later line one point,
        /// into myDatHead and arrDatF; returns false after showing a message if any read or
        /// conversion throws.
        /// </summary>
        bool ReadTxtDatToArr(string PathDat, ref DatFileHead myDatHead, ref DatFileFormat[] arrDatF)
        {
            int iEle = 0;
            // SingleRecord holds one line's fields; a line with more than DatFormatElement fields
            // runs past its end, and the method returns false.
            string[] SingleRecord = new string[DatFormatElement];

            // arrDatF is filled from index 0 and grows by 100 from its passed length, then is cut
            // to the lines read: 250 data lines into a 100-slot array grow it to 200 and 300 and
            // end with 250 entries.
            int iCount = arrDatF.Length;

            using (StreamReader srSource = new StreamReader(File.OpenRead(PathDat), Encoding.Default))
            {
                try
                {
                    string LineData = srSource.ReadLine(); //读钻孔数据文件的第一行

                    string strDate = "";
                    string strLine = "";
                    string[] header;
                    

                    if (LineData != null)
                    {
                        // Header fields by position are project name, date, line name and the two
                        // map corner values; a header with fewer than five fields throws, and the
                        // method returns false.
                        header = LineData.Split(',');
                        strDate = header[1];
                        strLine = header[2];
                        myDatHead.ProjectName = header[0];
                        myDatHead.DatDate = header[1];
                        myDatHead.DatLineName = header[2];
                        myDatHead.XMapWestSouth = header[3];
                        myDatHead.YMapWestSouth = header[4];
                        // The fields after the map corner are kept as read, so a saved file keeps
                        // its NewVersion1.0 marker.
                        myDatHead.DatHeadLast = header.Length > 5 ? string.Join(",", header, 5, header.Length - 5) : "*,*,*,*";
                        // The version depends only on whether the text NewVersion1.0 appears
                        // anywhere in the header line.
                        if (LineData.IndexOf("NewVersion1.0")>=0)
                        {
                            myDatHead.dblVersion = 1.0;
                        }
                        else
                        {
                            myDatHead.dblVersion = 0.0;
                        }
                    }
                    // An empty file leaves myDatHead unchanged, reads null again here and ends
                    // with an empty array and a true result.
                    LineData = srSource.ReadLine(); //读钻孔数据文件的第二行
                    iEle = 0;
                    int j = 0;
                    while (LineData != null) //读第三行之后
                    {
                        //((A01,1,10:57:12.45)%(N33 49 1.29881,E 114 57 28.64498))<S8.20h>DP<H-7.62, 1.86, D10> PDOP(2.5)
                        string[] SingleHole = LineData.Split(',');
                        
                        foreach (string temp in SingleHole)
                        {
                            SingleRecord[iEle] = temp;
                            iEle++;
                        }
                        // Fields in order are point name, time, B and L kept as text, then PDOP,
                        // satellites in use, surfaceH, handDepth and meaHeight converted to
                        // numbers.
                        arrDatF[j].DatPointName = SingleRecord[0];
                        arrDatF[j].time = SingleRecord[1];
                        arrDatF[j].B = SingleRecord[2];
                        arrDatF[j].L = SingleRecord[3];
                        arrDatF[j].PDOP = Convert.ToSingle(SingleRecord[4]);
                        arrDatF[j].SatInUse = Convert.ToInt32(SingleRecord[5]);
                        arrDatF[j].surfaceH = Convert.ToSingle(SingleRecord[6]);
                        arrDatF[j].handDepth = Convert.ToSingle(SingleRecord[7]);
                        arrDatF[j].meaHeight = Convert.ToSingle(SingleRecord[8]);

                        // iEle is reset so the next line fills SingleRecord from index 0.
                        iEle = 0;
                        //移动到下一行
                        LineData = srSource.ReadLine(); //读下一行
                        j++;
                        if (iCount <= j)
                        {
                            iCount = iCount + 100;
                            Array.Resize(ref arrDatF, iCount);//重新调整数组的大小
                        }
                    }
                    //重新调整数组的大小
                    Array.Resize(ref arrDatF, j);//重新调整数组的大小
                    return true;
                }
                    
                catch (Exception Err)
                {
                    System.Windows.Forms.MessageBox.Show(Err.ToString());
                    return false;
                }
                finally
                {
                    srSource.Close();
                }

            }
        }
        //将datagridview与数组对应联系。
        /// <summary>
        /// 读取datagridview中的数据到对应的数组中
        /// </summary>
        /// <param name="dgrd"></param>
        /// <param name="arrDatF"></param>
        private void ReadDgrdDat2Arr(DataGridView dgrd, ref DatFileFormat[] arrDatF)
        {
            // RowCount - 2 skips the grid's empty new-entry row, and arrDatF is first sized to the
            // RowCount - 1 rows left. An empty cell throws on Value.ToString().
            Array.Resize(ref arrDatF, dgrd.RowCount - 1);
            for (int i = 0; i <= dgrd.RowCount - 2; i++)
            {
                // Columns 0 to 8 follow the same field order as the lines that ReadTxtDatToArr
                // reads.
                arrDatF[i].DatPointName = dgrd[0, i].Value.ToString();
                arrDatF[i].time = dgrd[1, i].Value.ToString();
                arrDatF[i].B = dgrd[2, i].Value.ToString();
                arrDatF[i].L = dgrd[3, i].Value.ToString();
                arrDatF[i].PDOP = Convert.ToSingle(dgrd[4, i].Value.ToString());
                arrDatF[i].SatInUse = Convert.ToInt32(dgrd[5, i].Value.ToString());
                arrDatF[i].surfaceH = Convert.ToSingle(dgrd[6, i].Value.ToString());
                arrDatF[i].handDepth = Convert.ToSingle(dgrd[7, i].Value.ToString());
                arrDatF[i].meaHeight = Convert.ToSingle(dgrd[8, i].Value.ToString());
            }

        }

        /// <summary>
        /// 把dgrdSSEdit转化到对应的数组中
        /// </summary>
        /// <param name="dgrd"></param>
        /// <param name="arrSsFormat"></param>
        private void ReadDgrdSs2Arr(DataGridView dgrd, ref SsFileFormat[] arrSsFormat )
        {
            // As in ReadDgrdDat2Arr, the last grid row is left out: a grid of 11 rows gives 10
            // entries, indexes 0 to 9.
            Array.Resize(ref arrSsFormat, dgrdSSedit.RowCount - 1);
            for (int i = 0; i <= dgrdSSedit.RowCount - 2; i++)
            {
                // Columns 0 to 7 are fixed; column 8 holds the low-frequency depth for type 2 or
                // the channel number for type 3 and is not read for other types.
                arrSsFormat[i].N = Convert.ToInt32(dgrdSSedit[0, i].Value.ToString());
                arrSsFormat[i].date = dgrdSSedit[1, i].Value.ToString();
                arrSsFormat[i].time = dgrdSSedit[2, i].Value.ToString();
                arrSsFormat[i].north = Convert.ToDouble(dgrdSSedit[3, i].Value.ToString());
                arrSsFormat[i].east = Convert.ToDouble(dgrdSSedit[4, i].Value.ToString());
                arrSsFormat[i].S = Convert.ToSingle(dgrdSSedit[5, i].Value.ToString());
                arrSsFormat[i].Err = Convert.ToInt16(dgrdSSedit[6, i].Value.ToString());
                arrSsFormat[i].surfaceH = Convert.ToSingle(dgrdSSedit[7, i].Value.ToString());
                if (SounderType == 2)
                {
                   arrSsFormat[i].LowFreqS = Convert.ToSingle(dgrdSSedit[8, i].Value.ToString());
                }
                if (SounderType == 3)
                {
                   arrSsFormat[i].chvNum = Convert.ToInt16(dgrdSSedit[8, i].Value.ToString());
                }
            }
        }

        /// <summary>
        /// dgrdDatedit的格式设置
        /// </summary>
       private void initializeDgrdDatEdit()
        {
            dgrdDatEdit.Location = new Point(43, 59); // 使得第一行位于 ｙ=42+17 的位置
            dgrdDatEdit.Height = 550;
        }

       /// <summary>
       /// dgrdSSedit的格式设置
       /// </summary>
       private void initializeDgrdSSedit()
       {
           dgrdSSedit.Location = new Point(43, 59); // 使得第一行位于 ｙ=42+17 的位置
           dgrdSSedit.Height = 560;
       }

        /// <summary>
        /// Puts the empty-data grid at the same point as the two edit grids and also sets its
        /// width.
        /// </summary>
        private void initializeDgrdNull()
        {
            dgrdShowNull.Location = new Point(43, 59); // 使得第一行位于 ｙ=42+17 的位置
            dgrdShowNull.Height = 550;

            dgrdShowNull.Width = 705;
        }



   

 

    #region "速度改正"

        private void ArrSpeedToDgrd(SpdFileFormat[] arrSpdF, DataGridView dgrd)
        {
            dgrd.Rows.Clear();
            for (int i = 0; i <= arrSpdF.Length - 1; i++)
            {
                // The grid is cleared first so a reload does not add the rows twice; the
                // correction is shown with three decimals, so 0.25 appears as 0.250.
                dgrd.Rows.Add(arrSpdF[i].SpeedShip, arrSpdF[i].SpdCorr.ToString("F3"));

            }
        }
    #endregion

    #region "声速改正"
        //将声纳文件赋给dgrdsoundcorr
        private void ArrSoundToDgrd(SoundFileFormat[] arrSoundF, DataGridView dgrd)
        {
            // Same layout as the speed grid: depth in the first column, correction with three
            // decimals in the second.
            dgrd.Rows.Clear();
            for (int i = 0; i <= arrSoundF.Length - 1; i++)
            {
                dgrd.Rows.Add(arrSoundF[i].Depth, arrSoundF[i].DepthCorr.ToString("F3"));
            }
        }

        //将dgrdSoundEdit中的数据保存到对应的文件中 
        //保存soundCorr.text
        private void SaveSoundEdited(string PathSound, SoundFileFormat[] arrSndF)
        {
            // MoveFilesToRecycleBin runs before writing; the writer opens in append mode, so the
            // rows form a new file only when nothing remains at the path. Each row is the depth, a
            // comma and the correction with three decimals.
            MoveFilesToRecycleBin(PathSound);
            StreamWriter srAppend;
            srAppend = new StreamWriter(PathSound, true);
            string strLine = "";
            for (int i = 0; i <= arrSndF.Length - 1; i++)
            {
                strLine = arrSndF[i].Depth + "," + arrSndF[i].DepthCorr.ToString("F3");
                srAppend.WriteLine(strLine);
            }
            srAppend.Close();
        }
        #endregion

        #region "系统改正"

        private void ReadTxtToTextbox(string strSysCorrPath)
        {
            // The four lines are read in the order X, Y, S and H; a file with fewer lines gives
            // null for the rest, which leaves those boxes empty.
            StreamReader srTxt = new StreamReader(strSysCorrPath, Encoding.Default);//SysCorr.txt相应文件夹目录"../../Controllfiles/SysCorr.txt"
            //读取数据到txtXcorrIn,txtYcorrIn,txtScorrIn,txtHcorrIn各对应的textbox中
            //txtXCorrIn
            txtXcorrIn.Text = srTxt.ReadLine();

            //txtYCorrIn
            txtYcorrIn.Text = srTxt.ReadLine();

            //txtScorrIn
            txtScorrIn.Text = srTxt.ReadLine();

            //txtHcorrIn
            txtHcorrIn.Text = srTxt.ReadLine();

            srTxt.Close();
        }


        #endregion

        #region "速度参考文件状态初始化"

        //初始化速度参考文件
        private void ReadArrSpeed(string PathSpd, ref SpdFileFormat[] arrSpdF)
        {
            // Each slot of arrSpdF gets a new SpdFileFormat before reading, and the lines then
            // fill it from index 0.
            StreamReader srSource = new StreamReader(File.OpenRead(PathSpd), Encoding.Default);

            for (int i = 0; i <= arrSpdF.Length - 1; i++)
            {
                arrSpdF[i] = new SpdFileFormat();
            }
            int iSpeed = 0;
            // The array grows by 29 slots whenever it is full and is cut to the lines read at the
            // end. Each line is the speed, a comma and the correction, and the speed has to be a
            // whole number for Convert.ToInt32.
            int iCount = arrSpdF.Length;
            try
            {
                string LineSpeed = srSource.ReadLine();
                while (LineSpeed != null) //读第一行
                {
                    string[] Speed = LineSpeed.Split(',');
                    arrSpdF[iSpeed].SpeedShip = Convert.ToInt32(Speed[0]);
                    arrSpdF[iSpeed].SpdCorr = Convert.ToSingle(Speed[1]);

                    LineSpeed = srSource.ReadLine();

                    iSpeed++;
                    if (iCount <= iSpeed)
                    {
                        iCount += 29;
                        Array.Resize(ref arrSpdF, iCount);//重新调整数组的大小
                    }

                }
                Array.Resize(ref arrSpdF, iSpeed);//重新调整数组的大小
            }
            catch (Exception Err)
            {
                // A bad line shows the message, and the array keeps its current length, since the
                // final resize is skipped.
                System.Windows.Forms.MessageBox.Show(Err.ToString());
            }
            finally
            {
                srSource.Close();
            }

        }

        //初始化声速参考文件
        private void ReadTxtSoundToArr(string PathSound, ref SoundFileFormat[] arrSndF)
        {
            // A missing file returns at once and leaves arrSndF as passed.
            if (!File.Exists(PathSound))
            {
                return;
            }

            StreamReader srSource = new StreamReader(File.OpenRead(PathSound), Encoding.Default);

            int iDepth = 0;
            int iCount = arrSndF.Length;
            try
            {
                string Linesound = srSource.ReadLine();
                while (Linesound != null) //读第一行
                {
                    // Each line is a whole-number depth, a comma and its correction; the array
                    // grows by 29 and is cut to the lines read, as in ReadArrSpeed, but its slots
                    // are not reset first.
                    string[] Depth = Linesound.Split(',');
                    arrSndF[iDepth].Depth = Convert.ToInt32(Depth[0]);
                    arrSndF[iDepth].DepthCorr = Convert.ToSingle(Depth[1]);

                    Linesound = srSource.ReadLine();

                    iDepth++;
                    if (iCount <= iDepth)
                    {
                        iCount += 29;
                        Array.Resize(ref arrSndF, iCount);//重新调整数组的大小
                    }

                }
                Array.Resize(ref arrSndF, iDepth);//重新调整数组的大小
            }
            catch (Exception Err)
            {
                System.Windows.Forms.MessageBox.Show(Err.ToString());
            }
            finally
            {
                srSource.Close();
            }
        }

        #endregion

        #region "速度参考文件状态更新"
        //保存速度参考文件
        private void SaveSpdEdited(string PathSpd, SpdFileFormat[] arrSpdF)
        {
            // Same steps as SaveSoundEdited: move the file to the recycle bin, then write speed
            // and correction rows with three decimals.
            MoveFilesToRecycleBin(PathSpd);
            StreamWriter srAppend;
            srAppend = new StreamWriter(PathSpd, true);
            string strLine = "";
            for (int i = 0; i <= arrSpdF.Length - 1; i++)
            {
                strLine = arrSpdF[i].SpeedShip + "," + arrSpdF[i].SpdCorr.ToString("F3");
                srAppend.WriteLine(strLine);
            }
            srAppend.Close();
        }

       
        //将dgr,srpdeecorr中的值赋给对应数组对中arrsdpf中

        private void DgrdSpdToArr(DataGridView dgrd, ref SpdFileFormat[] arrSpdF)
        {
            // The array is sized to the grid rows minus the new-entry row, then cut to the rows
            // that were filled: a row with an empty cell is left out.
            int k = 0;
            Array.Resize(ref arrSpdF, dgrd.RowCount - 1);
            for (int i = 0; i <= dgrd.RowCount - 2; i++)
            {
                // A row with an empty cell, for example a speed of 10 and no correction, is
                // skipped and k does not advance, so later rows move up one slot.
                if (dgrd[0, i].Value.ToString() != "" && dgrd[1, i].Value.ToString() !="")
                {
                    arrSpdF[k].SpeedShip = Convert.ToInt32(dgrd[0, i].Value.ToString());
                    // k++ is in the second assignment, so both fields of one grid row land in the
                    // same slot before k moves on.
                    arrSpdF[k++].SpdCorr = Convert.ToSingle(dgrd[1, i].Value.ToString());
                }
            }
            Array.Resize(ref arrSpdF, k);
        }
        //将dgrd中的声速改正值赋给数组对中arrsndf中
        private void DgrdSoundToArr(DataGridView dgrd, ref SoundFileFormat[] arrSndF)
        {
            // As with speed, the placeholder row is dropped, and rows with an empty cell are left
            // out.
            int k = 0;
            Array.Resize(ref arrSndF, dgrd.RowCount - 1);
            for (int i = 0; i <= dgrd.RowCount - 2; i++)
            {
                // Same rule as in DgrdSpdToArr: only rows with both a depth and a correction are
                // kept, packed from index 0.
                if (dgrd[0, i].Value.ToString() != "" && dgrd[1, i].Value.ToString() != "")
                {
                    arrSndF[k].Depth = Convert.ToInt32(dgrd[0, i].Value.ToString());
                    arrSndF[k++].DepthCorr = Convert.ToSingle(dgrd[1, i].Value.ToString());
                }
            }
            Array.Resize(ref arrSndF, k);
        }
        #endregion

        //没有相应的文件时，新建立对应的文件
        #region "系统改正txt的初始化"
         private void initializeSysControl(string strSysCorrFilePath)
        {
            
            // A missing file is created with four lines of 0.000, one each for X, Y, S and H, so a
            // new file gives ReadTxtToTextbox all four lines.
            if (!File.Exists(strSysCorrFilePath))//如果不存在新建一个文件夹
            {
                StreamWriter srSysCorr = new StreamWriter(strSysCorrFilePath);
                //如果不存在，则创建SysCorr.txt文件
                srSysCorr.WriteLine("0.000");
                srSysCorr.WriteLine("0.000");
                srSysCorr.WriteLine("0.000");
                srSysCorr.WriteLine("0.000");
                srSysCorr.Close();
            }

            ReadTxtToTextbox(strSysCorrFilePath);
        }

        #endregion

        #region "速度文件，声速文件初始化"
        /// <summary>
        /// 初始化速度改正和对应的dgrdspeedcorr
        /// </summary>
        private void initializeSpeedControl(string strSpeedCorrPath)
        {
            // A missing speed file gets six rows of zero correction, at speeds 0, 3, 5, 10, 50 and
            // 100, before it is read into g_SpdF and shown in dgrdSpeedCorr.
            if (!File.Exists(strSpeedCorrPath))
            {
                StreamWriter srSpdCorr = new StreamWriter(strSpeedCorrPath);
                srSpdCorr.WriteLine("0, 0.000");
                srSpdCorr.WriteLine("3,0.000");
                srSpdCorr.WriteLine("5,0.000");
                srSpdCorr.WriteLine("10,0.000");
                srSpdCorr.WriteLine("50,0.000");
                srSpdCorr.WriteLine("100,0.000");
                srSpdCorr.Close();
            }


            // The space after the comma in the first default line is accepted, since
            // Convert.ToSingle allows leading white space.
            ReadArrSpeed(strSpeedCorrPath, ref g_SpdF);
            ArrSpeedToDgrd(g_SpdF, dgrdSpeedCorr);
        }
        /// <summary>
        /// 初始化声速参考文件到dgrdsoundcorr
        /// </summary>
        /// <param name="strSoundCorrPath"></param>
        private void initializeDgrdSound(string strSoundCorrPath)
        {
            // A missing sound-speed file gets eleven depth rows from 0 to 2000 with zero
            // correction before it is read into g_SoundF and shown in dgrdSoundCorr.
            if (!File.Exists(strSoundCorrPath)) 
            {
                StreamWriter srSndCorr = new StreamWriter(strSoundCorrPath);
                srSndCorr.WriteLine("0,0.000");
                srSndCorr.WriteLine("5,0.000");
                srSndCorr.WriteLine("10,0.000");
                srSndCorr.WriteLine("20,0.000");
                srSndCorr.WriteLine("30,0.000");
                srSndCorr.WriteLine("50,0.000");
                srSndCorr.WriteLine("100,0.000");
                srSndCorr.WriteLine("300,0.000");
                srSndCorr.WriteLine("500,0.000");
                srSndCorr.WriteLine("1000,0.000");
                srSndCorr.WriteLine("2000,0.000");
                srSndCorr.Close();
            }

            ReadTxtSoundToArr(strSoundCorrPath, ref g_SoundF);
            ArrSoundToDgrd(g_SoundF, dgrdSoundCorr);
        }
        #endregion

        #region "读取声纳文件C"
        /// <summary>
        /// Reads the first one or two lines of a sounder file and sets fltVersion, chvNum, BLorXY,
        /// rtkH and the form's SounderType. Returns false when a Version header has no line after
        /// it or reading throws; an empty file returns true and leaves the outputs as passed.
        /// </summary>
        bool GetSsVersion(string ssPath, ref float fltVersion, ref int chvNum, ref int BLorXY, ref int rtkH)
        {
            bool isSuccessed = true;
            using (StreamReader srSource = new StreamReader(File.OpenRead(ssPath), Encoding.Default))
            {
                try
                {
                    int zzh = -1;
                    string strLine = srSource.ReadLine();
                    // The Version:1.0 and VersionSsEdited:1.0 headers give the codes 991 and 992;
                    // the line after the header is tested as a sample data line.
                    if (strLine == "Version:1.0")
                    {
                        fltVersion = 991;
                        strLine = srSource.ReadLine();//读老版本ss文件第一行
                        if (strLine == null) 
                        {
                            isSuccessed = false;
                            return isSuccessed;
                        }
                        // A Z in the sample line means a low-frequency depth is present, so type 2
                        // with two channels; without it, type 1 with one channel.
                        zzh = strLine.IndexOf("Z");
                        if (zzh != -1)
                        {
                            SounderType = 2;
                            chvNum = 2;
                        }
                        else
                        {
                            SounderType = 1;
                            chvNum = 1;
                        }
                        BLorXY = 2;
                        // BLorXY is 1 when the line contains an X and 2 otherwise; rtkH is 1 when
                        // the line contains an H.
                        int xpos = strLine.IndexOf("X");
                        if (xpos != -1)
                        {
                            BLorXY = 1;
                        }
                        else
                        {
                            BLorXY = 2;
                        }
                        
                        if (strLine.IndexOf("H") >= 0)
                        {
                            rtkH = 1;
                        }
                        else
                        {
                            rtkH = 0;
                        }
                        srSource.Close();

                        return isSuccessed;
                    }
                     
                    // The edited-file branch runs the same tests; only the code 992 differs, which
                    // readSsFile uses to read an edited depth after M.
                    if (strLine == "VersionSsEdited:1.0")
                    {
                        fltVersion = 992;
                        strLine = srSource.ReadLine();//读老版本ss文件第一行
                        if (strLine == null) 
                        {
                            isSuccessed = false;
                            return isSuccessed;
                        }
                        zzh = strLine.IndexOf("Z");
                        if (zzh != -1)
                        {
                            SounderType = 2;
                            chvNum = 2;
                        }
                        else
                        {
                            SounderType = 1;
                            chvNum = 1;
                        }
                        BLorXY = 2;
                        int xpos = strLine.IndexOf("X");
                        if (xpos != -1)
                        {
                            BLorXY = 1;
                        }
                        else
                        {
                            BLorXY = 2;
                        }
                        
                        if (strLine.IndexOf("H") >= 0)
                        {
                            rtkH = 1;
                        }
                        else
                        {
                            rtkH = 0;
                        }
                        srSource.Close();

                        return isSuccessed;
                    }

                    // Without a Version header the first line is either a header that contains V
                    // or, with no V, already a data line, tested as above and given version 4.
                    if (strLine != null) //翻新的浅剖面，包含了多波束  
                    {                        
                        if (strLine.IndexOf("V") >= 0)  //认定为 多波束浅剖面，为浅剖面兼容多波束匹配
                        {
                            // For example V6.0 CH3POS1H1 gives version 6.0, 3 channels, BLorXY 1,
                            // rtkH 1 and, with no SD part, SounderType 3; a trailing SD2 would set
                            // SounderType 2. A line with a V that does not match leaves the
                            // outputs as passed, and the method still returns true.
                            string pattnMulti = "V(?<Ver>\\d+(?:\\.\\d+)?)\\s?CH(?<chvNum>\\d+)POS(?<pos>\\d{1})H(?<H>\\d{1})(SD(?<sd>\\d{1}))?";
                            Match lineFlagMulti = Regex.Match(strLine, pattnMulti);// 读声纳数据文件的每一行
                            if (lineFlagMulti.Success)
                            {

                                fltVersion = Convert.ToSingle(lineFlagMulti.Groups["Ver"].ToString());
                                chvNum = Convert.ToInt16(lineFlagMulti.Groups["chvNum"].ToString());
                                BLorXY = Convert.ToInt16(lineFlagMulti.Groups["pos"].ToString());
                                rtkH = Convert.ToInt16(lineFlagMulti.Groups["H"].ToString());
                                if (lineFlagMulti.Groups["sd"].Value == "") //如果没有SD项目
                                {
                                    SounderType = 3;
                                }
                                else
                                {
                                    SounderType = Convert.ToInt16(lineFlagMulti.Groups["sd"].ToString());
                                }
                                
                                
                            }
                            else
                            {
                                srSource.Close();
                            }
                        }

                        else
                        {
                            zzh = strLine.IndexOf("Z");
                            if (zzh != -1)
                            {
                                SounderType = 2;
                                chvNum = 2;
                            }
                            else
                            {
                                SounderType = 1;
                                chvNum = 1;
                            }

                            // Version 4 is not above the header-skip limit of 5, so the readers
                            // parse this first line as data.
                            fltVersion = 4;
                            BLorXY = 2;
                            int xpos = strLine.IndexOf("X");
                            if (xpos != -1)
                            {
                                BLorXY = 1;
                            }
                            else
                            {
                                BLorXY = 2;
                            }


                            if (strLine.IndexOf("H") >= 0)
                            {
                                rtkH = 1;
                            }
                            else
                            {
                                rtkH = 0;
                            }
                        }

                    }
                }
                catch (Exception Err)
                {
                    System.Windows.Forms.MessageBox.Show(Err.ToString());
                    isSuccessed = false;
                }
                finally
                {
                    srSource.Close();
                }
                return isSuccessed;

            }
        }
        ///<summary>
        ///将声纳文件的数据值并存入相应的数组中去
        /// </summary> 
        private bool readSsFile(string fileName)
        {
            bool isOn = true;
            float fltVersion = 0;
            // chvNum and BLorXY here are form fields; GetSsVersion fills them, and chvNum sizes
            // the channel arrays and bounds the channel index.
            chvNum = -1;
            BLorXY = -1;
            int rtkH = -1;
            // inew is the row capacity given to redimNameErr; it starts at 3600 and grows by 1000
            // when kk reaches the last row, so at kk 3599 it becomes 4600.
            int inew = 3600;

            bool isSuccessed = GetSsVersion(fileName, ref fltVersion, ref chvNum, ref BLorXY, ref rtkH);//得到srd版的声纳数据的版本和信道个数  
            if (!isSuccessed)
            {
                System.Windows.Forms.MessageBox.Show(DataProcessEnCHs.strSsHeaderErr);
                isOn = false;
                return isOn;
            }
            // m_SsVersion keeps the version as a double, including the 991 and 992 codes.
            m_SsVersion = Convert.ToDouble(fltVersion);

            // chon flags which channels had data: all are cleared, and each channel index stored
            // below sets its flag.
            for (int i = 0; i <= chon.Length - 1; i++)//将通道数chon变为0为下面判断sd只有1个通道
            {
                chon[i] = false;
            }
            //用来加载声纳数据的初始化行  
            redimNameErr(chvNum, inew);

            using (StreamReader srSource = new StreamReader(File.OpenRead(fileName), Encoding.Default))
            {
                int chnum = 0;
                int chnum2 = 0;
                int kk = 0;
                try
                {
                    string strLine = "";
                    
                    // Only fltVersion decides the header skip here, whereas readSsFile also skips
                    // it for type 3.
                    if (fltVersion > 5) 
                    {
                        strLine = srSource.ReadLine();//读老版本ss文件第一行
                    }

                    //先做单通道处理
                    strLine = srSource.ReadLine();

                    // isswMulR is false only until the first line is stored, so the first line
                    // never advances kk.
                    bool isswMulR = false; //标志是否换行
                    while (strLine != null)//读第二行之后
                    {
                        SsFileFormat aSsFF = new SsFileFormat();
                        // A space followed by AM or PM is removed from the line before parsing.
                        strLine = strLine.Replace(" AM","");
                        strLine = strLine.Replace(" PM","");

                        // ReadSSLine, a separate method from ReadSsLine above, gets aSsFF by
                        // reference; the fields below are read from aSsFF after the call.
                        ReadSSLine(strLine, ref aSsFF);


                        // A channel number greater than 0 is 1-based, so ID3 goes to index 2; any
                        // other value goes to index 0.
                        if (aSsFF.chvNum > 0)
                        {
                           chnum = aSsFF.chvNum - 1;
                        }
                        else
                            chnum = 0;
                        // A channel index outside 0 to chvNum - 1 shows the format message; that
                        // line is skipped and reading goes on.
                        if (chnum >= 0 && chnum <= chvNum - 1)
                        {
                            chon[chnum] = true;
                            if (isswMulR)
                            {
                                // A new row starts when the channel index does not rise above the
                                // previous line's: with two channels, lines ID1, ID2, ID1 go to
                                // rows 0, 0, 1. For types 1 and 2 the previous index is set to 1
                                // below, so every line after the first starts a new row.
                                if (chnum <= chnum2)
                                    kk = kk + 1;
                            
                            }
                            isswMulR = true;
                                

                            // The point number is stored through Convert.ToInt16, so values above
                            // 32767 throw and end reading.
                            SsName[chnum, kk] = Convert.ToInt16(aSsFF.N);
                            {
                                //处理时间
                                DateTime ssDateTime = new DateTime();
                                // The month-day-year date is reordered to year-month-day, joined
                                // with the time and stored as whole seconds from startSTtime;
                                // Convert.ToInt64 rounds any fractional seconds to the nearest
                                // whole second.
                                DateTime startSTtime = Convert.ToDateTime("1990-01-01");
                                string[] mydate = aSsFF.date.Split('-');
                                aSsFF.date = mydate[2] + "-" + mydate[0] + "-" + mydate[1];
                                string a = aSsFF.date + " " + aSsFF.time;
                                ssDateTime = Convert.ToDateTime(a);
                                TimeSpan ss = ssDateTime.Subtract(startSTtime);
                                Int64 ssTotalTime = Convert.ToInt64(ss.TotalSeconds);
                                SsTt[chnum, kk] = ssTotalTime;

                            }
                            // SsSconst keeps the depth as read, while SsS starts equal to it and
                            // may be replaced below.
                            SsB[chnum, kk] = aSsFF.north;
                            SsL[chnum, kk] = aSsFF.east;
                            SsSconst[chnum, kk] = aSsFF.S;
                            SsS[chnum, kk] = aSsFF.S; //赋值为改正前的值，若是新KTH格式再读修正后的值
                            // For edited files (code 992, compared with a tolerance because
                            // fltVersion is a float), the text after the first M in the whole line
                            // replaces SsS, so M has to be the last field.
                            if (Math.Abs(fltVersion - 992) <= 0.1)
                            {
                                int zpos = strLine.IndexOf("M");
                                if (zpos >= 0)
                                {
                                    SsS[chnum, kk] = Convert.ToSingle(strLine.Substring(zpos + 1));
                                
                                }
                            }
                            
                            SsErr[chnum, kk] = aSsFF.Err;
                            // hh[kk] is set only when the line contains H and is left untouched
                            // otherwise.
                            if (strLine.IndexOf("H") >= 0)
                            {
                                hh[kk] = aSsFF.surfaceH;
                            }
                            // depthMax is only raised here and never reset, so it holds the larger
                            // of the largest depth in this file and the value it had before the
                            // call.
                            if (SsS[chnum, kk] >= depthMax)
                            {
                                depthMax = SsS[chnum, kk];
                            }
                            // Types 1 and 2 switch chnum to 1 after channel 0 is stored; for type
                            // 2 this is the low-frequency channel filled below, and chnum2 then
                            // becomes 1, so the next line starts a new row.
                            if (SounderType == 1 || SounderType == 2)
                            {
                                chnum = 1;
                            }
                            if (SounderType == 2 )
                            {
                                // The low-frequency entry copies name, time, position and Err from
                                // channel 0 of the same row and takes its depth from LowFreqS; its
                                // SsSconst equals its SsS, as no edited value is read for it.
                                if (strLine.IndexOf("Z") >= 0) 
                                {
                                    SsName[chnum, kk] = SsName[0, kk];
                                    SsTt[chnum, kk] = SsTt[0, kk];
                                    SsB[chnum, kk] = SsB[0, kk];
                                    SsL[chnum, kk] = SsL[0, kk];
                                    SsS[chnum, kk] = aSsFF.LowFreqS;
                                    SsErr[chnum, kk] = SsErr[0, kk];

                                    if (SsS[chnum, kk] >= depthMax)
                                    {
                                        depthMax = SsS[chnum, kk];
                                    }
                                    SsSconst[chnum, kk] = SsS[chnum, kk];
                                    
                                    


                                    chon[1] = true;
                                }
                            }
                            chnum2 = chnum;

                            // redimNameErr is called with the larger row count for the same number
                            // of channels.
                            if (kk >= (inew - 1)) //数组达到最大值
                            {
                                inew = inew + 1000;
                                //记录点名数组
                                redimNameErr(chvNum, inew);
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(DataProcessEnCHs.strwMsgSsFormatErr);
                        }
                        strLine = srSource.ReadLine();
                    }
                }
                catch (Exception Err)
                {
                    // An exception stops reading and makes the method return false; rows stored
                    // before it remain.
                    System.Windows.Forms.MessageBox.Show(Err.ToString());
                    isOn = false;
                }
                finally
                {
                    srSource.Close();
                }
                
                // cur_ch is 0 for single-channel type 1 and -1 for every other type.
                if (SounderType == 1)
                {
                    cur_ch = 0;   //Array中下标和arrAll中下标是一致的
                }
                else
                {
                    cur_ch = -1;
                }
                // kk is the last row index, so MaxSsRow is the row count and the scroll bar
                // maximum is the last row index.
                MaxSsRow = kk + 1;
                //初始化滚动条
                HscrollPic.Maximum = kk;

            }
            return isOn;
        }
        #endregion
    }
}
