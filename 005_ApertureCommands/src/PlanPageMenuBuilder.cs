/*
 * Fills a submenu with one PlanPageElementItem per entry of the document's plan page node
 * settings, skipping nodes whose object is a custom output page. A mural-page node's caption
 * starts with the room string, and a 2D-edit node's caption starts with the tiles string. The rest
 * of the caption is the node's text, or the EdgeLabels label when that text is null.
 */
using System;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Datamodel.Output;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class PlanPageMenuBuilder : EntryGroup
    {
        public override void OnMouseDown(PritezaView view, Point2D position, object attachment)
        {
            base.OnMouseDown(view, position, attachment);
            foreach (var entry in Priteza.Framework.Get.Document.PlanPageNodeSettings)
            {
                if (entry.Key.Object is CustomOutputPage) continue;
                string modeCaption = string.Empty;
                // Example: a mural-page node with text Plan gets the caption ROOM / Plan, and a
                // node of any other category gets just Plan.
                if (entry.Key.WorkModeCategory == (int)WorkModes.pageMural) modeCaption = FrameworkStrings.ROOM + " / ";
                else if (entry.Key.WorkModeCategory == (int)WorkModes.edit2D) modeCaption = FrameworkStrings.TILES + " / ";
                var caption = modeCaption + (entry.Value.Text ?? EdgeLabels.GetAssociatedLabel(entry.Key));
                var t = new PlanPageElementItem(entry.Key, caption);
                // Forwarding the mouse-down lets each item, as a PageCommandBase2, store the
                // attachment or the current custom page as its Page before it is added.
                t.OnMouseDown(view, position, attachment);
                Add(t);
            }
        }
    }
}
