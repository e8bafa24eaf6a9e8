/*
 * Handles selection of lights in a wall face view, for both a drag rectangle and a single click. A
 * drag collects every light on the face whose center or full outline lies inside the rectangle and
 * places them as a group. A click picks one light and passes Ctrl or Shift as the add flag. The
 * hit tests read the view's LightsOnFace and SelectedLight. GetBackgroundObject returns face
 * wrappers (LightOnFace) rather than Light objects.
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
using App.Apertures;

namespace ApertureTools
{
    public class FaceLightMultiSelectTool : MultiSelectTool
    {
        public FaceLightMultiSelectTool(PritezaToolManager toolManager)
            : base(toolManager)
        {
            TopGroupable = false;
        }

        /// <summary>
        /// Whether a click picks the group a light belongs to instead of the light; on the face
        /// lights are picked one by one.
        /// </summary>
        private bool TopGroupable { get; set; }

        public WallFaceView FaceView
        {
            get { return View as WallFaceView; }
        }

        protected override void OnEndOperation()
        {
            // A non-empty selection area means the user dragged a rectangle; otherwise the
            // operation is treated as a click.
            Rectangle2D mAABB_ACS = FaceView.Selection?.Area;
            if (mAABB_ACS != null && !mAABB_ACS.IsEmpty())
            {
                List<Light> lMLights = new List<Light>();
                foreach (var item in FaceView.LightsOnFace)
                {
                    // A light is taken when its center is inside the rectangle, or when the bounds
                    // of its face shape are entirely inside. The continue statements stop a light
                    // from being added twice.
                    if (mAABB_ACS.Contains(item.CenterPoint))
                    {
                        lMLights.Add(item.Light);
                        continue;
                    }
                    if (mAABB_ACS.Contains(item.ShapeOnFace.GetBounds()))
                    {
                        lMLights.Add(item.Light);
                        continue;
                    }
                }
                // An empty result sends no command, so the current placement is kept.
                if (lMLights.Count > 0)
                    global::ApertureCommands.LightCommands.PlaceLightsFromList(lMLights);
            }
            else
            {
                Light lLight = FindLightAtPoint(ToolEventArgs.OriginalCursorPosition);
                if (lLight != null)
                    global::ApertureCommands.LightCommands.SetLightPlacement(lLight, ToolEventArgs.Control || ToolEventArgs.Shift);
            }
            base.OnEndOperation();
        }

        public override bool IsReadyForStartEdit(Point2D p)
        {
            LightOnFace lLight = FaceView.SelectedLight;
            if (lLight == null)
                return false;
            // Editing can start on the selected light's body or on its lighting shape.
            if (lLight.ShapeOnPlane.Contains(p))
                return true;
            if (lLight.LightingShapeOnFace.Contains(p))
                return true;
            return false;
        }

        public Light FindLightAtPoint(Point2D p)
        {
            // Light bodies are checked first, in LightsOnFace order, so the first body containing
            // the point wins.
            foreach (var item in FaceView.LightsOnFace)
            {
                if (item.ShapeOnFace.Contains(p))
                    return item.Light;
            }
            var current = FaceView.SelectedLight;
            if (current != null)
            {
                // The lighting area is hit-tested only for the selected light, and only while that
                // light is enabled.
                if (current.Light.IsEnabled && current.LightingShapeOnFace.Contains(p))
                    return current.Light;
            }
            return null;
        }

        public override bool IsSelectedObjectInPoint(Point2D p)
        {
            if (Get.Document.Lights.Current == null)
                return false;
            ICollection<Light> selLight = Get.Document.Lights.Selected;
            // With several lights selected, a hit on any of them counts, found through the light
            // under the point.
            if (selLight.Count > 1)
            {
                LightOnFace onFace = GetBackgroundObject(p) as LightOnFace;
                if (onFace != null && selLight.Contains(onFace.Light))
                    return true;
            }
            // Otherwise the current light is wrapped for the room's current visible face, and its
            // face shape is tested.
            LightOnFace lOnFace = new LightOnFace(Get.Document.Lights.Current, Get.CurRoom.CurrentVisibleFace);
            if (lOnFace.ShapeOnFace.Contains(p))
                return true;
            return false;
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            // Without a room or wall face view there are no face lights to test, so the base
            // lookup is used.
            if (Get.CurRoom == null || FaceView == null)
                return base.GetBackgroundObject(p);
            foreach (var item in FaceView.LightsOnFace)
            {
                if (item.ShapeOnFace.Contains(p))
                    return item;
            }
            return base.GetBackgroundObject(p);
        }
    }
}
