/*
 * Holds one coordinate-datum setup and moves it to and from a line-per-value text stream. The
 * setup covers ellipsoids, the projection, conversion, plane and height models with their
 * parameter objects and grid headers, plus encryption, expiry and device-limit settings.
 * DataTextOut both writes and reads, picked by bStore: blocks for newer versions come first, and
 * each parameter object handles its own lines. Parse feeds text through the same reader by way of
 * a temporary file. Writing or reading also copies several settings into static fields of Coord,
 * so loading a datum changes shared state. A separate BSplineInterpolation class turns a 4×4 block
 * of grid values into one interpolated shift.
 */
using System;
using System.IO;

using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
	/// <summary>
	/// 掌中宝2.2的格式
	/// </summary>
	public class QUADATIADatumPar
	{
		/// <summary>
		/// Format version, written first. Reading refuses any stream whose version is higher than
		/// this. The constructor sets 11.
		/// </summary>
		public int nVersion;
		/// <summary>
		/// Treated as a flag. It is copied to Coord.IsEncrypted whenever the datum is written or
		/// read.
		/// </summary>
		public int IsEncrypted;
		/// <summary>
		/// Key used to encrypt the expiry, user-type and device lines. It is itself stored
		/// encrypted under the fixed key 3.1415926, and after a read it is handed on to several
		/// parameter objects.
		/// </summary>
		public double EncryptionPWD;
        public ExpandMethod expandmethod;
        
        /// <summary>
        /// These expiry fields, UserType and the device limit are stored only from version 8, each
        /// one encrypted with EncryptionPWD.
        /// </summary>
        public int expirDateYear;
        public int expirDateMonth;
        public int expirDateDay;
        public int UserType;
        public bool IsLimitDevice;
        public string LimitedDeviceID;

        /// <summary>
        /// Second horizontal grid header, file and enable flag; the file and flag are stored from
        /// version 5.
        /// </summary>
        public ZHDBINHead pXYGrid2;
        public string XYGridFile2;
        public int IsEnable2ndXYGrid;
        
        /// <summary>
        /// B and L grid files with their int enable flags, stored from version 10.
        /// </summary>
        public string BGridFile;
        public int IsEnableBGrid;
        public string LGridFile;
        public int IsEnableLGrid;

        private int nSouceEllips;
		public int SouceEllips
		{
			get{ return nSouceEllips;}
			set{ nSouceEllips = value; }
		}

        private int nLocalEllips;
		public int LocalEllips
		{
			get{ return nLocalEllips;}
			set{ nLocalEllips = value; }
		}

		public int helmertformula;
		public int e2formula;
		public int processingmode;

		private int nProjModel;
		public int ProjModel
		{
			get{ return nProjModel;}
			// Setting the model also recomputes ProjParams.Add from ProjParams.Lo, which is in
			// radians. Model 0 gives (int)(degrees/3), so 117° gives 39. Model 1 truncates
			// degrees+3 and integer-divides by 6, so 117° gives 120/6 = 20. Other values leave Add
			// unchanged. The constructor and the reader assign nProjModel directly, so Add is not
			// recomputed there; in the constructor ProjParams does not exist yet at that point.
			set{ 
				nProjModel = value; 
				switch(nProjModel)
				{
					case 0://TDGCS 3
						ProjParams.Add = (int)(ProjParams.Lo*180.0/Math.PI/3.0);
						break;
					case 1://TDGCS 6
						ProjParams.Add = (int)(ProjParams.Lo*180.0/Math.PI+3.0) / 6;
						break;
				}
			}
		}
		public QUADATIAProjPars ProjParams;

		private int nConvertModel;
		public int ConvertModel
		{
			get{ return nConvertModel;}
			set{ nConvertModel = value; }
		}
		public QUADATIASevenPar SevenParams;

		private int nPaneModel;
		public int PaneModel
		{
			get{ return nPaneModel;}
			set{ nPaneModel = value; }
		}
		public QUADATIAFourPar FourParams;

        public ParaPolyFit PolyFit;
        public ParaPolyRegression PolyRegression;
         
        
		public ZHDTGOFourPar TgoFourParams;
        public QUADATIAFreeFourPar FreeFourParams;

        
        /// <summary>
        /// Header of the primary horizontal grid; its file name lives in XYGridFile, which is
        /// stored from version 2.
        /// </summary>
        public ZHDBINHead pXYGrid;

		private string strXYGridFile;
		public string XYGridFile
		{
			get{ return strXYGridFile;}
			set{ strXYGridFile = value; }
		}


		private int nHeightModel;
		public int HeightModel
		{
			get{ return nHeightModel;}
			set{ nHeightModel = value; }
		}

		private int nHFixModel;
		public int HFixModel
		{
			get{ return nHFixModel;}
			set{ nHFixModel = value; }
		}

		/// <summary>
		/// Grid headers for the height, B and L fixes.
		/// </summary>
		public ZHDBINHead pHFixGrid;
		public ZHDBINHead pBFixGrid;
		public ZHDBINHead pLFixGrid;

		private string strHGridFile;
		public string HGridFile
		{
			get{ return strHGridFile;}
			set{ strHGridFile = value; }
		}

		public ZHDHFixPar HFixParams;
		public TgoHorizontalFixPar TgoHFixParams;
		public QUADATIAFreeHFixPar FreeHFixParams;

		/// <summary>
		/// Sets the defaults: version 11, source ellipsoid 2, every other model 0, empty file
		/// names, no encryption, expiry year 3000, user type 1, no device limit, and fresh
		/// parameter objects and grid headers.
		/// </summary>
		public QUADATIADatumPar()
		{
            IsEncrypted = 0;
            EncryptionPWD = 0.0;
            expandmethod = ExpandMethod.unknow;
            expirDateYear = 3000;
            expirDateMonth = 12;
            expirDateDay = 1;
            UserType = 1;
            IsLimitDevice = false;
            LimitedDeviceID = "";
            pXYGrid2 = new ZHDBINHead();
            XYGridFile2 = "";
            IsEnable2ndXYGrid = 0;
            BGridFile = "";
            IsEnableBGrid = 0;
            LGridFile = "";
            IsEnableLGrid = 0;


			nVersion	= 11;
			nSouceEllips	= 2;
			nLocalEllips	= 0;
			helmertformula	= 0;
			e2formula		= 0;
			processingmode  = 0;
			nProjModel		= 0;
			ProjParams		= new QUADATIAProjPars(true);
			nConvertModel	= 0;
			SevenParams		= new QUADATIASevenPar();
			nPaneModel		= 0;
			FourParams		= new QUADATIAFourPar();
			TgoFourParams	= new ZHDTGOFourPar();
            FreeFourParams  = new QUADATIAFreeFourPar();
            PolyRegression  = new ParaPolyRegression();
            PolyFit         = new ParaPolyFit();
            
			pXYGrid			= new ZHDBINHead();
			pXYGrid2		= new ZHDBINHead();
			strXYGridFile	= "";
			nHeightModel	= 0;
			nHFixModel		= 0;
			pHFixGrid		= new ZHDBINHead();
			pBFixGrid		= new ZHDBINHead();
			pLFixGrid		= new ZHDBINHead();
			strHGridFile	= "";
			HFixParams		= new ZHDHFixPar();
			TgoHFixParams	= new TgoHorizontalFixPar();
            FreeHFixParams  = new QUADATIAFreeHFixPar();
		}

		public string GetProjectionInfo()
		{
			string strInfo = "";
			// ProjModel is used as an index into Coord.ProjectionEnumString, so it must lie within
			// that array. The projection name line is followed by the parameter text from
			// ProjParams.
			strInfo = strInfo + Coord.ProjectionEnumString[ProjModel] + "\r\n";
			strInfo += ProjParams.GetString();
			return strInfo;
		}

		//app调用数据存储入口函数
		public int DataTextOut(StreamWriter sw,StreamReader sr,bool bStore)
		{
			// Writes this datum to sw when bStore is true, or fills it from sr when false; the
			// other stream is only passed on to the parameter objects. Returns 0, or -1 when the
			// stream's version is newer than nVersion. Each value takes one line. Blocks run from
			// the highest version threshold down to 1, and the reader walks the same order, so a
			// new field belongs in a new top block guarded by the new version in both branches.
			int bSuc=0;
			int nReadVersion;

			string strTemp;
            
			if(bStore)
			{
                
				//存入中属性页数据
				sw.WriteLine(nVersion.ToString());

                // The writer tests nVersion, so with the default of 11 every block below is
                // written.
                if (nVersion >= 10)
                {
                    sw.WriteLine(IsEnableBGrid.ToString());
                    sw.WriteLine(BGridFile.ToString());
                    sw.WriteLine(IsEnableLGrid.ToString());
                    sw.WriteLine(LGridFile.ToString());
                }

                if (nVersion >= 9)
                {
                    // The polynomial fit and regression objects write their own lines and take no
                    // version argument.
                    PolyFit.DataTextOut(sw, sr, bStore);
                    PolyRegression.DataTextOut(sw, sr, bStore);
                }

                //增加整体变形模型
                if (nVersion >= 7)
                {
                    // The enum is written by name, and the reader matches these exact names.
                    sw.WriteLine(expandmethod.ToString());
                }
                //增加加密内容保存
                if (nVersion >= 6)
                {
                    // The password is padded with four spaces on each side, formatted to six
                    // decimals, and encrypted with the fixed key. Coord.IsEncrypted is updated as
                    // a side effect.
                    sw.WriteLine(IsEncrypted.ToString());
                    sw.WriteLine(LcgRandom.Encrypt("    " + EncryptionPWD.ToString("f6") + "    ", 3.1415926));
                    Coord.IsEncrypted = this.IsEncrypted;
                    //增加有效期保存 
                    if (nVersion >= 8)
                    {
                        // Each value is space-padded and formatted with a different width (d6, d5,
                        // d4, d3) before being encrypted with EncryptionPWD. The reader decrypts
                        // with the same password, and int.Parse accepts the surrounding spaces.
                        sw.WriteLine(LcgRandom.Encrypt("    " + expirDateYear.ToString("d6") + "    ", EncryptionPWD));
                        sw.WriteLine(LcgRandom.Encrypt("    " + expirDateMonth.ToString("d5") + "    ", EncryptionPWD));
                        sw.WriteLine(LcgRandom.Encrypt("    " + expirDateDay.ToString("d4") + "    ", EncryptionPWD));
                        sw.WriteLine(LcgRandom.Encrypt("    " + UserType.ToString("d3") + "    ", EncryptionPWD));
                        sw.WriteLine(LcgRandom.Encrypt(IsLimitDevice.ToString(), EncryptionPWD));
                        sw.WriteLine(LcgRandom.Encrypt(LimitedDeviceID, EncryptionPWD));
                    }
                           
                }
                
               

                if (nVersion >= 5)
                {
                    sw.WriteLine(this.IsEnable2ndXYGrid.ToString());
                    sw.WriteLine(this.XYGridFile2.ToString());
                }
			
				if(nVersion >= 4)
				{
					sw.WriteLine(processingmode.ToString());
					// Storing also pushes processingmode, and below the two formula codes, into
					// the static Coord fields.
					Coord.processingmode = processingmode;
				}
				if(nVersion >= 3)
				{
					sw.WriteLine(helmertformula. ToString());
					sw.WriteLine( e2formula. ToString() );
					Coord.e2formula =	e2formula;
					Coord.helmertformula= helmertformula;
				}
				if(nVersion >= 2)
				{
					sw.WriteLine(strXYGridFile);
					sw.WriteLine(strHGridFile);
				}
				
				//发布的版本数据变更时，要求：
				//2：添加文件的存储;
				//1：修改nVersion的值。
				//0：当前版本。
				if(nVersion >= 1)
				{
					// Base block: the seven model numbers, then the eight parameter objects. Each
					// object gets nVersion so it writes the matching layout. The reader repeats
					// exactly this order.
					sw.WriteLine(nSouceEllips.ToString());
					sw.WriteLine(nLocalEllips.ToString());

					sw.WriteLine(nProjModel.ToString());

					sw.WriteLine(nConvertModel.ToString());
					
					sw.WriteLine(nPaneModel.ToString());

					sw.WriteLine(nHeightModel.ToString());

					sw.WriteLine(nHFixModel.ToString());

					//存储子数据
					ProjParams.DataTextOut(sw,sr,nVersion,bStore);
					SevenParams.DataTextOut(sw,sr,nVersion,bStore);
					FourParams.DataTextOut(sw,sr,nVersion,bStore);
					TgoFourParams.DataTextOut(sw,sr,nVersion,bStore);   
                    FreeFourParams.DataTextOut(sw, sr, nVersion, bStore);
					HFixParams.DataTextOut(sw,sr,nVersion,bStore);
					TgoHFixParams.DataTextOut(sw,sr,nVersion,bStore);
                    FreeHFixParams.DataTextOut(sw, sr, nVersion, bStore);
				}
			}
			else
			{
                //input data
				strTemp = sr.ReadLine();
				// Convert.ToInt32 turns a null line (empty stream) into 0, so no block is read and
				// only the password propagation at the end runs. Non-numeric text throws
				// FormatException.
				nReadVersion = System.Convert.ToInt32(strTemp);

                // The check happens before any field changes, so a rejected stream leaves the
                // object as it was.
                if (nReadVersion > nVersion)
                {
                    bSuc = -1;
                    return bSuc;
                }
				
                if (nReadVersion >= 10)
                {
                    // A malformed line throws out of the method, and fields read before it keep
                    // their new values.
                    IsEnableBGrid = Int32.Parse(sr.ReadLine());
                    BGridFile = sr.ReadLine();
                    IsEnableLGrid = Int32.Parse(sr.ReadLine());
                    LGridFile = sr.ReadLine();
                }

                if (nReadVersion >= 9)
                {
                    PolyFit.DataTextOut(sw, sr, bStore);
                    PolyRegression.DataTextOut(sw, sr, bStore);
                }

                //增加整体变形模型
                if (nReadVersion >= 7)
                {
                    {
                        strTemp = sr.ReadLine();
                        // The field and Coord.expandmethod are both set; text that matches no name
                        // leaves both unchanged.
                        switch (strTemp)
                        {
                            case "expand":
                                expandmethod = ExpandMethod.expand;
                                Coord.expandmethod = ExpandMethod.expand;
                                break;
                            case "translation":
                                expandmethod = ExpandMethod.translation;
                                Coord.expandmethod = ExpandMethod.translation;
                                break;
                            case "morph":
                                expandmethod = ExpandMethod.morph;
                                Coord.expandmethod = ExpandMethod.morph;
                                break;
                            case "unknow":
                                expandmethod = ExpandMethod.unknow;
                                Coord.expandmethod = ExpandMethod.unknow;
                                break;
                            default:
                                break;
                        }
                    }
                }
                //增加加密内容读取
                //增加有效期读取
                if (nReadVersion >= 6)
                {
                    {
                        // Unlike the password line below, a bad flag line throws.
                        IsEncrypted = int.Parse(sr.ReadLine());
                        // If the password line fails to decrypt or parse, the error is swallowed
                        // and EncryptionPWD keeps its current value. That value then decrypts the
                        // expiry lines that follow.
                        try
                        {
                            EncryptionPWD = double.Parse(LcgRandom.Decrypt(sr.ReadLine(), 3.1415926));;
                        }
                        catch
                        {
                            ;
                        }
                        Coord.IsEncrypted = this.IsEncrypted;
                        //增加有效期读取
                        if (nReadVersion >= 8)
                        {
                            // These lines must be read after the password because they are
                            // decrypted with it. bool.Parse expects the True/False text written by
                            // bool.ToString.
                            expirDateYear = int.Parse(LcgRandom.Decrypt(sr.ReadLine(), EncryptionPWD));
                            expirDateMonth = int.Parse(LcgRandom.Decrypt(sr.ReadLine(), EncryptionPWD));
                            expirDateDay = int.Parse(LcgRandom.Decrypt(sr.ReadLine(), EncryptionPWD));
                            UserType = int.Parse(LcgRandom.Decrypt(sr.ReadLine(), EncryptionPWD));
                            IsLimitDevice = bool.Parse(LcgRandom.Decrypt(sr.ReadLine(), EncryptionPWD));
                            LimitedDeviceID = LcgRandom.Decrypt(sr.ReadLine(), EncryptionPWD);
                        }
                    }
                }
                else
                {
                    // Streams older than version 6 carry no encryption lines, so the datum is
                    // reset to unencrypted, including the static Coord flag.
                    IsEncrypted = 0;
                    EncryptionPWD = 0.0;
                    Coord.IsEncrypted = 0;
                    if (nReadVersion >= 8)
                    {
                        expirDateYear = 3000;
                        expirDateMonth = 12;
                        expirDateDay = 1;
                        UserType = 1;
                    }
                }

                if (nReadVersion >= 5)
                {
                    IsEnable2ndXYGrid = Int32.Parse(sr.ReadLine());
                    XYGridFile2 = sr.ReadLine();
                }

				if(nReadVersion >= 4)
				{
					strTemp = sr.ReadLine();
					// int.Parse throws on a malformed line. Coord.processingmode is updated only
					// after the parse succeeds.
					processingmode = int.Parse(strTemp);
					Coord.processingmode = processingmode;
				}
				if(nReadVersion >= 3)
				{
					strTemp = sr.ReadLine();
					helmertformula = int.Parse(strTemp);
					strTemp = sr.ReadLine();
					e2formula = int.Parse(strTemp);
					Coord.helmertformula = helmertformula;
					Coord.e2formula = e2formula;
				}
				if(nReadVersion >= 2)
				{
					// A missing line gives null here, not an empty string.
					strXYGridFile = sr.ReadLine();
					strHGridFile = sr.ReadLine();
				}

                if (nReadVersion >= 1)
                {
                    // Reads the model numbers in the order the writer stored them.
                    strTemp = sr.ReadLine();
                    nSouceEllips = System.Convert.ToInt32(strTemp);
                    strTemp = sr.ReadLine();
                    nLocalEllips = System.Convert.ToInt32(strTemp);

                    strTemp = sr.ReadLine();
                    nProjModel = System.Convert.ToInt32(strTemp);

                    strTemp = sr.ReadLine();
                    nConvertModel = System.Convert.ToInt32(strTemp);

                    strTemp = sr.ReadLine();
                    nPaneModel = System.Convert.ToInt32(strTemp);

                    strTemp = sr.ReadLine();
                    nHeightModel = System.Convert.ToInt32(strTemp);

                    strTemp = sr.ReadLine();
                    nHFixModel = System.Convert.ToInt32(strTemp);

                    // The parameter objects get nReadVersion so they parse the layout of the
                    // stream's version, not the current one.
                    ProjParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    SevenParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    FourParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    TgoFourParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    FreeFourParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    HFixParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    TgoHFixParams.DataTextOut(sw, sr, nReadVersion, bStore);
                    FreeHFixParams.DataTextOut(sw, sr, nReadVersion, bStore);
                }
                // Runs for every accepted version: it copies the password into these parameter
                // objects, which may use it for their own encrypted content.
                ProjParams.EncryptionPWD = this.EncryptionPWD;
                SevenParams.EncryptionPWD = this.EncryptionPWD;
                FourParams.EncryptionPWD = this.EncryptionPWD;
                HFixParams.EncryptionPWD = this.EncryptionPWD;
                PolyFit.EncryptionPWD = this.EncryptionPWD;
                PolyRegression.EncryptionPWD = this.EncryptionPWD;
			}

			return bSuc;
		}

        //app调用剪切板数据读取函数
        public bool Parse(string strData)
        {
            // Loads the datum from text, such as clipboard contents. It writes the text to a
            // temporary file in the assembly's folder and reads it back through DataTextOut in
            // load mode. Returns false after showing any exception in a message box; the temporary
            // file is deleted in every case.
            string strTempConfigFile = "";
            System.Text.RegularExpressions.Match m =  System.Text.RegularExpressions.Regex.Match(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace(@"/", @"\"), @"(?<=file:\\\\\\|^)(?:[^\\]+)?(\\[^\\]+)+(?=\\[^\\]+)");
			if(m.Success == false)
				throw(new Exception("Get execute path error.Can not run on this system."));
			
            strTempConfigFile = m.Value + (@"\");
            strTempConfigFile += @"\Temp.dll";

            // Creates or overwrites Temp.dll in that folder and writes the text unchanged.
            StreamWriter swExeFile = new StreamWriter(strTempConfigFile);
            swExeFile.Write(strData);
            swExeFile.Close();

            StreamReader srDataFrom = new StreamReader(strTempConfigFile);

            try
            {
                // In load mode the writer is only passed along, so passing it after it has been
                // closed does no harm to the read.
                DataTextOut(swExeFile, srDataFrom, false);
            }
            catch (Exception emm)
            {
                MessageBox.Show(emm.ToString());
                return false;
            }
            finally
            {
                // Closing an already closed stream again does not throw, and the delete happens
                // only after the reader releases the file.
                swExeFile.Close(); srDataFrom.Close();
                File.Delete(strTempConfigFile);
            }
            return true;
        }

        /// <summary>
        /// Two nulls are equal and null never equals an instance. Otherwise the versions must
        /// match, then each listed scalar must match, then each listed parameter object or grid
        /// header by its own == operator.
        /// </summary>
        public static bool operator == (QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if ((object)par1 == null || (object)par2 == null)
                return (object)par1 == (object)par2;
            if (par1.nVersion != par2.nVersion)
                return false;
            return par1.expandmethod == par2.expandmethod && 
                par1.LGridFile == par2.LGridFile &&
                par1.IsEnableLGrid == par2.IsEnableLGrid &&
                par1.BGridFile == par2.BGridFile &&
                par1.IsEnableBGrid == par2.IsEnableBGrid &&
                par1.PolyRegression == par2.PolyRegression &&
                par1.PolyFit == par2.PolyFit &&
                par1.expirDateDay == par2.expirDateDay  &&
                par1.expirDateMonth == par2.expirDateMonth  &&
                par1.expirDateYear == par2.expirDateYear  &&
                par1.UserType == par2.UserType  &&
                par1.IsLimitDevice == par2.IsLimitDevice  &&
                par1.LimitedDeviceID == par2.LimitedDeviceID &&
                par1.IsEncrypted == par2.IsEncrypted &&
                par1.EncryptionPWD == par2.EncryptionPWD &&

                par1.XYGridFile2 == par2.XYGridFile2 &&
                par1.IsEnable2ndXYGrid == par2.IsEnable2ndXYGrid &&

                par1.processingmode == par2.processingmode &&
                par1.e2formula == par2.e2formula &&
                par1.helmertformula == par2.helmertformula &&

                par1.nConvertModel == par2.nConvertModel &&
                par1.nHeightModel == par2.nHeightModel &&
                par1.nHFixModel == par2.nHFixModel &&

                par1.nLocalEllips == par2.nLocalEllips &&
                par1.nPaneModel == par2.nPaneModel &&
                par1.nProjModel == par2.nProjModel &&
                par1.nSouceEllips == par2.nSouceEllips &&

                par1.strHGridFile == par2.strHGridFile &&
                par1.strXYGridFile == par2.strXYGridFile &&

                par1.FourParams == par2.FourParams &&
                par1.FreeHFixParams == par2.FreeHFixParams &&
                par1.FreeFourParams == par2.FreeFourParams &&
                par1.HFixParams == par2.HFixParams &&
                par1.ProjParams == par2.ProjParams &&
                par1.SevenParams == par2.SevenParams &&
                par1.TgoFourParams == par2.TgoFourParams &&
                par1.TgoHFixParams == par2.TgoHFixParams &&

                par1.pHFixGrid == par2.pHFixGrid &&
                par1.pXYGrid == par2.pXYGrid;
        }

        /// <summary>
        /// Mirror of ==, returning the negation for the same fields. Parameter objects are compared
        /// with !(a == b), so only their == operator is relied on.
        /// </summary>
        public static bool operator != (QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if ((object)par1 == null || (object)par2 == null)
                return (object)par1 != (object)par2;
            if (par1.nVersion != par2.nVersion)
                return true;
            return par1.expandmethod != par2.expandmethod || 
                par1.LGridFile != par2.LGridFile ||
                par1.IsEnableLGrid != par2.IsEnableLGrid ||
                par1.BGridFile != par2.BGridFile ||
                par1.IsEnableBGrid != par2.IsEnableBGrid ||
                !(par1.PolyRegression == par2.PolyRegression) ||
                !(par1.PolyFit == par2.PolyFit) ||
                par1.expirDateDay != par2.expirDateDay ||
                par1.expirDateMonth != par2.expirDateMonth ||
                par1.expirDateYear != par2.expirDateYear ||
                par1.UserType != par2.UserType ||
                par1.IsLimitDevice != par2.IsLimitDevice ||
                par1.LimitedDeviceID != par2.LimitedDeviceID ||
                par1.IsEncrypted != par2.IsEncrypted ||
                par1.EncryptionPWD != par2.EncryptionPWD ||

                par1.XYGridFile2 != par2.XYGridFile2 ||
                par1.IsEnable2ndXYGrid != par2.IsEnable2ndXYGrid ||

                par1.processingmode != par2.processingmode ||
                par1.e2formula != par2.e2formula ||
                par1.helmertformula != par2.helmertformula ||

                par1.nConvertModel != par2.nConvertModel ||
                par1.nHeightModel != par2.nHeightModel ||
                par1.nHFixModel != par2.nHFixModel ||

                par1.nLocalEllips != par2.nLocalEllips ||
                par1.nPaneModel != par2.nPaneModel ||
                par1.nProjModel != par2.nProjModel ||
                par1.nSouceEllips != par2.nSouceEllips ||

                par1.strHGridFile != par2.strHGridFile ||
                par1.strXYGridFile != par2.strXYGridFile ||

                !(par1.FourParams == par2.FourParams) ||
                !(par1.FreeHFixParams == par2.FreeHFixParams) ||
                !(par1.FreeFourParams == par2.FreeFourParams) ||
                !(par1.HFixParams == par2.HFixParams) ||
                !(par1.ProjParams == par2.ProjParams) ||
                !(par1.SevenParams == par2.SevenParams) ||
                !(par1.TgoFourParams == par2.TgoFourParams) ||
                !(par1.TgoHFixParams == par2.TgoHFixParams) ||

                !(par1.pHFixGrid == par2.pHFixGrid) ||
                !(par1.pXYGrid == par2.pXYGrid);
        }

        /// <summary>
        /// Deep copy: parameter objects and grid headers are copied through their Clone methods,
        /// while strings and numbers are assigned directly. nVersion is not copied, so the copy
        /// keeps the constructor's 11.
        /// </summary>
        public object Clone()
        {
            QUADATIADatumPar strPar = new QUADATIADatumPar();
            strPar.PolyRegression = this.PolyRegression.Clone();
            strPar.PolyFit = this.PolyFit.Clone();

            strPar.expandmethod = this.expandmethod;
            strPar.expirDateDay = this.expirDateDay;
            strPar.expirDateMonth = this.expirDateMonth;
            strPar.expirDateYear = this.expirDateYear;
            strPar.UserType = this.UserType;
            strPar.IsLimitDevice = this.IsLimitDevice;
            strPar.LimitedDeviceID = this.LimitedDeviceID;
            strPar.IsEncrypted = this.IsEncrypted;
            strPar.EncryptionPWD = this.EncryptionPWD;

            strPar.IsEnable2ndXYGrid = this.IsEnable2ndXYGrid;
            strPar.XYGridFile2 = this.XYGridFile2;

            strPar.IsEnableBGrid = this.IsEnableBGrid;
            strPar.BGridFile = this.BGridFile;
            strPar.IsEnableLGrid = this.IsEnableLGrid;
            strPar.LGridFile = this.LGridFile;

            strPar.processingmode = this.processingmode;
            strPar.helmertformula = this.helmertformula;
            strPar.e2formula = this.e2formula;

            strPar.SouceEllips = this.SouceEllips;
            strPar.LocalEllips = this.LocalEllips;
            // The setter recomputes Add on the constructor's fresh ProjParams. The next line then
            // replaces ProjParams with a clone, so the copy ends up with the source's Add.
            strPar.ProjModel = this.ProjModel;
            strPar.ProjParams = this.ProjParams.Clone();
            strPar.ConvertModel = this.ConvertModel;
            strPar.SevenParams = this.SevenParams.Clone();
            strPar.PaneModel = this.PaneModel;
            strPar.FourParams = this.FourParams.Clone();
            strPar.TgoFourParams = this.TgoFourParams.Clone();
            strPar.FreeFourParams = this.FreeFourParams.Clone();

            strPar.pXYGrid = this.pXYGrid.Clone();
            strPar.pXYGrid2 = this.pXYGrid2.Clone();
            strPar.strXYGridFile = this.strXYGridFile;
            strPar.nHeightModel = this.nHeightModel;
            strPar.pBFixGrid = this.pBFixGrid.Clone();
            strPar.pLFixGrid = this.pLFixGrid.Clone();
            strPar.pHFixGrid = this.pHFixGrid.Clone();
            strPar.strHGridFile = this.strHGridFile;
            strPar.HFixParams = this.HFixParams.Clone();
            strPar.TgoHFixParams = this.TgoHFixParams.Clone();
            strPar.FreeHFixParams = this.FreeHFixParams.Clone();

            strPar.nHFixModel = this.nHFixModel;
            return strPar;
        }
	}

    /// <summary>
    /// Interpolates one shift value from a 4×4 block of grid values using bicubic Hermite
    /// coefficients.
    /// </summary>
    public class BSplineInterpolation
    {
        /// <summary>
        /// Result of the last doBSInterpolation call; 0 before any call.
        /// </summary>
        private double mshift_value;

        public double getShift_value()
        {
            return mshift_value;
        }

        /// <summary>
        /// Both arrays are 1-based and need at least 17 elements; index 0 is ignored. az holds 16
        /// grid values in rows of four, with cells 6, 7, 10 and 11 forming the centre square. az is
        /// overwritten in place with the 16 coefficients. ff supplies the matching weight for each
        /// coefficient. The result is kept in mshift_value.
        /// </summary>
        public void doBSInterpolation(double[] ff, double[] az)
        {
            double[] temp = new double[17];
            // The four centre values become the corner values of the cell being interpolated.
            temp[1] = az[6];
            temp[2] = az[7];
            temp[3] = az[10];
            temp[4] = az[11];
            // First differences along a row, one-sided from three points. Example: az6=1, az7=2,
            // az8=3 gives temp5 = (-3+8-3)/2 = 1.
            temp[5] = (-az[8] + 4 * az[7] - 3 * az[6]) / 2;
            temp[6] = (3 * az[7] - 4 * az[6] + az[5]) / 2;
            temp[7] = (-az[12] + 4 * az[11] - 3 * az[10]) / 2;
            temp[8] = (3 * az[11] - 4 * az[10] + az[9]) / 2;
            // First differences along a column, where stepping one row means adding 4 to the
            // index. Example: temp9 uses cells 6, 10 and 14.
            temp[9] = (-az[14] + 4 * az[10] - 3 * az[6]) / 2;
            temp[10] = (-az[15] + 4 * az[11] - 3 * az[7]) / 2;
            temp[11] = (3 * az[10] - 4 * az[6] + az[2]) / 2;
            temp[12] = (3 * az[11] - 4 * az[7] + az[3]) / 2;
            // Cross differences at each centre cell, taken from its four diagonal neighbours. For
            // cell 6 these are cells 1, 3, 9 and 11.
            temp[13] = (az[1] + az[11] - (az[3] + az[9])) / 4;
            temp[14] = (az[2] + az[12] - (az[4] + az[10])) / 4;
            temp[15] = (az[5] + az[15] - (az[7] + az[13])) / 4;
            temp[16] = (az[6] + az[16] - (az[8] + az[14])) / 4;

            // Combines the corner values, the derivatives in both directions and the cross terms
            // into the 16 bicubic coefficients. Example: if all 16 inputs equal c, every
            // derivative is 0 and only az[1] = c stays non-zero.
            az[1] = temp[1];
            az[2] = temp[5];
            az[3] = -3 * temp[1] + 3 * temp[2] - 2 * temp[5] - temp[6];
            az[4] = 2 * temp[1] - 2 * temp[2] + temp[5] + temp[6];
            az[5] = temp[9];
            az[6] = temp[13];
            az[7] = -3 * temp[9] + 3 * temp[10] - 2 * temp[13] - temp[14];
            az[8] = 2 * temp[9] - 2 * temp[10] + temp[13] + temp[14];
            az[9] = -3 * temp[1] + 3 * temp[3] - 2 * temp[9] - temp[11];
            az[10] = -3 * temp[5] + 3 * temp[7] - 2 * temp[13] - temp[15];
            az[11] = 9 * temp[1] - 9 * temp[2] - 9 * temp[3] + 9 * temp[4] + 6 * temp[5] + 3 * temp[6] - 6 * temp[7] - 3 * temp[8] + 6 * temp[9] - 6 * temp[10] + 3 * temp[11] - 3 * temp[12] + 4 * temp[13] + 2 * temp[14] + 2 * temp[15] + temp[16];
            az[12] = -6 * temp[1] + 6 * temp[2] + 6 * temp[3] - 6 * temp[4] - 3 * temp[5] - 3 * temp[6] + 3 * temp[7] + 3 * temp[8] - 4 * temp[9] + 4 * temp[10] - 2 * temp[11] + 2 * temp[12] - 2 * temp[13] - 2 * temp[14] - 1 * temp[15] - 1 * temp[16];
            az[13] = 2 * temp[1] - 2 * temp[3] + temp[9] + temp[11];
            az[14] = 2 * temp[5] - 2 * temp[7] + temp[13] + temp[15];
            az[15] = -6 * temp[1] + 6 * temp[2] + 6 * temp[3] - 6 * temp[4] - 4 * temp[5] - 2 * temp[6] + 4 * temp[7] + 2 * temp[8] - 3 * temp[9] + 3 * temp[10] - 3 * temp[11] + 3 * temp[12] - 2 * temp[13] - 1 * temp[14] - 2 * temp[15] - 1 * temp[16];
            az[16] = 4 * temp[1] - 4 * temp[2] - 4 * temp[3] + 4 * temp[4] + 2 * temp[5] + 2 * temp[6] - 2 * temp[7] - 2 * temp[8] + 2 * temp[9] - 2 * temp[10] + 2 * temp[11] - 2 * temp[12] + temp[13] + temp[14] + temp[15] + temp[16];

            // The shift is the sum of coefficient times weight for indices 1 to 16. With the
            // constant example above, the result is c·ff[1].
            mshift_value = 0;
            for (int i = 1; i < temp.Length; i++)
            {
                mshift_value += az[i] * ff[i];
            }
        }
    }
}
