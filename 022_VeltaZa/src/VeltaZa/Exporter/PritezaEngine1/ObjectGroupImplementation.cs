/*
 * Turns a collection of wrapper objects into a single DrawingObject in the scene graph and keeps
 * the group's visibility in step with the drawing objects it tracks. TryBuildDrawingObjectInternal
 * merges every wrapper's indices, points, normals and texture coordinates into shared buffers and
 * records the last triangle of each wrapper. It then applies the transform and calls SetMaterial,
 * which copies material parameters and loads textures through the graph's TextureManager.
 * SetMaterial also picks a render material type from the material description. The IsVisible
 * setter walks the group's map entries and looks up their drawing objects by ID to push a new
 * visibility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using VeltaZa.Scene;
using GalmeRel;
using Light=VeltaZa.Scene.Light;
using Material=VeltaZa.Scene.Material;
using VeltaZa.Exporter;

namespace VeltaZa.Exporter.PritezaEngine1 {
    public class ObjectGroupImplementation : ObjectGroup {
        #region Fields
        /// <summary>
        /// Graph that creates and owns the drawing objects built here and provides the texture
        /// manager for all maps.
        /// </summary>
        private readonly SceneGraph sceneGraph;
        /// <summary>
        /// Visibility given to each newly built drawing object and pushed to existing ones by the
        /// setter.
        /// </summary>
        private bool isVisible;
        #endregion

        #region Constructors
        public ObjectGroupImplementation(SceneGraph sceneGraph, bool isVisible) {
            this.sceneGraph = sceneGraph;
            this.isVisible = isVisible;
        }
        #endregion

        #region Public
        #region Properties
        public override bool IsVisible {
            get {
                return isVisible;
            }
            set {
                // Map [DrawingObjectID] - DrawingObject
                var lookupTable = sceneGraph.DrawingObjects.ToDictionary(v => v.ID);

                // dro is written by TryGetValue inside the Where predicate; because Where is lazy,
                // each loop body runs right after its predicate matched, so dro holds that entry's
                // object. Entries whose ID is not in the graph are skipped.
                DrawingObject dro = null;
                foreach (MapEntryContainer entryContainer in this.m_mapEntries.Where(v => lookupTable.TryGetValue(v.DrawingObjectID, out dro))) {
                    dro.Visible = value;
                }

                // The flag is stored even when no entry matched, so objects built later still
                // receive the new value.
                isVisible = value;
            }
        }

        public override bool IsVisibleInReflection { get; set; }
        #endregion
        #endregion

        #region Protected
        #region Methods
        /// <summary>
        /// An empty collection yields false and an empty container; otherwise exactly one drawing
        /// object is built from all wrappers and its ID is returned with one range entry per
        /// wrapper.
        /// </summary>
        protected override bool TryBuildDrawingObjectInternal(WrapperObjectCollection wrapperObjects, ITransform3D transform, AbstractChild assosiatedObject, out MapEntryContainer mec) {
            if (wrapperObjects.Count <= 0) {
                mec = new MapEntryContainer();
                return false;
            }

            // The first wrapper alone decides whether normal and texture buffers exist and
            // supplies the material, mirror normal and billboard settings for the whole merged
            // object.
            WrapperObject defaultObject = wrapperObjects[0];

            // Build united geometry
            int indexesCount = 0;
            // Totals over all wrappers size the merged buffers in a single allocation.
            int pointsCount = 0;
            foreach (WrapperObject o in wrapperObjects) {
                indexesCount += o.IndexesCount;
                pointsCount += o.PointsCount;
            }
            var newIndexes = new uint[indexesCount];
            var newPoints = new Float3[pointsCount];
            // A later wrapper without normals or texture coordinates leaves its slots at default
            // values; if the first wrapper has none, the other wrappers' data is not copied.
            var newNormals = defaultObject.HasNormals ? new Float3[pointsCount] : null;
            var newTexCoords = defaultObject.HasTexCoords ? new Float2[pointsCount] : null;

            int currentIndexesCount = 0;
            int currentPointsCount = 0;

            // One entry per wrapper, in collection order, each holding that wrapper's owner,
            // material and texcoord flag.
            var lightsIndexes = new ObjectAndIndex[wrapperObjects.Count];
            var relatedPlugObjectLights = new List<ObjectLight>();

            for (int i = 0; i < wrapperObjects.Count; ++i) {
                WrapperObject o = wrapperObjects[i];
                

                // Example: after a first wrapper with 4 points, index 0 of the second wrapper is
                // stored as 4.
                for (int j = 0; j < o.IndexesCount; ++j) {
                    // Each index is shifted by the number of points already copied so that it
                    // points into the merged point array.
                    newIndexes[currentIndexesCount + j] = (uint)(o.Indexes[j] + currentPointsCount);
                }
                currentIndexesCount += o.IndexesCount;

                for (int j = 0; j < o.PointsCount; ++j) {
                    newPoints[j + currentPointsCount] = o.Points[j];
                }
                if (o.HasNormals && newNormals != null) {
                    for (int j = 0; j < o.PointsCount; ++j) {
                        newNormals[j + currentPointsCount] = o.Normals[j];
                    }
                }
                if (o.HasTexCoords && newTexCoords != null) {
                    for (int j = 0; j < o.PointsCount; ++j) {
                        newTexCoords[j + currentPointsCount] = o.TexCoords[j];
                    }
                }
                // The point offset advances only after points, normals and texcoords are copied,
                // because all three share it. The entry built next stores the wrapper's last
                // triangle in the merged buffer: wrappers with 6 and 9 indices give triangles 1
                // and 4.
                currentPointsCount += o.PointsCount;

                // IntersectHitImplementation will use last index 
                lightsIndexes[i] = new ObjectAndIndex((uint)(currentIndexesCount/3 - 1), o.AssociatedObject, o.Material, o.HasTexCoords);
               

                // Object lights are only collected here and are mapped to the drawing object's ID
                // once that object exists.
                if (o.ObjectLight != null) {
                    relatedPlugObjectLights.Add(o.ObjectLight);
                }
            }
            
            DrawingObjectType DrawingObjectType = DetermineDrawingObjectType(wrapperObjects);
            DrawingObject drawingObject = sceneGraph.CreateDrawingObject(DrawingObjectType);
            // Texture coordinates are passed only together with normals; without normals both go
            // in as null.
            if (newNormals == null) {
                newTexCoords = null;
            }
            drawingObject.SetGeometry(newIndexes, newPoints, newNormals, newTexCoords);



            SetTransformMatrix(drawingObject, transform);
            // SetMaterial receives the per-wrapper entries so IsMirrorableTile can inspect the
            // first wrapper's owner.
            SetMaterial(drawingObject, defaultObject, sceneGraph, lightsIndexes, wrapperObjects.Type);

            foreach (ObjectLight plugObjectLight in relatedPlugObjectLights) {
                MapObjectLightToDrawingObject.Add(plugObjectLight, drawingObject.ID);
            }
            if (defaultObject.IsBillboard) {
                drawingObject.IsBillboard = true;
                drawingObject.BillboardRotationAxis = defaultObject.BillboardRotationAxis;
            }

            // New objects take the group's current visibility rather than a default.
            drawingObject.Visible = isVisible;
                

            mec = new MapEntryContainer(drawingObject.ID, lightsIndexes);
            return true;
        }

        /// <summary>
        /// Copies parameters into the drawing material, then loads diffuse, environment, reflection
        /// and bump maps. A failed diffuse, environment, reflection or bump load is reported to
        /// ErrorManager and the remaining steps still run.
        /// </summary>
        private static void SetMaterial(DrawingObject drawingObject, WrapperObject wrapperObject, SceneGraph sceneGraph, ObjectAndIndex[] indexes, WrapperObjectType WrapperObjectType) {
            Priteza.Datamodel.Materials.Material materialSoure = wrapperObject.Material;
            Material material = drawingObject.Material;

            // All material changes are made between this BeginEdit and the EndEdit at the end.
            material.BeginEdit();
            material.Emissive = materialSoure.GetParameterFloat("Emissive");
            // Alpha is 1.1 minus transparency, capped at 1: transparency 0.5 gives 0.6,
            // transparency 0 gives 1, transparency 1 gives 0.1.
            float alpha = MathF.Min(1f, 1f - materialSoure.Transparency + 0.1f);
            var previewColor = new Float4(materialSoure.Diffuse.ToGalmeRelFloat3(), alpha);
            material.Color = previewColor;
            material.Ambient = materialSoure.GetParameterFloat("Ambient");
            material.Doublesided = materialSoure.GetParameterBoolean("Doublesided");
            material.Glossiness = materialSoure.Glossiness;
            // Specular strength is scaled by glossiness, so zero glossiness removes the specular
            // term whatever the multiplier.
            material.Specular = materialSoure.SpecularMultiplier * materialSoure.Glossiness;
            material.Reflection = materialSoure.Reflectivity;
            material.MirrorPlaneNormal = wrapperObject.MirrorPlaneNormal.ToGalmeRelFloat3RightUpForward();
            material.Translucency = materialSoure.GetParameterFloat("Translucency");
            material.ClampColorKoef = materialSoure.GetParameterFloat("ClampColorKoef");

            // diffuse map
            Stream tesxturePrc = ExternalManagers.TextureImageLoader.GetDecodedTextureStream(materialSoure.DiffuseMap, true, true);
            // The key is the map's identity hash, or the full path for file sources, so the same
            // path always gives the same key.
            if( tesxturePrc != null ) {
                string textureName = RuntimeHelpers.GetHashCode(materialSoure.DiffuseMap).ToString();
                if( materialSoure.DiffuseMap is FileTextureSource ) {
                    textureName = ((FileTextureSource)materialSoure.DiffuseMap).FullPath;
                }
                MemoryStream mem = null;
                // The decoded stream is copied into a memory stream rewound to zero before
                // GetTexture reads it; the copy is closed in finally whether or not loading
                // succeeded.
                try {
                    mem = new MemoryStream();
                    tesxturePrc.CopyTo(mem);

                    mem.Seek(0, SeekOrigin.Begin);
                    drawingObject.TextureHolder = sceneGraph.TextureManager.GetTexture(textureName,
                        mem, -2, -2);
                }
                catch( Exception e ) {
                    ErrorManager.Report("ObjectsGroup::SetMaterial()",
                        "Unable to load texture.", e);
                }

                finally {
                    if( mem != null ) {
                        mem.Close();
                        mem.Dispose();
                    }
                }
            }
            // Descriptions are matched after upper-casing. An unmatched description becomes Chrome
            // only when refl_is_metal is set; otherwise the material's type is left as it was.
            switch (materialSoure.Description.ToUpper()) {
                case "REGION":
                    material.Type = VeltaZa.Scene.MaterialType.Unknown;
                    break;
                case "TILE":
                    // Tiles get a flat mirror only when IsMirrorableTile accepts them, otherwise
                    // the Unknown type.
                    material.Type = IsMirrorableTile(indexes, materialSoure) ? VeltaZa.Scene.MaterialType.FlatMirror : VeltaZa.Scene.MaterialType.Unknown;
                    break;
                case "MIRROR":
                case "MIRROR_TEMPORARY":
                    material.Type = IsMirrorableTile(indexes, materialSoure) ? VeltaZa.Scene.MaterialType.FlatMirror : VeltaZa.Scene.MaterialType.FlatMirror;
                    break;
                case "CHROME":
                case "BRONZE":
                case "COPPER":
                case "GOLD":
                case "STEEL":
                    material.Type = VeltaZa.Scene.MaterialType.Chrome;
                    break;
                case "CERAMICS":
                case "CERAMICS_TEMPORARY":
                case "GLASS":
                    material.Type = VeltaZa.Scene.MaterialType.Ceramics;
                    break;
                case "WATER":
                    material.Type = VeltaZa.Scene.MaterialType.Ceramics;
                    Float4 col = material.Color;
                    // Water overrides the alpha computed from transparency with a fixed 0.8.
                    col.A = 0.8f;
                    material.Color = col;
                    break;
                case "SILHOUETTE":
                    // Silhouette materials are both phantom and of Silhouette type.
                    material.Phantom = true;
                    material.Type = VeltaZa.Scene.MaterialType.Silhouette;
                    break;
                default:
                    if (materialSoure.GetParameterBoolean("refl_is_metal")) {
                        material.Type = VeltaZa.Scene.MaterialType.Chrome;
                    }
                    break;
            }

            material.Brdf0Degree = materialSoure.GetParameterFloat("BrdfZeroDegreeReflectivity");
            material.Brdf90Degree = materialSoure.GetParameterFloat("BrdfNinetyDegreeReflectivity");
            material.BrdfCurve = materialSoure.GetParameterFloat("brdf_curve");
            material.ParallaxFactor = materialSoure.GetParameterFloat("ParallaxFactor");

            // environment map
            string envMapFileName = materialSoure.GetParameterString("EnvironmentMap");
            // Runs only when the parameter names an existing file; any previous cube texture is
            // removed from the texture manager before the new one is assigned.
            if (!string.IsNullOrEmpty(envMapFileName) && File.Exists(envMapFileName)) {
                try {
                    if (drawingObject.CubeTextureHolder != null) {
                        sceneGraph.TextureManager.RemoveTexture(drawingObject.CubeTextureHolder);
                    }
                    drawingObject.CubeTextureHolder = sceneGraph.TextureManager.GetTextureCube(envMapFileName);
                }
                catch (Exception e) {
                    ErrorManager.Report("ObjectsGroup::SetMaterial()", "Unable to load environment map from file.", e);
                }
            }

            // reflection map
            try {
                Stream stream;
                string id;
                // GetMapIdAndStream returns false when the map yields no stream; the reflection
                // holder then keeps its current value.
                if (MaterialsManager.GetMapIdAndStream(materialSoure.ReflectionMap, out stream, out id)) {
                    drawingObject.ReflectionMapHolder = sceneGraph.TextureManager.GetReflectionMap(stream, id);
                }
            }
            catch (Exception e) {
                ErrorManager.Report("ObjectsGroup::SetMaterial()", "Unable to load reflection map from file.", e);
            }

            // bump map
            try {
                Stream stream;
                string id;
                // A normal map wins over a bump map, and the displacement map is tried only when
                // the bump map yields nothing; both branches compute bump data before assigning
                // the holder.
                if (MaterialsManager.GetMapIdAndStream(materialSoure.NormalMap, out stream, out id)) {
                    drawingObject.CalculateBumpMapData();
                    drawingObject.BumpMapHolder = sceneGraph.TextureManager.GetBumpMap(stream, id, 0f, true);
                }
                else if (MaterialsManager.GetMapIdAndStream(materialSoure.BumpMap, out stream, out id)
                    || MaterialsManager.GetMapIdAndStream(materialSoure.DisplacementMap, out stream, out id)) {
                    drawingObject.CalculateBumpMapData();
                    float bumpFactor = materialSoure.GetParameterFloat("BumpFactor");
                    // The key includes the bump factor, so one map used with two factors gives two
                    // keys; normal maps are requested with factor 0 and the last flag set.
                    drawingObject.BumpMapHolder = sceneGraph.TextureManager.GetBumpMap(stream, string.Format("ID: {0}; BumpFactor: {1};", id, bumpFactor), bumpFactor, false);
                }
            }
            catch (Exception e) {
                ErrorManager.Report("ObjectsGroup::SetMaterial()", "Unable to load bump map.", e);
            }
            // Aperture wrappers with any transparency become phantom, overriding the phantom value
            // the description switch left.
            switch (WrapperObjectType) {
                case Priteza.Wrapper3D.WrapperObjectType.Aperture:
                    // for transparent window
                    material.Phantom = materialSoure.Transparency > 0f;
                    break;
            }

            drawingObject.DrawWireframe = materialSoure.GetParameterBoolean("Wireframe");
            drawingObject.DrawNormals = materialSoure.GetParameterBoolean("Normals");

            // Any other value, including a missing one, leaves CastShadow as it was.
            switch (materialSoure.GetParameterString("CastShadowOverride")) {
                case "NotOverride":
                    drawingObject.CastShadow = wrapperObject.CastShadow;
                    break;
                case "Cast":
                    drawingObject.CastShadow = true;
                    break;
                case "NotCast":
                    drawingObject.CastShadow = false;
                    break;
            }

            material.EndEdit();
        }

        /// <summary>
        /// Rejects non-reflective materials and empty or ownerless entries; only the first
        /// wrapper's owner is checked. A tile is rejected when it has no surface or its surface is
        /// football-, tennis- or snow-like, and any other owner is accepted.
        /// </summary>
        private static bool IsMirrorableTile(ObjectAndIndex[] indexes, Priteza.Datamodel.Materials.Material material) {
            // mirrored reflection is disabled for special tiles
            if (material.Reflectivity <= 0f) {
                return false;
            }
            if (indexes.Length == 0) {
                return false;
            }
            if (indexes[0].AssociatedObject == null) {
                return false;
            }
            var tile = indexes[0].AssociatedObject as TileRegion;
            if (tile != null) {
                Priteza.Datamodel.Architect.Surface surface = tile.Surface;
                if (surface == null) {
                    return false;
                }
                if (surface.Type == Priteza.Datamodel.Architect.SurfaceType.FootballFieldLike ||
                    surface.Type == Priteza.Datamodel.Architect.SurfaceType.TennisFieldLike ||
                    surface.Type == Priteza.Datamodel.Architect.SurfaceType.SnowLike) {
                    return false;
                }
            }
            return true;
        }

        private static void SetTransformMatrix(DrawingObject drawingObject, ITransform3D transform) {
            // Reference comparison with the shared identity instance; in that case no matrix is
            // built and the drawing object keeps its existing one.
            if (transform == (ITransform3D)IdentityTransform.Instance) {
                return;
            }
            // The built matrix is converted to the renderer's axis convention before assignment.
            drawingObject.TransformMatrix = transform.BuildMatrix().ToGalmeRelFloat4x4RightUpForward();
        }

        private static DrawingObjectType DetermineDrawingObjectType(WrapperObjectCollection WrapperObjectCollection) {
            // A null collection falls back to common geometry instead of throwing.
            if (WrapperObjectCollection == null) {
                return DrawingObjectType.Common;
            }
            // Room objects and construction faces get their own work-mode drawing (transparent
            // sanitary, gray construction); everything else is common geometry.
            switch (WrapperObjectCollection.Type) {
                case Priteza.Wrapper3D.WrapperObjectType.RoomObject:
                    return DrawingObjectType.RoomObject;
                case Priteza.Wrapper3D.WrapperObjectType.ConstructionFace:
                    return DrawingObjectType.ConstructionFace;
                default:
                    return DrawingObjectType.Common;
            }
        }
        #endregion
        #endregion
    }
}
