/*
 * Selects and edits apertures on a face view by working out what lies under the cursor. When an
 * operation ends, Alt cycles to another aperture under the unsnapped cursor through
 * FindApertureAt. If a dimension is being edited, an edit control opens for it. Otherwise
 * GetBackgroundObject resolves the hit, and an aperture hit is selected with an
 * ApertureSelectCommand. Text-box input either moves the current aperture or sets its width within
 * the constructor's limits. Almost every member reads CurrentFaceView.CurrentApertureOnFace, so
 * the view is expected to be a BaseFaceView.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ApertureTools
{
	public class ApertureSelectTool : SimpleSelectObjectTool
	{
		public ApertureSelectTool(PritezaToolManager toolManager) : base(toolManager)
		{
		}
		/// <summary>
		/// Null when the tool's view is not a BaseFaceView, because the cast uses "as".
		/// </summary>
		public BaseFaceView CurrentFaceView
		{
			get
			{
				return base.View as BaseFaceView;
			}
		}
		protected override void OnEndOperation()
		{
			if (base.ToolEventArgs.Alt)
			{
				// Alt is checked first, so it wins over dimension editing and plain selection; it
				// uses the original cursor position rather than CursorPosition.
				ApertureEditor2.SelectAperture(ApertureSelectTool.FindApertureAt(base.ToolEventArgs.OriginalCursorPosition), false);
			}
			else if (base.EditingDimension != null)
			{
                base.CreateEditControl(base.EditingDimension);
			}
			else
			{
				// Only an ApertureOnFace result leads to selection here; a dimension or a base
				// background object is ignored, and the Control flag is passed on to the command.
				object backgroundObject = this.GetBackgroundObject(base.ToolEventArgs.OriginalCursorPosition);
				if (backgroundObject is ApertureOnFace)
				{
                    new global::ApertureCommands.ApertureSelectCommand("!", ((ApertureOnFace)backgroundObject).Aperture, base.ToolEventArgs.Control).Invoke(true);
				}
			}
			base.OnEndOperation();
		}
		/// <summary>
		/// Editing can start only inside the outline of the current aperture; with no current
		/// aperture the answer is false.
		/// </summary>
		public override bool IsReadyForStartEdit(Point2D p)
		{
			ApertureOnFace currentApertureOnFace = this.CurrentFaceView.CurrentApertureOnFace;
			if (currentApertureOnFace == null)
			{
				return false;
			}
			return currentApertureOnFace.ShapeOnPlane.Contains(p);
		}
		/// <summary>
		/// Gives click-through cycling between overlapping apertures. Say A, B and C all contain
		/// the point, in list order, and C is current: nothing after C contains it, so the fallback
		/// loop returns A. If A is current, B is returned. With no current aperture, or none
		/// containing the point, the first containing aperture is returned; null if there is none.
		/// </summary>
		private static Aperture FindApertureAt(Point2D point)
		{
			ConstructionFace curFace = Priteza.Framework.Get.CurRoom.CurrentVisibleFace;
			Aperture curAperture = Priteza.Framework.Get.CurAperture;
			var aperturesOnFace = ApertureOnFace.GetAperturesOnFace(curFace, true, (ConstructionFace)null);
			if (curAperture != null)
			{
				using (IEnumerator<ApertureOnFace> enumerator = aperturesOnFace.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ApertureOnFace current = enumerator.Current;
						if (current.Aperture == curAperture)
						{
							// The search starts just after the current aperture, so repeated
							// Alt-clicks step forward through the list.
							int index = aperturesOnFace.IndexOf(current) + 1;
							while (index < aperturesOnFace.Count)
							{
								if (aperturesOnFace[index].ShapeOnPlane.Contains(point))
								{
									return aperturesOnFace[index].Aperture;
								}
								index++;
							}
						}
					}
				}
			}
			// Fallback that wraps around to the first aperture containing the point.
			using (IEnumerator<ApertureOnFace> enumerator = aperturesOnFace.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ApertureOnFace apertureOnFace = enumerator.Current;
					if (apertureOnFace.ShapeOnPlane.Contains(point))
					{
						return apertureOnFace.Aperture;
					}
				}
			}
			return null;
		}
		public override bool IsSelectedObjectInPoint(Point2D p)
		{
			ApertureOnFace currentApertureOnFace = this.CurrentFaceView.CurrentApertureOnFace;
			if (currentApertureOnFace == null)
			{
				return false;
			}
			return currentApertureOnFace.ShapeOnPlane.Contains(p);
		}
		/// <summary>
		/// Priority order is: a dimension of the current aperture, then any aperture outline, then
		/// a window sill mural, then the base result.
		/// </summary>
		protected override object GetBackgroundObject(Point2D p)
		{
			// The cursor is reset to default on every probe, before any hit test.
			base.SetCursor(Cursors.Default);
			ApertureOnFace currentApertureOnFace = this.CurrentFaceView.CurrentApertureOnFace;
			if (currentApertureOnFace != null)
			{
				// Distance dimensions are built on first use, so GetDimensionWithMouse has
				// something to test against.
				if (currentApertureOnFace.Aperture.Dimensions == null)
				{
                    Priteza.Framework.DraftElements.AssociatedModeShells.DimensionsBuilder.UpdateDistanceDimensionsOnFace(currentApertureOnFace, this.CurrentFaceView.Face, this.CurrentFaceView.RoomObjectsOnFace, this.CurrentFaceView.MuralsOnFace, this.CurrentFaceView.AperturesOnFace);
				}
				SimpleDimension simpleDimension = base.GetDimensionWithMouse(currentApertureOnFace.Aperture.Dimensions, p);
				if (simpleDimension != null)
				{
					return simpleDimension;
				}
			}
			foreach (ApertureOnFace current in this.CurrentFaceView.AperturesOnFace)
			{
				if (current.ShapeOnPlane.Contains(p))
				{
					return current;
				}
			}
			// For a sill, only the mural's own shape is tested, and the first aperture on the face
			// that IsSillOfAperture matches is returned.
			foreach (MuralOnFace muralOnFace in this.CurrentFaceView.MuralsOnFace)
			{
				WindowSillMural windowSillMural = muralOnFace.Mural as WindowSillMural;
				if (windowSillMural != null && muralOnFace.ShapeOnPlane.Contains(p))
				{
					using (IEnumerator<ApertureOnFace> enumerator2 = this.CurrentFaceView.AperturesOnFace.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							ApertureOnFace apertureOnFace = enumerator2.Current;
							if (ApertureEditor2.IsSillOfAperture(windowSillMural, apertureOnFace.Aperture))
							{
								return apertureOnFace;
							}
						}
					}
				}
			}
			return base.GetBackgroundObject(p);
		}
		protected override void SetNewDistanceFromTextBox(Vector3D shift)
		{
			// A NaN shift means the typed input was unusable, so nothing moves.
			if (Vector3D.IsNaN(shift))
			{
				return;
			}
			Vector2D vector2D = new Vector2D(shift.X, shift.Y);
			ApertureOnFace currentApertureOnFace = this.CurrentFaceView.CurrentApertureOnFace;
			// A negative dot product means the aperture's X axis runs opposite to the face plane's
			// X axis, so the horizontal shift is mirrored. For example, a shift of (100, 50)
			// becomes a move of (-100, 50). Z is always dropped.
			if (currentApertureOnFace.Aperture.BasePlane.OrtX * ((PlaneSurface)this.CurrentFaceView.Face.Surface).GlobalPlane.OrtX < 0.0)
			{
				vector2D = new Vector2D(-shift.X, shift.Y);
			}
			ApertureEditor2.MoveAperture(currentApertureOnFace.Aperture, vector2D.X, vector2D.Y);
		}

        /// <summary>
        /// Only width input is applied; any other measurement type is ignored.
        /// </summary>
        protected override void SetObjectSizeFromTextBox(double size, SimpleDimension.MeasurementTypes sizeType)
        {
            ApertureOnFace currentApertureOnFace = this.CurrentFaceView.CurrentApertureOnFace;
            if (currentApertureOnFace == null)
            {
                return;
            }

            if (sizeType == SimpleDimension.MeasurementTypes.Width)
            {
                // The size is clamped to the constructor limits: with min 400 and max 2000, a
                // typed 300 becomes 400 and 2500 becomes 2000, and the max is checked only when
                // the size is not below the min.
                double minWidth = (double)ApertureConstructor.GetMinWidth(currentApertureOnFace.Aperture);
                if (size < minWidth)
                {
                    size = minWidth;
                }
                else
                {
                    double maxWidth = (double)ApertureConstructor.GetMaxWidth(currentApertureOnFace.Aperture);
                    if (size > maxWidth)
                    {
                        size = maxWidth;
                    }
                }
                ApertureEditor2.SetApertureWidth(size);
            }
        }
    }
}
