/*
 * Interactive move, rotate and uniform-scale editing of a DXF underlay. On activation the real
 * underlay is hidden and replaced by an editable bounding box sized to its current scale. Each
 * frame, the visible layers are redrawn in blue, scaled and placed by that box. On accept, the
 * box's width, angle and location are written back into the underlay. Deactivation makes the
 * underlay visible again, whether or not the edit was accepted.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Additional;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.UnderlayImageFunctionality
{
	public class TransformUnderlayDxfTool : TransformUnderlayTool
	{
		public TransformUnderlayDxfTool(PritezaToolManager manager) : base(manager)
		{
		}

		protected override void OnActivate()
		{
			UnderlayDxf underlayDxf = UnderlayImageManager.GetVisibleUnderlayImage() as UnderlayDxf;
			TransformedDxf = underlayDxf;
			TransformedDxf.Visible = false;
			// TotalPath is unscaled, so a stored Scale is applied to a copy. A NaN scale means
			// none has been set, and the raw bounds are used.
			GeneralPath shouldBeTransformed = underlayDxf.TotalPath.Clone();
			if (!double.IsNaN(underlayDxf.Scale))
			{
				shouldBeTransformed =
					shouldBeTransformed.CreateTransformedPath(
						        AffineTransform.GetScaleInstance(underlayDxf.Scale, underlayDxf.Scale))
					        .Clone();
			}

			// Only the bounds rectangle is edited, not the path itself. Its angle and location
			// start from the underlay's current values.
			Transformed2DObject t = new Transformed2DObject(
				new Area(shouldBeTransformed.GetBounds()));
			t.Angle = TransformedDxf.Angle;
			t.Location = TransformedDxf.Location;
			EditableShape = LightConstruction.From(t);

			base.OnActivate();
			// Side hot points are switched off after base.OnActivate. Together with proportional
			// resizing, this leaves only the corner handles for scaling.
			DisableSideHotPoints();
			ReverseAnglesAdjustment = false;
		}

		protected override void OnAccept()
		{
			base.OnAccept();
			// The new scale is the edited box width over the unscaled path width. For example, a
			// path 200 wide dragged to a 300-wide box gives Scale 1.5.
			double scale = EditableShape.Width / TransformedDxf.TotalPath.GetBounds().Width;
			TransformedDxf.Scale = scale;
			TransformedDxf.Angle = EditableShape.Angle;
			TransformedDxf.Location = EditableShape.Location;
			View.Refresh(ModuleCommunications.ViewRefreshTypes.Resize);
		}

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			// The same ratio as in OnAccept is recomputed on every frame. Each visible layer is
			// scaled first and then moved by the box matrix, so the preview follows the drag live.
			double scale = EditableShape.Width / TransformedDxf.TotalPath.GetBounds().Width;
			AffineTransform md = AffineTransform.GetScaleInstance(scale, scale);
			foreach (UnderlayDxfLayer layer in TransformedDxf.Layers)
			{
				if (layer.Visible)
				{
					GeneralPath gp = layer.GeneralPath.CreateTransformedPath(md);
					gp = gp.CreateTransformedPath(EditableShape.Matrix);
					g.DrawShape(gp, Pens.Blue);
				}
			}
		}

		private void DisableSideHotPoints()
		{
			foreach (HotPoint hp in HotPoints.HotPoints)
			{
				switch (hp.Type)
				{
					case HotPointTypes.Left:
					case HotPointTypes.Top:
					case HotPointTypes.Right:
					case HotPointTypes.Bottom:
						hp.Enabled = false;
						break;
				}
			}
		}

		protected UnderlayDxf TransformedDxf
		{
			get { return OriginalObject as UnderlayDxf; }
			set { OriginalObject = value; }
		}

		protected override bool EnableProportionalResizing
		{
			get { return true; }
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			// Restores the visibility that OnActivate turned off.
			TransformedDxf.Visible = true;
		}

		public override bool CanActivate
		{
			get { return UnderlayImageManager.GetVisibleUnderlayImage() is UnderlayDxf; }
		}

		protected override bool EnableDrawDistances
		{
			get { return false; }
		}
	}
}
