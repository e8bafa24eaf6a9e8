/*
 * Starts pasting a region from the clipboard by switching to the border-editing tool. Availability
 * needs a view, a clipboard object of type Region or a subclass, and a current room.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    public class PasteRegionCommand : RegionCommandBase4
    {
        protected override void OnInitialize()
        {
            Priteza.Framework.Clipboard.IClipboardData dataReference = Priteza.Framework.Clipboard.Clipboard.GetDataReference();
            // A missing clipboard payload at run time throws an exception instead of returning
            // silently.
            if (dataReference == null)
                throw new System.InvalidOperationException("data == null");
            // Any payload that is not a region leaves the current tool unchanged.
            if (dataReference.Object is Region)
                Get.UIManager.SetCurrentToolType(ToolTypes.EditBorderIfClipboardContainsData);
        }

        public override bool IsAvailable
        {
            get
            {
                if (View == null)
                    return false;
                System.Type objectType = Priteza.Framework.Clipboard.Clipboard.GetObjectType();
                if (objectType == (System.Type)null)
                    return false;
                if (Get.CurRoom == null)
                    return false;
                System.Type c = typeof(Region);
                if (!(objectType == c))
                    return objectType.IsSubclassOf(c);
                return true;
            }
        }

    }
}
