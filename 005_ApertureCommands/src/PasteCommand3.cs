using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Clipboard;
using System;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    /// <summary>
    /// A context command, used to activate the paste tool for a copied mural or group object.
    /// </summary>
    public class PasteCommand3 : MuralCommandBase
    {
        #region Components

        #region Constructors

        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        public override bool CanExecute
        {
            get
            {
                //pasting elements not allowed outside of planworkview
                if (View == null && Get.UIManager.ViewMode != ViewModes.Timeline)
                {
                    return false;
                }

                //check the type of copied data
                Type __datatype = Priteza.Framework.Clipboard.Clipboard.GetObjectType();
                //if the clipboard is empty (no data available) then is not necessary to call the command
                if (__datatype == null)
                {
                    return false;
                }

                //room must exist
                if (Get.CurRoom == null)
                {
                    return false;
                }

                Mural __mural = Get.CurMural;

                //if mural is corner mural or roof corner mural it forbidden to paste the mural on it
                if (Get.UIManager.ViewMode == ViewModes.Face)
                {
                    if (__mural is Priteza.Datamodel.Architect.Murals.CornerMural ||
                        __mural is Priteza.Datamodel.Architect.Murals.RoofCornerMural)
                    {
                        return false;
                    }
                }

                Type __muralType = typeof(Priteza.Datamodel.Architect.Murals.Mural);
                Type __groupObjectType = typeof(Priteza.Datamodel.Architect.GroupObjects.GroupObject);

                // Accepts murals, group objects and any type derived from them; anything else on
                // the clipboard disables the command.
                return (__datatype == __muralType || __datatype.IsSubclassOf(__muralType)
                       || __datatype == __groupObjectType || __datatype.IsSubclassOf(__groupObjectType));
            }
        }

        /// <summary>
        /// Activates the paste tool matching the clipboard content.
        /// </summary>
        protected override void Execute()
        {
            IClipboardData __data = Priteza.Framework.Clipboard.Clipboard.GetDataReference();

            // CanExecute found a clipboard type, so missing data here counts as an invalid state.
            if (__data == null)
            {
                throw new InvalidOperationException("data == null");
            }

            // Murals are checked before group objects, and any other content leaves the current
            // tool unchanged.
            if (__data.Object is Mural)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.Paste);
            }
            else if(__data.Object is Priteza.Datamodel.Architect.GroupObjects.GroupObject)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.PasteGroupObject);
            }
        }

        #endregion //Overridden methods
    }
}
