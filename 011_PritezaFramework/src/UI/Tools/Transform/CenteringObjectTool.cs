/*
 * Abstract ruler-based tool that measures a span and then has a subclass center an object on it.
 * While Alt is held and no dimension is in progress, each mouse move asks the subclass for the
 * object shape under the cursor, and Draw outlines that shape. Starting an operation in this mode
 * places the dimension across the object's bounds. Otherwise the dimension starts normally and
 * snap directions are refreshed. When the operation ends with a dimension present, CenterObject is
 * called, and subclasses supply both the hit test and the move.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// Base tool for centering objects (in room, guts, etc.)
    /// </summary>
    public abstract class CenteringObjectTool : RulerTool
    {
        /// <summary>
        /// Shape found under the cursor on the last mouse move, and null when there is nothing to
        /// outline. It is set only while no dimension is being drawn and Alt is held.
        /// </summary>
        private Shape highlightedShape = null;

        protected CenteringObjectTool(PritezaToolManager toolManager) : base(toolManager)
        { }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        public override ToolModes Mode
        {
            get
            {
                return ToolModes.Single;
            }
        }

        protected override bool OrthoMode
        {
            get
            {
                // Ortho constraint is on by default, and holding Shift frees the dimension end
                // point.
                return !ToolEventArgs.Shift;
            }
        }

        protected bool ObjectSelectionMode
        {
            get
            {
                // Holding Alt switches from free measuring to picking the object under the cursor.
                return ToolEventArgs.Alt;
            }
        }

        protected override Point2D CalculateDimensionEndPoint()
        {
            // Without ortho the end point follows the cursor exactly; otherwise GetOrthoPoint
            // constrains it.
            if (!OrthoMode)
                return ToolEventArgs.CursorPosition;

            return GetOrthoPoint(ToolEventArgs.CursorPosition);
        }

        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            if (ObjectSelectionMode)
            {
                var highlighted = GetObjectShapeAtCursorPosition();
                
                if (highlighted != null)
                {
                    // The dimension spans the object's full width through its bounds centre:
                    // bounds 200 wide centred at (500,300) give a start of (400,300) and an end of
                    // (600,300).
                    var bounds = highlighted.GetBounds();
                    var bc = bounds.Center;
                    var halfLength = new Vector2D(bounds.Width / 2.0, 0);

                    FutureDimension.StartPoint = bc - halfLength;
                    FutureDimension.EndPoint = bc + halfLength;
                    (FutureDimension as Priteza.Datamodel.DraftElements.Dimensions.SimpleDimension).Text = " ";

                    // Only the object's bounds are repainted, and returning here skips
                    // UpdateSnapDirections.
                    View.Invalidate(bounds);
                    return;
                }
            }

            (FutureDimension as Priteza.Datamodel.DraftElements.Dimensions.SimpleDimension).Text = " ";

            // Reached when Alt is not held or no object lies under the cursor.
            UpdateSnapDirections();
        }


        protected Shape GetHighlightingShape()
        {
            // Room objects are tested before murals, so an object overlapping a mural wins. Within
            // each list, the first containing shape in reverse-sorted order is returned.
            var shape = GetHighlihtingShapeFromShapes(RoomShell.GetReverseSortedRoomObjects(Get.CurRoom));

            if (shape != null)
                return shape;

            return GetHighlihtingShapeFromShapes(RoomShell.GetReverseSortedMurals(Get.CurRoom));
        }


        protected Shape GetHighlihtingShapeFromShapes(IEnumerable<RoomElement> shapes)
        {
            foreach (var element in shapes)
            {
                // The cast assumes every ground shape is an Area; any other shape type throws
                // InvalidCastException.
                var shape = (Area)element.GetShapeOnGround();

                if (shape.Contains(ToolEventArgs.OriginalCursorPosition))
                {
                    return shape;
                }
            }

            return null;
        }


        protected override bool OnMouseMove()
        {
            // Cleared first, so the outline disappears as soon as Alt is released or a dimension
            // begins.
            highlightedShape = null;

            if (FutureDimension == null && ObjectSelectionMode)
                highlightedShape = GetObjectShapeAtCursorPosition();

            return base.OnMouseMove();
        }


        protected abstract Shape GetObjectShapeAtCursorPosition();
        protected abstract void CenterObject();


        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            // Without a dimension there is no span to center on, so CenterObject is skipped.
            if (FutureDimension == null)
                return;

            CenterObject();
        }

        protected override void Draw(PritezaGraphic2D vg)
        {
            base.Draw(vg);
            // The outline is drawn on top of the base drawing, and only while a hover hit exists.
            if (highlightedShape != null)
            {
                DrawHighlighting(vg);
            }
        }


        protected virtual void DrawHighlighting(PritezaGraphic2D vg)
        {
            // Pen of width 3 in the selected-object colour, disposed after the single shape is
            // drawn.
            using (Pen pen = new Pen(ColorSchema.SelectedObjectColor, 3f))
            {
                vg.DrawShape(highlightedShape, pen, null);
            }
        }
    }
}
