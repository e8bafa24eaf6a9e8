/*
 * Selection tool for the walls work mode. It does rubber-band selection, with modifier keys
 * choosing whether to replace, add to or remove from the selection, and it hit-tests knots, walls
 * and the drawn wall-property labels. While no editor is open, Draw caches the label shapes
 * returned by LevelGraphic2D.DrawLevelProperties, and GetBackgroundObject tests against that
 * cache. At the end of an operation, a click on the current wall's length label or a knot's angle
 * label opens a NumericUpDownEx placed on the view instead of selecting. When the editor's value
 * changes, the wall or knot is updated and the editor is removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Command;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
namespace ApertureTools
{
	public class WallMultiSelectTool : MultiSelectTool
	{
		/// <summary>
		/// At most one inline editor exists at a time. It is removed before a new one is shown, at
		/// the start of an operation, on deactivation and in IsReadyForStartEdit.
		/// </summary>
		private NumericUpDownEx valueEditor;
		/// <summary>
		/// Label shapes from the last Draw done while no editor was open. Cleared on deactivation.
		/// </summary>
		private List<LevelGraphic2D.WallPropertyShape> wallPropertyShapes;
		public override string InternalDescription => "Multi Select Wall Tool";
		public WallMultiSelectTool(ToolManager toolManager)
			: base(toolManager)
		{
		}
		/// <summary>
		/// Any open editor is closed first. A plain drag with neither Control nor Alt clears the
		/// selection, so the area then replaces it. Control keeps the selection so the area is
		/// added, and Alt keeps it so the area is removed.
		/// </summary>
		protected override void OnStartOperation()
		{
			RemoveValueEditor();
			base.OnStartOperation();
			if (!ToolEventArgs.Control && !ToolEventArgs.Alt)
			{
				new global::ApertureCommands.DeselectCommand("!").Invoke(true);
			}
		}
		/// <summary>
		/// A click on an editable label is fully handled by TryEditWallProperty, which skips area
		/// selection and the base end step. Otherwise, Alt deselects the objects in the area and
		/// anything else selects them.
		/// </summary>
		protected override void OnEndOperation()
		{
			if (TryEditWallProperty())
			{
				return;
			}
			if (!ToolEventArgs.Alt)
			{
				new global::ApertureCommands.SelectionCommand("!", base.View.Selection.Area).Invoke(true);
			}
			else
			{
				new global::ApertureCommands.DeselectCommand("!", base.View.Selection.Area).Invoke(true);
			}
			base.OnEndOperation();
			base.View.HardInvalidate();
		}
		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			RemoveValueEditor();
			wallPropertyShapes = null;
		}
		/// <summary>
		/// Needs a current wall. Shapes are tested by index against the original cursor position.
		/// Index 0, the length label, opens the length editor. Indexes 1 and 2 set DirectResizing
		/// to true and false. Index 3 opens the angle editor only if it is an AngleShape. Toggling
		/// DirectResizing returns false, so OnEndOperation still goes on to area selection.
		/// </summary>
		private bool TryEditWallProperty()
		{
			Wall wall = Get.CurWall;
			if (wall == null)
			{
				return false;
			}
			wall = FindNearestWall(ToolEventArgs.OriginalCursorPosition);
			if (wall == null)
			{
				return false;
			}
			LevelGraphic2D levelGraphic2D = base.View.GetGraphics() as LevelGraphic2D;
			if (levelGraphic2D == null)
			{
				return false;
			}
			WallKnot wallKnot = FindNearestKnot(ToolEventArgs.OriginalCursorPosition);
			List<LevelGraphic2D.WallPropertyShape> list;
			// A Graphics object from the view is used while the label shapes are built and is
			// disposed by the using block.
			using (Graphics graphics = ((Control)base.View).CreateGraphics())
			{
				list = levelGraphic2D.GetWallLenghtTextShapes(wall, graphics);
				LevelGraphic2D.WallPropertyShape wallArcShape = levelGraphic2D.GetWallArcShape(wallKnot, true);
				if (wallArcShape != null)
				{
					list.Add(wallArcShape);
				}
			}
			if (list == null || list.Count == 0)
			{
				return false;
			}
			if (list[0].Shape.Contains(ToolEventArgs.OriginalCursorPosition))
			{
				// The wall is made current first, so the editor and later commands apply to the
				// wall whose label was clicked.
				if (wall != Get.CurWall)
				{
					new global::ApertureCommands.SelectionCommand("!", (object)wall).Invoke(true);
				}
				ShowWallLengthEditor(wall);
				((Control)base.View).Invalidate();
				return true;
			}
			if (list.Count > 1 && list[1].Shape.Contains(ToolEventArgs.OriginalCursorPosition))
			{
				wall.DirectResizing = true;
			}
			else if (list.Count > 2 && list[2].Shape.Contains(ToolEventArgs.OriginalCursorPosition))
			{
				wall.DirectResizing = false;
			}
			else if (list.Count > 3 && list[3].ShapeType == LevelGraphic2D.WallPropertyShapeType.AngleShape && list[3].Shape.Contains(ToolEventArgs.OriginalCursorPosition))
			{
				if (wallKnot != Get.CurLevel.CurrentKnot)
				{
					new global::ApertureCommands.SelectionCommand("!", (object)wallKnot).Invoke(true);
				}
				ShowKnotAngleEditor(wallKnot, list[3].Shape.GetBounds().Center);
				((Control)base.View).Invalidate();
				return true;
			}
			return false;
		}
		/// <summary>
		/// When the current wall is curved (Radius not NaN), it is returned as is. Otherwise this
		/// returns the nearest wall by line distance among walls that have drawable properties,
		/// with ties going to the later wall. Returns null when no wall qualifies.
		/// </summary>
		private Wall FindNearestWall(Point2D point)
		{
			Wall curWall = Get.CurWall;
			if (curWall == null)
			{
				return null;
			}
			if (!double.IsNaN(curWall.Radius))
			{
				return curWall;
			}
			double nearestDistance = double.MaxValue;
			curWall = null;
			foreach (Wall wall in Get.CurLevel.Walls)
			{
				if (LevelGraphic2D.EnabledDrawWallProperty(wall))
				{
					double distance = wall.Line.Distance(point);
					if (!(distance > nearestDistance))
					{
						nearestDistance = distance;
						curWall = wall;
					}
				}
			}
			return curWall;
		}
		/// <summary>
		/// Returns the knot nearest to point, with ties going to the later knot. Returns null when the
		/// level has no knots.
		/// </summary>
		private WallKnot FindNearestKnot(Point2D point)
		{
			double nearestDistance = double.MaxValue;
			WallKnot result = null;
			foreach (WallKnot knot in Get.CurLevel.Knots)
			{
				double distance = knot.Point.Distance(point);
				if (!(distance > nearestDistance))
				{
					nearestDistance = distance;
					result = knot;
				}
			}
			return result;
		}
		/// <summary>
		/// Knots are tested before walls, so a click on a knot at a wall end returns the knot. The
		/// cached label shapes come last, then the base lookup.
		/// </summary>
		protected override object GetBackgroundObject(Point2D p)
		{
			Level curLevel = Get.CurLevel;
			if (curLevel != null)
			{
				foreach (WallKnot knot in curLevel.Knots)
				{
					if (knot.ShapeOnGround.Contains(p))
					{
						return knot;
					}
				}
				foreach (Wall wall in curLevel.Walls)
				{
					if (wall.GetShapeOnGround().Contains(p))
					{
						return wall;
					}
				}
				if (wallPropertyShapes != null)
				{
					foreach (LevelGraphic2D.WallPropertyShape item in wallPropertyShapes)
					{
						if (item.Shape.Contains(p))
						{
							return item;
						}
					}
				}
			}
			return base.GetBackgroundObject(p);
		}
		/// <summary>
		/// True on a knot or a wall. It is also true inside a circle at the arc center of each
		/// selected curved wall, or of the current wall when none is selected. The circle's
		/// diameter is the width of that wall's start-knot shape. Example: width 20 and center
		/// (100,50) give a 20x20 ellipse at (90,40), which contains (105,50).
		/// </summary>
		public override bool IsReadyForStartEdit(Point2D p)
		{
			RemoveValueEditor();
			Level curLevel = Get.CurLevel;
			if (curLevel != null)
			{
				object backgroundObject = GetBackgroundObject(p);
				if (backgroundObject is WallKnot)
				{
					return true;
				}
				if (backgroundObject is Wall)
				{
					return true;
				}
				ICollection<Wall> collection = curLevel.Walls.Selected;
				if (collection.Count == 0 && curLevel.CurrentWall != null)
				{
					collection = new List<Wall>
					{
						curLevel.CurrentWall
					};
				}
				foreach (Wall item in collection)
				{
					Point2D arcCenterPoint = item.GetArcCenterPoint();
					if (!Point2D.IsNaN(arcCenterPoint))
					{
						Rectangle2D bounds = item.StartKnot.ShapeOnGround.GetBounds();
						Ellipse2D ellipse2D = new Ellipse2D(arcCenterPoint.X - bounds.Width / 2.0, arcCenterPoint.Y - bounds.Width / 2.0, bounds.Width, bounds.Width);
						if (ellipse2D.Contains(p))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// True only when the object under p is a wall that is already selected. Knots and labels
		/// give false.
		/// </summary>
		public override bool IsSelectedObjectInPoint(Point2D p)
		{
			if (Get.CurWall == null)
			{
				return false;
			}
			ICollection<Wall> select = Get.CurLevel.Walls.Selected;
			if (select.Any())
			{
				object backgroundObject = GetBackgroundObject(p);
				if (backgroundObject != null && backgroundObject is Wall && select.Contains(backgroundObject))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// The handler is unhooked before the control is removed, so the discarded control no
		/// longer reaches OnValueEditorChanged.
		/// </summary>
		private void RemoveValueEditor()
		{
			if (valueEditor != null)
			{
				valueEditor.ValueChanged -= OnValueEditorChanged;
				((Control)base.View).Controls.Remove(valueEditor);
				if (valueEditor != null)
				{
					valueEditor.Dispose();
					valueEditor = null;
				}
			}
		}
		/// <summary>
		/// A straight wall edits its length, from 200 to 100000. A curved wall edits its radius,
		/// from -10000 to 100000.
		/// </summary>
		private void ShowWallLengthEditor(Wall wall)
		{
			decimal minimum = (decimal)(double.IsNaN(wall.Radius) ? 200 : (-10000));
			Point2D wallEndPoint = GetWallLabelPoint(wall);
			Point2D p = base.View.Transform(wallEndPoint);
			decimal numericUpDownValue = (decimal)(double.IsNaN(wall.Radius) ? wall.Length : wall.Radius);
			ShowValueEditor(minimum, 100000m, wall, p, numericUpDownValue);
		}
		private void ShowKnotAngleEditor(WallKnot knot, Point2D knotPoint)
		{
			Point2D p = base.View.Transform(knotPoint);
			// Shows the angle of the wall that starts at this knot: Walls[0] when the knot is its
			// start knot, otherwise Walls[1].
			decimal numericUpDownValue = (decimal)((knot != knot.Walls[0].StartKnot) ? knot.Walls[1] : knot.Walls[0]).Angle;
			ShowValueEditor(-360m, 360m, knot, p, numericUpDownValue);
		}
		/// <summary>
		/// The control is centered on centerPoint in view coordinates. Example: a width of 64 at x
		/// 300 puts its left edge at 268, before DPI scaling. Knots show no unit because the value
		/// is an angle, not a length. In imperial units the editor takes focus with its unit shown.
		/// </summary>
		private void ShowValueEditor(decimal minimum, decimal maximum, object userData, Point2D centerPoint, decimal value)
		{
			RemoveValueEditor();
			valueEditor = new NumericUpDownEx();
			valueEditor.SetValue(DoubleEx.Empty);
			valueEditor.Maximum = maximum;
			valueEditor.Minimum = minimum;
			((Control)valueEditor).Size = DpiCompensateHelper.CompensateDpi(new Size(64, 24));
			valueEditor.VisibleButtons = false;
			valueEditor.VisibleIncrementButton = true;
			valueEditor.UseUnitsFromSettings = true;
			valueEditor.VisibleUnit = true;
			valueEditor.ValueChanged += OnValueEditorChanged;
			((UserControl)valueEditor).BorderStyle = BorderStyle.FixedSingle;
			((Control)valueEditor).Tag = userData;
			((Control)valueEditor).Location = new Point((int)centerPoint.X - ((Control)valueEditor).Width / 2, (int)centerPoint.Y - ((Control)valueEditor).Height / 2);
			((Control)base.View).Controls.Add(valueEditor);
			bool isKnot = userData is WallKnot;
			valueEditor.UseUnitsFromSettings = !isKnot;
			valueEditor.VisibleUnit = !isKnot;
			valueEditor.Value = value;
			valueEditor.Font = new Font(Get.SkinManager.RegularFontFamily, 10f);
			if (Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem == MeasurementSystem.Imperial)
			{
				valueEditor.FocusAndShowUnit();
			}
			else
			{
				valueEditor.Focus();
			}
			((Control)base.View).Invalidate();
		}
		/// <summary>
		/// 12 screen pixels become model units by dividing by the view scale; at scale 0.5 that is
		/// 24. A straight wall uses the midpoint of its outer end points. A curved wall uses the
		/// midpoint between its back arc's center and the arc's middle point. The label is then
		/// shifted against the wall normal by that offset.
		/// </summary>
		private Point2D GetWallLabelPoint(Wall wall)
		{
			double offset = 12.0 / base.View.GetScale();
			Point2D outerStartPoint;
			Point2D outerEndPoint;
			if (double.IsNaN(wall.Radius))
			{
				outerStartPoint = wall.OuterStartPoint;
				outerEndPoint = wall.OuterEndPoint;
			}
			else
			{
				Arc2D arc2D = (Arc2D)wall.BackFace.Shape;
				outerEndPoint = arc2D.Center;
				outerStartPoint = arc2D.GetCenterPointOnArc();
			}
			return Point2D.GetMiddlePoint(outerStartPoint, outerEndPoint) - wall.Normal * offset;
		}
		/// <summary>
		/// A non-empty value sets a straight wall's length, a curved wall's radius or a knot's
		/// angle. The editor is then removed, the tool updated and focus returned to the view. An
		/// empty value only closes the editor.
		/// </summary>
		private void OnValueEditorChanged(object sender, EventArgs e)
		{
			valueEditor = sender as NumericUpDownEx;
			if (!valueEditor.Empty)
			{
				double value = valueEditor.GetValue();
				if (((Control)valueEditor).Tag is Wall wall)
				{
					if (double.IsNaN(wall.Radius))
					{
						new global::ApertureCommands.ExtendWall(CommandsStrings.SET_WALL_LENGHT, wall, value, false).Invoke(true);
					}
					else
					{
						new global::ApertureCommands.WallRadiusCommand(CommandsStrings.SET_WALL_RADIUS, value, wall).Invoke(true);
					}
				}
				else if (((Control)valueEditor).Tag is WallKnot knot)
				{
					global::App.Apertures.WallEditor.SetKnotAngle(value, knot);
				}
				RemoveValueEditor();
				base.PerformUpdate();
				((Control)base.View).Focus();
			}
			else
			{
				RemoveValueEditor();
				((Control)base.View).Focus();
			}
		}
		/// <summary>
		/// Label shapes are refreshed only while no editor is open, so during editing, hit tests
		/// use the shapes drawn before the editor appeared.
		/// </summary>
		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			if (valueEditor == null)
			{
				LevelGraphic2D levelGraphic = (LevelGraphic2D)g;
				wallPropertyShapes = levelGraphic.DrawLevelProperties();
			}
		}
	}
}
