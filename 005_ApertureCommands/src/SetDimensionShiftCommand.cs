/*
 * Changes a dimension's shift and, where a control point is enabled, rebuilds the control point
 * and derives the shift back from it. ApplyTo records the old shift, control point and user-edited
 * flag and applies the new shift through ModifyShift. It then calls UpdateShiftFromControlPoint
 * with the old control point and the current tool scale. It returns a DimensionControlPointCommand
 * holding the old values.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using System;

namespace ApertureCommands
{
    internal class SetDimensionShiftCommand : DimensionValueCommandBase
    {
        /// <summary>
        /// Only this constructor sets IsInvertedView; the other leaves it false.
        /// </summary>
        public SetDimensionShiftCommand(double shift, bool isInvertedView) : this(null, shift)
        {
            this.IsInvertedView = isInvertedView;
        }

        public SetDimensionShiftCommand(Dimension dimension, double shift) : base(dimension, shift)
        {
            base.Description = DralaVan.CommandsStrings.SET_DIMENSION_SHIFT;
        }

        protected bool IsInvertedView
        {
            get;
            set;
        }

        protected override Command ApplyTo(Dimension dimension, double value)
        {
            double shift = dimension.Shift;
            Point2D controlPoint = dimension.ControlPoint;
            bool editedShiftByUser = dimension.EditedShiftByUser;
            dimension.ModifyShift(value, true);
            if (dimension.EnabledControlPoint)
            {
                Point2D startLinePoint = DimensionShell.GetStartLinePoint(dimension, this.IsInvertedView, false);
                UpdateShiftFromControlPoint(dimension, controlPoint, startLinePoint, this.IsInvertedView, BaseDraftElementTool.Scale);
            }
            return new DimensionControlPointCommand(dimension, shift, controlPoint, editedShiftByUser);
        }

        /// <summary>
        /// Recomputes the control point from the start-line point and, if it moved, sets the shift
        /// from it. The shift is side × length × 10 × scale: with length 2, scale 0.5 and side −1,
        /// the shift is −10. Returns early when the new control point equals the old one within
        /// 0.001, or when both are NaN.
        /// </summary>
        public static void UpdateShiftFromControlPoint(Dimension dimension, Point2D oldControlPoint, Point2D startLinePoint, bool isInvertedView, double scale)
        {
            Priteza.Geom2D.Vector2D toStartLine = new Priteza.Geom2D.Vector2D(dimension.StartPoint, startLinePoint);
            Point2D dimensionControlPoint = DraftElementManager.GetDimensionControlPoint(dimension, toStartLine);
            if (dimensionControlPoint.Equals(oldControlPoint, 0.001))
            {
                return;
            }
            if (dimensionControlPoint.IsNaN() && oldControlPoint.IsNaN())
            {
                return;
            }
            dimension.ControlPoint = dimensionControlPoint;
            Priteza.Geom2D.Vector2D toControlPoint = new Priteza.Geom2D.Vector2D(dimension.StartPoint, dimension.ControlPoint);
            // Length is the distance between the start-line offset and the control-point offset
            // from StartPoint, or the start-line offset alone when the control point is NaN.
            double length = dimension.ControlPoint.IsNaN() ? toStartLine.Length() : (toStartLine - toControlPoint).Length();
            // Side comes from the sign of the product of the start-to-end normal with toStartLine
            // and flips in an inverted view; zero is forced to 1 below.
            int side = Math.Sign(new Priteza.Geom2D.Vector2D(dimension.StartPoint, dimension.EndPoint).Normal() * toStartLine) * ((!isInvertedView) ? 1 : -1);
            if (side == 0)
            {
                side = 1;
            }
            dimension.Shift = (double)side * ((!dimension.ControlPoint.IsNaN()) ? length : toStartLine.Length()) * 10.0 * scale;
        }
    }
}
