using Priteza.Framework.Forms;

namespace WPFControls.LanlaNo.ObjectSets
{
    /// <summary>
    /// Asks for a new name of an object set: the framework's rename form, with the set's name as SetName.
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    public class RenameSetDialog : RenameForm
    {
        /// <summary>
        /// The name shown when the dialog opens; after it closes, the entered name without surrounding spaces.
        /// </summary>
        public string SetName
        {
            get { return TextBoxString.Trim(); }
            set { TextBoxString = value; }
        }
    }
}
