/*
 * Moves an aperture along its host by setting its distance, clamped so the aperture stays inside
 * the host's width. The width comes from the back face first and from the front face as a
 * fallback. For floor and ceiling hosts, the inner bounds supply both the width and a start offset
 * that is added to the stored distance. Apertures in roof bevels or dormers skip clamping, the
 * offset and the sill update. A window's dependent sill is repositioned after the move.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Util;

namespace ApertureCommands
{
    internal class ApertureDistanceCommand : ApertureSetPropertyCommand
    {
        public ApertureDistanceCommand(string description, double value, Priteza.Datamodel.Architect.Apertures.Aperture aperture = null)
            : base(description, value, aperture)
        {
        }

        protected override Command ApplyChange(Level level, Priteza.Datamodel.Architect.Apertures.Aperture aperture)
        {
            var oldDistance = aperture.Distance;

            WindowSillMural wallSill = null;

            // Offset of the host's usable area; it stays 0 except for floor and ceiling hosts.
            double roomBegin = 0;

            // Roof bevel and dormer hosts take the new value as is, with no clamping, offset or
            // sill update.
            if (!((aperture.Parent is RoofBevel) || (aperture.Parent is Priteza.Datamodel.Architect.RoofDormers.RoofDormer)))
            {
                // NaN marks that no width was found; clamping is skipped while it stays NaN.
                double roomWidth = double.NaN;

                if (aperture.BackAperturableFace != null)
                {
                    if (aperture.IsHorizontal())
                    {
                        var isRoomFloor = aperture.Parent is RoomFloor;
                        if (isRoomFloor || aperture.Parent is RoomCeil)
                        {
                            var rect = isRoomFloor
                                    ? (RectangularShape)((RoomFloor)aperture.Parent).GetInnerBounds()
                                    : (RectangularShape)((RoomCeil)aperture.Parent).GetInnerBounds();
                            roomWidth = rect.Width;
                            roomBegin = rect.MinX;
                        }
                        else
                        {
                            roomWidth = aperture.BackAperturableFace.Construction.Width;
                        }
                    }
                    else
                    {
                        roomWidth = aperture.BackAperturableFace.Length;
                    }
                }

                // The front face is used only when the back face gave no width.
                if (double.IsNaN(roomWidth) && aperture.FrontAperturableFace != null)
                {
                    roomWidth = aperture.IsHorizontal() ? aperture.FrontAperturableFace.Construction.Width : aperture.FrontAperturableFace.Length;
                }

                // aperturen die tegen de wand liggen krijgen afstand = 0
                if (!double.IsNaN(roomWidth))
                {
                    // The aperture already touches the far end (distance + width equals roomWidth
                    // within 0.00001) and the request is larger in magnitude. Nothing changes and
                    // no undo is produced.
                    if (Math.Abs(NewValue) > Math.Abs(aperture.Distance) &&
                        Math.Abs(aperture.Distance + aperture.Width - roomWidth) < 0.00001)
                    {
                        return Command.DoNothing;
                    }
                    // Clamp to the far end: with roomWidth 3.0 and width 0.9, a request of 2.5
                    // becomes 2.1.
                    if (NewValue + aperture.Width > roomWidth)
                    {
                        NewValue = roomWidth - aperture.Width;
                    }
                    if (NewValue < 0)
                    {
                        NewValue = 0.0;
                    }
                    // The aperture already sits at the start and the clamped request is still at
                    // or below it, so no change and no undo entry are made.
                    if ((aperture.Distance <= 0) && (NewValue <= 0))
                    {
                        return Command.DoNothing;
                    }
                }

                if (ApertureTypeHelper.IsWindow(aperture.Type))
                {
                    wallSill = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(aperture);
                }
            }
            // The room-relative value is shifted by roomBegin into the host's coordinates; on
            // walls this adds 0.
            aperture.Distance = NewValue + roomBegin;

            if (wallSill != null)
            {
                wallSill.UpdatePosition(aperture);
                ChangeManager.Invalidate(wallSill, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            }

            // The undo value is the stored distance without the roomBegin offset, which is added
            // back when it is applied; it holds the aperture, so it applies to this aperture.
            return new ApertureDistanceCommand(Description, oldDistance - roomBegin, aperture);
        }
    }
}
