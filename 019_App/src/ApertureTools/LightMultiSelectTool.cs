/*
 * Handles selection of lights in a plan view from ground-projected light shapes. A drag rectangle
 * collects every document light whose 2D location or ground-shape bounds lie inside it and places
 * them as a group. A click delegates to LightCommands with Ctrl or Shift as the add flag. The hit
 * tests use LightCommands.GetLightAtPoint, and GetBackgroundObject returns Light objects.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Tools;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureTools
{
    public class LightMultiSelectTool : MultiSelectTool
    {
        public LightMultiSelectTool(ToolManager toolManager)
            : base(toolManager)
        { }

        protected override void OnEndOperation()
        {
            Rectangle2D mAABB_ACS = View.Selection?.Area;
            // A non-empty selection area means a drag; otherwise the release is handled as a click
            // at the original cursor position.
            if (mAABB_ACS != null && !mAABB_ACS.IsEmpty())
            {
                List<Light> lMLights = new List<Light>();
                foreach (Light item in Get.Document.Lights)
                {
                    // A light qualifies when its location point is inside, or when its whole
                    // ground-shape bounds are inside. The continue statements keep each light from
                    // being added twice.
                    if (mAABB_ACS.Contains(item.Location2D))
                    {
                        lMLights.Add(item);
                        continue;
                    }
                    if (mAABB_ACS.Contains(item.GetShapeOnGround().GetBounds()))
                    {
                        lMLights.Add(item);
                        continue;
                    }
                }
                if (lMLights.Count > 0)
                    global::ApertureCommands.LightCommands.PlaceLightsFromList(lMLights);
            }
            else
            {
                // The click is passed on unresolved, so LightCommands finds the light at the
                // point; Ctrl or Shift asks to extend the placement.
                global::ApertureCommands.LightCommands.PlaceLightAtPoint(ToolEventArgs.OriginalCursorPosition, ToolEventArgs.Control || ToolEventArgs.Shift);
            }
            base.OnEndOperation();
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            Light lLight = global::ApertureCommands.LightCommands.GetLightAtPoint(p);
            if (lLight != null)
                return lLight;
            return base.GetBackgroundObject(p);
        }

        public override bool IsReadyForStartEdit(Point2D p)
        {
            // Editing can start on any light under the point, not only the selected one.
            if (global::ApertureCommands.LightCommands.GetLightAtPoint(p) != null)
                return true;
            return false;
        }

        public override bool IsSelectedObjectInPoint(Point2D p)
        {
            if (Get.Document.Lights.Current == null)
                return false;
            ICollection<Light> selLight = Get.Document.Lights.Selected;
            // With several lights selected, a hit on any selected light counts.
            if (selLight.Count > 1)
            {
                Light onFace = GetBackgroundObject(p) as Light;
                if (onFace != null && selLight.Contains(onFace))
                    return true;
            }
            // Otherwise only the current light's ground shape is tested.
            if (Get.Document.Lights.Current.GetShapeOnGround().Contains(p))
                return true;
            return false;
        }
    }
}
