/*
 * Places a new label in the view, taking it from the clipboard, from the library symbol selector,
 * or from a rectangle the user drags. On activation a copy of the clipboard or library label is
 * kept, with its text bounds divided by the view's inner graphics scale. While that label is held,
 * mouse moves are swallowed and Draw centres it on the cursor; otherwise the base tool tracks a
 * rectangle that is outlined in blue. When the operation ends, the held label's properties or the
 * tracked rectangle are passed to DraftElementManager.CreateLabel. If the labels drawing layer can
 * be changed but is switched off, a message box tells the user how to see the new label.
 */
using System;
using Drawing = System.Drawing;

using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.Output;
using Priteza.Framework.Clipboard;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Create
{
	/// <summary>
	/// Tool for create new <c>Label</c>.
	/// </summary>
	public class CreateLabelTool : BaseCreateDraftElementTool
	{
		#region Initialization

		/// <summary>
		/// Backing field for LabelFromClipboard, which holds labels from either source; it is
		/// cleared in OnDeactivate.
		/// </summary>
		private Label label;

		public CreateLabelTool(PritezaToolManager manager)
			: base(manager, false)
		{

		}
		#endregion Initialization

		#region Properties

		/// <summary>
		/// Gets or sets label from clipboard.
		/// </summary>
		/// <remarks>
		/// Gets <c>null</c> if not contains <c>Label</c> in clipboard.
		/// </remarks>
		protected Label LabelFromClipboard
		{
			get { return this.label; }
			private set { this.label = value; }
		}
		#endregion Properties

		#region Overridings

		protected override void OnActivate()
		{
			base.OnActivate();

			// Other creation types leave the field as it was, so a later OnEndOperation falls back
			// to the dragged rectangle when it is null.
			if (this.CreateType == CreateDraftElementTypes.FromClipboard)
			{
				this.LabelFromClipboard = this.CreateFromClipboard();
			}
			else if (this.CreateType == CreateDraftElementTypes.FromLibrary)
			{
				this.LabelFromClipboard = this.CreateFromLibrary();
			}

			// A NaN cursor makes Draw return early, so nothing is previewed until the first mouse
			// move.
			Manager.SetCursorPosition(Point2D.NaN);
		}

		private Label CreateFromClipboard()
		{
			IClipboardData data = Clipboard.Clipboard.GetDataReference();
			// A missing clipboard object is an error, but a non-label object just yields null.
			if (data == null) { throw new InvalidOperationException("data == null"); }

			Label l = data.Object as Label;
			if (l != null)
			{
				// The clipboard label is copied before its bounds are scaled, so the clipboard's own
				// label keeps its size.
				l = (Label)l.Copy(null);
				// Dividing by the inner graphics scale turns the stored size into view units; with
				// scale 2, a 100 by 40 label becomes 50 by 20.
				l.TextBounds.Width /= this.View.InnerGraphicsScale;
				l.TextBounds.Height /= this.View.InnerGraphicsScale;
			}
			return l;
		}

		private Label CreateFromLibrary()
		{
			// get symbol from selector:
			Label l = Get.OutputSymbolSelector.CurrentSymbol as Label;
			if (l != null)
			{
				// The selector's symbol is copied so that Draw, which moves the label, never
				// changes the library's own symbol.
				l = (Label)l.Copy(null);
				l.TextBounds.Width /= this.View.InnerGraphicsScale;
				l.TextBounds.Height /= this.View.InnerGraphicsScale;
			}
			return l;
		}

		protected override void OnEndOperation()
		{
			base.OnEndOperation();

			Boolean atLeastOneElementCreated = false;

			if (this.LabelFromClipboard != null)
			{
				// Font data and hatch properties are cloned so the new label does not share them
				// with the held copy, which Draw keeps moving.
				DraftElementManager.CreateLabel(LabelFromClipboard.TextBounds, LabelFromClipboard.Text, LabelFromClipboard.FontData.Clone(), LabelFromClipboard.Angle, LabelFromClipboard.FrameColor, LabelFromClipboard.Hatch, LabelFromClipboard.HatchProperties.Copy());
				atLeastOneElementCreated = true;
			}
			else
			{
				// A rectangle is enlarged only when both sides are under this step: a 12 by 3 drag
				// is kept, but a 5 by 3 drag is enlarged.
				Double MinStep = 10;
				Rectangle2D bounds = this.GetCurrentPlace();
				if (bounds != null)
				{
					// creating in mouse move label with zero size have bug
					if (bounds.Width < MinStep && bounds.Height < MinStep)
					{
						// Default size in view units; at scale 2 it becomes 16 by 5.
						bounds.Width = 32 / View.InnerGraphicsScale;
						bounds.Height = 10 / View.InnerGraphicsScale;
					}

					if (this.LabelCanbeBeCreatedHere(bounds))
					{
						DraftElementManager.CreateLabel(bounds);
						atLeastOneElementCreated = true;
					}
				}
			}

			// clearring cursor position
			this.Manager.SetCursorPosition(Point2D.NaN);
			this.View.Invalidate();

			if (atLeastOneElementCreated)
			{
				// The warning is shown only if at least one label was created and the user is able
				// to switch the layer on.
				if (this.View.ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.LabelsAndSymbols))
				{
					if (!this.View.ActiveDrawingLayers.IsEnabled(Priteza.Datamodel.Output.DrawingLayersTypes.LabelsAndSymbols))
					{
						PritezaMessageBox.Show(String.Format(FrameworkStrings.TO_SEE_LABELS_AND_SYMBOLS_CHECK_IN, FrameworkStrings.LABELS_AND_SYMBOLS, FrameworkStrings.DRAWING_LAYERS));
					}
				}
			}
		}

		/// <summary>
		/// Проверяет, что в результате создания подписи она будет видна
		/// </summary>
		private Boolean LabelCanbeBeCreatedHere(Rectangle2D bounds)
		{
			Rectangle2D translated;
			Point2D p1, p2;

			// The check applies only to an output plan with remote draft elements; every other
			// case is accepted.
			if (Get.UIManager.WorkMode == WorkModes.OutputPlan && Priteza.Framework.DraftElements.DraftElementManager.Mode == DraftElementsMode.Remote)
			{
				if (BaseDraftElementTool.Transformation.IsIdentity)
				{
					// по идее, такого не должно быть, но вдруг
					return true;
				}

				using (var transformation = BaseDraftElementTool.Transformation.Clone())
				{
					Priteza.Geom2D.Shapes.AffineTransform t = new Priteza.Geom2D.Shapes.AffineTransform(transformation);
					// The bounds are mapped through the tool transformation, and the corners of
					// their box are converted to view positions by TransformCursorPosition.
					translated = t.CreateTransformedShape(bounds).GetBounds();
					p1 = this.View.TransformCursorPosition(new Point2D(translated.MinX, translated.MinY));
					p2 = this.View.TransformCursorPosition(new Point2D(translated.MaxX, translated.MaxY));
					// The label is accepted if any part of the converted rectangle lies inside the
					// view's available area.
					return this.View.GetAvailableArea().Intersects(new Rectangle2D(p1, p2));
				}
			}
			else
			{
				return true;
			}
		}

		protected override void OnDeactivate()
		{
			// The field is cleared before the base deactivation, so the next activation starts
			// with no held label.
			this.label = null;
			base.OnDeactivate();
		}

		protected override Boolean OnMouseMove()
		{
			// Returning true without calling the base stops rectangle tracking while a held label
			// follows the cursor.
			if (this.LabelFromClipboard != null)
			{
				return true;
			}
			else
			{
				return base.OnMouseMove();
			}
		}

		protected override void Draw(PritezaGraphic2D g)
		{
			base.Draw(g);

			ToolEventArgs t = this.ToolEventArgs;
			Point2D p = t.CursorPosition;
			if (p.IsNaN()) { return; }

			if (this.LabelFromClipboard != null)
			{
				t = this.ToolEventArgs;
				p = t.CursorPosition;
				// The label is positioned so its centre falls on the cursor: with the cursor at
				// (100, 50) and a 40 by 20 label, Location becomes (80, 40).
				this.LabelFromClipboard.Location = new Point2D(p.X - LabelFromClipboard.TextBounds.Width / 2, p.Y - LabelFromClipboard.TextBounds.Height / 2);
				g.DrawLabel(LabelFromClipboard, false, true, false);
			}
			else
			{
				Rectangle2D bounds = this.GetCurrentPlace();
				if (bounds != null)
				{
					g.DrawShape(bounds, Drawing.Pens.Blue, null);
				}
			}
		}
		#endregion Overridings

		#region Extended

		/// <summary>
		/// Gets bounds for create <c>Label</c>.
		/// </summary>
		/// <remarks>
		/// Gets <c>null</c> if it is not possible to determine such bounds.
		/// </remarks>
		/// <returns>Bounds for create <c>Label</c>.</returns>
		public override Rectangle2D GetDrawingBounds()
		{
			// A held label has no drag bounds, so no drawing bounds are reported.
			if (this.LabelFromClipboard != null) { return null; }

			Rectangle2D result = this.View.GetAvailableArea();
			if (Priteza.Framework.DraftElements.DraftElementManager.Mode == DraftElementsMode.Local)
			{
				return result;
			}
			else
			{
				if (Get.UIManager.WorkMode != WorkModes.OutputPlan)
				{
					return result;
				}
				else
				{
					if (this.View.IsInvertedCoordSystem)
					{
						Rectangle2D cm = this.View.MercenaryArea;
						// The Y position is recomputed inside the inverted coordinate system: with
						// area height 1000, area Y -100, result height 200 and Y 50, the new Y is
						// 1000 - 200 - 200 - 50 - 1 = 549.
						result.Y = cm.Height - 2 * Math.Abs(cm.Y) - result.Height - result.Y - 1;
					}
					return result;
				}
			}
		}
		#endregion
	}
}
