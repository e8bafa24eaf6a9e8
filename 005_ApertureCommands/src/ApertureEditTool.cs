/*
 * Handles clicks on a plan that target apertures. A click is hit-tested against apertures, window
 * sill murals, faces and the current aperture's dimensions. The result goes to an aperture
 * selection command, face selection or a dimension editor. Alt-clicks cycle through apertures that
 * overlap under the cursor. Values typed into the dimension boxes move or resize the current
 * aperture through ApertureUtilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class ApertureEditTool : FaceSelectTool
    {
        public ApertureEditTool(ToolManager toolManager) : base(toolManager)
        {
        }

        protected override void OnEndOperation()
        {
            // More than one background object is treated as a multiple selection: all of them go
            // to one aperture selection command, and the single-point hit test is skipped.
            if (ToolManager.BackObjects.Count > 1) //общий случай
            {
                new ApertureSelectCommand2(new List<Aperture>(ToolManager.BackObjects.Cast<Aperture>())).Invoke(true);
            }
            else
            {
                var backgroundObject = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);

                if (backgroundObject != null)
                {
                    if (backgroundObject is Aperture)
                    {
                        // Alt picks the next overlapping aperture after the current one instead of
                        // the first hit, so repeated Alt-clicks step through stacked apertures.
                        if (ToolEventArgs.Alt)
                        {
                            new ApertureSelectCommand2(GetAperture(ToolEventArgs.OriginalCursorPosition)).Invoke(true);
                        }
                        else
                        {
                            new ApertureSelectCommand2((Aperture)backgroundObject, ToolEventArgs.Control).Invoke(true);
                        }
                    }
                    else if (backgroundObject is ConstructionFace)
                    {
                        ProcessFaceSelection();
                    }
                    else if (EditingDimension != null)
                    {
                        ShowDimensionEditor(EditingDimension);
                    }
                }
            }
            base.OnEndOperation();
        }

        /// <summary>
        /// Hit priority is the current level's apertures, then the current room's window sill
        /// murals (resolved to their aperture), then the base tool's nearest face. Only when all of
        /// these miss is a dimension of the current aperture tried.
        /// </summary>
        protected override object GetBackgroundObject(Point2D p)
        {
            Cursor = System.Windows.Forms.Cursors.Default;

            var level = Get.CurLevel;
            if (level != null)
            {
                foreach (Aperture aperture in level.Apertures)
                {
                    // Mounting fixtures are left out of the plan hit test.
                    if (aperture.Type != ApertureTypes.MountingFixture)
                    {
                        var shape = aperture.ShapeOnGround;

                        if (shape != null && shape.Contains(p))
                        {
                            return aperture;
                        }
                    }
                }
            }

            if (level?.CurrentRoom != null)
            {
                foreach (WindowSillMural wsm in level.CurrentRoom.Murals.OfType<WindowSillMural>())
                {
                    var shape = wsm.GetShapeOnGround();

                    if (shape != null && shape.Contains(p))
                    {
                        return ApertureUtilities.FindAperture(wsm);
                    }
                }
            }

            var fromBase = base.GetBackgroundObject(p);
            if (fromBase == null && Get.CurAperture != null)
            {
                var aperture = Get.CurAperture;

                // Dimensions are built on demand so the dimension hit test below has something to
                // search.
                if (aperture.Dimensions == null)
                {
                    DimensionsBuilder.UpdateDistanceDimensionsOnFloor(aperture);
                }

                return GetEditingDimension(aperture.Dimensions, p) ?? fromBase;
            }
            return fromBase;
        }

        /// <summary>
        /// True only when the point lies inside the current aperture's ground shape; a missing
        /// shape gives false.
        /// </summary>
        public override bool IsReadyForStartEdit(Point2D p)
        {
            return Get.CurAperture.ShapeOnGround?.Contains(p) == true;
        }

        public override bool IsSelectedObjectInPoint(Point2D p)
        {
            return Get.CurAperture != null && Get.CurAperture.ShapeOnGround?.Contains(p) == true;
        }

        /// <summary>
        /// If the current aperture contains p, returns the next later aperture in the level list
        /// that also contains p; otherwise returns the first aperture containing p. Example: A, B
        /// and C all contain p and B is current, so C is returned; with C current the loop finds
        /// nothing and the search falls back to A.
        /// </summary>
        private static Aperture GetAperture(Point2D p)
        {
            var level = Get.CurLevel;
            if (level != null)
            {
                var aptrs = level.Apertures;
                var aperture = Get.CurAperture;

                if (aperture != null)
                {
                    if (aperture.ShapeOnGround?.Contains(p) == true)
                    {
                        for (int i = aptrs.IndexOf(aperture) + 1; i < aptrs.Count; i ++ )
                        {
                            if (aptrs[i].ShapeOnGround?.Contains(p) == true)
                            {
                                return aptrs[i];
                            }
                        }
                    }
                }

                return level.Apertures.FirstOrDefault(a => a.ShapeOnGround?.Contains(p) == true);
            }
            return null;
        }

        /// <summary>
        /// A NaN shift or a missing current aperture leaves everything unchanged.
        /// </summary>
        protected override void SetNewDistanceFromTextBox(Vector3D shift)
        {
            if (Vector3D.IsNaN(shift))
            {
                return;
            }

            Aperture aperture = Get.CurAperture;

            if (aperture == null)
            {
                return;
            }

            Vector2D vector = new Vector2D(aperture.BasePlane.OrtX.X, aperture.BasePlane.OrtX.Y);
            Vector2D normal = new Vector2D(shift.X, shift.Y);

            // The sign of this product tells whether the plan shift runs along or against the
            // aperture's X axis; a value near zero means it runs across that axis.
            double product = normal * vector;

            Vector2D zeroPoint = Vector2D.Zero;
            // For an aperture on a Main or Opposite surface, the lower-left corner of that
            // surface's main region bounds is subtracted from the result.
            var obj = aperture.BackAperturableFace ?? aperture.FrontAperturableFace;
            if (obj != null && (obj.Surface.Type == SurfaceType.Main || obj.Surface.Type == SurfaceType.Opposite))
            {
                Rectangle2D rect = (
                    (obj.Surface.MainRegion.FullArea ?? obj.Surface.MainRegion.Area).GetBounds());

                zeroPoint = new Vector2D(rect.X, rect.Y);
            }


            // A horizontal aperture shifted across its X axis changes mounting height, signed by
            // its Y axis; every other case changes distance, signed by the X axis. Example: with
            // OrtX (1,0) and OrtY (0,1), shift (15,0,0) gives distance + 15 - zeroPoint.X. On a
            // horizontal aperture, shift (0,-20,0) gives height - 20 - zeroPoint.Y.
            if (aperture.IsHorizontal() && Math.Abs(product) < 0.01)
            {
                int sign = new Vector2D(aperture.BasePlane.OrtY.X, aperture.BasePlane.OrtY.Y) * normal > 0
                    ? 1
                    : -1;
                ApertureUtilities.SetMountingHeight(
                    aperture.MountingHeight + sign*normal.Length() - zeroPoint.Y);
            }
            else
            {
                int sign = product > 0 ? 1 : -1;

                ApertureUtilities.SetDistance(aperture.Distance + sign*normal.Length() - zeroPoint.X);
            }
        }

        /// <summary>
        /// Only width input is handled, and it is clamped to the constructor's limits. With min 300
        /// and max 2000, 150 becomes 300 and 2500 becomes 2000. Other measurement types are
        /// ignored.
        /// </summary>
        protected override void SetObjectSizeFromTextBox(double size, SimpleDimension.MeasurementTypes sizeType)
        {
            if (sizeType == SimpleDimension.MeasurementTypes.Width)
            {
                double minWidth = (double)ApertureConstructor.GetMinWidth(Get.CurAperture);
                if (size < minWidth)
                {
                    size = minWidth;
                }
                else
                {
                    double maxWidth = (double)ApertureConstructor.GetMaxWidth(Get.CurAperture);
                    if (size > maxWidth)
                    {
                        size = maxWidth;
                    }
                }
                ApertureUtilities.SetWidth(size);
            }
        }

        public override void Draw(Graphic2D g)
        {
            base.Draw(g);
        }
    }
}
