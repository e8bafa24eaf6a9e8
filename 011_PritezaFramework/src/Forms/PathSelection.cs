/*
 * Asks the user to pick one of two paths in a modal, top-most PathSelectionForm and returns the
 * form's UserChoise.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Forms
{
    /// <summary>
    /// Summary description for PathSelection.
    /// </summary>
    public class PathSelection
    {        
        public static int ShowDialog(string caption, string label, string choise1, string choise2)
        {
            // Choices that are equal ignoring case under the invariant culture, such as C:\Data
            // and c:\data, return 0 without showing the dialog; both must be non-null.
            if(choise1.ToLower(System.Globalization.CultureInfo.InvariantCulture) == choise2.ToLower(System.Globalization.CultureInfo.InvariantCulture)) 
            {
                return 0;
            }
            using (PathSelectionForm choiseDialog = new PathSelectionForm())
            {
                choiseDialog.TopMost = true;
                choiseDialog.Text = caption;
                choiseDialog.Label = label;
                choiseDialog.Choise1 = choise1;
                choiseDialog.Choise2 = choise2;
                choiseDialog.ShowDialog();
                return choiseDialog.UserChoise;
            }
        }
    }
}
