/*
 * Builds and keeps up to date the 3D scene for one building level: walls with their roof bevels
 * and dormers, room floors and ceilings, murals, room objects, edges, apertures, lights, sun, sky
 * and the level's floor and ceiling slabs. Each piece is added as an object group keyed by its
 * data-model object, so later calls can test Contains, transform it, change its visibility or
 * remove it by that same key. ProcessLevel walks a whole level in order: lights, then rooms, then
 * walls, then the two level slabs with room-shaped holes, then the optional land platform, then
 * sun and sky. The narrower Process methods add single objects, and Remove picks a removal routine
 * by the runtime type of its argument. Every public method that changes the scene opens an
 * Acceptor operations batch and closes it only when BeginOperationsBatch returned true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using RoofDormers = Priteza.Datamodel.Architect.RoofDormers;

namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Uses the object-group store of DataModelWrapper (AddObjectGroup, Contains,
    /// RemoveObjectGroupByKey and the transform and visibility helpers). The Process methods test
    /// Contains before adding, so calling them again leaves existing groups as they are and only
    /// adds the ones that are missing.
    /// </summary>
    public class LevelWrapper : DataModelWrapper
    {
        /// <summary>
        /// Passed as the second argument of RingTools.ShapeToRings for every ring set built by
        /// BuildRings, so level slab caps and their side walls are all split with the same setting.
        /// </summary>
        private const float OuterRingMaxViewDimension = 0.25f;

        /// <summary>
        /// Static, so it is shared by all instances. Only ProcessLevel takes it, which keeps two
        /// whole-level builds from running at the same time; the other entry points do not lock.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// Created once per wrapper and used by ProcessConstructionFace to turn face surfaces into
        /// geometry. ProcessLevel clears its cache after each full build.
        /// </summary>
        private readonly SurfaceProcessor surfaceProcessor;
        /// <summary>
        /// Read only by ProcessRoomObjectCore. While it is true, no room object geometry is added,
        /// but groups that already exist stay in the scene.
        /// </summary>
        private bool m_skipRoomObjects;

        public LevelWrapper()
        {
            this.surfaceProcessor = new SurfaceProcessor();
        }

        /// <param name="level">Уровень</param>
        /// <returns>Область</returns>
        private static Area GetAllRoomsArea(Level level, bool useFullArea)
        {
            // Collects every room's floor main region into one Area through Area.Add. With no
            // rooms the result stays empty, so subtracting it later cuts nothing. ProcessLevelCore
            // passes true for the ceiling hole (FullArea) and false for the floor hole (Area), and
            // the land platform also uses the false form.
            Area result = new Area();
            foreach (Room room in level.Rooms)
            {
                result.Add(useFullArea? room.Floor.Surface.MainRegion.FullArea : room.Floor.Surface.MainRegion.Area);
            }
            return result;
        }

        /// <summary>
        /// Extrudes each edge of a ring into a quad that runs along the plane normal for width
        /// units, and adds one WrapperObject per ring point. For example, a 4-point ring gives 4
        /// quads, and each inner ring adds its own quads through the recursive call.
        /// </summary>
        private static void AddWallFromRing(PlaneSurface surface, double width, Ring ring, WrapperObjectCollection geometry)
        {
            // The width may be negative; ProcessLevelBounds(bounds, hole) passes -bounds.Width,
            // which makes the side walls grow against the plane normal.
            Vector3D offset = surface.Plane.Normal * width;
            // Seeding prevPoint with the last point makes the first quad the closing edge from the
            // last point back to the first, so the loop covers every edge of the closed ring
            // exactly once.
            Point3D prevPoint = surface.TransformTo3D(ring.Points[ring.Points.Count - 1]);

            bool reversed = surface.Reversed;

            foreach (Point2D point in ring.Points)
            {
                Point3D currPoint = surface.TransformTo3D(point);
                WrapperObject wrapperObject;
                // On a reversed surface the order of the two base points is swapped, so the
                // winding of each quad follows the orientation of the surface the caps are built
                // on.
                if (reversed)
                {
                    wrapperObject = new WrapperObject(prevPoint, currPoint,
                            prevPoint + offset, currPoint + offset);
                }
                else
                {
                    wrapperObject = new WrapperObject(currPoint, prevPoint,
                           currPoint + offset, prevPoint + offset);
                }

                geometry.Add(wrapperObject);

                // Each quad spans from the previous ring point to the current one, so the current
                // point becomes the start of the next edge.
                prevPoint = currPoint;
            }

            // для неправильных полигонов - полигон внутри полигона
            foreach (var innerRing in ring.InnerRings)
            {
                AddWallFromRing(surface, width, innerRing, geometry);
            }
        }

        /// <summary>
        /// Convenience overload that creates a fresh LevelBound collection, fills it through the
        /// overload below and returns it to ProcessLevelBounds(bounds, hole), which adds it as the
        /// group for the bounds.
        /// </summary>
        private static WrapperObjectCollection ProcessLevelBounds(LevelBounds bounds, double width, Area hole)
        {
            var geometry = new WrapperObjectCollection(WrapperObjectType.LevelBound);
            ProcessLevelBounds(bounds, width, hole, geometry);
            return geometry;
        }

        /// <summary>
        /// Builds a slab from the bounds surface. One triangulated cap goes on the surface itself
        /// and a second copy goes on a plane moved by width and reversed. Side walls are extruded
        /// from the outline rings. Material and owner are then stamped only on the objects this
        /// call appended.
        /// </summary>
        private static void ProcessLevelBounds(LevelBounds bounds, double width, Area hole, WrapperObjectCollection geometry)
        {
            PlaneSurface surface = bounds.PlaneSurface;
            // Remembers how many objects the collection already held, so the final loop touches
            // only what this call adds and leaves earlier entries alone.
            int count = geometry.Count;

            // Copies the surface area before subtracting the hole, so the bounds' own MainRegion
            // is not changed by the cut.
            Area area = new Area(surface.MainRegion.Area);
            area.Subtract(hole);

            // A single triangulation serves both caps; the second cap reuses it on the shifted
            // plane instead of triangulating again.
            IndexedTriangleCollection triangulation = Triangulation.Triangulate(BuildRings(area));

            geometry.Add(triangulation, surface, null);

            // The opposite cap's plane is a clone, so moving and reversing it does not change
            // bounds.PlaneSurface. For example, with width -20 the base point moves 20 units
            // against the normal, and flipping Reversed makes that cap face the other way.
            PlaneSurface invertedSurface = new PlaneSurface(SurfaceType.Plane){Plane = surface.Plane.Clone()};
            invertedSurface.Plane.BasePoint += invertedSurface.Plane.Normal * width;
            invertedSurface.Plane.Reversed = !invertedSurface.Plane.Reversed;

            geometry.Add(triangulation, invertedSurface, null);

            // For a Hole-type surface the side walls follow the area with the room holes cut out,
            // so the edges of the holes get walls too. For any other type only the uncut main
            // region is outlined, so the holes get no side walls.
            var rings = surface.Type == SurfaceType.Hole? BuildRings(area) : BuildRings(surface.MainRegion.Area);
            Triangulation.Triangulate(rings);


            foreach (Ring ring in rings)
            {
                 AddWallFromRing(surface, width, ring, geometry);
            }

            Material material = bounds.Material;

            // Starts at the saved count, so only objects added by this call get the bounds'
            // material and association.
            for (int i = count; i < geometry.Count; i++)
            {
                geometry[i].Material = material;
                geometry[i].AssociatedObject = bounds;
            }

        }

        /// <summary>
        /// Returns a new white material on every call, so a caller can change its parameters
        /// without affecting any other object; ProcessLandAreaPlatform lowers Ambient to 0.3 on its
        /// own copy. The defaults set here are Ambient 0.6, Glossiness 0.2, Reflectivity 0 and a
        /// shadow-cast override of NotCast.
        /// </summary>
        private static Material GetDefaultMaterial()
        {
            Material material = new Material(System.Drawing.Color.White);
            material.SetParameter("Ambient", 0.6f);
            material.SetParameter("Glossiness", 0.2f);
            material.SetParameter("Reflectivity", 0.0f);
            material.SetParameter("CastShadowOverride", "NotCast");
            return material;
        }

        /// <summary>
        /// Строит кольца для полигона
        /// </summary>
        /// <param name="shape">Полигон</param>
        /// <returns>Кольца для полигона</returns>
        private static RingCollection BuildRings(Shape shape)
        {
            // Each ring is normalised in place before it is returned, so both the triangulation
            // and AddWallFromRing work from the same normalised rings.
            RingCollection rings = RingTools.ShapeToRings(shape, OuterRingMaxViewDimension);

            foreach (Ring ring in rings)
            {
                ring.Normalise();
            }

            return rings;
        }

        #region Добавление

        /// <summary>
        /// Add bounding box to the view.
        /// </summary>
        public void AddBBox(BoundingBox bbox)
        {
            // The batch is closed only when this call opened it. When a batch is already open,
            // BeginOperationsBatch's result leaves the closing to whoever opened it.
            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                Geometry3D geomBBox = GeometryBuilder.BuildBox(bbox, true, false);
                
                
                // A blue material with alpha 100 out of 255, so the box is drawn semi-transparent.
                var o3dBBox = new MaterialObejct3D(new Material(System.Drawing.Color.FromArgb(100,System.Drawing.Color.Blue)),geomBBox);
                var groupBBox = new WrapperObjectCollection(WrapperObjectType.BoundingBox) { o3dBBox };
                // The group is keyed by the MaterialObejct3D itself, not by a data-model object,
                // so only a caller that still holds that object can reach the group again.
                this.AddObjectGroup(groupBBox, o3dBBox);

            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        #endregion Добавление

        #region Обновление

        /// <summary>
        /// Returns false for null. A RoomElement is passed on to UpdateRoomElementVisibility. Any
        /// other type throws NotImplementedException, and the finally block still closes the batch
        /// before the exception leaves the method.
        /// </summary>
        public bool UpdateObjectVisibility(AbstractChild obj)
        {
            if (obj == null)
            {
                return false;
            }

            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                if (obj is RoomElement)
                {
                    return UpdateRoomElementVisibility((RoomElement) obj);
                }

                throw new NotImplementedException();
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        /// <summary>
        /// Same dispatch as UpdateObjectVisibility: null gives false, a RoomElement is moved by
        /// TransformRoomElement, and any other type throws NotImplementedException after the batch
        /// is closed in finally.
        /// </summary>
        public bool Transform(AbstractChild obj)
        {
            if (obj == null)
            {
                return false;
            }

            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                if (obj is RoomElement)
                {
                    return TransformRoomElement((RoomElement) obj);
                }

                throw new NotImplementedException();
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
        }

        #endregion Обновление

        #region Удаление

        /// <summary>
        /// Chooses a removal routine by runtime type. The checks run top to bottom, so an object
        /// that passes several tests is handled by the first one only. The return value says
        /// whether anything was removed, with one exception: RemoveAperture, RemoveSky and
        /// RemoveSun always report true.
        /// </summary>
        public bool Remove(AbstractChild obj)
        {
            if (obj == null)
            {
                return false;
            }

            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                if (obj is Light)
                {
                    return RemoveLight((Light) obj);
                }
                if (obj is Wall)
                {
                    return RemoveWall((Wall) obj);
                }
                if (obj is RoofBevel)
                {
                    return RemoveBevel((RoofBevel) obj);
                }
                if (obj is RoofDormers.RoofDormer)
                {
                    return RemoveDormer((RoofDormers.RoofDormer) obj);
                }
                // A room floor or ceiling is mapped to its level, and only the level's floor and
                // ceiling slab groups are removed here; the room's own construction and face
                // groups stay in the scene.
                if (obj is RoomFloor)
                {
                    return RemoveSurface(((RoomFloor) obj).Room.Level);
                }
                if (obj is RoomCeil)
                {
                    return RemoveSurface(((RoomCeil) obj).Room.Level);
                }
                if (obj is RoomObject)
                {
                    return RemoveRoomObject((RoomObject) obj);
                }
                if (obj is Level)
                {
                    return RemoveLevel((Level) obj);
                }
                if (obj is Aperture)
                {
                    return RemoveAperture((Aperture) obj);
                }
                if (obj is HalfAperture)
                {
                    return RemoveAperture(((HalfAperture) obj).Aperture);
                }
                if (obj is ConstructionFace)
                {
                    return RemoveConstructionFace((ConstructionFace) obj);
                }
                if (obj is Mural)
                {
                    return RemoveMural((Mural) obj);
                }
                // Group objects, output page elements, custom output pages and elevation data
                // return false without touching the scene.
                if (obj is GroupObject)
                {
                    return false;
                }
                if (obj is Priteza.Datamodel.Architect.Edges.Edge)
                {
                    return this.RemoveEdge((Priteza.Datamodel.Architect.Edges.Edge)obj);
                }
                if (obj is Priteza.Datamodel.Architect.Edges.CornerEdge)
                {
                    return this.RemoveCornerEdge((Priteza.Datamodel.Architect.Edges.CornerEdge)obj);
                }
                // A transformable part is removed by removing its parent. If Parent is null, the
                // recursive call hits the null check and returns false.
                if (obj is Priteza.Geom3D.Objects3d.TransformableGeometry)
                {
                    return Remove(obj.Parent);
                }
                if (obj is OutputablePageElement)
                {
                    return false;
                }
                if (obj is CustomOutputPage)
                {
                    return false;
                }
                if (obj is OutputElevationData)
                {
                    return false;
                }
                if (obj is Sun)
                {
                    return RemoveSun();
                }
                if (obj is Sky)
                {
                    return RemoveSky();
                }
                if (obj is LevelBounds)
                {
                    return RemoveLevelBounds((LevelBounds) obj);
                }
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }

            // Reached when no type test matched, so unknown types report that nothing was removed.
            return false;
        }

        /// <summary>
        /// Both removals always run. The result is true if the wall's own groups or its bevel's
        /// groups were present.
        /// </summary>
        private bool RemoveWall(Wall wall)
        {
            bool result = false;
            result |= RemoveConstruction(wall);
            result |= this.RemoveBevel(wall.RoofBevel);
            return result;
        }

        private bool RemoveBevel(RoofBevel roofBevel)
        {
            bool result = false;
            result |= RemoveConstruction(roofBevel);
            // Aggregate with the non-short-circuit | makes RemoveDormer run for every dormer, even
            // after the result has already become true.
            return roofBevel.RoofDormers.Aggregate(result, (current, roofDormer) => current | RemoveDormer(roofDormer));
        }

        private bool RemoveDormer(RoofDormers.RoofDormer roofDormer)
        {
            bool result = false;
            return result | RemoveConstruction(roofDormer);
        }

        /// <summary>
        /// Always returns true. The current transformable parts are appended to
        /// RemovedTransformableParts, and every listed part still in the scene is removed,
        /// including parts recorded by earlier calls. The list is cleared only once it holds more
        /// than 50 entries; for example, 30 old entries plus 25 current parts make 55, which is
        /// cleared after the loop, while 40 in total would be kept.
        /// </summary>
        private bool RemoveAperture(Aperture aperture)
        {
            ISupportTransformableParts tp = aperture as ISupportTransformableParts;
            if (tp != null)
            {
                tp.RemovedTransformableParts.AddRange(tp.TransformableParts);

                foreach (TransformableGeometry part in tp.RemovedTransformableParts)
                {
                    // The Contains check lets entries whose groups are already gone, or duplicates
                    // appended by AddRange, pass through without a second removal.
                    if (this.Contains(part))
                    {
                        RemoveObjectGroupByKey(part);
                    }
                }

                if (tp.RemovedTransformableParts.Count > 50)
                {
                    tp.RemovedTransformableParts.Clear();
                }
            }

            // Each half is removed as a full construction, which takes its faces and any nested
            // apertures with it.
            if (aperture.FrontHalf != null)
            {
                RemoveConstruction(aperture.FrontHalf);
            }

            if (aperture.BackHalf != null)
            {
                RemoveConstruction(aperture.BackHalf);
            }

            if (aperture.Object3D != null && Contains(aperture))
            {
                RemoveObjectGroupByKey(aperture);
            }

            return true;
        }

        private bool RemoveCornerEdge(Priteza.Datamodel.Architect.Edges.CornerEdge corner)
        {
            // Edges and corner edges own a single group keyed by themselves; false means it was
            // not in the scene.
            if (!Contains(corner))
            {
                return false;
            }

            RemoveObjectGroupByKey(corner);
            return true;
        }

        private bool RemoveEdge(Priteza.Datamodel.Architect.Edges.Edge edge)
        {
            if (!Contains(edge))
            {
                return false;
            }

            RemoveObjectGroupByKey(edge);
            return true;
        }

        /// <summary>
        /// Removes the object's Group placeholder, if that group is present, and then the object
        /// with all of its transformable parts. The result is true if either the group or the
        /// object itself was found.
        /// </summary>
        private bool RemoveRoomObject(RoomObject roomObject)
        {
            bool result = false;

            if (roomObject.Group != null && Contains(roomObject.Group))
            {
                RemoveObjectGroupByKey(roomObject.Group);
                result = true;
            }

            if (Contains(roomObject))
            {
                // The current parts are appended to the history list before removal, so parts the
                // object no longer returns, but which were recorded earlier, are still removed.
                // The list is cleared once it holds more than 50 entries, the same rule as in
                // RemoveAperture.
                foreach (TransformableGeometry tg in roomObject.GetTransformableGeometries())
                {
                    roomObject.RemovedTransformableParts.Add(tg);
                }

                foreach (TransformableGeometry part in roomObject.RemovedTransformableParts)
                {
                    if (Contains(part))
                    {
                        RemoveObjectGroupByKey(part);
                    }
                }

                if (roomObject.RemovedTransformableParts.Count > 50)
                {
                    roomObject.RemovedTransformableParts.Clear();
                }

                RemoveObjectGroupByKey(roomObject);
                result = true;
            }

            return result;
        }

        private bool UpdateRoomElementVisibility(RoomElement roomElement)
        {
            // Returns false when the element has no group. Otherwise the result reflects only the
            // update of the element's own group; the results of the face updates are ignored.
            if (this.Contains(roomElement))
            {
                // An element is drawn only when it is Visible and not Hidden. The same flag goes
                // to every face of a construction that is visible itself (as its group was added),
                // because faces are separate groups keyed by the face.
                var visible = roomElement.Visible && !roomElement.Hidden;
                bool result = this.UpdateObjectGroupVisibilityByKey(roomElement, visible);

                // Hide all construction faces from either wall or floor, or ceiling
                Construction construction = roomElement as Construction;
                if (construction == null)
                {
                    return result;
                }

                foreach (ConstructionFace face in construction.AllFaces)
                {
                    if (Contains(face))
                    {
                        // A face is shown only when both the element and the face are visible. For
                        // example, an element with Visible true and Hidden false, and a face with
                        // Visible false, gives false for that face.
                        UpdateObjectGroupVisibilityByKey(face, visible && face.Visible);
                    }
                }

                return result;
            }

            return false;
        }

        /// <summary>
        /// Returns true whenever the element's group exists. The element's group gets the matrix
        /// built from GlobalMatrix. For a RoomObject, each part that has geometry gets its own
        /// GetMatrix() result, because ProcessRoomObjectCore adds those parts as separate groups
        /// with their own transform.
        /// </summary>
        private bool TransformRoomElement(RoomElement roomElement)
        {
            if (this.Contains(roomElement))
            {
                Matrix4D matrix = roomElement.GlobalMatrix.BuildMatrix();
                TransformObjectGroupByKey(roomElement, matrix);

                TransformableGeometryList parts = null;
                RoomObject roomObject = roomElement as RoomObject;
                if (roomObject != null)
                {
                    parts = roomObject.GetTransformableGeometries();
                }

                if (parts != null && parts.Count > 0)
                {
                    foreach (TransformableGeometry transformableGeometry in parts)
                    {
                        // Parts without geometry are skipped, matching ProcessRoomObjectCore and
                        // ProcessAperture, which add no group for them.
                        if (transformableGeometry.Geometry == null)
                        {
                            continue;
                        }
                        TransformObjectGroupByKey(transformableGeometry, transformableGeometry.GetMatrix());
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the mural's Group placeholder, if present, and then the mural as a construction,
        /// with its faces and apertures.
        /// </summary>
        private bool RemoveMural(Mural mural)
        {
            bool result = false;

            if (mural.Group != null && Contains(mural.Group))
            {
                RemoveObjectGroupByKey(mural.Group);
                result = true;
            }

            result |= this.RemoveConstruction(mural);
            return result;
        }

        /// <summary>
        /// Level bounds own a single group keyed by the bounds; false means it was not in the
        /// scene.
        /// </summary>
        private bool RemoveLevelBounds(LevelBounds bounds)
        {
            if (Contains(bounds))
            {
                RemoveObjectGroupByKey(bounds);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The level's floor and ceiling bounds are cut by the room outlines, so a changed room
        /// surface removes them to be rebuilt with the new holes.
        /// </summary>
        private bool RemoveSurface(Level level)
        {
            // Both slabs are always removed; the result is true if either one was present.
            bool result = RemoveLevelBounds(level.Floor);
            return RemoveLevelBounds(level.Ceil) | result;
        }

        /// <summary>
        /// Returns false only for null; any other level returns true. Everything is cleared through
        /// RemoveAll and RemoveAllLights, and then the level's floor and ceiling slab groups are
        /// removed by key.
        /// </summary>
        private bool RemoveLevel(Level level)
        {
            if (level == null)
            {
                return false;
            }

            RemoveAll();
            RemoveAllLights();

            RemoveLevelBounds(level.Floor);
            RemoveLevelBounds(level.Ceil);

            return true;
        }

        private bool RemoveConstructionFace(ConstructionFace face)
        {
            if (!Contains(face))
            {
                return false;
            }
            RemoveObjectGroupByKey(face);
            return true;
        }

        /// <summary>
        /// Removes the construction's own group if present, then runs RemoveConstructionFace for
        /// every face and RemoveAperture for every aperture through the non-short-circuit |.
        /// Because RemoveAperture always returns true, any construction that has at least one
        /// aperture reports true.
        /// </summary>
        private bool RemoveConstruction(Construction construction)
        {
            bool result = false;

            if (Contains(construction))
            {
                RemoveObjectGroupByKey(construction);
                result = true;
            }

            result = construction.AllFaces.Aggregate(result, (current, face) => current | RemoveConstructionFace(face));
            return construction.Apertures.Aggregate(result, (current, aperture) => current | RemoveAperture(aperture));
        }

        /// <summary>
        /// Lights are kept in a separate store from the object groups, so they are looked up with
        /// ContainsLight and removed with RemoveLightByKey.
        /// </summary>
        private bool RemoveLight(Light light)
        {
            if (ContainsLight(light))
            {
                RemoveLightByKey(light);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removing the sky or the sun resets it (Sky.None, or null for the sun) instead of
        /// deleting a group, and always reports success.
        /// </summary>
        private bool RemoveSky()
        {
            SetSky(Sky.None);
            return true;
        }

        private bool RemoveSun()
        {
            SetSun(null);
            return true;
        }

        #endregion Удаление

        /// <summary>
        /// Exposes the wrapper's own processor instance, which is the one whose cache ProcessLevel
        /// clears.
        /// </summary>
        public SurfaceProcessor SurfaceProcessor
        {
            get
            {
                return this.surfaceProcessor;
            }
        }


        private void ProcessAperture(Aperture aperture)
        {
            // Расширим полу-апертуры во избежание z-fighting'а стеклянных граней двух полу-апертур
            if( aperture.FrontHalf != null )
            {
                // The shift is temporary: the front half's plane surfaces are moved by -0.05, its
                // faces are built, and then the same planes are moved back by +0.05, so the data
                // model ends where it started. The shift only shapes faces that
                // ProcessConstructionFace actually builds; faces that already have groups are
                // skipped and keep their earlier geometry.
                foreach( PlaneSurface planeSurface in ((Construction)aperture.FrontHalf).AllSurfaces.OfType<PlaneSurface>() )
                    planeSurface.Plane.Shift( -0.05 );
                this.ProcessConstruction( ( Construction )aperture.FrontHalf, true );
                foreach( PlaneSurface planeSurface in ((Construction)aperture.FrontHalf).AllSurfaces.OfType<PlaneSurface>() )
                    planeSurface.Plane.Shift( 0.05 );
			}

            if( aperture.BackHalf != null )
            {
                this.ProcessConstruction( ( Construction )aperture.BackHalf, true );
			}

            // The aperture's own 3D object becomes one group keyed by the aperture, and every
            // object in it points back to the aperture through AssociatedObject.
            if( aperture.Object3D != null && !Contains( aperture ) )
            {
                //добавляем окно
                var geometries = new WrapperObjectCollection( WrapperObjectType.Aperture ) { aperture.Object3D };
                foreach( WrapperObject geometry in geometries )
                {
                    geometry.AssociatedObject = aperture;
                }

                AddObjectGroup( geometries, aperture );
            }
            
            ISupportTransformableParts tp = aperture as ISupportTransformableParts;
            // Each part with geometry that is not yet present gets its own group, placed by
            // part.GetMatrix(), so TransformRoomElement and RemoveAperture can address it by the
            // part.
            if (tp != null && tp.TransformableParts.Count > 0)
            {
                foreach (TransformableGeometry part in tp.TransformableParts)
                {
                    if (!Contains(part) && part.Geometry != null)
                    {
                        WrapperObjectCollection geometries = new WrapperObjectCollection(WrapperObjectType.Aperture) { part.Geometry };
                        foreach (WrapperObject geometry in geometries)
                        {
                            geometry.AssociatedObject = part;
                        }
                        AddObjectGroup(geometries, part, part.GetMatrix());
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. The wall's faces are built without a placeholder, so ProcessWall2's
        /// Contains(wall) check still finds the wall key free and adds its cap group under it. The
        /// bevel is built between these two steps.
        /// </summary>
        private void ProcessWall(Wall wall)
        {
            ProcessConstruction(wall, false);
            this.ProcessBevel(wall.RoofBevel);
            ProcessWall2(wall);
        }

        /// <summary>
        /// Builds extra wall pieces under the wall's own key: the sloped connecting faces toward
        /// each lower neighbouring wall that has a bevel, and, when this wall's bevel is available,
        /// the horizontal top cap. The whole thing is built once; later calls return at the
        /// Contains check.
        /// </summary>
        private void ProcessWall2( Wall wall )
        {
            if( Contains( wall ) )
                return;

            Priteza.Datamodel.Materials.Material wallMaterial = GetDefaultMaterial();
            var wallGeometry = new WrapperObjectCollection( WrapperObjectType.Wall );

            var prevWallFaceWithBevel = wall.GetPrevWallFaceWithBevel();
            var nextWallFaceWithBevel = wall.GetNextWallFaceWithBevel();
            var leftFrontPlane = ( ( PlaneSurface )wall.LeftFrontFace.Surface ).Plane;
            var rightFrontPlane = ( ( PlaneSurface )wall.RightFrontFace.Surface ).Plane;
            var normal = wall.FrontFace.Normal;
            // A front face shorter than 0.001 gives an unreliable normal, so the back face normal
            // is used with its sign flipped instead.
            if( wall.FrontFace.Length < 0.001 )
            {
                normal = -wall.BackFace.Normal;
            }
            // The front and back planes are vertical planes built from the 2D start point and
            // normal of each face, lifted to z = 0.
            var frontPlane = new Geom3D.Plane( new Geom3D.Point3D( wall.FrontFace.StartPoint, 0.0 ), new Geom3D.Vector3D( normal, 0.0 ) );
            var backPlane = new Geom3D.Plane( new Geom3D.Point3D( wall.BackFace.StartPoint, 0.0 ), new Geom3D.Vector3D( wall.BackFace.Normal, 0.0 ) );
            var topPlane = wall.TopPlane;

            // True only when the neighbour with a bevel exists and is lower than this wall; for
            // example, a height of 300 against 250 gives true, and 250 against 300 gives false.
            bool prevWallPleneHigher = prevWallFaceWithBevel != null && wall.Height > prevWallFaceWithBevel.Wall.Height;
            bool nextWallPleneHigher = nextWallFaceWithBevel != null && wall.Height > nextWallFaceWithBevel.Wall.Height;

            if( prevWallPleneHigher )
            {
                var prevWall = prevWallFaceWithBevel.Wall;
                var prevWallBevel = prevWall.RoofBevel;
                var prevWallBevelTopPlane = prevWallBevel.TopPlane;
                var bottomCuttingLine = Geom3D.LightPlane.Intersect( prevWallBevel.BottomPlane, backPlane );
                // The connecting plane is fitted through two parallel lines: the line where the
                // neighbour's bevel bottom meets this wall's back plane, and the line where the
                // bevel top meets this wall's front plane.
                var topCuttingLine = Geom3D.LightPlane.Intersect( prevWallBevelTopPlane, frontPlane );

                Geom3D.Plane intermediatePlane = Geom3D.Plane.FromParralelLines( bottomCuttingLine, topCuttingLine );
                // The plane is reversed depending on the turn angle between the two wall lines.
                // The next side below reverses on an angle above 180 instead, so the two sides use
                // opposite tests.
                if( wall.Line.GetAngle( prevWall.Line ) < 180.0 )
                {
                    intermediatePlane.Reverse();
                }

                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { rightFrontPlane, frontPlane, topPlane, backPlane } );
                // The connecting plane is cut to a polygon by the four bounding planes of this
                // wall, and that polygon becomes one face.
                Area shape = intermediatePlane.CutByPlanes( planes );
                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = intermediatePlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), intermediatePlane, surface, false, 0.0 );
                wo.Material = wallMaterial;
                wallGeometry.Add( wo );
                // The connecting plane takes the place of the right front plane, so the top cap
                // built further down ends at the slope instead of at the original face.
                rightFrontPlane = intermediatePlane;
            }

            if( nextWallPleneHigher )
            {
                var nextWall = nextWallFaceWithBevel.Wall;
                var nextWallBevel = nextWall.RoofBevel;
                var nextWallBevelTopPlane = nextWallBevel.TopPlane;
                var bottomCuttingLine = Geom3D.LightPlane.Intersect( nextWallBevel.BottomPlane, backPlane );
                var topCuttingLine = Geom3D.LightPlane.Intersect( nextWallBevelTopPlane, frontPlane );

                Geom3D.Plane intermediatePlane = Geom3D.Plane.FromParralelLines( bottomCuttingLine, topCuttingLine );
                if( wall.Line.GetAngle( nextWall.Line ) > 180.0 )
                {
                    intermediatePlane.Reverse();
                }

                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { leftFrontPlane, frontPlane, topPlane, backPlane } );
                Area shape = intermediatePlane.CutByPlanes( planes );
                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = intermediatePlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), intermediatePlane, surface, false, 0.0 );
                wo.Material = wallMaterial;
                wallGeometry.Add( wo );
                leftFrontPlane = intermediatePlane;
            }

            // The top cap at wall height is built only when this wall's own bevel is available.
            if( wall.RoofBevel.IsAvailable )
            {
                // A horizontal plane at z = wall.Height. It is cut by the two side planes, which
                // may have been replaced above, and by the front and back planes to get the cap
                // outline.
                var upperPlane = new Geom3D.Plane( new Geom3D.Point3D( 0.0, 0.0, wall.Height ), Geom3D.Vector3D.OrtX, Geom3D.Vector3D.OrtY );
                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { leftFrontPlane, frontPlane, rightFrontPlane, backPlane } );

                Area shape = upperPlane.CutByPlanes( planes );
                // Apertures that reach the top of the wall are cut out of the cap before it is
                // built.
                ProcessWall2_Apertures( wall, upperPlane, shape );

                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = upperPlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), upperPlane, surface, false, 0.0 );
                wo.Material = wallMaterial;
                wallGeometry.Add( wo );
            }

            // The group is added even when it holds no faces (no cap and no connecting faces), so
            // Contains(wall) becomes true and the wall is not rebuilt later.
            AddObjectGroup( wallGeometry, wall );
        }

        private static void ProcessWall2_Apertures( Wall wall, Geom3D.Plane plane, Area shape )
        {
            // An aperture is skipped if it starts above the top or ends below it. For example,
            // with a height of 300, an aperture mounted at 250 with height 100 spans 250 to 350
            // and is cut out, while one mounted at 100 with height 150 ends at 250 and is kept.
            double maxZ = wall.Height;
            // cut out only apertures that cross the top of the wall
            foreach( Aperture aperture in wall.Apertures )
            {
                if( aperture.MountingHeight > maxZ || aperture.MountingHeight + aperture.Height < maxZ )
                    continue;
                Area apertureShape = aperture.ShapeOnGround;
                // Maps the aperture's ground outline from the XY plane into the cap plane's 2D
                // frame, so both areas use the same coordinates before subtracting.
                AffineTransform matrix = new Geom3D.Plane( Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY ).InversedProjectionMatrix * plane.ProjectionMatrix;
                Area transformedShape = matrix.CreateTransformedArea( apertureShape );
                shape.Subtract( transformedShape );
            }
        }

        /// <summary>
        /// Строит скошенный "фундамент" стены для типа нормальной стены со скосом кровли
        /// </summary>
        /// <param name="roofBevel">Скос кровли</param>
        private void ProcessBevel( RoofBevel roofBevel )
        {
            // A bevel that is not available is removed, so the bevel and its dormers disappear
            // when it is switched off. An available bevel gets its faces, its dormers and then the
            // extra pieces built by ProcessBevel2.
            if( !roofBevel.IsAvailable )
            {
                this.RemoveBevel( roofBevel );
                return;
            }
            this.ProcessConstruction( roofBevel, false );

            foreach( var roofDormer in roofBevel.RoofDormers )
                this.ProcessDormer( roofDormer );

            this.ProcessBevel2( roofBevel );
        }

        private void ProcessBevel2( RoofBevel bevel )
        {
            // The early returns below happen before AddObjectGroup, so in those cases no group is
            // keyed by the bevel and a later call tries the build again.
            if( Contains( bevel ) )
                return;

            var material = TexturedRegion.GetDefaultMaterial();
            var geometry = new WrapperObjectCollection( WrapperObjectType.RoofBevel );

            var topPlane = bevel.TopPlane;
            var bottomPlane = bevel.BottomPlane;
            var wall = bevel.Wall;
            var innerWallFace = bevel.InnerWallFace;
            var innerWallFacePrev = innerWallFace.PrevInRoom;
            var innerWallFaceNext = innerWallFace.NextInRoom;
            if( innerWallFacePrev == null || innerWallFaceNext == null )
                return;

            var wallFaceWithBevelPrev = wall.GetPrevWallFaceWithBevel();
            var wallFaceWithBevelNext = wall.GetNextWallFaceWithBevel();
            var room = bevel.RoomFace.Room;
            // The floor plane used here is the room's ceiling plane moved down by the width of the
            // level's ceiling slab, not the room floor surface.
            var roomCeilPlane = room.Ceil.Surface.Plane;
            var roomFloorPlane = roomCeilPlane.Clone();
            roomFloorPlane.Shift( -room.Level.Ceil.Width );

            // The keep plane is fitted through the line where the ceiling plane meets the bevel
            // bottom and the line where that lowered plane meets the bevel top. If either line is
            // null (the planes do not meet), nothing is built.
            var keepPlaneHorisontali = Geom3D.LightPlane.Intersect( roomCeilPlane, bottomPlane );
            var keepPlaneVertical = Geom3D.LightPlane.Intersect( roomFloorPlane, topPlane );
            if( keepPlaneHorisontali == null || keepPlaneVertical == null )
                return;

            Geom3D.Plane keepPlane = Geom3D.Plane.FromParralelLines( keepPlaneHorisontali, keepPlaneVertical );

            // The two "PleneHigher" flags only say that a neighbour with a bevel exists. The two
            // "WallHigher" flags compare heights: they are true when the adjacent room wall is
            // taller than this one.
            bool prevWallPleneHigher = wallFaceWithBevelPrev != null;
            bool prevWallWallHigher = innerWallFacePrev != null && innerWallFacePrev.Wall.Height > wall.Height;
            bool nextWallPleneHigher = wallFaceWithBevelNext != null;
            bool nextWallWallHigher = innerWallFaceNext != null && innerWallFaceNext.Wall.Height > wall.Height;

            #region Построить основание для стен справа и слева

            if( prevWallWallHigher )
            {
                // Two vertical planes, both with this wall's front normal, go through the start
                // point of the adjacent face and the start point of its opposite face, giving the
                // two sides of the base piece under the taller neighbour.
                var prevWallIntermediatePlane = new Geom3D.Plane( new Geom3D.Point3D( innerWallFacePrev.StartPoint, 0.0 ), new Geom3D.Vector3D( wall.FrontFace.Normal, 0.0 ) );
                var prevWallOppositIntermediatePlane = new Geom3D.Plane( new Geom3D.Point3D( innerWallFacePrev.Opposite.StartPoint, 0.0 ), new Geom3D.Vector3D( wall.FrontFace.Normal, 0.0 ) );
                var horisontalPlaneCuttingLine = Geom3D.LightPlane.Intersect( topPlane, prevWallOppositIntermediatePlane );
                var verticalPlaneCuttingLine = Geom3D.LightPlane.Intersect( bottomPlane, prevWallIntermediatePlane );

                // create sidewall
                Geom3D.Plane intermediatePlane = Geom3D.Plane.FromParralelLines( horisontalPlaneCuttingLine, verticalPlaneCuttingLine );
                if( wall.Line.GetAngle( innerWallFacePrev.Wall.Line ) < 180.0 )
                {
                    intermediatePlane.Reverse();
                }

                // The far bound is the neighbour wall's top plane when a neighbour with a bevel
                // exists; otherwise it is the keep plane.
                Geom3D.Plane keepOpositePlane = prevWallPleneHigher ? innerWallFacePrev.Wall.TopPlane : keepPlane;

                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { wall.TopPlane, prevWallIntermediatePlane, keepOpositePlane, prevWallOppositIntermediatePlane } );
                Area shape = intermediatePlane.CutByPlanes( planes );
                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = intermediatePlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), intermediatePlane, surface, false, 0.0 );
                wo.Material = material;
                geometry.Add( wo );
            }

            if( nextWallWallHigher )
            {
                var nextWallIntermediatePlane = new Geom3D.Plane( new Geom3D.Point3D( innerWallFaceNext.StartPoint, 0.0 ), new Geom3D.Vector3D( wall.FrontFace.Normal, 0.0 ) );
                var nextWallOppositIntermediatePlane = new Geom3D.Plane( new Geom3D.Point3D( innerWallFaceNext.Opposite.StartPoint, 0.0 ), new Geom3D.Vector3D( wall.FrontFace.Normal, 0.0 ) );
                var horisontalPlaneCuttingLine = Geom3D.LightPlane.Intersect( topPlane, nextWallOppositIntermediatePlane );
                var verticalPlaneCuttingLine = Geom3D.LightPlane.Intersect( bottomPlane, nextWallIntermediatePlane );

                // create sidewall
                Geom3D.Plane intermediatePlane = Geom3D.Plane.FromParralelLines( horisontalPlaneCuttingLine, verticalPlaneCuttingLine );
                if( wall.Line.GetAngle( innerWallFaceNext.Wall.Line ) > 180.0 )
                {
                    intermediatePlane.Reverse();
                }

                Geom3D.Plane keepOpositePlane = nextWallPleneHigher ? innerWallFaceNext.Wall.TopPlane : keepPlane;

                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { wall.TopPlane, nextWallIntermediatePlane, keepOpositePlane, nextWallOppositIntermediatePlane } );
                Area shape = intermediatePlane.CutByPlanes( planes );
                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = intermediatePlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), intermediatePlane, surface, false, 0.0 );
                wo.Material = material;
                geometry.Add( wo );
            }

            #endregion

            #region Построить боковую грань

            // Side faces close the gap between this bevel and the neighbour's bevel. The
            // connecting plane goes through the line where the two top planes meet and the line
            // where the two bottom planes meet.
            if( wallFaceWithBevelPrev != null )
            {
                var prevWallBevel = wallFaceWithBevelPrev.Wall.RoofBevel;
                var prevWallBblTopPlane = prevWallBevel.TopPlane;
                var prevWallBblBottomPlane = prevWallBevel.BottomPlane;

                var horisontalPlaneCuttingLine = Geom3D.LightPlane.Intersect( topPlane, prevWallBblTopPlane );
                var verticalPlaneCuttingLine = Geom3D.LightPlane.Intersect( bottomPlane, prevWallBblBottomPlane );

                Geom3D.Plane intermediatePlane = Geom3D.Plane.FromParralelLines( horisontalPlaneCuttingLine, verticalPlaneCuttingLine );
                if( wall.Line.GetAngle( innerWallFacePrev.Wall.Line ) < 180.0 )
                {
                    intermediatePlane.Reverse();
                }

                double height = Math.Max( wall.Height, prevWallBevel.Wall.Height );
                // A horizontal bound from the coefficients (0, 0, 1, height), where height is the
                // taller of the two walls; for example, walls of 280 and 300 use 300.
                var limintingPlane = new Geom3D.LightPlane( 0.0, 0.0, 1.0, height );

                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { limintingPlane, topPlane, keepPlane, bottomPlane } );

                Area shape = intermediatePlane.CutByPlanes( planes );
                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = intermediatePlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), intermediatePlane, surface, false, 0.0 );
                wo.Material = material;
                geometry.Add( wo );
            }

            if( wallFaceWithBevelNext != null)
            {
                var nextWallBevel = wallFaceWithBevelNext.Wall.RoofBevel;
                var nextWallBblTopPlane = nextWallBevel.TopPlane;
                var nextWallBblBottomPlane = nextWallBevel.BottomPlane;

                var horisontalPlaneCuttingLine = Geom3D.LightPlane.Intersect( topPlane, nextWallBblTopPlane );
                var verticalPlaneCuttingLine = Geom3D.LightPlane.Intersect( bottomPlane, nextWallBblBottomPlane );

                Geom3D.Plane intermediatePlane = Geom3D.Plane.FromParralelLines( horisontalPlaneCuttingLine, verticalPlaneCuttingLine );
                if( wall.Line.GetAngle( innerWallFaceNext.Wall.Line ) > 180.0 )
                {
                    intermediatePlane.Reverse();
                }

                double height = Math.Max( wall.Height, nextWallBevel.Wall.Height );
                var limintingPlane = new Geom3D.LightPlane( 0.0, 0.0, 1.0, height );

                var planes = new Geom3D.LightPlaneCollection();
                planes.AddRange( new Geom3D.LightPlane[] { limintingPlane, topPlane, keepPlane, bottomPlane } );

                Area shape = intermediatePlane.CutByPlanes( planes );
                var surface = new PlaneSurface( SurfaceType.Plane ) { Plane = intermediatePlane };
                WrapperObject wo = WrapperObject.BuildArea( shape, new AffineTransform(), intermediatePlane, surface, false, 0.0 );
                wo.Material = material;
                geometry.Add( wo );
            }

            #endregion

            // The group is added even when no piece was built, so Contains(bevel) then makes later
            // calls return early.
            AddObjectGroup( geometry, bevel );
        }
        
        
        private void ProcessDormer(RoofDormers.RoofDormer roofDormer)
        {
            // Dormers, room ceilings and room floors are built as constructions with an empty
            // placeholder group keyed by the construction itself, besides one group per face.
            this.ProcessConstruction(roofDormer, true);
        }

        private void ProcessCeiling(RoomCeil roomCeil)
        {
            this.ProcessConstruction(roomCeil, true);
        }

        private void ProcessFloor(RoomFloor roomFloor)
        {
            this.ProcessConstruction(roomFloor, true);
        }

        /// <summary>
        /// Ceiling and floor come first, then murals, room objects, edges and corners; each one is
        /// skipped if its group already exists.
        /// </summary>
        private void ProcessRoom(Room room)
        {
            this.ProcessCeiling(room.Ceil);
            this.ProcessFloor(room.Floor);

            foreach (Mural drawing in room.Murals)
            {
                ProcessMuralCore(drawing);
            }

            foreach (RoomObject roomObject in room.RoomObjects)
            {
                ProcessRoomObjectCore(roomObject);
            }

            foreach (Priteza.Datamodel.Architect.Edges.Edge edge in room.EdgeManager.Edges)
            {
                ProcessEdge(edge);
            }

            foreach (Priteza.Datamodel.Architect.Edges.CornerEdge corner in room.EdgeManager.Corners)
            {
                ProcessCorner(corner);
            }
        }

        /// <summary>
        /// Changing this affects only later Process calls; room objects added earlier stay in the
        /// scene.
        /// </summary>
        public bool SkipRoomObjects
        {
            get
            {
                return m_skipRoomObjects;
            }
            set
            {
                m_skipRoomObjects = value;
            }
        }

        private void ProcessRoomObjectCore(RoomObject roomObject)
        {
            // Suppressed, hidden and skipped objects return before even the Group placeholder is
            // added.
            if (roomObject.SuppressedFor3D)
                return;

            if (roomObject.Hidden)
                return;

            if (m_skipRoomObjects)
            {
                return;
            }

            // The placeholder for the object's Group is added before the object's own Contains
            // check, so it is created even when the object itself already exists.
            if (roomObject.Group != null && !Contains(roomObject.Group))
            {
                AddObjectGroup(new WrapperObjectCollection(WrapperObjectType.RoomObject), roomObject.Group);
            }

            // When the object's group exists, the method returns here, so its parts are added only
            // together with a new object group.
            if (Contains(roomObject))
            {
                return;
            }

            WrapperObjectCollection geometries = new WrapperObjectCollection(WrapperObjectType.RoomObject) { roomObject.StaticGeometry };
            Matrix4D matrix = new Matrix4D();
            matrix.Transform(roomObject.GlobalMatrix);
            // The static geometry is placed by the object's global matrix, while each part below
            // is placed by its own GetMatrix(), so TransformRoomElement can move them separately.
            geometries.Transform = matrix;

            TransformableGeometryList parts = roomObject.GetTransformableGeometries();
            if (parts.Count > 0)
            {
                foreach (TransformableGeometry part in parts)
                {
                    if (Contains(part))
                    {
                        continue;
                    }
                    if (part.Geometry != null)
                    {
                        WrapperObjectCollection geometriesTransformable = new WrapperObjectCollection(WrapperObjectType.RoomObject) { part.Geometry };
                        geometriesTransformable.Transform = part.GetMatrix();

                        foreach (WrapperObject geometry in geometriesTransformable)
                        {
                            // Every part object and every static object gets OrtY as its mirror
                            // plane normal.
                            geometry.MirrorPlaneNormal = Vector3D.OrtY;
                        }

                        foreach (WrapperObject geometry in geometriesTransformable)
                        {
                            geometry.AssociatedObject = part;
                        }

                        this.AddObjectGroup(geometriesTransformable, part);
                    }
                }
            }

            // For a Billboard, each static object is flagged as a billboard and given the
            // billboard's rotation axis, converted through ToGalmeRelFloat3RightUpForward.
            Billboard billboard = roomObject as Billboard;
            foreach (WrapperObject geometry in geometries)
            {
                geometry.MirrorPlaneNormal = Vector3D.OrtY;
                geometry.AssociatedObject = roomObject;
                if (billboard != null)
                {
                    geometry.IsBillboard = true;
                    geometry.BillboardRotationAxis = billboard.RotationAxis.ToGalmeRelFloat3RightUpForward();
                }
            }

            AddObjectGroup(geometries, roomObject);
        }

        private void ProcessCorner(Priteza.Datamodel.Architect.Edges.CornerEdge corner)
        {
            // A corner or edge without a profile has no geometry, so no group is added; Contains
            // stays false and a later call checks again.
            if (corner.Profile == null)
                return;

            if (this.Contains(corner))
            {
                return;
            }

            WrapperObjectCollection geometries = new WrapperObjectCollection(WrapperObjectType.CornerEdge) { corner.Profile.Object3D };

            foreach (WrapperObject geometry in geometries)
            {
                geometry.AssociatedObject = corner;
            }

            this.AddObjectGroup(geometries, corner);
        }

        private void ProcessEdge(Priteza.Datamodel.Architect.Edges.Edge edge)
        {
            if (edge.Profile == null)
                return;

            if (Contains(edge))
            {
                return;
            }

            WrapperObjectCollection geometries = new WrapperObjectCollection(WrapperObjectType.Edge) { edge.Profile.Object3D };

            foreach (WrapperObject geometry in geometries)
            {
                geometry.AssociatedObject = edge;
            }

            this.AddObjectGroup(geometries, edge);
        }

        private void ProcessMuralCore(Mural mural)
        {
            // Hidden murals add nothing, not even their Group placeholder.
            if (mural.Hidden)
                return;

            if (mural.Group != null && !Contains(mural.Group))
            {
                AddObjectGroup(new WrapperObjectCollection(WrapperObjectType.Mural), mural.Group);
            }

            // Countertops take their own path and skip the generic face building; all other murals
            // are built as constructions with a placeholder.
            CounterTopMural countertopMural = mural as CounterTopMural;
            if (countertopMural != null)
            {
                ProcessCountertopMural(countertopMural);
                return;
            }

            this.ProcessConstruction(mural, true);
        }

        #region CounterTop
        private void ProcessCountertopMural(CounterTopMural countertopMural)
        {
            // Face-to-bevel assignments are refreshed against the walls of Framework.Get.CurLevel
            // before the mesh is generated with the fixed arguments 45.3 and 350.0. The mesh is
            // generated on every call, even when both groups below already exist.
            countertopMural.RefreshAllFaceToBevelAssignments(Framework.Get.CurLevel.Walls);
            IndexedFaceSet fs = CountertopGeometryBuilder.CreateCountertopGeometry(countertopMural, 45.3, 350.0);
            Material material = countertopMural.Material;

            // construction
            if (!Contains(countertopMural))
                AddObjectGroup(new WrapperObjectCollection(WrapperObjectType.Construction), countertopMural);

            // ConstructionFace
            if (!Contains(countertopMural.TopFace))
            {
                var geometry2 = new WrapperObjectCollection(WrapperObjectType.ConstructionFace)
                {
                    new WrapperObject( new MaterialObejct3D( material, fs ) )
                    {
                        AssociatedObject = countertopMural,
                        Material = countertopMural.Material
                    }
                };

                AddObjectGroup(geometry2, countertopMural.TopFace);
            }
        }
        #endregion CounterTop

        private void ProcessConstructionFace(ConstructionFace face)
        {
            if (!Contains(face))
            {
                WrapperObjectCollection geometry = new WrapperObjectCollection(WrapperObjectType.ConstructionFace);
                // The surface processor appends the face's geometry to the new collection, and the
                // owning construction's GlobalMatrix then places it.
                this.SurfaceProcessor.ProcessSurface(face.Surface, geometry);
                geometry.Transform = face.Construction.GlobalMatrix;
                AddObjectGroup(geometry, face);
            }
        }

        /// <summary>
        /// Walls and bevels pass false because ProcessWall2 and ProcessBevel2 later key their own
        /// geometry by the same object; an empty placeholder under that key would make their
        /// Contains checks return early and nothing would be built.
        /// </summary>
        private void ProcessConstruction( Construction construction, bool addConstructionPlaceholder )
        {
            if( addConstructionPlaceholder && !Contains( construction ) )
                AddObjectGroup( new WrapperObjectCollection( WrapperObjectType.Construction ), construction );

            foreach( ConstructionFace face in construction.AllFaces )
                ProcessConstructionFace( face );

            foreach (Aperture aperture in construction.Apertures)
                this.ProcessAperture(aperture);
        }

        private void ProcessLevelCore(Level level)
        {
            // Lights come first, then rooms, then walls; the level slabs are built after the rooms
            // so their holes come from the current room areas.
            this.ProcessLightsAndEnvironment(level);

            foreach (Room room in level.Rooms)
            {
                this.ProcessRoom(room);
            }
            foreach (Wall wall in level.Walls)
            {
                this.ProcessWall(wall);
            }
            
            //если поверхность ещё не отображена - она будет иметь вырезы по всей плошади комнат
            Area hole = null;
            // Each slab is built only when it is not yet present; RemoveSurface removes both slabs
            // so a changed room outline gets new holes on the next build. The ceiling uses the
            // rooms' FullArea and the floor uses Area.
            if (!Contains(level.Ceil))
            {
                hole = GetAllRoomsArea(level, true);

                this.ProcessLevelBounds(level.Ceil, hole);
            }

            if (!Contains(level.Floor))
            {
                hole = GetAllRoomsArea(level, false);

                this.ProcessLevelBounds(level.Floor, hole);
            }

            // The land platform is built only when the current user settings turn it on; once
            // built, it stays until its level key is removed.
            if (Framework.Get.PritezaSettings.CurrentUserSettings.ShowLandAreaPlatform)
            {
                ProcessLandAreaPlatform(level);
            }
            // Sun and sky are set on every call, unlike the other parts, which are added only when
            // missing.
            this.ProcessBackgroundImages(level);
        }

        private void ProcessBackgroundImages(Level level)
        {
            Document document = level.Building.LandArea.Document;
            if (document == null)
            {
                return;
            }
            this.SetSun(document.Sun);
            this.SetSky(document.Sky);
        }

        private void ProcessLandAreaPlatform(Level level)
        {
            // The platform is keyed by the level itself. With no rooms, nothing is added and
            // Contains(level) stays false.
            if (!Contains(level))
            {
                // Create help surface the under bottom background images

                Room room = null;
                if (level.Rooms.Count > 0)
                {
                    room = level.Rooms[0];
                }

                if (room != null)
                {
                    // The bounds of the first room's floor top face are enlarged by 1500 * 3 =
                    // 4500, and all room floor areas are cut out of that rectangle.
                    Rectangle2D areaBounds = room.Floor.TopFace.Surface.MainRegion.FullArea.GetBounds();
                    areaBounds.Enlarge(1500 * 3);
                    Area clippingArea = new Area(areaBounds);

                    clippingArea.Subtract(GetAllRoomsArea(level, false));

                    PlaneSurface surface = new PlaneSurface(SurfaceType.Plane)
                                               {Plane = new Geom3D.Plane(Geom3D.Point3D.Zero, Geom3D.Vector3D.OrtX, Geom3D.Vector3D.OrtY)};
                    // The platform plane starts at z = 0 with axes X and Y and is then shifted by
                    // -500 - 5 = -505 along its normal before the area is built.
                    surface.Plane.Shift(-500 - 5);

                    WrapperObject wall = WrapperObject.BuildArea(clippingArea, new AffineTransform(), surface.Plane, surface, true, 500);
                    wall.Material = GetDefaultMaterial();
                    wall.Material.SetParameter("Ambient", 0.3f);
                    // The group key is the level, but picking on the platform reports the
                    // document's land area as the associated object.
                    wall.AssociatedObject = level.Document.LandArea;

                    WrapperObjectCollection geometry = new WrapperObjectCollection(WrapperObjectType.LandArea) {wall};
                    AddObjectGroup(geometry, level);
                }
            }
        }

        private void ProcessLightsAndEnvironment(Level level)
        {
            // A level whose land area has no document gets no lights; the same check makes
            // ProcessBackgroundImages skip sun and sky.
            Document document = level.Building.LandArea.Document;
            if (document == null)
            {
                return;
            }

            foreach (Light light in document.Lights)
            {
                // Lights already in the scene are left alone; lights that are no longer in the
                // document are not removed here.
                if (!ContainsLight(light))
                {
                    AddLight(light);
                }
            }
        }

        private void ProcessLevelBounds(LevelBounds bounds, Area hole)
        {
            // The negative width makes the slab's second cap and side walls grow against the
            // bounds plane's normal.
            WrapperObjectCollection geometryCollection = ProcessLevelBounds(bounds, -bounds.Width, hole);
            AddObjectGroup(geometryCollection, bounds);
        }

        private void ProcessGroupObjectCore(GroupObject group)
        {
            // Walks the children recursively: murals and room objects are built, nested groups are
            // descended into, and any other child type is ignored. The apertures stored in the
            // group are built after all its children.
            foreach (RoomElement child in group.Children)
            {
                Mural mural = child as Mural;
                if (mural != null)
                {
                    ProcessMuralCore(mural);
                }
                else
                {
                    RoomObject roomObject = child as RoomObject;
                    if (roomObject != null)
                    {
                        ProcessRoomObjectCore(roomObject);
                    }
                    else
                    {
                        GroupObject childGroup = child as GroupObject;
                        if (childGroup != null)
                        {
                            this.ProcessGroupObjectCore(childGroup);
                        }
                    }
                }
            }

            foreach (Aperture aperture in @group.GetStoredApertures())
            {
                ProcessAperture(aperture);
            }
        }

        private void UpdateGroupObject(GroupObject group)
        {
            RemoveAll();
        }

        public bool CheckVisibility(ArrayList list)
        {
            // Every entry is cast to AbstractChild, so an entry of another type makes Cast throw
            // InvalidCastException. The | keeps calling base.CheckVisibility for every child, and
            // the result is true if any call returned true; an empty list gives false.
            return list.Cast<AbstractChild>().Aggregate(false, (current, child) => current | base.CheckVisibility(child));
        }

        public void ProcessLevel(Level level)
        {
            TimeProfiler.Start("LevelWrapper::ProcessLevel");
            // The lock wraps the whole build, including clearing the surface cache and releasing
            // unused resources, so another ProcessLevel call on any instance waits until this one
            // has finished.
            lock (locker)
            {
                bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
                try
                {
                    this.ProcessLevelCore(level);
                    // The surface cache is cleared only after the whole level has been built, so
                    // faces processed during one build share the cache.
                    this.SurfaceProcessor.ClearCache();
                    RemoveUnusedResource();
                }
                finally
                {
                    if (beginOperationsBatchLocalFlag)
                    {
                        Acceptor.EndOperationsBatch();
                    }
                }
            }
            TimeProfiler.End();
        }

        public void ProcessGroupObject(GroupObject group)
        {
            TimeProfiler.Start("LevelWrapper::ProcessGroupObject");
            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                this.ProcessGroupObjectCore(group);
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
            TimeProfiler.End();
        }

        public void ProcessMural(Mural mural)
        {
            // Unlike the other entry points, a null mural throws ArgumentNullException instead of
            // being ignored.
            if (mural == null)
            {
                throw new ArgumentNullException("mural");
            }

            TimeProfiler.Start("LevelWrapper::ProcessMural");
            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                ProcessMuralCore(mural);
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
            TimeProfiler.End();
        }

        public void ProcessRoomObject(RoomObject roomObject)
        {
            TimeProfiler.Start("LevelWrapper::ProcessRoomObject");
            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                ProcessRoomObjectCore(roomObject);
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
            TimeProfiler.End();
        }

        /// <summary>
        /// Builds only the room objects of the given room; its murals, faces, edges and corners are
        /// left alone.
        /// </summary>
        public void ProcessRoomObjects(Room room)
        {
            TimeProfiler.Start("LevelWrapper::ProcessRoomObjects");
            bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
            try
            {
                foreach (RoomObject roomObject in room.RoomObjects)
                {
                    ProcessRoomObjectCore(roomObject);
                }
            }
            finally
            {
                if (beginOperationsBatchLocalFlag)
                {
                    Acceptor.EndOperationsBatch();
                }
            }
            TimeProfiler.End();
        }

        public void RemoveCurrentLevel()
        {
            // Works on the global current level; nothing happens when none is set. Unused
            // resources are released after the level's groups are removed.
            if (Framework.Get.CurLevel != null)
            {
                bool beginOperationsBatchLocalFlag = Acceptor.BeginOperationsBatch();
                try
                {
                    RemoveLevel(Framework.Get.CurLevel);
                    RemoveUnusedResource();
                }
                finally
                {
                    if (beginOperationsBatchLocalFlag)
                    {
                        Acceptor.EndOperationsBatch();
                    }
                }
            }
        }
    }
}
