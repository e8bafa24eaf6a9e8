/*
 * Starts pasting regions held on the framework clipboard. It is offered only with a view, a
 * current room and clipboard content whose type is RegionList or derives from it. It is disabled
 * when more than one region is selected.
 */
using System;
using Priteza.Framework.Clipboard;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    public class PasteCommand2 : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                if (RegionCommands.GetSelectedRegions().Count > 1)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool IsAvailable

        {
            get
            {
                if (View == null)
                {
                    return false;
                }

                Type clipboardDataObjectType = Priteza.Framework.Clipboard.Clipboard.GetObjectType();
                if (clipboardDataObjectType == null)
                {
                    return false;
                }

                if (Priteza.Framework.Get.CurRoom == null)
                {
                    return false;
                }

                Type type = typeof(RegionList);

                // IsSubclassOf is false for the type itself, so the equality test is needed to
                // accept an exact RegionList.
                return clipboardDataObjectType == type || clipboardDataObjectType.IsSubclassOf(type);
            }
        }

        protected override void OnInitialize()
        {
            IClipboardData data = Priteza.Framework.Clipboard.Clipboard.GetDataReference();
            if (data == null)
            {
                throw new InvalidOperationException("data == null");
            }

            if (data.Object is RegionList)
            {
                // Nothing is inserted here; the command only switches the current tool to
                // RegionPaste, and any other clipboard object type leaves the tool unchanged.
                Priteza.Framework.Get.UIManager.SetCurrentToolType(ToolTypes.RegionPaste);
            }
        }
    }
}
