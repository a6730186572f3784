using System;
using System.Drawing;

namespace OdataP
{
	/// <summary>
	/// 座標変換するクラス
	/// </summary>
	public class Convertor: ICloneable
	{
		/// <summary>
		/// Grid X grows toward the top of the screen and grid Y toward the right. Example: scale 2,
		/// centre (100,100), 200x200 area: grid (110,105) gives xx=10, yy=-20, screen (110,80).
		/// </summary>
		double _scale=1;			//表示縮尺　２次元描画クラスのスケールに合わせること
		double _rotate=0;			//回転角
		double _centerX=100;//中心X
		double _centerY=100;//中心y
		double _MapWidth;		//画面サイズ
		double _MapHeight; 	//画面サイズ

		/// <summary>
		///	地図回転面を規定するラジアンで表した角度
		/// </summary>
		public double Rotation
		{
			get{ return _rotate;}
			set{ _rotate=value;}
		}
		/// <summary>
		///	等倍スケール指定
		/// </summary>
		public double Scale
		{
			get{ return _scale;}
			set{ _scale=value;}
		}
		/// <summary>
		///	中心Ｘ
		/// </summary>
		public double CenterX
		{
			get{ return _centerX;}
			set{ _centerX=value;}
		}
		/// <summary>
		///	中心Ｙ
		/// </summary>
		public double CenterY
		{
			get{ return _centerY;}
			set{ _centerY=value;}
		}
		/// <summary>
		///	地図の幅
		/// </summary>
		public double MapWidth
		{
			get{ return _MapWidth;}
			set{ _MapWidth=value;}
		}
		/// <summary>
		///	地図の高さ
		/// </summary>
		public double MapHeight
		{
			get{ return _MapHeight;}
			set{ _MapHeight=value;}
		}

		/// <summary>
		/// このコンストラクタ
		/// </summary>
		/// <param name="w">表示領域の幅pixel</param>
		/// <param name="h">表示領域の高さpixel</param>
		/// <param name="cenx">地図の中心となる座標のＸグリッド</param>
		/// <param name="ceny">地図の中心となる座標のｙグリッド</param>
		public Convertor(double w,double h,double cenx,double ceny)
		{
			_MapWidth=w;
			_MapHeight=h;
			_centerX=cenx;
			_centerY=ceny;
		}
  
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public Convertor()
		{
		}
		/// <summary>
		/// ２次元座標から画面座標への変換
		/// </summary>
		/// <param name="X">x座標</param>
		/// <param name="Y">y座標</param>
		/// <param name="outx">画面ｘ座標</param>
		/// <param name="outy">画面y座標</param>
		public void Grid2Screen(double X,double Y,ref double outx,ref double outy)
		{
			double xx=(Y-_centerY)*_scale;
			double yy=(_centerX-X)*_scale;
			// Zero rotation skips the trigonometry; the general branch gives the same result with
			// sin 0 and cos 1.
			if(_rotate==0)
			{
				outx=xx+ _MapWidth/2;
				outy=yy+ _MapHeight/2;
			}
			else
			{
				// Rotates by the negative of Rotation; Screen2Grid uses the same sin and cos, so
				// the two are exact inverses apart from int truncation.
				double sin=Math.Sin(-_rotate);
				double cos=Math.Cos(-_rotate);
				outx=yy*sin+xx*cos+_MapWidth/2;
				outy=yy*cos-xx*sin+ _MapHeight/2;
			}
		}
		public void Grid2Screen(double X,double Y,ref int outx,ref int outy)
		{
			double xx=0,yy=0;
			Grid2Screen(X,Y,ref xx,ref yy);
			// The cast truncates toward zero, so -0.7 becomes 0, not -1.
			outx=(int)xx;
			outy=(int)yy;
		}

        /// <summary>
        /// ２次元座標から画面座標への変換
        /// </summary>
        /// <param name="X">経度</param>
        /// <param name="Y">緯度</param>
        /// <returns></returns>
        public Point Grid2Screen(double X, double Y)
        {
            int outx = 0, outy = 0; Point pt = new Point();
            Grid2Screen(X, Y, ref outx, ref outy);
            pt.X = outx;
            pt.Y = outy;
            return (pt);
        }
        
        /// <summary>
		/// 画面座標より２次元座標への変換
		/// </summary>
		/// <param name="ix0">画面x座標</param>
		/// <param name="iy0">画面y座標</param>
		/// <param name="X">結果として返されるx座標</param>
		/// <param name="Y">結果として返されるy座標</param>
		public void Screen2Grid(int ix0, int iy0,ref double X,ref double Y)
		{
			double ix=ix0;
			double iy=iy0;
			// Scale must be non-zero here, otherwise the grid values become infinite or NaN.
			double p=(_MapHeight/2.0-iy)/_scale;
			double q=(ix-_MapWidth/2.0)/_scale;
			if(_rotate==0)
			{
				X=p+ _centerX;
				Y=q+ _centerY;
			}
			else
			{
				double sin=Math.Sin(-_rotate);
				double cos=Math.Cos(-_rotate);
				X=p*cos-q*sin+_centerX;
				Y=p*sin+q*cos+_centerY;

			}
		}
		/// <summary>
		/// 画面座標より２次元座標への変換(static) debugするのにやっかい
		/// </summary>
		/// <param name="ix0">画面x座標</param>
		/// <param name="iy0">画面y座標</param>
		/// <param name="X">結果として返されるx座標</param>
		/// <param name="Y">結果として返されるy座標</param>
		public static void Screen2Grid(int ix0, int iy0, ref double X, ref double Y,
			double centerX,double centerY,double _MapHeight,double _MapWidth, double r, double k)
		{
			// Same formula as the instance method, with rotation r and scale k passed in; height
			// comes before width in the parameter list.
			double ix = ix0;
			double iy = iy0;
			double p = (_MapHeight / 2.0 - iy) / k;
			double q = (ix - _MapWidth / 2.0) / k;
			if (r == 0)
			{
				X = p + centerX;
				Y = q + centerY;
			}
			else
			{
				double sin = Math.Sin(-r);
				double cos = Math.Cos(-r);
				X = p * cos - q * sin + centerX;
				Y = p * sin + q * cos + centerY;

			}
		}

		#region ICloneable メンバ

		public object Clone()
		{
			// Copies every field; a field added to this class must be copied here too.
			Convertor c=new Convertor();
			c._centerX=this._centerX;
			c._centerY=this._centerY;
			c._scale=this._scale;
			c._rotate=this._rotate;
			c._MapWidth=this._MapWidth;
			c._MapHeight=this._MapHeight;
			return c;
		}

		#endregion
	}
	public class abcset
	{
		public int m,a,b,c,n;
		public double[] X =new double[12];
		public double[] y =new double[12];
	}
}
