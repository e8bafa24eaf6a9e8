/*
 * Wraps a label so its text bounds serve as a rotated shape; the scale factors are accepted but do
 * not change the result.
 */
using System;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Common;
using Priteza.Framework;

namespace Priteza.Framework.DraftElements
{
	public class LabelShell : DraftElementShell
	{
		private Priteza.Datamodel.DraftElements.Labels.Label label;

		public LabelShell(Priteza.Datamodel.DraftElements.Labels.Label label)
		{
			if (label == null)
			{
				throw new ArgumentNullException("label");
			}
			this.label = label;
		}

		private Priteza.Datamodel.DraftElements.Labels.Label Label
		{
			get
			{
				return label;
			}
		}

		/// <summary>
		/// Rotates TextBounds about its X, Y corner by Angle degrees converted to radians, with the
		/// sign flipped for an inverted view, so 90 degrees becomes -π/2 there.
		/// </summary>
		public override Shape GetShape(double scale, double innerScale, double unitScale, bool invertedView)
		{
			return AffineTransform.GetRotateInstance(((invertedView) ? -1 : 1) * Label.Angle * Math.PI / 180.0, Label.TextBounds.X, Label.TextBounds.Y).CreateTransformedShape(Label.TextBounds);
		}

		public override Rectangle2D GetBounds(double scale, double innerScale, double unitScale, bool invertedView)
		{
			// Bounds of the rotated shape, a new rectangle, so callers cannot change the label's TextBounds through it.
			return GetShape(scale, innerScale, unitScale, invertedView).GetBounds();
		}
	}
}
