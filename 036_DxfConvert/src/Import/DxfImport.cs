/*
 * Loads a DWG or DXF file and turns its 3D content into a group of meshes; the 2D read is passed
 * on to DxfConvert.GetShapes. Read3DObject reads the model, rejects files with no Z extent, and
 * then walks the entities. Polyface meshes and 3D faces each become their own triangle object at
 * once. Solids, regions and inserts are gathered into a second model, which is drawn once through
 * Collector3D into one extra object. The group is then checked for size and flatness, made
 * single-sided and given rebuilt normals, and the finally block disposes both models.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;


using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;

using DxfConvert.Collectors;
using Priteza.Datamodel.Materials;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace DxfConvert.Import
{
    public static class DxfImport
    {
        private const int maxPolygonNum = 10000000;

        public static Object3D Read3DObject(params object[] parameters)
        {
            // The method returns null when no argument is given or the first one is not a string;
            // that string is used as the file path.
            if (parameters.Length == 0)
                return null;

            if (!(parameters[0] is string))
                return null;

            string fileDialogLink = parameters[0] as string;

            DxfModel dxfModel;

            // The extension test ignores case, so ".DWG" also goes to the DWG reader; every other
            // extension is read as DXF.
            if (String.Compare(Path.GetExtension(fileDialogLink), ".dwg", true) == 0)
                dxfModel = DwgReader.Read(fileDialogLink);
            else
                dxfModel = DxfReader.Read(fileDialogLink);

            if (dxfModel.Entities.Count == 0)
                return null;

            BoundsCalculator calc = new BoundsCalculator();
            calc.GetBounds(dxfModel);
            // A model whose bounds have zero height in Z is rejected before any mesh is built.
            if (calc.Bounds.Max.Z - calc.Bounds.Min.Z == 0)
                throw new InvalidDataException("There is no 3D geometry.");

            Object3DGroup objectGroup = new Object3DGroup();
            DxfModel regionModel = new DxfModel();

            foreach (var entity in dxfModel.Entities)
            {
                // These are created fresh for each entity. The dictionary maps each vertex object,
                // by reference, to its index in points, so face corners are matched by identity
                // rather than by equal coordinates.
                Dictionary<DxfVertex3D, int> dict = new Dictionary<DxfVertex3D, int>(ReferenceEqualityComparer<DxfVertex3D>.Instance);
                Point3DFCollection points = new Point3DFCollection();
                Int32Collection triangles = new Int32Collection();

                if (entity is DxfPolyfaceMesh)
                {
                    DxfPolyfaceMesh dxfMesh = (DxfPolyfaceMesh)entity;

                    foreach (var vertex in dxfMesh.Vertices)
                    {
                        // Y is negated, as for the 3D face points and the solids below.
                        points.Add(new Point3DF((float)vertex.X, (float)-vertex.Y, (float)vertex.Z));
                        // Dictionary.Add throws if the same vertex object appears twice in the
                        // mesh's vertex list.
                        dict.Add(vertex, points.Count - 1);
                    }

                    foreach (var face in dxfMesh.Faces)
                    {
                        if (face.Corners.Count == 3)
                        {
                            foreach (var corner in face.Corners)
                                triangles.Add(dict[corner.Vertex]);
                            continue;
                        }
                        else
                        {
                            // Faces that are not triangles are split into a fan of triangles from
                            // their first corner. A face with fewer than three corners adds none.
                            var localIndexes = new Int32Collection();
                            foreach (var corner in face.Corners)
                                localIndexes.Add(dict[corner.Vertex]);

                            // Example: a quad whose corners map to indexes 4, 5, 6, 7 gives the
                            // triangles (4,5,6) and (4,6,7).
                            for (int i = 1; i + 1 < localIndexes.Count; i++)
                            {
                                triangles.Add(localIndexes[0]);
                                triangles.Add(localIndexes[i]);
                                triangles.Add(localIndexes[i + 1]);
                            }
                        }
                    }
                    // A mesh with no vertices or no usable faces adds no object to the group.
                    if (points.Count == 0 || triangles.Count == 0)
                        continue;

                    IndexedFaceSet meshFaceSet = new IndexedFaceSet(points, triangles, new Vector3DFCollection(), null, false);
                    MaterialObejct3D meshObject = new MaterialObejct3D(new Material(), meshFaceSet) { AllowDoubleSide = false };
                    objectGroup.Children.Add(meshObject);
                }
                if (entity is Dxf3DFace)
                {
                    foreach (var point in ((Dxf3DFace)entity).Points)
                        points.Add(new Point3DF((float)point.X, (float)-point.Y, (float)point.Z));

                    // The face is taken as the last four points added and split along its
                    // first-to-third diagonal. With points 0 to 3 this gives the triangles (0,1,2)
                    // and (2,3,0).
                    triangles.Add(points.Count - 4);
                    triangles.Add(points.Count - 3);
                    triangles.Add(points.Count - 2);
                    triangles.Add(points.Count - 2);
                    triangles.Add(points.Count - 1);
                    triangles.Add(points.Count - 4);

                    if (points.Count == 0 || triangles.Count == 0)
                        continue;

                    IndexedFaceSet faceSet = new IndexedFaceSet(points, triangles, new Vector3DFCollection(), null, false);
                    MaterialObejct3D faceObject = new MaterialObejct3D(new Material(), faceSet) { AllowDoubleSide = false };
                    objectGroup.Children.Add(faceObject);
                }
                // Solids, regions and inserts are not meshed here. They are collected into
                // regionModel and drawn together after the loop.
                if (entity is Dxf3DSolid)
                {
                    Dxf3DSolid dxf3DSolid = (Dxf3DSolid)entity;
                    regionModel.Entities.Add(dxf3DSolid);
                }
                if (entity is DxfRegion)
                {
                    var dxfRegion = entity as DxfRegion;
                    regionModel.Entities.Add(dxfRegion);
                }
                if (entity is DxfInsert)
                {
                    var dxfInsert = entity as DxfInsert;
                    regionModel.Entities.Add(dxfInsert);
                }
            }

            try
            {
                if (regionModel.Entities.Count != 0)
                {
                    Collector3D collector3D = new Collector3D();

                    var graphicsConfig = new GraphicsConfig { NoOfSplineLineSegments = 1 };
                    var modelSpaceNavigation = new WW.Cad.Drawing.DrawContext.Wireframe.ModelSpace(regionModel, graphicsConfig, WW.Math.Matrix4D.Identity);
                    // Drawing the region model reports each entity's paths to collector3D. It
                    // accumulates points and fan indexes for all of them, so they end up in the
                    // one face set built below.
                    regionModel.Draw(modelSpaceNavigation, collector3D);

                    IndexedFaceSet regionFaceSet = new IndexedFaceSet(collector3D.m_points, collector3D.m_indexes, new Vector3DFCollection(), null, false);
                    MaterialObejct3D regionObject = new MaterialObejct3D(new Material(), regionFaceSet) { AllowDoubleSide = false };
                    objectGroup.Children.Add(regionObject);
                }

                // The user is asked only above 10,000,000 polygons. Answering No abandons the
                // import with null, and any other answer continues.
                if (objectGroup.GetCountPolygons() > maxPolygonNum &&
                    PritezaMessageBox.Show(ModuleImpl.DxfStrings.A_LOT_OF_TIME_TO_PROCESS_OBJECT, PritezaMessageBoxTypes.Question, false, null) == DialogResult.No)
                    return null;

                BoundingBox boundingBox = objectGroup.CalculateBoundingBox();
                // A zero extent along any axis of the finished group counts as flat and is
                // rejected.
                if (boundingBox.SizeX == 0 || boundingBox.SizeY == 0 || boundingBox.SizeZ == 0)
                    throw new InvalidDataException("Object is does not contain 3D geometry.");

                objectGroup.EnableDoubleSide(false);
                objectGroup.RebuildNormals();

                dxfModel.Dispose();

                return objectGroup;
            }
            catch (OutOfMemoryException)
            {
                // Running out of memory while building the meshes yields null instead of an
                // exception.
                return null;
            }
            finally
            {
                // This runs on every exit from the try block, including the null return and thrown
                // exceptions, so both models are released.
                if (dxfModel != null)
                    dxfModel.Dispose();
                if (regionModel != null)
                    regionModel.Dispose();
            }
        }

        public static List<GeneralPath> Read2DRegion(params object[] parametrs)
        {
            // Arguments are checked as in Read3DObject, and the path string is passed unchanged to
            // DxfConvert.GetShapes.
            if (parametrs.Length == 0)
                return null;

            if (!(parametrs[0] is string))
                return null;

            string fileDialogLink = parametrs[0] as string;

            return DxfConvert.GetShapes(fileDialogLink);
        }
    }
}
