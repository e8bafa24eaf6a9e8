/*
 * Edits a light placed on a construction face in a wall face view. On activation, the light
 * selected in the view becomes the original object and LightConstruction.From builds its editable
 * shape. On accept, after base handling, LightCommands.ApplyLightOnFace writes the shape back to
 * that light. Resizing is disabled, and one snap position is offered.
 */
using System.Collections.Generic;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Auxiliary;
using App.Apertures;

namespace ApertureTools
{
    public class TransformLightOnFaceTool: TransformObjectTool
    {
        /// <summary>
        /// Sole snap position, with both parameters 0.5.
        /// </summary>
        readonly List<SnapHotPoint> snapPoints = new List<SnapHotPoint>() { new SnapHotPoint(0.5f, 0.5f) };

        public TransformLightOnFaceTool(PritezaToolManager viewer): base(viewer){}

        protected WallFaceView EditorView
        {
            // Null in any other view type, which makes GetActiveLightOnFace return null.
            get { return base.View as WallFaceView; }
        }

        public override bool EnableResize { get { return false; } }

        public ConstructionFace Face { get; }
     
        protected LightOnFace LightOnFaceObject
        {
            get
            {
                return OriginalObject as LightOnFace;
            }
            set
            {
                OriginalObject = value; 
            }
        }
        protected override List<SnapHotPoint> SnapHotPointsPositions
        {
            get
            {
                return snapPoints;
            }
        }

        #region IModifier Members
        public override string InternalDescription
        {
            get
            {
                return "Transform Light On Face Tool";
            }
        }
        #endregion

        /// <summary>
        /// The light selected on the face of the view.
        /// </summary>
        protected virtual LightOnFace GetActiveLightOnFace()
        {
            return EditorView?.SelectedLight;
        }

        /// <summary>
        /// View scale ratio clamped to 1..8, as in TransformChainLightTool.
        /// </summary>
        protected double GetViewScaleFactor()
        {
            return System.Math.Min(System.Math.Max(View.GetScale() / View.UnitScale, 1), 8);
        }

        protected override void OnActivate()
        {
            // Object and shape are set first, so they are in place when base.OnActivate runs.
            LightOnFaceObject = GetActiveLightOnFace();
            EditableShape = LightConstruction.From(LightOnFaceObject);
            base.OnActivate();
        }

        protected override void OnAccept()
        {
            base.OnAccept();
            // Skipped when no light was selected at activation.
            if (LightOnFaceObject != null)
            {
                global::ApertureCommands.LightCommands.ApplyLightOnFace(LightOnFaceObject, EditableShape);
            }
        }

        Area m_shape;
        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }



    }
}
