/*
 * A distance tool for calibrating an underlay's scale. The user draws a measuring dimension that
 * snaps to the underlay's lines or outline, with the measured number hidden. The user then enters
 * the real distance, and the underlay is scaled by measured over entered before the view is
 * fitted. Measurements shorter than MinDistance open no entry control.
 */
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.Snaping;

namespace Priteza.Framework.UI.Tools.UnderlayImageFunctionality
{
	class ZoomSetDistanceTool : SetDistanceTool
	{
		private const float MinDistance = 10f;

		public ZoomSetDistanceTool(PritezaToolManager manager) : base(manager)
		{
		}

		protected override bool OnMouseMove()
		{
			base.OnMouseMove();
			// The dimension's text is blanked after the base update on every move, because
			// ShowMeasuredValue is off.
			if (FutureDimension != null)
			{
				((SimpleDimension)FutureDimension).Text = " ";
			}

			return true;
		}

		protected override void OnEndOperation()
		{
			base.OnEndOperation();
			// A measurement below 10 units ends the operation without asking for a distance.
			if (FutureDimension.CalculatedValue < MinDistance)
			{
				return;
			}

			CreateSetDistanceControl();
		}

		protected override decimal MaxValue
		{
			get { return 100000; }
		}

		protected override decimal MinValue
		{
			get
			{
				// MainValue is NaN until a value has been entered, which gives a lower bound of 0.
				if (!double.IsNaN(MainValue))
				{
					return (decimal) MainValue;
				}

				return 0m;
			}
		}

		protected override bool ShowMeasuredValue
		{
			get { return false; }
		}

		protected override void OnSetDistance()
		{
			ApplyScale();
			View.FitToAll();
		}

		protected override bool EnableSetDistance
		{
			// Setting is allowed only for an entered value of at least MinDistance.
			get { return !double.IsNaN(MainValue) && !(MainValue < MinDistance); }
		}

		private void ApplyScale()
		{
			// Measured length over entered length. For example, 250 drawn and 500 entered gives a
			// scale of 0.5.
			double scale = FutureDimension.CalculatedValue / MainValue;
			Underlay underlay = UnderlayImageManager.GetVisibleUnderlayImage();
			// A DXF underlay is scaled and the method returns at once; only the image branch
			// reaches HardInvalidate.
			if (underlay is UnderlayDxf)
			{
				((UnderlayDxf) underlay).SetScale(scale);
				return;
			}

			((UnderlayImage) UnderlayImageManager.GetVisibleUnderlayImage()).SetScale(scale);
			Manager.View.HardInvalidate();
		}

		protected override void ActivateSnapping()
		{
			// The snapping class is chosen by underlay type and assigned before
			// base.ActivateSnapping runs.
			Underlay underlay = UnderlayImageManager.GetVisibleUnderlayImage();
			if (underlay is UnderlayDxf)
			{
				Snapping = new UnderlayDxfSnapping(Manager.View as PritezaView, underlay as UnderlayDxf);
				base.ActivateSnapping();
			}
			else
			{
				Snapping = new UnderlayImageSnapping(View, UnderlayImageManager.GetVisibleUnderlayImage());
				base.ActivateSnapping();
			}
		}
	}
}
