/*
 * Writes a building scene to an IFC file by feeding walls, their openings, murals and selected
 * furniture into one exporter, then saving it. Export picks the exporter from a format string and
 * walks the walls first, because each wall's returned id is what its windows and doors attach to.
 * Murals are rebuilt as 3D meshes through GetRoomObjectFromMural, moved so their bounding box
 * starts at the origin, and sent as building element proxies. Furniture comes from the shared
 * Get.CurRoom rather than from a parameter and is treated the same way. SaveAs must run after
 * every element is added, and the finally block disposes the exporter even when a step throws.
 */
using BimImport.Export;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace BuildingExport
{
    /// <summary>
    /// Has only static members and keeps no state between calls.
    /// </summary>
    class IfcSceneExporter
    {
        #region Export

        /// <summary>
        /// sanitaryObjectTypes filters which room objects count as furniture to export. murals is
        /// read only when exportMural is true, and apertures are read only when exportDoorWindow is
        /// true.
        /// </summary>
        public static void Export(string path, 
                                       WallCollection walls, 
                                       MuralCollection murals, 
                                       List<SanitaryObjectType> sanitaryObjectTypes, 
                                       bool exportDoorWindow,
                                       bool exportMural, 
                                       string ifcModelFormat)
        {
            BimImport.Export.IIfcExporter exporter = null;              

            // Only the exact string "IFC2x3" selects the 2x3 exporter; any other value, including
            // null or a different casing, falls through to IfcExporter.
            if (ifcModelFormat == "IFC2x3")
            {
                exporter = new IfcExporter2x3();
            }
            else
            {
                exporter = new IfcExporter();
            }

            try
            {
                foreach (var wall in walls)
                {
                    // l1 and l3 join the inner and outer faces at each end of the wall, so l2,
                    // between their midpoints, runs along the wall's centre line.
                    Line2D l1 = new Line2D(wall.InnerStartPoint, wall.OuterStartPoint);
                    Line2D l3 = new Line2D(wall.InnerEndPoint, wall.OuterEndPoint);
                    Line2D l2 = new Line2D(l1.GetCenterPoint(), l3.GetCenterPoint());

                    // The centre line is shortened by one full thickness, so a 5.0 centre line
                    // with thickness 0.2 gives a length of 4.8.
                    double newLength = l2.Length - wall.Thickness;
                    double newWidth = wall.Thickness;

                    // Only the plan direction is kept; Z is forced to 0 so the wall stays upright.
                    Priteza.Geom3D.Vector3D r = 
                        new Vector3D(wall.Direction.X, wall.Direction.Y, 0);

                    // The wall is placed at the midpoint of the centre line, and the returned id
                    // ties every aperture below to this wall.
                    string wallGuid = exporter.ExportStraightWall(l2.GetCenterPoint(), newLength,  
                        newWidth, wall.Height, r, wall.MountingHeight);

                    if (exportDoorWindow)
                    {
                        #region Apertures

                        // Position in plan comes from the 2D creation point, and the height offset
                        // comes from the Z of the 3D creation point.
                        foreach (var rw in wall.GetChildren().OfType<WindowAperture>())
                        {
                            exporter.ExportWindow(wallGuid,
                                    rw.GetCreationPoint2D(),
                                    rw.Depth,
                                    rw.Width,
                                    rw.Height,
                                    rw.GetCreationPoint3D().Z);
                        }

                        foreach (var rd in wall.GetChildren().OfType<DoorAperture>())
                        {
                            exporter.ExportDoor(wallGuid,
                                    rd.GetCreationPoint2D(),
                                    rd.Depth,
                                    rd.Width,
                                    rd.Height,
                                    rd.GetCreationPoint3D().Z);
                        }

                        #endregion

                        #region Constructive apertures

                        // Constructive apertures are routed by Type; any type other than the two
                        // checked here is skipped without output.
                        foreach (var ca in wall.GetChildren().OfType<ConstructiveAperture>())
                        {
                            if (ca.Type == Priteza.Datamodel.Architect.Apertures.ApertureTypes.ConstructiveWindowAperture)
                            {
                                exporter.ExportWindow(wallGuid,
                                    ca.GetCreationPoint2D(),
                                    ca.Depth,
                                    ca.Width,
                                    ca.Height,
                                    ca.GetCreationPoint3D().Z);
                            }
                            else if (ca.Type == Priteza.Datamodel.Architect.Apertures.ApertureTypes.ConstructiveDoorAperture)
                            {
                                exporter.ExportDoor(wallGuid,
                                    ca.GetCreationPoint2D(),
                                    ca.Depth,
                                    ca.Width,
                                    ca.Height,
                                    ca.GetCreationPoint3D().Z);
                            }
                        }

                        #endregion
                    }
                }

                #region Murals

                if (exportMural)
                {
                    foreach (var m in murals)
                    {
                        // Placement is read from the original mural, but geometry is built from a
                        // deep clone so the flips and transforms below leave the scene's mural
                        // unchanged.
                        var globalConnector = m.GlobalConnector;

                        GroupObject groupObject = new GroupObject();
                        // The builder takes a GroupObject, so the single clone is wrapped in one.
                        groupObject.Add((Mural)(m.DeepClone() as Mural));
                        RoomObject roomObject = GetRoomObjectFromMural(groupObject);
                        // A null result means the build failed or threw; that mural is skipped and
                        // the export continues.
                        if (roomObject == null)
                            continue;

                        // Mirror across X, then translate by the negated bounding-box minimum so
                        // the mesh starts at the origin; if MinX is -3 after the flip, the shift
                        // is +3 in X.
                        roomObject.Object3D.Flip(new Vector3D(1, 0, 0));
                        BoundingBox bbox = roomObject.Object3D.CalculateBoundingBox();
                        Matrix4D translate = Matrix4D.BuildTranslation(-bbox.MinX, -bbox.MinY, -bbox.MinZ);
                        roomObject.Object3D.Transform = translate;
                        roomObject.Object3D.CompileTransform();

                        // The box is measured again after the Y flip, because the translation must
                        // use the bounds at this point.
                        roomObject.Object3D.Flip(new Vector3D(0, 1, 0));
                        bbox = roomObject.Object3D.CalculateBoundingBox();
                        translate = Matrix4D.BuildTranslation(-bbox.MinX, -bbox.MinY, -bbox.MinZ);
                        roomObject.Object3D.Transform = translate;
                        roomObject.Object3D.CompileTransform();

                        roomObject.Width = m.Width;
                        roomObject.Thickness = m.Thickness;
                        roomObject.Height = m.Height;

                        // The three lists are built from the same face sets in the same order, so
                        // entry i in each describes the same mesh.
                        IEnumerable<IndexedFaceSet> indexedFaceSets =
                            roomObject.Object3D.GetGeometries().OfType<IndexedFaceSet>();

                        List<Point3DFCollection> pointsList =
                            indexedFaceSets.Select(a => a.Coords).ToList();

                        List<Int32Collection> indexes =
                            indexedFaceSets.Select(a => a.Indexes).ToList();

                        List<Vector3DFCollection> normalsList =
                            indexedFaceSets.Select(a => a.Normals).ToList();

                        // RotationZ is in degrees. Rounding to 3 places makes 90 degrees give
                        // exactly (0, 1) instead of a tiny nonzero cosine.
                        double cos = Math.Round(Math.Cos(globalConnector.RotationZ * (Math.PI / 180.0)), 3);
                        double sin = Math.Round(Math.Sin(globalConnector.RotationZ * (Math.PI / 180.0)), 3);

                        Vector2D v2 = new Vector2D(cos, sin);

                        // Murals pass an empty description, whereas furniture passes its catalogue
                        // string.
                        exporter.CreateBuildingElementProxy(m.Name,
                                                            globalConnector.Location,
                                                            v2,
                                                            pointsList,
                                                            indexes,
                                                            normalsList,
                                                            "");
                    }
                }

                #endregion

                #region Furniture

                foreach (var o in Get.CurRoom.RoomObjects)
                {
                    // sanType is null when the object has no SanitaryObject; only objects whose
                    // type is in sanitaryObjectTypes are exported.
                    SanitaryObjectType sanType = o.SanitaryObject?.GetObjectType();

                    if (sanitaryObjectTypes.Contains(sanType))
                    {
                        // Produces "Brand:Series:OrderNumber"; null parts become empty, so a
                        // missing series gives "Brand::OrderNumber".
                        string s = o?.Brand + ":" + o?.Series + ":" + o?.OrderNumber;
   
                        var globalConnector = o.GlobalConnector;

                        // The clone keeps the room's own geometry untouched. Unlike murals, only
                        // an X flip and one origin shift are applied.
                        Object3D obj3d = o.Object3D.Clone();

                        obj3d.Flip(new Vector3D(1, 0, 0));
                        BoundingBox bbox = obj3d.CalculateBoundingBox();
                        Matrix4D translate = Matrix4D.BuildTranslation(-bbox.MinX, -bbox.MinY, -bbox.MinZ);
                        obj3d.Transform = translate;
                        obj3d.CompileTransform();

                        IEnumerable<IndexedFaceSet> indexedFaceSets =
                            obj3d.GetGeometries().OfType<IndexedFaceSet>();

                        List<Point3DFCollection> pointsList =
                            indexedFaceSets.Select(a => a.Coords).ToList();

                        List<Int32Collection> indexes =
                            indexedFaceSets.Select(a => a.Indexes).ToList();

                        List<Vector3DFCollection> normalsList =
                            indexedFaceSets.Select(a => a.Normals).ToList();

                        double cos = Math.Round(Math.Cos(globalConnector.RotationZ * (Math.PI / 180.0)), 3);
                        double sin = Math.Round(Math.Sin(globalConnector.RotationZ * (Math.PI / 180.0)), 3);

                        Vector2D v2 = new Vector2D(cos, sin);

                        exporter.CreateBuildingElementProxy(o.Name, 
                                                            globalConnector.Location,                                                             
                                                            v2,
                                                            pointsList,
                                                            indexes,
                                                            normalsList,
                                                            s);
                    }
                }

                #endregion   

                // If any export call above throws, this is never reached and no file is written,
                // but the exporter is still disposed.
                exporter.SaveAs(path);
            }
            finally
            {
                if (exporter != null)
                    exporter.Dispose();
            }
        }

        /// <summary>
        /// Builds the group's 3D geometry through the shared builder instance and wraps it in a
        /// RoomObject with a null second argument. Any exception is swallowed and null returned, so
        /// callers must check for null.
        /// </summary>
        public static RoomObject GetRoomObjectFromMural(GroupObject groupObject)
        {            
            try
            {
                Object3D obj = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build(groupObject);

                if (obj == null)
                    return null;

                RoomObject r = new RoomObject(obj, null);

                return r;
            }
            catch (Exception)
            {
            }

            return null;
        }

        #endregion
    }
}
