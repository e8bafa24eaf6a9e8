/*
 * Builds a free mural, or a sanitary mural, from a stored outline on the current room object,
 * optionally clipped to the floor, and adds it to the current room as an undoable command.
 * DoCommand moves the outline into the room frame with the object's XY transform, intersects it
 * with a floor area, moves it back, and then shifts it so its bounding box starts at the origin.
 * After the first run the mural instance and its offset stay in fields, so later runs reuse the
 * same object and the same DistanceX/DistanceY. The returned MuralRemoveCommand holds the mural
 * that was current before.
 */
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;

namespace ApertureCommands
{
    public class CreateFreeMuralCommand2 : MuralCommandBase2
    {
        /// <summary>
        /// Outline in the room object's local frame; DoCommand clones it before transforming or
        /// clipping, so the stored shape stays unchanged across runs.
        /// </summary>
        private readonly Area muralArea;
        private readonly double mountingHeight;
        private readonly double localMountingHeight;
        private FreeMural createdMural;
        /// <summary>
        /// The offset is computed on the first run only. Later runs write the cached distances back
        /// instead of adding the shift again, because the reused mural would otherwise drift
        /// further on every redo.
        /// </summary>
        private bool isFirstExecution = true;
        private double distanceX;
        private double distanceY;
        private CreateFreeMuralCommand2(Area area, double mountingHeight, double localMountingHeight) : base(CommandsStrings.CREATE_MURAL)
        {
            muralArea = area;
            this.mountingHeight = mountingHeight;
            this.localMountingHeight = localMountingHeight;
        }

        public CreateFreeMuralCommand2(Area localMuralArea, double mountingHeight, double localMountingHeight, bool isSanitaryMural, bool shouldCutFloorShape) : this(localMuralArea, mountingHeight, localMountingHeight)
        {
            IsSanitaryMural = isSanitaryMural;
            CutFloorShape = shouldCutFloorShape;
        }

        public bool IsSanitaryMural { get; private set; }

        public bool CutFloorShape { get; private set; }

        protected override Command DoCommand()
        {
            var area = muralArea.Clone();
            var currentMural = EffectiveRoom.CurrentMural;
            Area floorArea = null;
            if (CutFloorShape)
            {
                // The fill region is tried only below a local mounting height of 1.0. It is kept
                // only if clipping the object's ground shape to it loses at most 2% of the area:
                // with an original of 10.0, a cut of 9.9 keeps it (0.1 ≤ 0.2), while a cut of 9.7
                // drops it (0.3 > 0.2) and the whole floor area is used instead.
                if (localMountingHeight < 1.0)
                {
                    floorArea = Get.CurRoom.Floor.Surface?.MainRegion?.FillRegion?.Area?.Clone();
                    if (floorArea != null)
                    {
                        var areaOnGround = Get.CurRoomObject.GetShapeOnGround();
                        var originalArea = areaOnGround.CalculateArea();
                        areaOnGround.Intersect(floorArea);
                        var cutArea = areaOnGround.CalculateArea();
                        if (Math.Abs(originalArea - cutArea) > originalArea * 0.02)
                        {
                            floorArea = null;
                        }
                    }
                }
                if (floorArea == null)
                {
                    floorArea = Get.CurRoom.Floor.Area.Clone();
                }
            }
            var xyTransformable = new XYTransformable(Get.CurRoomObject, area);
            area.Transform(xyTransformable.Matrix);
            // Clipping happens in the room frame, where the floor area lives; the inverse
            // transform then returns the result to the object's local frame.
            if (floorArea != null)
            {
                area.Intersect(floorArea);
            }
            area.Transform(xyTransformable.Matrix.Inverse);
            // Translating by the negated bounds minimum puts the outline's lower-left corner at
            // (0, 0); the removed offset reaches the mural through DistanceX/DistanceY below.
            var rectangularShape = (RectangularShape)area.GetBounds();
            var minX = rectangularShape.MinX;
            var minY = rectangularShape.MinY;
            area.Transform(AffineTransform.GetTranslateInstance(-minX, -minY));
            var freeMural = createdMural ?? (IsSanitaryMural ? new SanitaryMural(area) : new FreeMural(area));
            createdMural = freeMural;
            freeMural.Connector = Get.CurRoomObject.Connector.Copy();
            freeMural.Location = Get.CurRoomObject.Location;
            freeMural.Angle = Get.CurRoomObject.Angle;
            if (isFirstExecution)
            {
                isFirstExecution = false;
                var shiftY = -minY;
                var shiftX = -minX;
                // Turns the offset into a vector rotated by the object's angle in degrees. Both
                // base axes are first flipped by pi, so a shift of (minX, minY) at angle 0 gives
                // (minX, minY) in the rotated frame.
                var angle = Get.CurRoomObject.Angle * 3.1415926535897931 / 180.0;
                var axisY = Vector2D.OrtY.Rotate(3.1415926535897931);
                axisY.Normalize();
                var shiftAlongY = axisY.Rotate(angle);
                shiftAlongY *= shiftY;
                var axisX = Vector2D.OrtX.Rotate(3.1415926535897931);
                axisX.Normalize();
                var shiftAlongX = axisX.Rotate(angle);
                shiftAlongX *= shiftX;
                var shift = shiftAlongX + shiftAlongY;
                freeMural.DistanceX += shift.X;
                freeMural.DistanceY += shift.Y;
                distanceX = freeMural.DistanceX;
                distanceY = freeMural.DistanceY;
            }
            else
            {
                freeMural.DistanceX = distanceX;
                freeMural.DistanceY = distanceY;
            }
            freeMural.Height = mountingHeight + Get.CurRoomObject.GlobalMountingHeight;
            freeMural.GlobalMountingHeight = localMountingHeight;
            MaterialsHelper.SetMuralDefaultSurfaceMaterial(freeMural);
            Get.CurRoom.Murals.Add(freeMural);
            Get.CurRoom.Murals.Current = freeMural;
            Enumerator.RegisterNewInstance(freeMural);
            ChangeManager.Invalidate(freeMural, ChangeAspect.GeometryChange);
            Get.CurRoom.SetParentFaceAsCurrent(freeMural);
            return new MuralRemoveCommand(this, freeMural, currentMural);
        }
    }
}
