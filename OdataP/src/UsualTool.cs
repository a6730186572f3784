/*
 * Stateless helpers for a Windows Forms program: six ArrayResize overloads copy a two-dimensional
 * int, long, float, double, string or bool array into a newly allocated array of a requested size,
 * and three methods show modal open or save file dialogs. The dialog methods return whether the
 * user confirmed and pass the chosen path or paths back through ref parameters. No fields are
 * shared, so the methods can be called in any order.
 */
using System.Windows.Forms;

namespace OdataP
{
    class UsualTool
    {
        /// <summary>
        /// Equal size arrays copy
        /// </summary>
        public void ArrayResize(
            int[,] arrInput,
            int Len0,
            int Len1,
            ref int[,] arrOutput)
        {
            // The output is always replaced by a fresh array of defaults, so whatever the caller's
            // reference held before is dropped.
            arrOutput = new int[Len0, Len1];

            // The loops walk the input's bounds, not Len0 and Len1, so cells beyond the input stay
            // at their default.
            for (int i0 = 0; i0 <= (arrInput.GetLength(0) - 1); i0++)
            {
                for (int i1 = 0; i1 <= (arrInput.GetLength(1) - 1); i1++)
                {
                    // Copying happens only when the new size is at least the old one in both
                    // dimensions: a 2×3 input with sizes 4 and 3 copies all six cells and leaves
                    // two rows of zeros, while sizes 1 and 5 copy nothing and return an all-zero
                    // 1×5 array.
                    if (Len0 >= arrInput.GetLength(0) &&
                        Len1 >= arrInput.GetLength(1))
                    {
                        arrOutput[i0, i1] = arrInput[i0, i1];
                    }
                }
            }
        }

        /// <summary>
        /// Equal size arrays copy
        /// </summary>
        public void ArrayResize(
            long[,] arrInput,
            int Len0,
            int Len1,
            ref long[,] arrOutput)
        {
            // Same rule as the int overload: a fresh array, copied into only when neither
            // dimension shrinks.
            arrOutput = new long[Len0, Len1];

            for (int i0 = 0; i0 <= (arrInput.GetLength(0) - 1); i0++)
            {
                for (int i1 = 0; i1 <= (arrInput.GetLength(1) - 1); i1++)
                {
                    if (Len0 >= arrInput.GetLength(0) &&
                        Len1 >= arrInput.GetLength(1))
                    {
                        arrOutput[i0, i1] = arrInput[i0, i1];
                    }
                }
            }
        }

        /// <summary>
        /// Equal size arrays copy
        /// </summary>
        public void ArrayResize(
            float[,] arrInput,
            int Len0,
            int Len1,
            ref float[,] arrOutput)
        {
            // Same rule as the int overload; uncopied cells stay 0.
            arrOutput = new float[Len0, Len1];

            for (int i0 = 0; i0 <= (arrInput.GetLength(0) - 1); i0++)
            {
                for (int i1 = 0; i1 <= (arrInput.GetLength(1) - 1); i1++)
                {
                    if (Len0 >= arrInput.GetLength(0) &&
                        Len1 >= arrInput.GetLength(1))
                    {
                        arrOutput[i0, i1] = arrInput[i0, i1];
                    }
                }
            }
        }

        /// <summary>
        /// Equal size arrays copy
        /// </summary>
        public void ArrayResize(
            double[,] arrInput,
            int Len0,
            int Len1,
            ref double[,] arrOutput)
        {
            // Same rule as the int overload; uncopied cells stay 0.
            arrOutput = new double[Len0, Len1];

            for (int i0 = 0; i0 <= (arrInput.GetLength(0) - 1); i0++)
            {
                for (int i1 = 0; i1 <= (arrInput.GetLength(1) - 1); i1++)
                {
                    if (Len0 >= arrInput.GetLength(0) &&
                        Len1 >= arrInput.GetLength(1))
                    {
                        arrOutput[i0, i1] = arrInput[i0, i1];
                    }
                }
            }
        }

        /// <summary>
        /// Equal size arrays copy
        /// </summary>
        public void ArrayResize(
            string[,] arrInput,
            int Len0,
            int Len1,
            ref string[,] arrOutput)
        {
            // Same rule as the int overload, but uncopied cells stay null rather than zero.
            arrOutput = new string[Len0, Len1];

            for (int i0 = 0; i0 <= (arrInput.GetLength(0) - 1); i0++)
            {
                for (int i1 = 0; i1 <= (arrInput.GetLength(1) - 1); i1++)
                {
                    if (Len0 >= arrInput.GetLength(0) &&
                        Len1 >= arrInput.GetLength(1))
                    {
                        arrOutput[i0, i1] = arrInput[i0, i1];
                    }
                }
            }
        }

        /// <summary>
        /// Equal size arrays copy
        /// </summary>
        public void ArrayResize(
            bool[,] arrInput,
            int Len0,
            int Len1,
            ref bool[,] arrOutput)
        {
            // Same rule as the int overload, with uncopied cells left false.
            arrOutput = new bool[Len0, Len1];

            for (int i0 = 0; i0 <= (arrInput.GetLength(0) - 1); i0++)
            {
                for (int i1 = 0; i1 <= (arrInput.GetLength(1) - 1); i1++)
                {
                    if (Len0 >= arrInput.GetLength(0) &&
                        Len1 >= arrInput.GetLength(1))
                    {
                        arrOutput[i0, i1] = arrInput[i0, i1];
                    }
                }
            }
        }

        public bool openDialog(string title, string filter, ref string filePath)
        {
            // Cleared first so a cancelled dialog leaves the caller with an empty path rather than
            // the old one.
            filePath = "";
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            // RestoreDirectory makes the dialog put the process's current directory back when it
            // closes.
            OpenFileDialog1.RestoreDirectory = true;
            OpenFileDialog1.Title = title;
            OpenFileDialog1.Filter = filter;
            OpenFileDialog1.FileName = "";
            // ShowDialog blocks until the user closes the dialog; both OK and a non-empty name are
            // needed for success.
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK && OpenFileDialog1.FileName != "")
            {
                filePath = OpenFileDialog1.FileName;
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool OpenDialogMul(string title, string filter, ref string[] arrFileNames)
        {
            // The array argument is not cleared, so on cancel the caller keeps whatever it held
            // before.
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.Title = title;
            OpenFileDialog1.Filter = filter;
            OpenFileDialog1.Multiselect = true;
            OpenFileDialog1.RestoreDirectory = true;
            if (OpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // FileNames holds every selected path when Multiselect is on.
                arrFileNames = OpenFileDialog1.FileNames;
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool saveDialog(string title, string filter, ref string filePath)
        {
            // Same reset as openDialog, so on cancel the caller gets an empty path.
            filePath = "";
            SaveFileDialog m_SaveFile = new SaveFileDialog();
            m_SaveFile.Title = title;
            m_SaveFile.Filter = filter;
            m_SaveFile.FileName = "";
            m_SaveFile.RestoreDirectory = true;
            // Success again needs both OK and a non-empty file name; otherwise false is returned
            // with filePath still empty.
            if (m_SaveFile.ShowDialog() == DialogResult.OK && m_SaveFile.FileName != "")
            {
                filePath = m_SaveFile.FileName;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
