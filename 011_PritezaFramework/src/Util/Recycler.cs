using System;
using System.Runtime.InteropServices;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Sends files or folders to the recycle bin through the shell's SHFileOperation.
    /// </summary>
    public class Recycler
    {
        public enum FileOperations : int
        {
            FO_MOVE = 1,
            FO_COPY = 2,
            FO_DELETE = 3,
            FO_RENAME = 4
        }

        /// <summary>
        /// The field order and types must match the shell's SHFILEOPSTRUCT. fFlags is 16 bits wide,
        /// so only flags up to FOF_NORECURSEREPARSE fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public uint wFunc;
            public IntPtr pFrom;
            public IntPtr pTo;
            public ushort fFlags;
            public int fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }

        /// <summary>
        /// CharSet.Unicode binds the wide-character entry point, which matches the UTF-16 buffer
        /// built in Delete.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        [Flags]
        public enum ShellFileOperationFlags : int
        {
            FOF_MULTIDESTFILES = 1,
            FOF_CONFIRMMOUSE = 2,
            FOF_SILENT = 4,  // don't create progress/report
            FOF_RENAMEONCOLLISION = 8,
            FOF_NOCONFIRMATION = 16,  // Don't prompt the user.
            FOF_WANTMAPPINGHANDLE = 32,
            FOF_ALLOWUNDO = 64,
            FOF_FILESONLY = 128,  // on *.*, do only files
            FOF_SIMPLEPROGRESS = 256,  // means don't show names of files
            FOF_NOCONFIRMMKDIR = 512,  // don't confirm making any needed dirs
            FOF_NOERRORUI = 1024,  // don't put up error UI
            FOF_NOCOPYSECURITYATTRIBS = 2048,  // dont copy NT file Security Attributes
            FOF_NORECURSION = 4096,  // don't recurse into directories.
            FOF_NO_CONNECTED_ELEMENTS = 8192,  // don't operate on connected elements.
            FOF_WANTNUKEWARNING = 16384,  // during delete operation, warn if nuking instead of recycling (partially overrides FOF_NOCONFIRMATION)
            FOF_NORECURSEREPARSE = 32768  // treat reparse points as objects, not containers
        }

        public static void Delete(string path)
        {
            SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
            fileop.hwnd = IntPtr.Zero;
            fileop.wFunc = (uint)FileOperations.FO_DELETE;
            // With FOF_ALLOWUNDO the item goes to the bin and is not removed for good.
            // NOCONFIRMATION and SILENT suppress the prompt and the progress window.
            fileop.fFlags = (ushort)(ShellFileOperationFlags.FOF_NOCONFIRMATION
                | ShellFileOperationFlags.FOF_ALLOWUNDO | ShellFileOperationFlags.FOF_SILENT); //send to the recycle bin
            // pFrom is a list that must end with two nulls. StringToHGlobalUni adds one and the
            // explicit "\0" adds the second, so without it the shell reads past the path.
            fileop.pFrom = Marshal.StringToHGlobalUni(path + "\0");
            fileop.pTo = IntPtr.Zero;
            fileop.fAnyOperationsAborted = 0;
            fileop.hNameMappings = IntPtr.Zero;

            // The result is not checked, so callers get no signal when the delete fails.
            SHFileOperation(ref fileop);
            // The unmanaged buffer is freed only after the synchronous shell call has returned.
            Marshal.FreeHGlobal(fileop.pFrom);
        }
    }
}
