/*
 * Creates hole apertures that cut a room object out of a mural or out of a room floor. One Create
 * factory takes the undercounter basin hole area in a mural and shrinks it by the offset on each
 * side about its own centre. The other slices the object's 3D shape with planes near its
 * connector. Both return a RoomObjectHoleCommand only when faces result, and Command.DoNothing
 * otherwise. When run, DoCommand removes any existing hole for the same object, lets the base
 * command build the new aperture, and gives it the old hole's ID.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D.Shapes;
using DralaVan;

namespace ApertureCommands
{
    /// <summary>Creates a hole aperture for a room object</summary>
    internal class RoomObjectHoleCommand : ApertureFromFacesCommand
    {
        /// <summary>RoomObject</summary>
        private readonly RoomObject roomObject;
        
        /// <summary>Extra offset in mm</summary>
        private readonly double offset;

        /// <summary>Command constructor</summary>
        /// <param name="roomObject">Roomobject</param>
        /// <param name="lightFaceCollection">Collection of LightFaces</param>
        /// <param name="construction">Construction</param>
        /// <param name="offset">Offset from construction border</param>
        public RoomObjectHoleCommand(RoomObject roomObject, LightFaceCollection lightFaceCollection,
            Construction construction, double offset)
            : base(lightFaceCollection, construction, CommandsStrings.CREATE_APERTURE)
        {
            // Both values are kept for createAperture, which passes them into the new
            // RoomObjectHole.
            this.roomObject = roomObject;
            this.offset = offset;
        }

        /// <summary>
        /// Create a new aperture
        /// </summary>
        /// <param name="rings">Collection of rings which have to be transformed to the aperture</param>
        /// <param name="orientation">Orientation of the face on which the aperture is drawn</param>
        /// <returns>New RoomObjectHole</returns>
        protected override Aperture createAperture(List<Shape> rings, SurfaceOrientationType orientation)
        {
            // The rings give the hole's outline, while the room object and offset tie the hole to
            // its object.
            return new RoomObjectHole(rings, this.roomObject, this.offset);
        }

        /// <summary>Execute the command</summary>
        /// <returns>Executed command</returns>
        protected override Command DoCommand()
        {
            Command command = null;
            int oldHoleId = -1;
            // Every aperture on the current level is scanned. If more than one hole belongs to
            // this object, the last one found is the one removed and whose ID is reused.
            foreach (Aperture aperture in ApertureCommand.CurrentLevel.Apertures)
            {
                if (aperture.Type == ApertureTypes.RoomObjectHole)
                {
                    RoomObjectHole roomObjectHole = aperture as RoomObjectHole;
                    if (roomObjectHole != null && roomObjectHole.RoomObject == this.roomObject)
                    {
                        command = new RemoveApertureCommand(roomObjectHole);
                        oldHoleId = roomObjectHole.ID;
                    }
                }
            }
            // The cast requires base.DoCommand to return an UndoCumulativeCommand and throws
            // otherwise.
            UndoCumulativeCommand undoCumulativeCommand = (UndoCumulativeCommand)base.DoCommand();
            // Only a positive ID is carried over, and it goes to the level's current aperture
            // after the base command has run.
            if (oldHoleId > 0)
            {
                ((Aperture)ApertureCommand.CurrentLevel.Apertures.Current).SetID_(oldHoleId);
            }
            if (command != null)
            {
                // The removal runs after the new hole is created and is inserted into the same
                // cumulative command, so it is reverted together with the creation.
                undoCumulativeCommand.Insert(command.InvokeWithUndo(true));
            }
            return undoCumulativeCommand;
        }

        /// <summary>Method for command creation</summary>
        /// <param name="roomObject">Roomobject</param>
        /// <param name="mural">Mural (mural with pipe hole)</param>
        /// <param name="offset">Extra offset in mm</param>
        /// <param name="addTrap">Should be trap added</param>
        /// <returns>Executed command</returns>
        public static Command Create(RoomObject roomObject, Mural mural, double offset, bool addTrap)
        {
            if (mural == null)
            {
                return Command.DoNothing;
            }
            // The object's ground-bounds centre must lie inside the mural's ground shape, or no
            // hole is made.
            Priteza.Geom2D.Point2D center = roomObject.GetShapeOnGround().GetBounds().Center;
            if (!mural.GetShapeOnGround().Contains(center))
            {
                return Command.DoNothing;
            }
            LightConstruction lightConstructionFromFaces = FacesHelper.GetFacesFrom(SanitaryUtils.CalculateUdercounterBasinHoleArea(roomObject, mural));
            Priteza.Geom2D.Shapes.Rectangle2D bounds = lightConstructionFromFaces.GetShapeFromFaces().GetBounds();
            // These scale factors shrink width and thickness by the offset on each side. For
            // example, width 600 with offset 10 gives 580/600 ≈ 0.967. A negative offset enlarges
            // the shape instead.
            double x = (lightConstructionFromFaces.Width - offset * 2.0) / lightConstructionFromFaces.Width;
            double y = (lightConstructionFromFaces.Thickness - offset * 2.0) / lightConstructionFromFaces.Thickness;
            AffineTransform scaleInstance = AffineTransform.GetScaleInstance(x, y);
            lightConstructionFromFaces.ApplyTransformation(scaleInstance, false);
            Priteza.Geom2D.Shapes.Rectangle2D scaledBounds = lightConstructionFromFaces.GetShapeFromFaces().GetBounds();
            // Scaling about the origin also moves the shape, so translating by the negative centre
            // shift puts the scaled centre back on the original one.
            Priteza.Geom2D.Vector2D shift = new Priteza.Geom2D.Vector2D(bounds.Center, scaledBounds.Center);
            AffineTransform translateInstance = AffineTransform.GetTranslateInstance(-shift.X, -shift.Y);
            lightConstructionFromFaces.ApplyTransformation(translateInstance, false);
            // The bounds are captured after re-centring and applied again as a translation once
            // Normalize has run.
            bounds = lightConstructionFromFaces.GetShapeFromFaces().GetBounds();
            lightConstructionFromFaces.Normalize();
            AffineTransform translateInstance2 = AffineTransform.GetTranslateInstance(bounds.X, bounds.Y);
            lightConstructionFromFaces.ApplyTransformation(translateInstance2, false);
            if (lightConstructionFromFaces.Faces.Count > 0)
            {
                return new RoomObjectHoleCommand(roomObject, lightConstructionFromFaces.Faces, mural, offset);
            }
            return Command.DoNothing;
        }

        /// <summary>Method for command creation</summary>
        /// <param name="roomObject">Roomobject</param>
        /// <param name="roomFloor">RoomFloor</param>
        /// <param name="offset">Extra offset in mm</param>
        /// <returns>Executed command</returns>
        public static Command Create(RoomObject roomObject, RoomFloor roomFloor, int offset = -1)
        {
            if (roomFloor == null)
            {
                return Command.DoNothing;
            }
            // A hole is made only for objects that IsShowerTrayToBeCut accepts and whose global
            // mounting height is negative.
            if (!Priteza.Datamodel.Regions.RoomObjectConnectionRegion.IsShowerTrayToBeCut(roomObject) || roomObject.GlobalMountingHeight >= 0.0)
            {
                return Command.DoNothing;
            }
            // The plane is cloned so that shifting it leaves the floor surface untouched. It is
            // then moved by the connector's height above it plus 0.5.
            Priteza.Geom3D.Plane plane = roomFloor.Surface.Plane.Clone();
            double connectorHeight = roomObject.GlobalConnector.Location.Z - plane.BasePoint.Z;
            plane.Shift(connectorHeight + 0.5);
            Priteza.Geom3D.Objects3d.Object3D object3D = roomObject.Object3D.Clone();
            // The object copy is taken into the current room floor's frame using the inverse floor
            // matrix times the object's global matrix.
            Priteza.Geom3D.Matrix4D matrix4D = Get.CurRoom.Floor.GlobalMatrix.Inverse * roomObject.GlobalMatrix;
            object3D.CompileTransform(matrix4D);
            Area bottomCut = CalculateCutForShowerPosition(roomObject, plane, object3D);
            if (bottomCut.IsEmpty())
            {
                return Command.DoNothing;
            }
            // The height is recomputed against the already moved plane before the second shift,
            // which adds the object height minus 2.
            connectorHeight = roomObject.GlobalConnector.Location.Z - plane.BasePoint.Z;
            plane.Shift(connectorHeight + roomObject.Height - 2.0);
            Area topCut = CalculateCutForShowerPosition(roomObject, plane, object3D);
            if (!topCut.IsEmpty())
            {
                double bottomArea = bottomCut.CalculateArea();
                double topArea = topCut.CalculateArea();
                // When the lower and upper sections differ in area by less than 100, the object is
                // cut out of mural fillings instead of getting a hole. The faces of each
                // construction returned by UpdateCutOut are invalidated, and no command results.
                if (System.Math.Abs(bottomArea - topArea) < 100.0)
                {
                    roomObject.CutOutFillingInMurals = true;
                    ConstructionCollection constructionCollection = roomObject.UpdateCutOut() as ConstructionCollection;
                    if (constructionCollection != null)
                    {
                        foreach (Construction current in constructionCollection)
                        {
                            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(current, Priteza.Framework.ModuleCommunications.ChangeAspect.Faces);
                        }
                    }
                    return Command.DoNothing;
                }
            }
            LightConstruction lightConstructionFromFaces = FacesHelper.GetFacesFrom(bottomCut);
            if (lightConstructionFromFaces.Faces.Count > 0)
            {
                // The hole is built from the lower section on the current room's floor with zero
                // offset.
                return new RoomObjectHoleCommand(roomObject, lightConstructionFromFaces.Faces, Get.CurRoom.Floor, 0.0);
            }
            return Command.DoNothing;
        }
        #region CalculateCutForShowerPosition private method

        /// <summary>
        /// Unions the outer rings of the plane section of the object into one area.
        /// </summary>
        private static Area CalculateCutForShowerPosition(RoomObject roomObject, Priteza.Geom3D.Plane plane, Priteza.Geom3D.Objects3d.Object3D object3D)
        {
            Area area = new Area();
            foreach (Priteza.Geom2D.Triangulation.Ring current in Priteza.Geom2D.Shapes.Tools.RingTools.GetOutterRings(object3D.BuildIntersection(plane)))
            {
                area.Add(Priteza.Geom2D.Shapes.Tools.RingTools.RingToArea(current));
            }
            // This is the object's centre, mapped by its 2D matrix.
            Priteza.Geom2D.Point2D point2D = roomObject.GetMatrix2D().Transform(new Priteza.Geom2D.Point2D(roomObject.Width / 2.0, roomObject.Thickness / 2.0));
            // For a plane less than 1 above the connector, a section that misses the object's
            // centre is replaced by the object's ground shape.
            if (plane.BasePoint.Z - roomObject.GlobalConnector.Location.Z < 1.0 && !area.Contains(point2D))
            {
                area = roomObject.GetShapeOnGround();
            }
            return area;
        }

        #endregion
    }
}
