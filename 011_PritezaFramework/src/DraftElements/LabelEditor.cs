/*
 * Edits a label's text in place by laying a borderless multiline TextBox over it inside a view and
 * handing that box to a ControlEditor. Edit maps the label's model bounds to pixels, styles the
 * box and starts editing. Apply maps the box's pixel bounds back to model space and passes text
 * and bounds to DraftElementManager.EditLabel. A view scale change hides the box and stores its
 * bounds, and the Application.Idle handler reopens it at the new scale. Leaving the box, or a
 * change of current draft element, commits the edit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Priteza.Framework.UI.ControlEditor;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Common;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Diagnostics;
using View = Priteza.Framework.UI.View;

namespace Priteza.Framework.DraftElements
{
	public class LabelEditor : IDisposable
	{
		private TextBox textBox;
		/// <summary>
		/// Single shared editor, created on first access to Instance.
		/// </summary>
		private static LabelEditor instance;
		private View view;
		private Priteza.Datamodel.DraftElements.Labels.Label label;
		private const double offset = 0.0;
		private Font currentFont;

		private ControlEditor controlEditor = new ControlEditor();

		private TextBox TextBox
		{
			get
			{
				return textBox;
			}
		}

		private ControlEditor ControlEditor
		{
			get
			{
				return controlEditor;
			}
		}

		public static LabelEditor Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LabelEditor();
				}
				return instance;
			}
		}

		private LabelEditor()
		{
			textBox = new TextBox();
			TextBox.Multiline = true;
			TextBox.BorderStyle = BorderStyle.None;

			textBox.Leave += new EventHandler(TextBox_Leave);
			Application.Idle += new EventHandler(OnApplication_Idle);
			ControlEditor.Move += new EventHandler(ControlEditor_Move);
		}

		/// <summary>
		/// The setter moves the BeforeScaleChanged subscription from the old view to the new one,
		/// so only the view being edited can hide the box.
		/// </summary>
		protected View View
		{
			get
			{
				return view;
			}
			set
			{
				if (view != null)
				{
					view.BeforeScaleChanged -= new BeforScaleHandler(viewSite_BeforeScaleChanged);
				}

				view = value;

				if (view != null)
				{
					view.BeforeScaleChanged += new BeforScaleHandler(viewSite_BeforeScaleChanged);
				}
			}
		}

		protected Priteza.Datamodel.DraftElements.Labels.Label Label
		{
			get
			{
				return label;
			}
			// The setter also publishes the label as DraftElementManager.CurrentEditedLabel;
			// assigning null clears it.
			set
			{
				label = value;
				DraftElementManager.CurrentEditedLabel = value;
			}
		}

		public void Edit(View view, Priteza.Datamodel.DraftElements.Labels.Label label)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}
			if (label == null)
			{
				throw new ArgumentNullException("label");
			}
			View = view;
			Label = label;

			TextBox.Text = string.Empty;
			TextBox.Text = label.Text;
			TextBox.ForeColor = label.FontData.Color;

			// Maps label alignment to TextBox alignment: Center to Center, Far to Right, anything
			// else to Left.
			if (label.HorizontalAlignment == StringAlignment.Center)
			{
				TextBox.TextAlign = HorizontalAlignment.Center;
			}
			else if (label.HorizontalAlignment == StringAlignment.Far)
			{
				TextBox.TextAlign = HorizontalAlignment.Right;
			}
			else
			{
				TextBox.TextAlign = HorizontalAlignment.Left;
			}

			TextBox.ReadOnly = label.ReadOnly;
			Color color = label.FontData.BackgroundColor;
			// A WinForms TextBox does not accept a transparent back colour, so a translucent
			// background is rebuilt from its RGB at full opacity; ARGB (128, 255, 255, 0) becomes
			// opaque yellow.
			if (color.A != 255)
			{
				color = Color.FromArgb(label.FontData.BackgroundColor.R, label.FontData.BackgroundColor.G, label.FontData.BackgroundColor.B);
			}

			ApplyFont();
			SetTextBoxBounds(Label.TextBounds);
			TextBox.BackColor = color;
			TextBox.ForeColor = Label.FontData.Color;

			ControlEditor.Edit(TextBox, view);

			TextBox.Show();
			TextBox.Focus();
			// From here on, any change of the current draft element commits the edit through
			// DraftElements_CurrentChange; Apply removes this subscription.
			Get.Document.DraftElements.SubscribeOnCurrentChange(new CurrentObjectChangeHandler(DraftElements_CurrentChange));
		}

		/// <summary>
		/// Returns at once unless a view is set and the ControlEditor is editing, so a second call
		/// after a commit does nothing.
		/// </summary>
		public void Apply()
		{
			if (View == null)
			{
				return;
			}
			if (!ControlEditor.IsEditing)
			{
				return;
			}

			View editView = View;
			// View is cleared before the box is removed. Handlers that run meanwhile, such as
			// TextBox_Leave and DraftElements_CurrentChange, then see no view and return instead
			// of applying again. Clearing it also drops the scale subscription.
			View = null;

			editView.SuspendLayout();

			ControlEditor.Apply();
			editView.Controls.Remove(TextBox);

			editView.ResumeLayout();

			Rectangle2D newBounds = GetTextBoxBounds(editView);

			DraftElementManager.EditLabel(Label, TextBox.Text, newBounds);
			Label = null;
			editView.Resize();

			Get.Document.DraftElements.IgnoreOnCurrentChange(new CurrentObjectChangeHandler(DraftElements_CurrentChange));
		}

		/// <summary>
		/// Keeps the box's pixel position inside the view's client area, then converts it to model
		/// space. On a right or bottom overflow it pulls back by the larger scroll value, at least
		/// 2 pixels. For example, with client Right 800, box X 700, width 150 and both scrolls 0, x
		/// becomes 800 - 150 - 2 = 648.
		/// </summary>
		private Rectangle2D CalculateBoundsOnEditorHided(View view)
		{
			int x = TextBox.Bounds.X;
			int y = TextBox.Bounds.Y;

			int scroll = Math.Max(view.VerticalScroll.Value, view.HorizontalScroll.Value);

			if (view.ClientRectangle.Left > TextBox.Bounds.X)
			{
				x = view.ClientRectangle.Left;
			}

			if (view.ClientRectangle.Top > TextBox.Bounds.Y)
			{
				y = view.ClientRectangle.Top;
			}

			if (view.ClientRectangle.Right < TextBox.Bounds.X + TextBox.Bounds.Width)
			{
				x = view.ClientRectangle.Right - TextBox.Width - Math.Max(scroll, 2);
			}

			if (view.ClientRectangle.Bottom < TextBox.Bounds.Y + TextBox.Bounds.Height)
			{
				y = view.ClientRectangle.Bottom - TextBox.Height - Math.Max(scroll, 2);
			}

			Rectangle2D bounds = view.Transform(new RectangleF(x, y, TextBox.Bounds.Width, TextBox.Bounds.Height));
			bounds.Width -= offset;
			bounds.Height -= offset;
			return bounds;
		}

		/// <summary>
		/// With a non-identity tool transformation, the box corners go back through its inverse. In
		/// an inverted coordinate system the rectangle then moves down by its height, so the origin
		/// sits at the other corner. Otherwise the view's own transform is used.
		/// </summary>
		private Rectangle2D GetTextBoxBounds(View view)
		{
			Rectangle2D bounds = new Rectangle2D(TextBox.Bounds.X, TextBox.Bounds.Y, TextBox.Bounds.Width, TextBox.Bounds.Height);
			System.Drawing.Drawing2D.Matrix transform = BaseDraftElementTool.Transformation;

			if (transform != null && !transform.IsIdentity)
			{
				Point2D minPoint = new Point2D(bounds.X, bounds.Y);
				Point2D maxPoint = new Point2D(bounds.X + bounds.Width, bounds.Y + bounds.Height);

				System.Drawing.Drawing2D.Matrix tr = transform.Clone();
				tr.Invert();
				PointF[] points = new PointF[] { new PointF((float)minPoint.X, (float)minPoint.Y), new PointF((float)maxPoint.X, (float)maxPoint.Y) };
				tr.TransformPoints(points);
				bounds = new Rectangle2D(points[0].X, points[0].Y, Math.Abs(points[1].X - points[0].X), Math.Abs(points[1].Y - points[0].Y));
				if (view.IsInvertedCoordSystem)
				{
					bounds.Translate(0, -bounds.Height);
				}
			}
			else
			{
				bounds = view.Transform(TextBox.Bounds);
			}
			bounds.Width -= offset;
			bounds.Height -= offset;

			return bounds;
		}

		/// <summary>
		/// Reverse of GetTextBoxBounds: in an inverted view it shifts the rectangle up by its
		/// height, then applies the tool transformation forward. Results are rounded to whole
		/// pixels.
		/// </summary>
		public void SetTextBoxBounds(Rectangle2D bounds)
		{
			RectangleF pixelBounds = View.Transform(bounds);

			if (BaseDraftElementTool.Transformation != null && !BaseDraftElementTool.Transformation.IsIdentity)
			{
				Rectangle2D modifiedBounds = new Rectangle2D(bounds.X, bounds.Y, bounds.Width, bounds.Height);

				if (View.IsInvertedCoordSystem)
				{
					modifiedBounds.Translate(0, bounds.Height);
				}

				System.Drawing.Drawing2D.Matrix tr = BaseDraftElementTool.Transformation.Clone();
				PointF minPoint = new PointF((float)modifiedBounds.X, (float)modifiedBounds.Y);
				PointF maxPoint = new PointF((float)(modifiedBounds.X + modifiedBounds.Width), (float)(modifiedBounds.Y + bounds.Height));
				PointF[] points = new PointF[] { minPoint, maxPoint };
				tr.TransformPoints(points);
				pixelBounds = (RectangleF)new Rectangle2D(points[0].X, points[0].Y, Math.Abs(points[1].X - points[0].X), Math.Abs(points[1].Y - points[0].Y));
			}

			int x = (int)Math.Round(pixelBounds.X);
			int y = (int)Math.Round(pixelBounds.Y);
			int width = (int)Math.Round(pixelBounds.Width + offset);
			int height = (int)Math.Round(pixelBounds.Height + offset);

			TextBox.SetBounds(x, y, width, height);
		}

		/// <summary>
		/// Unlike SetTextBoxBounds, this ignores the tool transformation and uses only the view
		/// transform.
		/// </summary>
		public void UpdatePosition(Rectangle2D bounds)
		{
			RectangleF pixelBounds = View.Transform(bounds);
			int x = (int)Math.Round(pixelBounds.X);
			int y = (int)Math.Round(pixelBounds.Y);
			int width = (int)Math.Round(pixelBounds.Width + offset);
			int height = (int)Math.Round(pixelBounds.Height + offset);
			TextBox.SetBounds(x, y, width, height);
		}

		private void TextBox_Leave(object sender, EventArgs e)
		{
			if (View == null)
			{
				return;
			}
			// During a scale change the box is hidden on purpose, and that must not end the edit.
			if (PendingUpdrawAtFirst)
			{
				return;
			}

			Point viewPoint = View.PointToClient(Control.MousePosition);
			// Focus moving while the mouse is inside the ControlEditor's area keeps editing by
			// returning focus to the box.
			if (ControlEditor.GetBounds().Contains(viewPoint))
			{
				TextBox.Focus();
				return;
			}
			View.ToolManager.CancelEditMode(true);
			Apply();
		}

		private void ApplyFont()
		{
			if (Label != null)
			{
				if (currentFont != null)
				{
					currentFont.Dispose();
				}

				double scale = View.GetScale();
				// Font height in millimetres is the label size times the view scale times this
				// constant over the horizontal DPI. With size 10, scale 2 and 96 DPI that gives 10
				// × 2 × 9.5489 / 96 ≈ 1.99 mm.
				double heightCoef = 9.548872180451127 / TextBox.CreateGraphics().DpiX;
				TextBox.Font = currentFont = new Font(Label.FontData.Name, (float)(Label.FontData.Size * scale * heightCoef), Label.FontData.Style, GraphicsUnit.Millimeter);
			}
		}

		/// <summary>
		/// Set when the view's scale is about to change, and cleared by the Idle handler once the
		/// box is shown again.
		/// </summary>
		private bool PendingUpdrawAtFirst { get; set; }

		/// <summary>
		/// Commits the ControlEditor state, records in model coordinates where the box should
		/// reappear, and hides the box until the Idle handler runs.
		/// </summary>
		private void viewSite_BeforeScaleChanged(double scale)
		{
			PendingUpdrawAtFirst = true;
			if (ControlEditor.IsEditing)
			{
				ControlEditor.Apply();
				pendingBounds = CalculateBoundsOnEditorHided(View);
				TextBox.Hide();
			}
		}

		/// <summary>
		/// Model-space bounds taken before the scale change and read back by UpdatePosition in the
		/// Idle handler.
		/// </summary>
		private Rectangle2D pendingBounds { get; set; }

		private void OnApplication_Idle(object sender, EventArgs e)
		{
			if (View == null)
			{
				return;
			}
			if (PendingUpdrawAtFirst)
			{
				try
				{
					// While the ControlEditor is still editing, the re-show waits for a later idle
					// pass.
					if (ControlEditor.IsEditing)
					{
						return;
					}

					PendingUpdrawAtFirst = false;
					ApplyFont();
					UpdatePosition(pendingBounds);
					TextBox.Show();
					ControlEditor.Edit(TextBox, View);
				}
				catch (Exception exc)
				{
					ErrorManager.Report("LabelEditor::OnApplication_Idle",
						"Error on update position",
						exc, string.Empty, true);
				}
			}
		}

		private void DraftElements_CurrentChange(object sender, object args)
		{
			if (View == null)
			{
				return;
			}
			if (controlEditor.IsEditing)
			{
				Apply();
			}
		}

		/// <summary>
		/// Forces a full view redraw whenever the edited control moves.
		/// </summary>
		private void ControlEditor_Move(object sender, EventArgs e)
		{
			if (View != null)
			{
				View.HardInvalidate();
			}
		}

		public void Dispose()
		{
			textBox.Leave -= new EventHandler(TextBox_Leave);
			textBox.Dispose();
		}
	}
}
