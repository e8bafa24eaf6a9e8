/*
 * Base class for the underlay transform tools. It adds a Rotate submenu with fixed steps of ±0.1°,
 * ±0.5° and ±1° ahead of the inherited context menu items. Choosing a step performs the rotation
 * by simulating a drag of the rotate hot point, rather than setting the angle directly. This means
 * the normal mouse-driven transform path in the base tool applies the change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.UnderlayImageFunctionality;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Tools.UnderlayImageFunctionality
{
	public abstract class TransformUnderlayTool : TransformObjectTool
	{
		protected TransformUnderlayTool(PritezaToolManager manager) : base(manager)
		{
		}

		public override ToolModes Mode
		{
			get { return ToolModes.SelfStartComplicatedEdit; }
		}

		protected override System.Windows.Forms.ToolStripItem[] GetMenuItems()
		{
			// The rotate items are built once and cached in rotateMenuItems, so later menu
			// requests reuse the same item objects.
			if (rotateMenuItems == null)
			{
				rotateMenuItems = CreateRotateMenuItems();
			}

			List<ToolStripItem> items = new List<ToolStripItem>();
			items.AddRange(rotateMenuItems);
			// A separator is added only when the base class returns items, so a menu with only
			// rotate entries has no trailing separator.
			if (base.GetMenuItems() != null)
			{
				items.Add(new ToolStripSeparator());
				items.AddRange(base.GetMenuItems());
			}

			return items.ToArray();
		}

		private ToolStripItem[] CreateRotateMenuItems()
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			rotateMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.ROTATE);
			rotateMenuItem.Name = "m_menuItemRotate";
			rotateMenuItem.AccessibleDescription = "TransformUnderlayTool";
			rotateMenuItem.DropDownItems.AddRange(
				new ToolStripItem[]
				{
					new AdvancedToolStripMenuItem("-0.1°", null, OnRotateMinusTenthDegree) { Name = "rotate_0_1"},

					new AdvancedToolStripMenuItem("-0.5°", null, OnRotateMinusHalfDegree)
						{ Name = "rotate_0_5"},
					new AdvancedToolStripMenuItem("-1°", null, OnRotateMinusOneDegree) { Name = "rotate_1"},
					new AdvancedToolStripMenuItem("+1°", null, OnRotatePlusOneDegree) { Name = "rotate1"},
					new AdvancedToolStripMenuItem("+0.5°", null, OnRotatePlusHalfDegree) { Name = "rotate0_5"},
					new AdvancedToolStripMenuItem("+0.1°", null, OnRotatePlusTenthDegree) { Name = "rotate0_1"}
				});
			items.Add(rotateMenuItem);
			return items.ToArray();
		}

		private void OnRotateMinusTenthDegree(object sender, EventArgs e)
		{
			RotateBy(-0.1);
		}

		private void OnRotateMinusHalfDegree(object sender, EventArgs e)
		{
			RotateBy(-0.5);
		}

		private void OnRotateMinusOneDegree(object sender, EventArgs e)
		{
			RotateBy(-1);
		}

		private void OnRotatePlusTenthDegree(object sender, EventArgs e)
		{
			RotateBy(0.1);
		}

		private void OnRotatePlusHalfDegree(object sender, EventArgs e)
		{
			RotateBy(0.5);
		}

		private void OnRotatePlusOneDegree(object sender, EventArgs e)
		{
			RotateBy(1);
		}

		/// <summary>
		/// Moves the cursor to where the rotate hot point would be after turning by the given
		/// degrees about the shape's centre. It then runs a mouse move and a mouse down through the
		/// normal handlers. For 0.5°, the radius vector is turned by 0.5·π/180 ≈ 0.00873 rad.
		/// </summary>
		private void RotateBy(double degrees)
		{
			// ReverseAnglesAdjustment is cleared for the simulated drag and restored at the end,
			// so the menu step always turns in the direction shown in its label.
			var previousState = ReverseAnglesAdjustment;
			ReverseAnglesAdjustment = false;
			ActiveZone = HotPoints.RotateHotPoint;
			// ShapeCenter is in the shape's local coordinates; the box matrix maps it to the same
			// space as the hot point.
			Point2D center = EditableShape.Matrix.Transform(ShapeCenter);
			Vector2D radius = HotPoints.RotateHotPoint.Point - center;
			Manager.SetCursorPosition(
				center + radius.Rotate(degrees * Math.PI / 180));
			SetCapture(true);
			OnMouseMove();
			Manager.ProcessMouseDownEvent();
			View.Invalidate();
			ReverseAnglesAdjustment = previousState;
		}

		private ToolStripItem[] rotateMenuItems;
		ToolStripMenuItem rotateMenuItem;
	}
}
