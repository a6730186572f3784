// class CurveFit
//
// CurveFit class filters series of observation data
using System;
namespace OdataP
{
    /// <summary>
    /// Smooths a series of float observations with three static filters (a sorting median window,
    /// an integer-weighted moving average and a standard-deviation outlier test), each writing into
    /// a caller-allocated output array at least as long as the input and copying samples too near
    /// either end unchanged. The median filter sorts a copy of each window with the nested
    /// bubblesorter. A private 1-based Gaussian elimination solver shares no state with the
    /// filters.
    /// </summary>
    class CurveFit
    {
 
                // Midfilter method
        public static void midfilter(float [] arrDataInput, int windowsStep,float maxDeltaValue,ref float [] arrDataOutput)
        {
            // Turns the width into half-width plus one, so the window spans 2*windowsStep-1
            // samples: width 5 gives 3 and a 5-sample window, while an even width 4 gives 2 and
            // only 3 samples.
            windowsStep = (windowsStep - 1) / 2 + 1;
            int intLen;
            int i;
            int j;
            intLen = arrDataInput.Length;
            for (i = 0; i <= intLen - 1; i++)
            {
                // With windowsStep 3, the first two and last two samples lack a full window and
                // are copied through.
                if (i <= windowsStep - 2 || i >= intLen - windowsStep + 1)
                {
                    arrDataOutput[i] = arrDataInput[i];
                }
                else
                {
                    int n = 0;
                    bubblesorter ndl = new bubblesorter();
                    // A fresh buffer per position keeps the input unsorted, and its middle index
                    // windowsStep-1 holds the median after sorting.
                    float[] arr = new float[windowsStep * 2 - 1];
                    for (j = 0; j <= windowsStep * 2 - 2; j++)
                    {
                        arr[n] = arrDataInput[i - windowsStep + 1 + j];
                        n = n + 1;
                    }
                    ndl.sort(arr);
                    arrDataOutput[i] = arr[windowsStep - 1];

                }
            }
        }

        public static void WeightedAverage(float[] arrDataInput, string strProportion, ref float[] arrDataOutput)
        {
            string proportionExp = strProportion;
            // Weights are colon-separated integers such as 1:2:1; Convert.ToInt32 throws on a
            // non-integer part, and a zero weight sum makes the float division yield Infinity or
            // NaN.
            string[] fillterWeight= proportionExp.Split(':');
            int weightBand = fillterWeight.Length;
            int[] iFillterWeight = new int[weightBand];
            int sumW = 0;
            int minI = 0;

            int i;
            int j;
            float sumValue = 0;

            for (i = 0; i <= fillterWeight.Length - 1; i++)
            {
                iFillterWeight[i] = Convert.ToInt32(fillterWeight[i]);
                sumW = sumW + iFillterWeight[i];
            }

            for (i = 0; i <= arrDataInput.Length - 1; i++)
            {
                // For 1:2:1 the half-width is 1, so only the first and last samples are copied.
                if (i <= 0.5 * (weightBand - 1) - 1 || i >= arrDataInput.Length - 1 - (0.5 * (weightBand - 1) - 1))
                {
                    arrDataOutput[i] = arrDataInput[i];
                }
                else
                {
                    sumValue = 0;
                    for (minI = 0; minI <= weightBand - 1; minI++)
                    {
                        // Centres the weights on i, so three weights read i-1, i and i+1; 1:2:1
                        // over 2, 4, 8 gives (2+8+8)/4 = 4.5 at the middle.
                        j = Convert.ToInt32(i - 0.5 * (weightBand - 1) + minI);
                        sumValue = sumValue + iFillterWeight[minI] * arrDataInput[j];
                    }
                    arrDataOutput[i] = sumValue / sumW;
                }

            }
        }
        public static void StatisticMethod(float[] arrDataInput, int intStep, float par, ref float[] arrDataOutput)
        {
            int i;
            
            float sum = 0;
            int j=0;
            int k = 0;
            float dEData;
            int iHalf;
            
            // intStep 5 gives 2, so two samples at each end keep their input value.
            iHalf = Convert.ToInt32(0.5 * (intStep - 1));


            for (i = 0; i <= arrDataInput.Length - 1; i++)
                arrDataOutput[i] = arrDataInput[i];
            for (i = 0; i <= arrDataInput.Length - 1; i++)
            {
                if (i <= iHalf - 1 || i >= arrDataInput.Length - iHalf)
                    arrDataOutput[i] = arrDataInput[i];
                else
                {
                    sum = 0;
                    k = 0;
                    dEData = 0;
                    for (j = 0; j <= intStep - 1; j++)
                    {
                        k = Convert.ToInt32(i - 0.5 * (intStep - 1) + j);
                        sum +=  arrDataInput[k];
                    }
                    sum = sum / intStep;
                    for (j = 0; j <= intStep - 1; j++)
                    {
                        k = Convert.ToInt32(i - 0.5 * (intStep - 1) + j);
                        dEData =dEData + (float)Math.Pow((double)(arrDataInput[k]-sum),2);
                    }
                    // The threshold is par times the window's population standard deviation,
                    // dividing by intStep.
                    dEData =(float)( par * Math.Sqrt((double)(dEData / intStep)));
                    // The mean and deviation include sample i itself; an outlier becomes the mean
                    // of its input neighbours, so earlier replacements never feed later ones.
                    if (Math.Abs(arrDataInput[i] - sum) > dEData)
                    {
                        arrDataOutput[i] = (float)(0.5 * (arrDataInput[i - 1] + arrDataInput[i + 1]));
                    }
                }
            }

        }



