/*
 * Applies light to the empty, non-horizontal aperture under the cursor. GetApertureUnderCursor
 * does the hit test and returns the first vertical EmptyAperture whose shape contains the cursor.
 * In a face view it tests each aperture's shape on that face's plane, and otherwise each aperture
 * of the current level against its ground shape. IsEnabled needs only a hit, while IsAvailable
 * also requires FloorOpeningCommand.HasFloorFace for the aperture.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    /// <summary>
    /// Команда применения света к проёму под курсором.
    /// </summary>
    public class ApertureUnderCursorCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get
            {
                Aperture aperture = GetApertureUnderCursor();
                if (aperture == null)
                    return false;

                return FloorOpeningCommand.HasFloorFace(aperture);
            }
        }

        public override bool IsEnabled
        {
            get { return GetApertureUnderCursor() != null; }
        }

        private Aperture GetApertureUnderCursor()
        {
            // With no view or a NaN cursor position there is nothing to hit-test.
            if (View == null || CursorPosition.IsNaN())
                return null;

            BaseFaceView faceView = View as BaseFaceView;
            if (faceView != null)
            {
                foreach (ApertureOnFace apertureOnFace in faceView.AperturesOnFace)
                {
                    if (IsVerticalEmptyAperture(apertureOnFace.Aperture) && apertureOnFace.ShapeOnPlane.Contains(CursorPosition))
                        return apertureOnFace.Aperture;
                }
                // In a face view only the apertures on that face are considered; the level's
                // ground shapes are not searched as a fallback.
                return null;
            }

            foreach (Aperture aperture in Get.CurLevel.Apertures)
            {
                if (IsVerticalEmptyAperture(aperture) && aperture.ShapeOnGround.Contains(CursorPosition))
                    return aperture;
            }
            return null;
        }

        private bool IsVerticalEmptyAperture(Aperture aperture)
        {
            if (aperture == null)
                return false;

            if (aperture.IsHorizontal())
                return false;

            // Horizontal apertures and any aperture that is not an EmptyAperture are skipped by
            // both searches.
            return aperture is EmptyAperture;
        }

        protected override void OnInitialize()
        {
            // The hit test runs again here rather than reusing an earlier result, so it uses the
            // cursor position at invocation.
            LightCommands.ApplyAperture(GetApertureUnderCursor());
        }
    }
}
