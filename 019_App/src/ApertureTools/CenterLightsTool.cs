/*
 * Centers one or several lights between the ends of FutureDimension. The light set is captured
 * once when the tool activates and cleared when it deactivates. The target shape under the cursor
 * comes from the murals first and falls back to the current level's inner bounds rectangle.
 * Centering is delegated to LightCommands, with a separate call for a single light and for several
 * lights.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureTools
{
    public class CenterLightsTool : CenteringObjectTool
    {
        public override string InternalDescription { get { return "Centering Lights Tool"; } }
        /// <summary>
        /// Holds the lights captured by OnActivate. It is read by CenterObject and emptied on
        /// deactivation.
        /// </summary>
        private readonly List<Light> _lights = new List<Light>();

        public CenterLightsTool(PritezaToolManager manager)
            : base(manager)
        {
        }

        protected List<Light> SelectedLights
        {
            get { return _lights; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            SelectedLights.Clear();
            // A non-empty document selection takes precedence. Otherwise only the current light is
            // centered.
            if (Get.Document.Lights.Selected.Count > 0)
                SelectedLights.AddRange(Get.Document.Lights.Selected);
            else
                SelectedLights.Add(Get.CurLight);
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            SelectedLights.Clear();
        }

        protected override Shape GetObjectShapeAtCursorPosition()
        {
            return CheckObjectsForIntersection(
                RoomShell.GetReverseSortedMurals(Get.CurRoom));
        }

        private Shape CheckObjectsForIntersection(IEnumerable<RoomElement> objects)
        {
            foreach (RoomElement element in objects)
            {
                Shape shape = element.GetShapeOnGround();
                if (shape.Contains(ToolEventArgs.OriginalCursorPosition))
                    return shape;
            }
            // With no mural under the cursor, any point inside the level's inner bounds still
            // yields a target, namely the whole inner rectangle.
            Rectangle2D boundaries = Get.CurLevel.GetInnerBounds();
            if (boundaries.Contains(ToolEventArgs.OriginalCursorPosition))
                return boundaries;
            return null;
        }

        protected override void CenterObject()
        {
            // Exactly one light uses the single-light command. Any other count is passed as a
            // collection to the multi-light command.
            if (SelectedLights.Count == 1)
                global::ApertureCommands.LightCommands.CenterLightBetweenPoints(SelectedLights[0], FutureDimension.StartPoint, FutureDimension.EndPoint);
            else
            {
                global::ApertureCommands.LightCommands.CenterLightsBetweenPoints((ICollection<Light>)SelectedLights, FutureDimension.StartPoint, FutureDimension.EndPoint);
            }
        }
    }
}
