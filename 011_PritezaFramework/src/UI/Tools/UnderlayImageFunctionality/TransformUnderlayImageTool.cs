/*
 * Interactive move, rotate and uniform-scale editing of a raster underlay. While the tool is
 * active, the real image is hidden and the editable box draws a cloned copy of the bitmap with the
 * same transparency. On accept, location and angle are copied back, and the scale changes only if
 * the width has actually changed. Deactivation shows the image again.
 */
using Priteza.Datamodel.Additional;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.UnderlayImageFunctionality;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Drawing;

namespace Priteza.Framework.UI.Tools.UnderlayImageFunctionality
{
	public class TransformUnderlayImageTool : TransformUnderlayTool
	{
		public TransformUnderlayImageTool(PritezaToolManager manager) : base(manager)
		{
		}

		protected override void OnActivate()
		{
			UnderlayImage underlayImage = UnderlayImageManager.GetVisibleUnderlayImage() as UnderlayImage;
			TransformedImage = underlayImage;
			TransformedImage.Visible = false;
			Transformed2DObject t = new Transformed2DObject(new Area(underlayImage.Shape));
			t.Angle = TransformedImage.Angle;
			t.Location = TransformedImage.Location;
			EditableShape = LightConstruction.From(t);
			EditableShape.AlwaysUseBitmap = true;
			// The bitmap is cloned so that the preview the box draws is separate from the
			// underlay's own image object.
			EditableShape.Bitmap = (Image) TransformedImage.Image.Clone();
			EditableShape.BitmapTransparency = TransformedImage.Transparency;
			base.OnActivate();
			// As in the DXF tool, only corner handles remain, so proportional resizing keeps the
			// image's aspect ratio.
			DisableSideHotPoints();
			ReverseAnglesAdjustment = false;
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

		protected UnderlayImage TransformedImage
		{
			get { return OriginalObject as UnderlayImage; }
			set { OriginalObject = value; }
		}

		protected override bool EnableProportionalResizing
		{
			get { return true; }
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			TransformedImage.Visible = true;
		}

		protected override void OnAccept()
		{
			base.OnAccept();
			TransformedImage.Location = EditableShape.Location;
			TransformedImage.Angle = EditableShape.Angle;
			// Clears the forced bitmap drawing on the editable box once the edit is committed.
			EditableShape.AlwaysUseBitmap = false;
			// Differences of 0.001 or less are treated as no resize, so a pure move or rotate
			// leaves the scale alone. Otherwise SetScale receives the old width over the new one;
			// for example, 400 over 200 gives 2.
			if (Math.Abs(TransformedImage.Width - EditableShape.Width) > 0.001)
			{
				TransformedImage.SetScale(TransformedImage.Width / EditableShape.Width);
			}

			this.View.Refresh(ModuleCommunications.ViewRefreshTypes.Resize);
		}

		public override bool CanActivate
		{
			get { return UnderlayImageManager.GetVisibleUnderlayImage() is UnderlayImage; }
		}

		protected override bool EnableDrawDistances
		{
			get { return false; }
		}
	}
}
