using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    /// <summary>
    ///Paint Mural command helper -  only <see cref="CreateMuralType"></see>
    /// </summary>
    public class MuralContext
    {
        /// <summary>
        /// Fixed at construction; the class exposes no way to change the creation type later.
        /// </summary>
        private Priteza.Framework.UI.Auxiliary.CreateMuralType mType;
        public MuralContext(Priteza.Framework.UI.Auxiliary.CreateMuralType type)
        {
            this.mType = type;
        }

        /// <summary>
        /// Paint mural/Copy mural 
        /// </summary>
        public Priteza.Framework.UI.Auxiliary.CreateMuralType MuralCreationType
        {
            get { return this.mType; }
        }


        protected Priteza.Framework.Settings.UserSettings UserSettings
        {
            get { return Get.PritezaSettings.CurrentUserSettings; }
        }


        /// <summary>
        /// Returns null when the clipboard has no data or its object is not a Mural.
        /// </summary>
        private static Mural getMuralFromClipboard()
        {
            IClipboardData clipboardData = Clipboard.GetData();

            if (clipboardData == null)
                return null;

            // The "as" cast yields null rather than throwing when the clipboard holds something
            // other than a Mural, so callers get null for both an empty clipboard and a foreign
            // object.
            return clipboardData.Object as Mural;
        }
    }
}
