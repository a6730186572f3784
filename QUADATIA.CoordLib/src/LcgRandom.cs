/*
 * Produces pseudo-random numbers with a linear congruential recurrence modulo 65536 and uses them
 * for a reversible shift cipher over printable ASCII. All generators advance the shared static
 * Seed, so each call changes what every later call returns. Encrypt and Decrypt first reset Seed
 * to the password, so both replay the same sequence and must consume one number per printable
 * character in the same order.
 */
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 简单的线性同余发生器
    /// </summary>
    public static class LcgRandom
    {
        /// <summary>
        /// Holds the generator state; after any draw it lies in 0 to 65535.
        /// </summary>
        public static double Seed = 10;
        /// <summary>
        /// 获得0.0-1.0内的双精度随机实数
        /// </summary>
        /// <returns></returns>
        public static double Nextdouble()
        {
            // Reduces Seed modulo 65536 before the multiply so the product stays small enough for
            // a double to hold exactly. With Seed 10 the step gives 2053*10+13849 = 34379, which
            // returns about 0.5246.
            int LM = (int)(Seed / 65536);
            Seed = Seed - LM * 65536;
            Seed = 2053 * Seed + 13849;
            LM = (int)(Seed / 65536);
            Seed -= LM * 65536;

            double nextValue = Seed / 65536;

            return nextValue;
        }

        /// <summary>
        /// 获得0-MaxValue内的双精度随机实数
        /// </summary>
        /// <param name="MaxValue"></param>
        /// <returns></returns>
        public static double Nextdouble(double MaxValue)
        {
            int LM = (int)(Seed / 65536);
            Seed = Seed - LM * 65536;
            Seed = 2053 * Seed + 13849;
            LM = (int)(Seed / 65536);
            Seed -= LM * 65536;

            double nextValue = Seed / 65536;
            return nextValue * MaxValue;
        }
        /// <summary>
        /// 获得0-MaxValue内的32位整数
        /// </summary>
        /// <param name="MaxValue"></param>
        /// <returns></returns>
        public static int NextInt(int MaxValue)
        {
            // Truncation toward zero gives a result from 0 to MaxValue-1 when MaxValue is
            // positive.
            int LM = (int)(Seed / 65536);
            Seed = Seed - LM * 65536;
            Seed = 2053 * Seed + 13849;
            LM = (int)(Seed / 65536);
            Seed -= LM * 65536;

            double nextValue = Seed / 65536;
            return (int)(nextValue * MaxValue);
        }

        /// <summary>
        /// 也适用于字符加密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string Encrypt(string str, double pwd)
        {
            Seed = pwd;
            int min = 32;//空格
            int max = 126;// ~
            int d = max - min + 1;//95 一共95字符
            byte[] Chars = toBytes(str);
            for (int i = 0; i < Chars.Length; i++)
            {
                int value = Chars[i];//获取数值
                if (value >= min && value <= max)//不输出字符回车
                {
                    value -= min;//使value >=0

                    // The shift ranges from 0 to 95. With pwd 10 the first shift is
                    // (int)(96*0.5246) = 50, so 'A' (65) becomes 33, then (33+50)%95 = 83, which
                    // gives 's' (115).
                    int nvalue = (int)((d + 1) * LcgRandom.Nextdouble());//产生随机数值

                    // + 和 %都是加密操作，由明文转为密文

                    value = (value + nvalue) % d;//将两数之和转为d之间的数值

                    value += min;//构建原在值

                    Chars[i] = (byte)value;//无符号数值转换
                }
            }
            string s = toString(Chars);//转换为字符
            return s;
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string Decrypt(string str, double pwd)
        {
            Seed = pwd;
            int min = 32;//空格
            int max = 126;// ~
            int d = max - min + 1;//95 一共95字符
            byte[] Chars = toBytes(str);
            for (int i = 0; i < Chars.Length; i++)
            {
                int value = Chars[i];//获取数值
                if (value >= min && value <= max)//不输出字符回车
                {
                    value -= min;//使value >=0

                    // Draws the same shift Encrypt drew for this position, because ciphertext
                    // characters stay inside 32 to 126.
                    int nvalue = (int)((d + 1) * LcgRandom.Nextdouble());//产生随机数值

                    value = (value - nvalue) % d;//将两数之差转为d之间的数值

                    // C# % keeps the dividend's sign, so a negative difference is wrapped back
                    // into 0 to 94. For 's' with shift 50: 83-50 = 33, which gives 'A'.
                    if (value < 0) value += d;//使value >= 0

                    value += min;//构建原在值

                    Chars[i] = (byte)value;//无符号数值转换
                }
            }
            string s = toString(Chars);//转换为字符
            return s;
        }
        /// <summary>
        /// 获得所需要的char[]代表的ASCII码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static byte[] toBytes(string str)
        {
            char[] Chars = str.ToCharArray();
            byte[] res = new byte[Chars.Length];
            for (int i = 0; i < Chars.Length; i++)
            {
                // The cast keeps only the low 8 bits of each UTF-16 code unit.
                res[i] = (byte)Chars[i];
            }
            return res;
        }
        /// <summary>
        /// 将字节数组转换为字符串
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        private static string toString(byte[] res)
        {
            string str = "";
            for (int i = 0; i < res.Length; i++)
            {
                str += (char)res[i];
            }

            return str;
        }
    }
}
