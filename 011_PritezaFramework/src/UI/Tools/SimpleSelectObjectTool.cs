/*
 * Provides an abstract selection tool that lets the user type a new value for a dimension straight
 * onto the view. Activation subscribes to current-object changes of the current level's apertures,
 * so each aperture that becomes current has its dimensions cleared. Deactivation undoes that,
 * closes the editor and resets the dimensions shown by MultiSelectRoomElementTool.
 * CreateEditControl opens a numeric box centred on a dimension. A changed value goes through
 * SetObjectSize to one of two virtual hooks, then the box closes and the tool updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Tools
{
	public abstract class SimpleSelectObjectTool : SimpleSelectTool
	{
		/// <summary>
		/// The single open value editor, or null when none is shown; CreateEditControl and the
		/// value handler both close it before it is replaced or dropped.
		/// </summary>
		private NumericUpDownEx editControl;

		public SimpleSelectObjectTool(ToolManager manager) : base(manager)
		{
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			if (Get.CurLevel != null)
			{
				Get.CurLevel.Apertures.SubscribeOnCurrentChange(new Priteza.Datamodel.Common.CurrentObjectChangeHandler(this.DataChanged));
			}
		}

		protected override void OnStartOperation()
		{
			this.CloseEditControl();
			this.EditingDimension = null;
			// A dimension is remembered only when exactly one back object exists and it is a
			// SimpleDimension; otherwise EditingDimension stays null.
			if (ToolManager.BackObjects.Count == 1)
			{
				this.EditingDimension = (ToolManager.BackObjects[0] as SimpleDimension);
			}
			base.OnStartOperation();
		}

		protected SimpleDimension EditingDimension { get; private set; }

		/// <summary>
		/// Returns the first dimension in list order that was not auto-created and whose shell
		/// shape, built at the current view scale and axis orientation, contains the point. As a
		/// side effect it switches the cursor to an I-beam; on a miss it returns null and leaves
		/// the cursor alone.
		/// </summary>
		protected SimpleDimension GetDimensionWithMouse(List<SimpleDimension> list, Point2D mousePos)
		{
			foreach (SimpleDimension simpleDimension in list)
			{
				if (!simpleDimension.AutoCreated && DraftElementManager.GetShell(simpleDimension).GetShape(base.View.GetScale(), 1.0, 1.0, base.View.IsInvertedCoordSystem).Contains(mousePos))
				{
					this.SetCursor(Cursors.IBeam);
					return simpleDimension;
				}
			}
			return null;
		}

		protected override void OnDeactivate()
		{
			if (Get.CurLevel != null)
			{
				Get.CurLevel.Apertures.IgnoreOnCurrentChange(new Priteza.Datamodel.Common.CurrentObjectChangeHandler(this.DataChanged));
			}
			base.OnDeactivate();
			this.CloseEditControl();
			MultiSelectRoomElementTool.ResetCurrentObjectsDimensions();
		}

		private void DataChanged(object sender, object obj)
		{
			Aperture aperture = obj as Aperture;
			if (aperture != null)
			{
				aperture.Dimensions = null;
			}
		}

		protected void CloseEditControl()
		{
			if (this.editControl == null)
			{
				return;
			}
			this.editControl.ValueChanged -= this.numericUpDownDistance_ValueChanged;
			base.View.Controls.Remove(this.editControl);
			if (this.editControl == null)
			{
				return;
			}
			this.editControl.Dispose();
			this.editControl = null;
		}

		protected void CreateEditControl(SimpleDimension dim)
		{
			this.CloseEditControl();
			this.editControl = new NumericUpDownEx();
			// The box starts empty, so a handler call that finds it empty closes it without
			// changing anything.
			this.editControl.SetValue(DoubleEx.Empty);
			this.editControl.Maximum = new decimal(10000);
			this.editControl.Minimum = decimal.Zero;
			this.editControl.Size = DpiCompensateHelper.CompensateDpi(new Size(64, 24));
			this.editControl.VisibleButtons = false;
			this.editControl.VisibleIncrementButton = true;
			this.editControl.UseUnitsFromSettings = true;
			this.editControl.VisibleUnit = true;
			this.editControl.ValueChanged += this.numericUpDownDistance_ValueChanged;
			this.editControl.BorderStyle = BorderStyle.FixedSingle;
			// The dimension rides in Tag so the value handler can find which dimension to apply
			// the typed value to.
			this.editControl.Tag = dim;
			this.UpdateEditControlPosition(dim);
			base.View.Controls.Add(this.editControl);
			// The box is filled with the dimension's current measured value, which is what
			// SetObjectSize later compares the typed value against.
			this.editControl.Value = (decimal)dim.CalculatedValue;
			this.editControl.Font = new Font(Get.SkinManager.RegularFontFamily, (float)dim.FontData.Size);
			this.editControl.FocusAndShowUnit();
			base.View.Invalidate();
		}

		/// <summary>
		/// Centres the box on the midpoint of the dimension line in screen pixels. For example, if
		/// the midpoint maps to (200, 150) and the box is 64x24, Location becomes (168, 138).
		/// </summary>
		private void UpdateEditControlPosition(SimpleDimension dim)
		{
			if (dim == null || this.editControl == null)
			{
				return;
			}
			double x = (dim.StartPoint.X + dim.EndPoint.X) / 2.0;
			double y = (dim.StartPoint.Y + dim.EndPoint.Y) / 2.0;
			Point2D point2D = base.View.Transform(new Point2D(x, y));
			this.editControl.Location = new Point((int)point2D.X - this.editControl.Width / 2, (int)point2D.Y - this.editControl.Height / 2);
		}

		/// <summary>
		/// A non-empty value is applied, and then the tool refreshes with PerformUpdate; an empty
		/// value just closes the box. Both paths hand focus back to the view.
		/// </summary>
		private void numericUpDownDistance_ValueChanged(object sender, EventArgs e)
		{
			this.editControl = (sender as NumericUpDownEx);
			if (!this.editControl.Empty)
			{
				double value = this.editControl.GetValue();
				SimpleDimension dim = (SimpleDimension)this.editControl.Tag;
				this.SetObjectSize(dim, value);
				this.CloseEditControl();
				this.PerformUpdate();
				base.View.Focus();
				return;
			}
			this.CloseEditControl();
			base.View.Focus();
		}

		/// <summary>
		/// Routes the typed value by measurement type: ABSOLUTE becomes a shift, the three FRAME
		/// types become a size change, and any other type is ignored.
		/// </summary>
		private void SetObjectSize(SimpleDimension dim, double size)
		{
			Vector2D vector2D = new Vector2D(dim.StartPoint, dim.EndPoint);
			vector2D.Normalize();
			// A zero-length dimension cannot give a direction, so the X axis is used instead.
			if (vector2D.IsZero() || vector2D.IsNaN())
			{
				vector2D = Vector2D.OrtX;
			}
			SimpleDimension.MeasurementTypes measurementType = dim.MeasurementType;
			if (measurementType != SimpleDimension.MeasurementTypes.ABSOLUTE)
			{
				switch (measurementType)
				{
				case SimpleDimension.MeasurementTypes.FRAME_OUTER:
				case SimpleDimension.MeasurementTypes.FRAME_INNER:
				case SimpleDimension.MeasurementTypes.FRAME_CENTER:
					this.SetObjectSizeFromTextBox(size, dim.MeasurementType);
				break;
				}
			}
			else
			{
				// The shift is old minus new along the dimension's direction. For a dimension from
				// (0,0) to (100,0) with value 100 and an input of 80, the shift is 20 * (1,0) =
				// (20,0), passed on as (20,0,0).
				Vector2D vector = (dim.CalculatedValue - size) * vector2D;
				this.SetNewDistanceFromTextBox(new Priteza.Geom3D.Vector3D(vector, 0.0));
			}
		}

		/// <summary>
		/// Both hooks are empty here, so typed values change nothing unless a derived tool
		/// overrides them.
		/// </summary>
		protected virtual void SetObjectSizeFromTextBox(double size, SimpleDimension.MeasurementTypes sizeType)
		{
		}

		protected virtual void SetNewDistanceFromTextBox(Priteza.Geom3D.Vector3D shift)
		{
		}

		/// <summary>
		/// Sets the cursor on both the tool and its view so they stay in step.
		/// </summary>
		protected void SetCursor(Cursor cursor)
		{
			this.Cursor = cursor;
			base.View.Cursor = cursor;
		}
	}
}