        /// <summary>
        /// Solves A X = B using indices 1..n with n = B.Length-1, ignoring row and column 0; A and
        /// B are overwritten.
        /// </summary>
        private void analyEquation( double[,] A, double[] B, double[] X)
        {
            int n = B.GetLength(0) - 1;
            double change;
            int i;
            int j;
            int k;
            int t;
            double m;
            double sum;
            int count = 0;
            int blankCount = 0;

            for (j = 1; j <= n; j++)
            {
                blankCount = 0;
                count = 0;
                // blankCount counts rows from j down with a zero in column j; later steps skip
                // that many rows at the bottom.
                for (i = j; i <= n; i++)
                {
                    if (A[i, j] == 0)
                        blankCount = blankCount + 1;
                }
                for (i = j; i <= n - blankCount; i++)
                {
                    // Swaps a zero-pivot row with the lowest row not already zero, so rows
                    // j..n-blankCount all have nonzero column-j entries.
                    if (A[i, j] == 0)
                    {
                        count = count + 1;
                        // Rows at the bottom that are zero here already are passed over.
                        while (A[n - count + 1, j] == 0)
                            count = count + 1;
                        for (k = j; k <= n; k++)
                        {
                            change = A[i, k];
                            A[i, k] = A[n - count + 1, k];
                            A[n - count + 1, k] = change;
                        }
                        change = B[i];
                        B[i] = B[n - count + 1];
                        B[n - count + 1] = change;
                    }
                }
                // Scales each such row so its column-j entry is 1; subtracting row j then zeroes
                // column j below the pivot.
                for (t = j; t <= n - blankCount; t++)
                {
                    m = A[t, j];
                    for (k = j; k <= n; k++)
                    {
                        A[t, k] = A[t, k] / m;
                    }
                    B[t] = B[t] / m;
                }
                for (t = j + 1; t <= n - blankCount; t++)
                {
                    for (k = j; k <= n; k++)
                    {
                        A[t, k] = A[t, k] - A[j, k];
                    }
                    B[t] = B[t] - B[j];
                }
            }
            for (j = 1; j <= n; j++)
            {
                for (k = 1; k <= j - 1; k++)
                {
                    A[j, k] = 0;

                }
            }
            // Back substitution from row n upward; a zero diagonal gives Infinity or NaN rather
            // than an exception.
            X[n] = (double)(B[n] / A[n, n]);
            for (j = n - 1; j >= 1; j--)
            {
                 sum = 0;
                 for (k = j + 1; k <= n; k++)
                 {
                     sum = sum + A[j, k] * X[k];
                 }
                 X[j] = (double)((B[j] - sum) / A[j, j]);
             }

        }


        public class bubblesorter
        {
            /// <summary>
            /// Ascending in-place sort: pass j moves the largest remaining value to the end, and a
            /// pass without swaps ends the loop early.
            /// </summary>
            public void sort(float[] list)
            {
                float change;
                bool nosort;
                int j;
                int i;

                nosort = false;
                j = 1;
                while (j < list.Length && !(nosort))
                {
                    nosort = true;
                    for (i = 0; i <= list.Length - j - 1; i++)
                    {
                        if (list[i] > list[i + 1])
                        {
                            nosort = false;
                            change = list[i];
                            list[i] = list[i + 1];
                            list[i + 1] = change;
                        }
                    }
                    j += 1;
                }
            }
        }
    }
}
