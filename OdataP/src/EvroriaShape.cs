/*
 * Reads DXF entity data into line shapes and converts angles between degree-minute-second,
 * decimal-minute and radian text. EvroriaShape is the base type, with empty read and draw hooks
 * and shared static state: a colour table indexed by DXF colour number, one Convertor, and a
 * layer-to-colour list. EvroriaGrapLine.ReadDxfFile takes group-code/value line pairs from a
 * StreamReader that is positioned inside one entity, and stores points until a 0 code ends the
 * vertex run. The layer list must be filled before reading, because entities without their own
 * colour take it from there. DmsDataP keeps degrees, minutes, seconds and radians in step.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

namespace OdataP
{
	/// <summary>
	/// 図形要素の基底クラス
	/// </summary>
	public class EvroriaShape
	{
		public EvroriaShape()
		{
		}
		/// <summary>
		/// The base version reads nothing; EvroriaGrapLine overrides it to consume one entity's
		/// group codes.
		/// </summary>
		public virtual void ReadDxfFile(StreamReader sr) { }
		/// <summary>
		/// The base version draws nothing.
		/// </summary>
		public virtual void Draw(IntPtr hdc, double northMin, double eastMin, double northMax, double eastMax) { }
		/// <summary>
		/// DXFで使われている色の一覧
		/// </summary>
		public static int[,] Color255 ={{0,0,0},//BYBLOCK
							{255,0,0},
							{255,255,0},
							{0,255,0}
							,{0,255,255},
							{0,0,255},
							{255,0,255},
							{0,0,0},//BYLAYER あり得ない
							{0,0,0},//BYBLOKの場合で、attributeが指定されなかったという異常時
							{0,0,0},
							{255,0,0},//標準色　赤
							{255,127,127},
							{165,0,0},{165,82,82},
							{127,0,0},{127,63,63},
							{76,0,0},{76,38,38},
							{38,0,0},{38,19,19},
							{255,63,0},{255,159,127},
							{165,41,0},{165,103,82},
							{127,31,0},{127,79,63},
							{76,19,0},{76,47,38},
							{38,9,0},{38,23,19},
							{255,127,0},{255,191,127},
							{165,82,0},{165,124,82},
							{127,63,0},{127,95,63},
							{76,38,0},{76,57,38},
							{38,19,0},{38,28,19},
							{255,191,0},{255,223,127},
							{165,124,0},{165,145,82},
							{127,95,0},{127,111,63},
							{76,57,0},{76,66,38},
							{38,28,0},{38,33,19},
							{255,255,0},{255,255,127},
							{165,165,0},{165,165,82},
							{127,127,0},{127,127,63},
							{76,76,0},{76,76,38},
							{38,38,0},{38,38,19},
							{191,255,0},{223,255,127},
							{124,165,0},{145,165,82},
							{95,127,0},{111,127,63},
							{57,76,0},{66,76,38},
							{28,38,0},{33,38,19},
							{127,255,0},{191,255,127},
							{82,165,0},{124,165,82},
							{63,127,0},{95,127,63},
							{38,76,0},{57,76,38},
							{19,38,0},{28,38,19},
							{63,255,0},{159,255,127},
							{41,165,0},{103,165,82},
							{31,127,0},{79,127,63},
							{19,76,0},{47,76,38},
							{9,38,0},{23,38,19},
							{0,255,0},{127,255,127},
							{0,165,0},{82,165,82},
							{0,127,0},{63,127,63},
							{0,76,0},{38,76,38},
							{0,38,0},{19,38,19},
							{0,255,63},{127,255,159},
							{0,165,41},{82,165,103},
							{0,127,31},{63,127,79},
							{0,76,19},{38,76,47},
							{0,38,9},{19,38,23},
							{0,255,127},{127,255,191},
							{0,165,82},{82,165,124},
							{0,127,63},{63,127,95},
							{0,76,38},{38,76,57},
							{0,38,19},{19,38,28},
							{0,255,191},{127,255,223},
							{0,165,124},{82,165,145},
							{0,127,95},{63,127,111},
							{0,76,57},{38,76,66},
							{0,38,28},{19,38,33},
							{0,255,255},{127,255,255},
							{0,165,165},{82,165,165},
							{0,127,127},{63,127,127},
							{0,76,76},{38,76,76},
							{0,38,38},{19,38,38},
							{0,191,255},{127,223,255},
							{0,124,165},{82,145,165},
							{0,95,127},{63,111,127},
							{0,57,76},{38,66,76},
							{0,28,38},{19,33,38},
							{0,127,255},{127,191,255},
							{0,82,165},{82,124,165},
							{0,63,127},{63,95,127},
							{0,38,76},{38,57,76},
							{0,19,38},{19,28,38},
							{0,63,255},{127,159,255},
							{0,41,165},{82,103,165},
							{0,31,127},{63,79,127},
							{0,19,76},{38,47,76},
							{0,9,38},{19,23,38},
							{0,0,255},{127,127,255},
							{0,0,165},{82,82,165},
							{0,0,127},{63,63,127},
							{0,0,76},{38,38,76},
							{0,0,38},{19,19,38},
							{63,0,255},{159,127,255},
							{41,0,165},{103,82,165},
							{31,0,127},{79,63,127},
							{19,0,76},{47,38,76},
							{9,0,38},{23,19,38},
							{127,0,255},{191,127,255},
							{82,0,165},{124,82,165},
							{63,0,127},{95,63,127},
							{38,0,76},{57,38,76},
							{19,0,38},{28,19,38},
							{191,0,255},{223,127,255},
							{124,0,165},{145,82,165},
							{95,0,127},{111,63,127},
							{57,0,76},{66,38,76},
							{28,0,38},{33,19,38},
							{255,0,255},{255,127,255},
							{165,0,165},{165,82,165},
							{127,0,127},{127,63,127},
							{76,0,76},{76,38,76},
							{38,0,38},{38,19,38},
							{255,0,191},{255,127,223},
							{165,0,124},{165,82,145},
							{127,0,95},{127,63,111},
							{76,0,57},{76,38,66},
							{38,0,28},{38,19,33},
							{255,0,127},{255,127,191},
							{165,0,82},{165,82,124},
							{127,0,63},{127,63,95},
							{76,0,38},{76,38,57},
							{38,0,19},{38,19,28},
							{255,0,63},{255,127,159},
							{165,0,41},{165,82,103},
							{127,0,31},{127,63,79},
							{76,0,19},{76,38,47},
							{38,0,9},{38,19,23},
							{84,84,84},{118,118,118},
							{152,152,152},{186,186,186},
							{220,220,220},{0,0,0}};

		/// <summary>
		/// One static instance shared by all shapes; the default constructor leaves map width and
		/// height at 0 and the centre at 100,100 until they are set.
		/// </summary>
		public static Convertor convertor = new Convertor();
		/// <summary>線や面が属するレイヤー名と色を対とする構造体</summary>
		public static List<CReadDxfList.LayerAndColorDxfIndex> m_listColorLayer = new List<CReadDxfList.LayerAndColorDxfIndex>();
	}

	/// <summary>
	/// 座標を表す構造体
	/// </summary>
	public struct PointDbl
	{
		/// <summary>
		/// ReadDxfFile puts a vertex's 20 value in north and its 10 value in east.
		/// </summary>
		public double north, east;
		public PointDbl(double n, double e)
		{
			north = n; east = e;
		}
	}

	/// <summary>
	/// 線を表現するクラス
	/// </summary>
	public class EvroriaGrapLine : EvroriaShape
	{
		/// <summary>線に含まれる座標列</summary>
		public List<PointDbl> m_line = new List<PointDbl>();

		/// <summary>線を引くか面かを判定</summary>
		public bool m_IsLine = false;
		/// <summary>線の色</summary>
		public System.Drawing.Color m_color = System.Drawing.Color.FromArgb(0, 0, 0);
		/// <summary>線のレイヤー名</summary>
		public string m_nameOfLayer = "";

		public bool m_IsUsed = false;


		/// <summary>
		/// Dxfファイルより直線を読む
		/// </summary>
		/// <param name="sr"></param>
		override public void ReadDxfFile(StreamReader sr)
		{
			// Set by an odd 70 flag and cleared once the first vertex has been stored, so only
			// that vertex is remembered.
			bool IsFirst = false;	//最初だけ（地図の端線のこと。縦線と横線を追加するため）
			// True only when bit 1 of the 70 flag is set; the first vertex is then added again at
			// the end to close the ring.
			bool IsPolyLine = false;		//ポリラインの始まりを目撃した場合
			// firstY holds the first east value and firstX the first north value; together they
			// form the closing point.
			double firstX = 0, firstY = 0;//ポリラインの始終がキッチリあっていて欲しいがそうじゃないこともある　それでやる

			//１組の座標列を読む
			string str = "";//読み込み文字列
			// Reused for every vertex. PointDbl is a struct, so each Add stores a copy. A 20 with
			// no 10 before it keeps the previous east.
			PointDbl p = new PointDbl(0, 0);//仮置き座標
			// Each case reads its value line and then the next group code. The stream must reach a 0
			// line before it ends, since ReadLine returns null at end of stream and Trim then throws.
			str = sr.ReadLine().Trim();
			// Stays false unless a 62 other than 256 is read; while false, the colour is taken
			// from the layer table after the loop.
			bool isColorSet = false;
			// Only the coordinate case writes this sentinel into str, so the outer loop ends only
			// after the vertex run.
			while (str != "TimeToEndLineCaseKiseigo")
			{
				switch (str)
				{
					case "8"://レイヤー名取得
						str = sr.ReadLine().Trim();
						m_nameOfLayer = str;
						str = sr.ReadLine().Trim();
						break;
					case "62"://色取得 256色インデックス
						str = sr.ReadLine().Trim();
						// The index is used directly as a row of Color255; 256 (BYLAYER) leaves the
						// colour to the layer.
						int colorIndex = int.Parse(str);
						isColorSet = colorIndex != 256;//色をインデックスで持っているデータを変換したフラグが立つ
						if (isColorSet)
							m_color = Color.FromArgb(EvroriaShape.Color255[colorIndex, 0],
								EvroriaShape.Color255[colorIndex, 1],
								EvroriaShape.Color255[colorIndex, 2]);
						str = sr.ReadLine().Trim();
						break;
					case "70": //ポリラインならデータフラグを０か１かに直す
						str = sr.ReadLine().Trim();
						int m = 888;
						m = int.Parse(str);
						// Bit 1 marks a closed polyline, whatever other bits are set.
						if ((m & 1) == 1)
						{
							IsFirst = true;
							IsPolyLine = true;
						}
						else
						{
							IsFirst = false;
							IsPolyLine = false;
						}
						str = sr.ReadLine().Trim();
						break;
					// The first 10 starts the vertex run. This case reads all remaining vertices
					// itself and then forces the outer loop to end.
					case "10"://座標の行を見つけた
						str = sr.ReadLine().Trim();
						p.east = double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
						if (IsFirst)//一番最初はどこにあったか覚えておく
						{
							firstY = p.east;
						}
						str = sr.ReadLine().Trim();
						// Each pass handles one group code: 10 sets east, 20 sets north and stores
						// the point, so a vertex is added only when its 20 arrives.
						while (str != "TimeToEndLineCaseKiseigo")
						{
							if (str == "10")//次が10だったらxに代入
							{
								str = sr.ReadLine().Trim();
								p.east = double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
							}
							else if (str == "20")//次が20だったらyに代入
							{
								str = sr.ReadLine().Trim();
								p.north = double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
								this.m_line.Add(p);
								//もしこれが直線なら終点も読んで終わりにしよう
								if (this.m_IsLine)
								{
									str = sr.ReadLine().Trim();
									while (str != "11")
										str = sr.ReadLine().Trim();//面cadから持ってきたものが化けている対策
									str = sr.ReadLine().Trim();
									p.east = double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
									str = sr.ReadLine().Trim();
									while (str != "21")
										str = sr.ReadLine().Trim();//面cadから持ってきたものが化けている対策
									str = sr.ReadLine().Trim();
									p.north = double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
									this.m_line.Add(p);
									break;
								}
								// Records the first stored vertex's north, then clears IsFirst so
								// later vertices don't replace it.
								if (IsFirst)
								{
									IsFirst = false;
									firstX = p.north;
								}
							}
							else
							{
								// A code this loop does not use; its value line is discarded.
								sr.ReadLine();//値の行を読み飛ばし
							}
							str = sr.ReadLine().Trim();
							// A 0 code starts the next entity. It ends the inner loop, and the
							// value line after it is not read here.
							if (str == "0")//次にetxになったら
								str = "TimeToEndLineCaseKiseigo";
						}
						// Example: a first vertex of (north 7, east 5) adds a final (7, 5), even
						// if the last vertex read was elsewhere.
						if (IsPolyLine) //ポリラインなら始まりと終りを繋げる
						{
							this.m_line.Add(new PointDbl(firstX, firstY));
						}

						str = "TimeToEndLineCaseKiseigo";//強制的に読み込みを終了するための工夫
						break;
					default:
						// Discards the value of an unhandled code, then reads the next code.
						sr.ReadLine();//読み飛ばし
						str = sr.ReadLine().Trim();
						break;
				}
			}

			if (isColorSet == false)//色の番号をインデックスで持っていないことがある(cadやbntのファイルはレイヤーで色がぎめられている)
			{
				//レイヤーに対する色の対応表から色をきめる
				for (int i = 0; i < EvroriaShape.m_listColorLayer.Count; i++)
				{
					// Each matching entry overwrites the colour, so a repeated layer name ends
					// with its last entry. With no match, m_color keeps its current value.
					if (this.m_nameOfLayer == EvroriaShape.m_listColorLayer[i].nameOfLayer)
					{
						this.m_color = Color.FromArgb(EvroriaShape.Color255[EvroriaShape.m_listColorLayer[i].colorIndex, 0],
														EvroriaShape.Color255[EvroriaShape.m_listColorLayer[i].colorIndex, 1],
														EvroriaShape.Color255[EvroriaShape.m_listColorLayer[i].colorIndex, 2]);
					}
				}
			}
		}

		/// <summary>
		/// 面ファイルのデータを仲間に足す行為
		/// </summary>
		/// <param name="kLine">足してくる線</param>
		/// <param name="idNoNeed">色を変えてくる並び順の番号</param>
		public void AddLineToThisLine(EvroriaGrapLine kLine,int idNoNeed)
		{
			// Appends kLine to this line, dropping the endpoint that idNoNeed names. Example with
			// kLine A,B,C: 0 appends B,C; 3 appends B,A (reversed); any other value appends
			// nothing.
			if (idNoNeed == 0)
			{
				for (int i = 1; i < kLine.m_line.Count; i++)
				{
					this.m_line.Add(new PointDbl(kLine.m_line[i].north, kLine.m_line[i].east));
				}
			}
			// Both tests run; for an empty kLine with 0, both match but neither adds a point.
			if (idNoNeed == kLine.m_line.Count)
			{
				for (int i = kLine.m_line.Count - 2; i >= 0; i--)
				{
					this.m_line.Add(new PointDbl(kLine.m_line[i].north, kLine.m_line[i].east));
				}

			}
		}

		/// <summary>
		/// 線データを複製する
		/// </summary>
		/// <param name="kLine"></param>
		public void Clone(EvroriaGrapLine kLine)
		{
			// Replaces the points with copies of kLine's. m_IsLine and m_IsUsed are not copied.
			this.m_line.Clear();
			for(int i=0;i<kLine.m_line.Count;i++)
			{
				this.m_line.Add(new PointDbl(kLine.m_line[i].north, kLine.m_line[i].east));
			}
			this.m_color = kLine.m_color;
			this.m_nameOfLayer= kLine.m_nameOfLayer;
		}
	}

	/// <summary>度分秒で角度を表す構造体</summary>
	public struct DmsDataP
	{
		public double d, m, s;

		//==========
		//Radianプロパティ
		//説明：ラジアン値をSetする
		//引数：なし
		//戻値：double Radian プロパティ値　ラジアンで表した緯度もしくは経度
		//説明：ラジアン値をGetする
		//引数：なし
		//戻値：なし
		//==========
		private double r;
		/// <summary>
		/// The setter splits radians by truncation. Example: 0.5 gives 28.6479°, so d 28, m 38, s
		/// ≈52.4. A negative value makes d, m and s all negative.
		/// </summary>
		public double Radian
		{
			set
			{
				r=value;
				double dd=r*180/Math.PI;
				d=(int)dd;
				m=(int)((dd-d)*60);
				s=(dd-d-m/60)*3600;
			}
			get{return r;}
		}
		//==========
		//FromStringメソッド
		//説明：文字列を角度データに変換する
		//引数：src　対象文字列　StringType strType　文字列型　bool isLat　緯度ならtrue
		//戻値：bool 変換が成功したかどうか
		//==========
		public bool FromString(string src,StringType strType, bool isLat)
		{
			bool ret=true;
			// Trim runs before the try, so src must not be null; a null throws instead of
			// returning false.
			src=src.Trim();
			try
			{
				switch(strType)
				{
					//引数が度分秒表記のとき　変換
					case StringType.DD_MM_SS:
						// Needs three colon-separated parts; fewer parts or a non-numeric part is
						// caught and returns false. A hemisphere letter after the seconds is left
						// out here; finally gives S and W their sign.
						string[] nums=src.Split(':');
						d=double.Parse(nums[0]);
						m=double.Parse(nums[1]);
						s=double.Parse(nums[2].TrimEnd('N','n','S','s','E','e','W','w'));
						break;
					//引数が度分小数表示のとき　変換
					case StringType.DDMM_MM:
						// A latitude has two degree digits and a longitude three. Example:
						// "3530.5N" as a latitude gives d 35, m 30.5, and then s 30, m 30 below.
						if(isLat)
						{
							d=double.Parse(src.Substring(0,2));
							m=double.Parse(src.Substring(2).TrimEnd('N','n','S','s','E','e','W','w'));
						}
						else
						{
							d=double.Parse(src.Substring(0,3));
							m=double.Parse(src.Substring(3).TrimEnd('N','n','S','s','E','e','W','w'));
						}
						s=(m-(int)m)*60;
						m=(int)m;
						break;
					//引数がラジアン表示のとき　変換
					case StringType.Radian:
						// Same split as the Radian setter; r is stored as parsed, so finally does
						// not recompute it.
						r=double.Parse(src);
						double d0=r*180/Math.PI;
						d=(int)d0;
						m=(int)((d0-d)*60);
						s=(d0-d-m/60)*3600;
						break;
				}
			}
			catch
			{
				// Fields parsed before the error keep their new values, and finally still rebuilds
				// r from them.
				ret=false;
			}
			finally
			{
				//ラジアン表示ではないとき　ラジアンの値に変換
				if(strType!=StringType.Radian)
					r=(d+m/60+s/3600)*Math.PI/180;
				//文字列の最後が西もしくは南のときマイナスを付属する
				// ToString writes the minus of a south or west value as well, so it stays negative.
				if(src.Length>0&&(src[src.Length-1]=='s'||src[src.Length-1]=='S'
					||src[src.Length-1]=='w'||src[src.Length-1]=='W'))
					r=-Math.Abs(r);
			}
			return ret;
		}
		//==========
		//ToStringメソッド
		//説明：この値を表示用文字列に変換する
		//引数：StringType strType　表示文字列型 bool showMask　表記の最後に方位記号をつけるならTrue　bool isLat 緯度ならTrue
		//戻値：string 表示用文字列
		//==========
		public string ToString(StringType strType, bool showMask, bool isLat)
		{
			string ret;
			try
			{
				string baseStr=string.Empty;
				switch(strType)
				{
					//度分秒表記の場合
					case StringType.DD_MM_SS:
						// Example: d 35, m 5, s 3.5 gives "35:05:03.5000".
						baseStr=string.Format("{0}:{1:d02}:{2:00.0000}",
							(int)d,(int)m,s);
						break;
					//度分小数点表記の場合
					case StringType.DDMM_MM:
						// Seconds are folded back into decimal minutes: d 35, m 30, s 30 gives
						// 3530.50000. A longitude takes three degree digits, as FromString reads it.
						baseStr=string.Format(isLat?"{0:d02}{1:00.00000}":"{0:d03}{1:00.00000}",(int)d,m+s/60);
						break;
					//ラジアン表記の場合
					case StringType.Radian:
						// Returns the raw radian value, sign included, with no hemisphere letter,
						// whatever showMask is.
						return this.r.ToString();
				}
				if(showMask)
				{
					// The letter depends only on the sign of r; 0 counts as N or E.
					if(r<0)
					{
						if(isLat)
							ret=baseStr+"S";
						else
							ret=baseStr+"W";
					}
					else
					{
						if(isLat)
							ret=baseStr+"N";
						else
							ret=baseStr+"E";
					}
				}
				else
				{
					ret=baseStr;
				}
			}
			catch
			{
				// On a formatting error, falls back to ValueType.ToString, which returns the type
				// name.
				ret=base.ToString();
			}
			return ret;
		}

		public enum StringType:int
		{//表記形式
			/// <summary>度分小数点表記</summary>
			DDMM_MM=0,
			/// <summary>度分秒表記</summary>
			DD_MM_SS=1,
			/// <summary>ラジアン表記</summary>
			Radian=2,
		}

	}
}
