// Stand-in for ShellLib.ShellFileOperation, the wrapper of the Windows shell's file operation
// from an outside library that can't be had. Only the members OdataP calls (MoveFilesToRecycleBin,
// a delete without confirmation that allows undo): it hands each file on to
// Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile, which sends it to the recycle bin where
// there is one and removes it in any case.
using System;
using Microsoft.VisualBasic.FileIO;

namespace ShellLib
{
    public class ShellFileOperation
    {
        public enum FileOperations
        {
            FO_DELETE = 3
        }

        [Flags]
        public enum ShellFileOperationFlags
        {
            FOF_NOCONFIRMATION = 0x0010,
            FOF_ALLOWUNDO = 0x0040
        }

        public FileOperations Operation;
        public IntPtr OwnerWindow;
        public string[] SourceFiles;
        public ShellFileOperationFlags OperationFlags;

        /// <summary>
        /// Deletes SourceFiles to the recycle bin; false when one could not be removed.
        /// </summary>
        public bool DoOperation()
        {
            try
            {
                foreach (string file in SourceFiles)
                    FileSystem.DeleteFile(file, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
