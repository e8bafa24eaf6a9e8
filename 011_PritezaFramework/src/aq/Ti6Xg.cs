namespace aq
{
    /// <summary>
    /// Stand-in for the check of the program's digital signature, which is not part of this
    /// build. It refuses: no file counts as signed.
    /// </summary>
    public static class Ti6Xg
    {
        public static bool jxg(string assemblyPath)
        {
            return false;
        }
    }
}
