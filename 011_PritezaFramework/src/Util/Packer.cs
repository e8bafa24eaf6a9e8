using System;

namespace Priteza.Framework.Util
{
    public class Packer
    {
        #region Static Data Processors
        /// <summary>
        /// This method extract a part of the string delimited by open bracket and closed bracket
        /// Returns the content of the part and updates the passed reference to the string to omit
        /// the extracted part.
        /// </summary>
        /// <param name="str">Reference to the string to update</param>
        /// <returns>Content of the extracted part</returns>
        public static string UnpackDataElement(ref string str)
        {
            string retval = "";
            // Returns "" and leaves str unchanged when there is no '[' or the first ']' does not
            // follow it. Example: "x[ab][cd]" returns "ab" and str becomes "[cd]".
            int openindex = str.IndexOf('[');
            if (openindex > -1)
            {
                // Takes the first ']' in the whole string, so nesting is not supported: "[a[b]c]"
                // yields "a[b".
                int closeindex = str.IndexOf(']');
                if (closeindex > -1 && openindex < closeindex)
                {
                    retval = str.Substring(openindex + 1, closeindex - openindex - 1);
                    // Text before the '[' is dropped along with the extracted part.
                    str = str.Substring(closeindex + 1, str.Length - closeindex - 1);
                }
            }
            return retval;
        }

        /// <summary>
        /// This method packs the given element to be delimited by open bracket and closed bracket
        /// </summary>
        public static string PackDataElement(string str)
        {
            return "[" + str + "]";
        }
        #endregion Static Data Processors
    }
}
