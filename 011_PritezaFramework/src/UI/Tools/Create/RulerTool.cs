/*
 * A measuring ruler built on the dimension drawing tool, which shows a dimension while the mouse
 * is held down but never creates one. It runs in continual mode and cannot be activated in output
 * mode when there is no current room. A context menu item turns snapping on and off. With Shift
 * held, ortho mode is on: GetOrthoPoint moves a point onto the nearest snap line through the start
 * point, and DrawDirectionLineOrts draws those lines as guides. UpdateSnapDirections must run
 * before either of these, since snapDirections starts out null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Draw = System.Drawing.Drawing2D;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Create {
	public class RulerTool : DrawDimensionTool {
		public RulerTool(PritezaToolManager manager)
			: base(manager) {
		}

		#region Инициализация
		/// <summary>
		/// The X and Y axes, followed by any extra directions a subclass returns from
		/// GetAdditionalSnapDirections.
		/// </summary>
		private List<Vector2D> snapDirections;
		private ToolStripItem[] menuItems;
		private ToolStripMenuItem autoSnapMenuItem;
		/// <summary>
		/// Snapping starts on; EnableSnaping and the menu item's check mark both read this flag.
		/// </summary>
		private bool autoSnap = true;

		/// <summary>
		/// Checked menu item that switches snapping of the ruler points on and off.
		/// </summary>
		protected ToolStripMenuItem AutoSnapMenuItem {
			get {
				// The item is built lazily and reused, so its click handler flips the flag and
				// keeps the check mark in step.
				if (this.autoSnapMenuItem == null) {
					this.autoSnapMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.SNAP, null, (sender, e) => {
						this.autoSnap = !this.autoSnap;
						this.autoSnapMenuItem.Checked = this.autoSnap;
					});
					this.autoSnapMenuItem.Name = "m_menuItemAutoSnap";
					this.autoSnapMenuItem.AccessibleDescription = "RulerTool";
					this.autoSnapMenuItem.Checked = this.autoSnap;
				}
				return this.autoSnapMenuItem;
			}
		}

		public override bool EnableSnaping {
			get { return this.autoSnap; }
		}
		#endregion

		#region Свойства
		/// <summary>
		/// Режим работы инструмента - "однократный" / "непрерывный"
		/// </summary>
		public override ToolModes Mode {
			// Continual mode keeps the tool active after each measurement.
			get { return ToolModes.Continual; }
		}

		/// <summary>
		/// Флаг, указывающий, что инструмент может быть активирован
		/// </summary>
		public override Boolean CanActivate {
			get {
				// запрет на переключение в маскировке
				if (PritezaView.OutputMode && Get.CurRoom == null) {
					return false;
				}
				return true;
			}
		}
		#endregion

		#region События
		protected override void OnStartOperation() {
			base.OnStartOperation();
			// параметры
			this.FutureDimension.Shift = 0;
			this.FutureDimension.FontData.Name = "Arial";
			this.FutureDimension.FontData.Size = Get.PritezaSettings.CurrentUserSettings.RulerFontSize;
		}
		#endregion

		#region Перегрузка
		protected override Boolean IsDrawing {
			// The dimension is drawn only while an operation is running.
			get { return this.Execution; }
		}
		protected override void UpdateDimensionProperties() { }
		protected override Boolean CreateDimension() {
			// Returning false means no dimension element is ever added; the ruler only shows a
			// measurement.
			return false;
		}
		#endregion

		#region Доступ к параметрам методов "Измерение" и "Длина контура"
		protected override Boolean EnableDrawDimensionKnot {
			get { return false; }
		}
		protected override Boolean EnableScaleDimensionLabel {
			get { return false; }
		}
		#endregion

		#region Перегрузка методов DrawDimensionTool
		protected override Boolean OrthoMode {
			// Ortho mode follows the Shift key from the latest tool event.
			get { return this.ToolEventArgs.Shift; }
		}

		public override void OnUpdateView() {
			// The dimension being drawn is dropped when the view updates.
			this.FutureDimension = null;
		}
		#endregion Перегрузка методов DrawDimensionTool

		#region Привязка к осям
		protected void UpdateSnapDirections() {
			var list = new List<Vector2D> { Vector2D.OrtX, Vector2D.OrtY };
			list.AddRange(GetAdditionalSnapDirections());
			snapDirections = list;
		}

		protected Point2D GetOrthoPoint(Point2D current) {
			var distSq = Double.MaxValue;
			Line2D line = null;
			// snapDirections must have been filled by UpdateSnapDirections, or this loop
			// dereferences null.
			for (var i = 0; i < snapDirections.Count; ++i) {
				var l = new Line2D(this.FutureDimension.StartPoint, this.FutureDimension.StartPoint + snapDirections[i]);
				// Squared distances are compared; for start (0,0), directions along X and Y, and a
				// cursor at (10,3), X gives 9 and Y gives 100, so the point snaps to (10,0).
				var d = l.PtLineDistSq(current);
				if (d < distSq) {
					line = l;
					distSq = d;
				}
			}
			// line stays null only when no direction gives a distance below Double.MaxValue, for
			// example an empty list, and the cursor point is then returned unchanged.
			if (line != null)
				return line.GetProjection(current);

			return current;
		}

		/// <summary>
		/// Hook for subclasses to add snap directions after the two axes.
		/// </summary>
		protected virtual List<Vector2D> GetAdditionalSnapDirections() {
			return new List<Vector2D>();
		}
		#endregion

		protected override ToolStripItem[] GetMenuItems() {
			// The menu array is built once and then reused on every call.
			if (this.menuItems == null) {
				var result = new List<ToolStripItem>();
				ToolStripMenuItem smi;

				smi = this.AutoSnapMenuItem;
				result.Add(smi);

				this.menuItems = result.ToArray();
			}
			return this.menuItems;
		}

		protected void DrawDirectionLineOrts(PritezaGraphic2D g, Boolean drawLine) {
			// Guides are drawn only in ortho mode, and only once snap directions and a dimension
			// both exist.
			if (OrthoMode && snapDirections != null && FutureDimension != null) {
				var mainPen = new Pen(Color.FromArgb(240, Color.DimGray));
				mainPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				mainPen.DashPattern = new[] { 6f, 3f };
				try {
					Pen additionalPen = null;
					// The lighter dashed pen is needed only when there are directions beyond the
					// two axes.
					if (snapDirections.Count > 2) {
						additionalPen = new Pen(Color.FromArgb(150, Color.Gray));
						additionalPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						additionalPen.DashPattern = new[] { 4f, 1f };
					}
					for (var i = 0; i < snapDirections.Count; ++i) {
						// The first two entries are the axes and use the main pen, while the extra
						// directions use the lighter one.
						var pen = i < 2 ? mainPen : additionalPen;
						// Scaling by 5000 stretches each guide far past the start point on both
						// sides.
						var dir = snapDirections[i] * 5000;
						g.DrawLine(pen, this.FutureDimension.StartPoint - dir, this.FutureDimension.StartPoint + dir);
					}
					if (additionalPen != null)
						additionalPen.Dispose();

					var end = ToolEventArgs.CursorPosition;
					// The end segment and the dimension are drawn only when drawLine is true and
					// the cursor is not NaN.
					if (!end.IsNaN() & drawLine) {
						g.DrawLine(mainPen, this.FutureDimension.EndPoint, end);
						g.DrawDimension(this.FutureDimension, true, false, false, EnableScaleDimensionLabel, 0d);
					}
				}
				finally {
					// The main pen is disposed in finally, so it is released even if drawing
					// throws.
					if (mainPen != null)
						mainPen.Dispose();
				}
			}
		}
	}
}
