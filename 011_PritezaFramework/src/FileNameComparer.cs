namespace Priteza.Framework
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Orders files by their name, ignoring case, so a folder lists the same way on every run.
    /// </summary>
    public class FileNameComparer : IComparer<FileInfo>
    {
        public int Compare(FileInfo x, FileInfo y)
        {
            return StringComparer.OrdinalIgnoreCase.Compare(x?.Name, y?.Name);
        }
    }
}
