using Priteza.Framework.UI;

using System;
using System.IO;
using System.Globalization;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Class to validate strings and folder names
    /// </summary>
    public class TextValidator
    {
		/// <summary>
		/// Only static members; no instances are created.
		/// </summary>
		private TextValidator()
		{
		}

		private static bool isSpaceAtTheEnd(string text)
		{
			if(text[text.Length-1]==' ')
			{
				return true;
			}
			
				return false;
		}
		
		private static bool isNoPeriodOrCommaAtTheEnd(string text)
		{
			if(text[text.Length-1]=='.'||text[text.Length-1]==',')
			{
				return false;
			}
			
				return true;
		}

        /// <summary>
        /// Check if the provided string has invalid characters.
        /// </summary>
        /// <param name="throwException">If true, if there are invalid characters, 
        /// it shows an error message</param>
        public static bool IsValidFolderName(string name, bool throwException = true)
        {
            // This check must come first: the trailing-character checks index the last character
            // and would throw on an empty string.
            if(name == null || name == "")
            {
                if (throwException)
                    new ValidatorException(ControlsStrings.INCORRECT_PROJECT_NAME);

                return false;
            }

			if(isSpaceAtTheEnd(name))
			{
				if(throwException)
					new ValidatorException(ControlsStrings.INCORRECT_PROJECT_NAME);
				return false;
			}
			
			// isNoPeriodOrCommaAtTheEnd returns false when the name ends in '.' or ',', so false here means
			// rejection.
			if(!isNoPeriodOrCommaAtTheEnd(name))
			{
				if (throwException)
					new ValidatorException(ControlsStrings.INCORRECT_PROJECT_NAME);
				
				return false;
			}
		
		
            char[] invalidChars = new char[] { '/', '\\', '^', '*', '?', '|', '<', '>', ':' };
            // Rejects "..", which also catches names like "a..b", and the single ".".
            if(	name.IndexOfAny(Path.GetInvalidPathChars()) != -1||
            	name.IndexOfAny(invalidChars) != -1||
                name.IndexOf("..") != -1 ||
                name == ".")
            {
                if (throwException)
                    new ValidatorException(ControlsStrings.INCORRECT_PROJECT_NAME);

                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Check if the given string is a reserved folder name or not.
        /// </summary>
        public static bool IsFolderNameReserved(string name)
        {
            foreach (string n in ReservedNames)
            {
                // Comparison trims and ignores case, so " data " matches "Data". The name must not
                // be null.
                if (name.Trim().ToLower(CultureInfo.InvariantCulture) == n.ToLower(CultureInfo.InvariantCulture))
                    return true;
            }

            return false;
        }

        private static string[] ReservedNames = new string[] { "Data", "Pictures", "TextureImages", "TileImages", "Untitled", "Video" };
    }


    /// <summary>
    /// Constructing this exception displays its message in an OK message box, so each `new
    /// ValidatorException` in the validator reports the error to the user.
    /// </summary>
    public class ValidatorException : System.Exception
    {
        public ValidatorException(string message)
            : base(message)
        {
            PritezaMessageBox.Show(message, PritezaMessageBoxTypes.OK, false, null);
        }
    }
}
