/*
 * Turns exporter wrapper geometry into entities of a JALRILIO scene and keeps their visibility in
 * step with the group. TryBuildDrawingObjectInternal merges all wrappers of one build into a
 * single indexed triangle mesh and converts the first wrapper's material into a parameter set. It
 * allocates textures and the mesh through the render system's asset manager, adds one entity named
 * after the associated object's internal ID, and returns a container that ties triangle ranges to
 * source objects. The visibility setters later find these entities by matching entity names to
 * each map entry's DrawingObjectID, written in invariant culture.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Parameters;
using Priteza.JALRILIO.Portals;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using GalmeRel;
using GalmeRel.Shapes2;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using VeltaZa.Exporter;

namespace ExporterLights
{
    /// <summary>
    /// Wraps merged geometry of one exporter object group as entities in a JALRILIO scene; visibility
    /// flags are pushed to every entity whose name matches a drawing object ID of this group.
    /// </summary>
    internal class SceneObjectGroup : VeltaZa.Exporter.ObjectGroup
    {
        // is tool 3D Light Object?
        private const string IsT3DLOEntityParameterKey = "isT3DLO";
        // JALRILIO mesh
        private const long MaxUShortValue = ushort.MaxValue;  // max value for 16bit integer
        private const float NearPlaneDistance = 0.1f;
        /// <summary>
        /// Also used as the multiplier for the Emissive material value, so 0.002 becomes 2.
        /// </summary>
        private const float FarPlaneDistance = 1000.0f;

        // scene
        readonly Priteza.JALRILIO.Scene.Scene scene;

        /// <summary>
        /// Running counter for generated keys of non-file textures. It only grows over this
        /// instance's lifetime, so two memory textures built by one group never share a key, even
        /// when their file names match.
        /// </summary>
        int textureEnumarator;

        /// <summary>
        /// Backs IsVisible and is copied onto each entity that TryBuildDrawingObjectInternal
        /// creates later.
        /// </summary>
        bool isVisible;
        public override bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                // Entity names must be unique, because ToDictionary throws on a repeated key
                // before any entity is changed.
                Dictionary<string, SceneEntity> lookupTable = scene.Entities.ToDictionary(a => a.Name, a => a);
                SceneEntity entity = null;
                // The Where predicate stores the matched entity in the captured variable. Where is
                // lazy, so the body runs right after that predicate call and entity holds the
                // match for the current entry. Entries without a matching entity are skipped.
                foreach (VeltaZa.Exporter.MapEntryContainer i in this.m_mapEntries.Where(a => lookupTable.TryGetValue(a.DrawingObjectID.ToString(CultureInfo.InvariantCulture), out entity)))
                {
                    entity.IsEnabled = value;
                }

                // Set on every assignment, even when no entity matched. The reflection setter
                // below does not set it.
                scene.Properties.SetParameter("InvalidateShadowmap", true);

                isVisible = value;
            }
        }

        bool isVisibleInReflection;

        public override bool IsVisibleInReflection
        {
            get
            {
                return isVisibleInReflection;
            }

            set
            {
                // Same lookup and captured-variable pattern as IsVisible, but only reflection
                // visibility is changed.
                Dictionary<string, SceneEntity> lookupTable = scene.Entities.ToDictionary(a => a.Name, a => a);
                SceneEntity entity = null;
                foreach (VeltaZa.Exporter.MapEntryContainer i in this.m_mapEntries.Where(a => lookupTable.TryGetValue(a.DrawingObjectID.ToString(CultureInfo.InvariantCulture), out entity)))
                {
                    entity.IsVisibleInReflection = value;
                }
                isVisibleInReflection = value;
            }
        }

        /// <summary>
        /// Both flags start from one value and are written to the fields directly, so no scene scan
        /// happens; entities built later take the IsVisible value.
        /// </summary>
        public SceneObjectGroup(Priteza.JALRILIO.Scene.Scene scene, bool visible) : base()
        {
            this.scene = scene;
            this.isVisible = visible;
            this.isVisibleInReflection = visible;
        }

        /// <summary>
        /// Returns false with a default container when the collection is empty. Otherwise it
        /// returns true, even when mesh allocation fails. Only the first wrapper's material, normal
        /// and texture-coordinate presence, billboard and mirror data shape the entity. The other
        /// wrappers add geometry and are recorded per wrapper in the ObjectAndIndex list.
        /// </summary>
        protected override bool TryBuildDrawingObjectInternal(WrapperObjectCollection wrapperObjects, ITransform3D initialTransform, AbstractChild associatedObject, out VeltaZa.Exporter.MapEntryContainer mec)
        {
            string meshKey;
            ReflectionProbeSource reflectionProbeSource;
            if (wrapperObjects.Count > 0)
            {
                WrapperObject firstWrapper = wrapperObjects[0];

                // count sizes
                int totalIndexesCount = 0;
                int totalPointsCount = 0;
                // The single-wrapper branch yields the same totals as the loop.
                if (wrapperObjects.Count > 1)
                    foreach (WrapperObject wrapper in wrapperObjects)
                    {
                        totalIndexesCount += wrapper.IndexesCount;
                        totalPointsCount += wrapper.PointsCount;
                    }
                else
                {
                    totalIndexesCount = firstWrapper.IndexesCount;
                    totalPointsCount = firstWrapper.PointsCount;
                }

                // indexes
                int[] indices = new int[totalIndexesCount];
                // Check points coordinates
                Float3[] points = new Float3[totalPointsCount];
                // These arrays exist only if the first wrapper has the data. Later wrappers
                // lacking it leave their slots at default zero values, and later wrappers that
                // have it are ignored when the first one lacks it.
                Float3[] normals = firstWrapper.HasNormals ? new Float3[totalPointsCount] : null;
                Float2[] textureCoordinates = firstWrapper.HasTexCoords ? new Float2[totalPointsCount] : null;

                bool hasMorePointsThatUShortCount = false;

                VeltaZa.Exporter.ObjectAndIndex[] objectsAndIndices = new VeltaZa.Exporter.ObjectAndIndex[wrapperObjects.Count];

                int currentIndex = 0;
                int currentPoint = 0;

                for (int i = 0; i < wrapperObjects.Count; i++)
                {
                    WrapperObject wrapper = wrapperObjects[i];

                    // geometry of the 3D tool layer is rendered single sided
                    if (View3DDrawingConfiguration.IsEnabled(DrawingLayer3DTypes.UndoDoubleside) && wrapper.IsGeometryDoubleSided)
                    {
                        wrapper.IsGeometryDoubleSided = false;
                    }

                    // indexes
                    for (int j = 0; j < wrapper.IndexesCount; j++)
                    {
                        // Points of all wrappers are concatenated, so each local index is shifted
                        // by the number of points already copied: if the first wrapper has 4
                        // points, the second wrapper's index 0 becomes 4.
                        int idx = wrapper.Indexes[j] + currentPoint;
                        indices[currentIndex + j] = idx;

                        // Records whether any merged index exceeds 65535; that flag later chooses
                        // 32-bit over 16-bit indices.
                        hasMorePointsThatUShortCount |= idx > MaxUShortValue;
                    }
                    currentIndex += wrapper.IndexesCount;

                    // points
                    for (int j = 0; j < wrapper.PointsCount; j++)
                    {
                        points[j + currentPoint] = wrapper.Points[j];
                    }

                    // normals
                    if (wrapper.HasNormals && normals != null)
                    {
                        for (int j = 0; j < wrapper.PointsCount; j++)
                            normals[j + currentPoint] = wrapper.Normals[j];
                    }

                    // texture cooards
                    if (wrapper.HasTexCoords && textureCoordinates != null)
                    {
                        for (int j = 0; j < wrapper.PointsCount; j++)
                            textureCoordinates[j + currentPoint] = wrapper.TexCoords[j];
                    }

                    currentPoint += wrapper.PointsCount;

                    // Stores the number of the last triangle this wrapper owns in the merged mesh.
                    // After a first wrapper with 6 indices, currentIndex is 6 and the value is 6 /
                    // 3 - 1 = 1, so triangles 0 and 1 are its own.
                    objectsAndIndices[i] = new VeltaZa.Exporter.ObjectAndIndex((uint)(currentIndex / 3 - 1), wrapper.AssociatedObject, wrapper.Material, wrapper.HasTexCoords);
                }

                // The mesh stays in object space; world placement is carried only by the matrix
                // built next.
                TriangleMesh quad = new TriangleMesh(points, normals, textureCoordinates, indices);

                // The identity test compares against the shared identity instance, so only that
                // instance skips the product. Otherwise the initial transform is the left factor
                // of the wrapper transform. The result is converted to the right-up-forward basis
                // used by the scene.
                Float4x4 galmeRelMatrix = (initialTransform == IdentityTransform.Instance
                    ? wrapperObjects.Transform.BuildMatrix()
                    : initialTransform.BuildMatrix() * wrapperObjects.Transform.BuildMatrix())
                    .ToGalmeRelFloat4x4RightUpForward();


                Material material = firstWrapper.Material;

                // parameters
                ParametersSet parameters = new ParametersSet();
                parameters.SetParameter("SE_TYPE", "SE_GEOMETRY");

                // Each descriptor is read from the material according to the type of its default
                // value. An exception for one descriptor is reported and the loop goes on with the
                // next, so one bad parameter does not drop the entity.
                foreach (MaterialParameterDescriptor descriptor in MaterialManager.DescriptorLibrary)
                {
                    try
                    {
                        if (descriptor.DefaultValue is MaterialFloat)
                        {
                            float parameter = material.GetParameterFloat(descriptor.Name);
                            switch (descriptor.Name)
                            {
                                case "Transparency":
                                    // Maps the stored value into the range 0 to 0.9, so 0.2
                                    // becomes 0.18.
                                    parameter = GetTransparency(parameter);

                                    if (View3DDrawingConfiguration.IsEnabled(DrawingLayer3DTypes.Sanitary) && (associatedObject is RoomObject))
                                    {
                                        // For room objects while the sanitary layer is on, the
                                        // larger of the sanitary transparency and the already
                                        // mapped value is mapped again. For example, a mapped 0.18
                                        // and a sanitary value of 0.4 give 1 - 0.4 = 0.6, which
                                        // wins and becomes 0.54.
                                        float transparency = 1f - View3DDrawingConfiguration.GetSanitaryTransparency();
                                        if (transparency < parameter)
                                            transparency = parameter;
                                        parameter = GetTransparency(transparency);
                                    }
                                    break;

                                case "Emissive":
                                    parameter *= FarPlaneDistance;
                                    break;
                            }
                            parameters.SetParameter(descriptor.Name, parameter);
                        }
                        else if (descriptor.DefaultValue is MaterialColor) // Color
                        {
                            System.Drawing.Color c = material.GetParameterColor(descriptor.Name);
                            // Byte channels are scaled to the range 0 to 1: 255 gives 1.0 and 128
                            // about 0.502.
                            parameters.SetParameter(descriptor.Name, new Float4(c.R / 255.0f, c.G / 255.0f, c.B / 255.0f, c.A / 255.0f));
                        }
                        else if (descriptor.DefaultValue is MaterialBoolean) // Boolean
                        {
                            bool b = material.GetParameterBoolean(descriptor.Name);
                            parameters.SetParameter(descriptor.Name, b);

                            switch (descriptor.Name)
                            {
                                case "PlanarReflection":
                                    if (b)
                                    {
                                        Float4x4 reflectionMatrix;

                                        // The plane is fitted to the merged object-space mesh,
                                        // guided by the wrapper's mirror normal when that normal
                                        // is non-zero.
                                        GalmeRel.Plane reflectionPlane = !firstWrapper.MirrorPlaneNormal.IsZero()
                                                                        ? PlaneReflectionHelper.CalculateReflectionPlane(points, indices, normals, firstWrapper.MirrorPlaneNormal.ToGalmeRelFloat3RightUpForward())
                                                                        : PlaneReflectionHelper.CalculateReflectionPlane(points, indices, normals);

                                        // hack, to avoid z-fight shadows - move evaluated reflectionsource 5cm further away
                                        reflectionPlane.D -= 5.0f;

                                        // The plane is moved into world space with the entity
                                        // matrix and then normalized, because a scaled matrix
                                        // leaves the normal non-unit. The stored Float4 holds the
                                        // normal followed by D.
                                        GalmeRel.Plane.Transform(ref reflectionPlane, ref galmeRelMatrix, out GalmeRel.Plane reflectionPlaneInWS);
                                        GalmeRel.Plane.Normalize(ref reflectionPlaneInWS, out reflectionPlane);

                                        parameters.SetParameter("REFL_P_Plane", new Float4(reflectionPlane.Normal, reflectionPlane.D));
                                    }

                                    break;
                            
                                case "CubeMapReflection":

                                    // For materials described as MIRROR, cube map reflection and
                                    // reflection-probe sourcing are both switched off in the
                                    // parameter set.
                                    if (material.Description != "MIRROR")
                                        break;

                                    parameters.SetParameter("CubeMapReflection", false);
                                    parameters.SetParameter("IsReflProbSource", false);
                                    break;
                            }
                        }
                        else if (descriptor.DefaultValue is MaterialTexture) // Texture MaterialTexture
                        {
                            // Don't export preview images - no need to chache them, not needed in rendering
                            if (descriptor.Name == "PreviewImage")
                            {
                                // This continue, like the one below, moves on to the next
                                // descriptor of the foreach.
                                continue;
                            }

                            // try to export the texture from the material - will not export if something went wrong
                            ITextureSource textureSource = material.GetParameterTexture(descriptor.Name);

                            // A null stream means nothing was decoded, and the texture parameter
                            // is then left unset.
                            Stream textureStream = TextureImageLoader.GetDecodedTextureStream(textureSource, true, true);

                            if (textureStream != null)
                            {
                                string streamKey = null;

                                // File textures are keyed by full path, so one file maps to one
                                // key. Memory textures get the running counter plus their
                                // preferred export filename. Any other source falls back to the
                                // counter plus the stream's hash code.
                                if (textureSource is FileTextureSource fileSource)
                                {
                                    streamKey = fileSource.FullPath;
                                }
                                else
                                {
                                    if (textureSource is MemoryTextureSource memorySource)
                                    {
                                        streamKey = "MemoryTexture#" + (textureEnumarator++).ToString(CultureInfo.InvariantCulture) + memorySource.GetPreferredExportFilename();
                                    }

                                    if (string.IsNullOrWhiteSpace(streamKey))
                                    {
                                        streamKey = "MemoryTexture#" + (textureEnumarator++).ToString(CultureInfo.InvariantCulture) + " hash: " + textureStream.GetHashCode();
                                    }
                                }

                                // Reached only for a file source whose path is null or empty,
                                // since generated keys are never empty. The texture is skipped,
                                // with a report only in developer mode.
                                if (string.IsNullOrEmpty(streamKey))
                                {
                                    if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                                    {
                                        ErrorManager.Report("ObjectGroupImplementation::TryBuildDrawingObjectInternal()", " material parameter {" + descriptor.Name + "} processing.", null, string.Empty, false);
                                    }
                                    continue;
                                }

                                string resourceKey = null;

                                // The displacement map uses DisplacementFactor and every other
                                // texture uses BumpFactor, then the value is scaled by 38, so a
                                // factor of 0.5 gives 19.
                                float bumpFactor = material.GetParameterFloat("BumpFactor");

                                if (descriptor.Name == "DisplacementMap")
                                {
                                    bumpFactor = material.GetParameterFloat("DisplacementFactor");
                                }

                                float rsBumpFactor = bumpFactor * 38.0f;

                                var bumpStream = textureStream;

                                switch (descriptor.Name)
                                {
                                    case "BumpMap":
                                    case "DisplacementMap":
                                        // For bump and displacement maps, the material's normal
                                        // map stream is preferred when present. It is decoded
                                        // first unless it is a memory texture, and a failed decode
                                        // keeps the raw stream. The boolean argument tells the
                                        // allocator whether that preferred stream is used.
                                        var preferedStream = material?.NormalMap?.GetStream(); 

                                        if (preferedStream != null)
                                        {
                                            if (!(material?.NormalMap is MemoryTextureSource))
                                            {
                                                var decodedStream = ImageUtil.DecodeStream(preferedStream);
                                                if (decodedStream != null)
                                                {
                                                    preferedStream = decodedStream;
                                                }
                                            }

                                            bumpStream = preferedStream;
                                        }
                                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateBumpMap(streamKey, bumpStream, rsBumpFactor, out resourceKey, preferedStream != null, Array.Empty<string>());

                                        ApplyRoomDrawingParameters(material);
                                        parameters.SetParameter("BumpFactor", rsBumpFactor);
                                        break;

                                    case "NormalMap":
                                        // The normal map stream is decoded unless it comes from a
                                        // memory texture, and the allocator is always told that a
                                        // normal map is given.
                                        bumpStream = material.NormalMap.GetStream();

                                        if (bumpStream != null && !(material.NormalMap is MemoryTextureSource))
                                        {
                                            var decodedStream = ImageUtil.DecodeStream(bumpStream);
                                            if (decodedStream != null)
                                            {
                                                bumpStream = decodedStream;
                                            }
                                        }

                                        // The as cast yields null when the parameter is missing or
                                        // not a float, and then no bounds are passed.
                                        MaterialFloat boundsParameter =
                                            material.Parameters["intr_tile_chamfer_value"] as MaterialFloat;

                                        // The chamfer value is passed as the single extra argument
                                        // only when it exists as a MaterialFloat.
                                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateBumpMap(
                                            streamKey,
                                            bumpStream,
                                            rsBumpFactor,
                                            out resourceKey,
                                            true,
                                            boundsParameter != null ? new string[] { boundsParameter.ToString() } : Array.Empty<string>());

                                        parameters.SetParameter("BumpFactor", rsBumpFactor);

                                        break;
                                    
                                    case "ReflectionMap":
                                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateReflectionMap(streamKey, textureStream, out resourceKey);
                                        break;

                                    case "GlossinessMap":
                                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateGlossinessMap(streamKey, textureStream, out resourceKey);
                                        break;

                                    default:
                                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateTexture2D(streamKey, textureStream, out resourceKey);
                                        break;
                                }

                                // Each texture parameter stores the key returned by the allocator
                                // instead of the stream.
                                parameters.SetParameterResourceKey(descriptor.Name, resourceKey);
                            }
                        }
                        else if (descriptor.DefaultValue is MaterialString) // string
                        {
                            string s = material.GetParameterString(descriptor.Name);
                            switch (descriptor.Name)
                            {
                                case "EnvironmentMap":
                                    // A blank environment map name is skipped; otherwise the name
                                    // itself serves as the texture key and is stored as
                                    // StaticCubemapKey.
                                    if (string.IsNullOrWhiteSpace(s)) break;
                                    Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateTexture2D(s, out string textureKey);
                                    parameters.SetParameterResourceKey("StaticCubemapKey", s);
                                    break;
                                default:
                                    parameters.SetParameter(descriptor.Name, s);
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorManager.Report("ObjectGroupImplementation::TryBuildDrawingObjectInternal()",
                            "Exception occurred during material parameter {" + descriptor.Name + "} processing.", e, "",
                            true);
                    }
                }

                try
                {
                    float bumpFactor = material.GetParameterFloat("BumpFactor");

                    // try to create the mesh
                    if (hasMorePointsThatUShortCount)
                    {
                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(
                                indices,
                                points,
                                normals,
                                textureCoordinates,
                                out meshKey);
                    }
                    else
                    {
                        ushort[] indicesUShort = new ushort[indices.Length];
                        for (int i = 0; i < indicesUShort.Length; i++)
                        {
                            indicesUShort[i] = (ushort)indices[i];
                        }

                        Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh(
                                indicesUShort,
                                points,
                                normals,
                                textureCoordinates,
                                out meshKey);
                    }

                    parameters.SetParameterResourceKey("meshKey", meshKey);
                }
                catch (Exception e)
                {
                    // On failure meshKey is null and no meshKey parameter is set, but the entity
                    // is still built and added.
                    Priteza.Framework.Diagnostics.ErrorManager.Report("ObjectsGroup::SetMaterial()", "Unable to allocate create mesh.", e, "", true);
                    meshKey = null;
                }

                // make scene entity
                string seName = associatedObject?.InternalID.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
                // The entity is named by the associated object's internal ID in invariant culture,
                // or by an empty string when there is no object; the visibility setters match on
                // this name.
                SceneEntity drawingObject = new SceneEntity(parameters, quad, quad, galmeRelMatrix, seName);

                // add InternalID
                int objectID = associatedObject?.InternalID ?? -1;
                // For transformable room geometry with a parent, the InternalID parameter is the
                // parent's ID while the entity name keeps the object's own ID.
                if (associatedObject is TransformableRoomObjectGeometry && associatedObject.Parent != null)
                {
                    objectID = associatedObject.Parent?.InternalID ?? -1;
                }

                drawingObject.Parameters.SetParameter("InternalID", objectID);

                drawingObject.Parameters.SetParameter("IsBillboard", firstWrapper.IsBillboard);
                drawingObject.Parameters.SetParameter("RotationAxis", firstWrapper.BillboardRotationAxis);

                RoomObject roomObject = (associatedObject is Priteza.Datamodel.Architect.RoomObject associatedRoomObject) ? associatedRoomObject : null;
                // Only room objects are tested as reflection probe sources.
                bool isReflectionProbeSource = roomObject != null && ReflectionProbeSource.TryCreateReflectionProbeSource(roomObject, out reflectionProbeSource);

                drawingObject.Parameters.SetParameter("IsReflProbSource", isReflectionProbeSource);

                scene.Entities.Add(drawingObject);

                // New entities take the group's current IsVisible value.
                drawingObject.IsEnabled = this.isVisible;
                drawingObject.Parameters.SetParameter(IsT3DLOEntityParameterKey, wrapperObjects.Type == WrapperObjectType.Light); // used as marker to recognize tool 3D light object

                // The name is the internal ID, so this parse yields it (0 when there is none); that
                // id is used for the light map and the returned container.
                int.TryParse(drawingObject.Name, out var id);
                // Each wrapper carrying a light is registered against the entity ID, so several
                // lights can map to one entity.
                foreach (var item in wrapperObjects)
                {
                    if (item.ObjectLight != null)
                    {
                        MapObjectLightToDrawingObject.Add(item.ObjectLight, id);
                    }
                }

                // The container pairs the parsed ID with the per-wrapper triangle ranges collected
                // above.
                mec = new VeltaZa.Exporter.MapEntryContainer(id, objectsAndIndices);
                return true;
            }
            mec = default(VeltaZa.Exporter.MapEntryContainer);
            return false;
        }

        private static bool ApplyRoomDrawingParameters(Material materialToChange)
        {
            return false;
        }

        private static bool CheckReflectionEnabled()
        {
            return (null == Priteza.Framework.Get.PritezaSettings) || ((Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects && Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled) && Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsChromeReflectionAvailable);
        }

        public static bool CheckSceneEntityIs3DToolLightObject(SceneEntity sceneEntity)
        {
            // True only when the marker parameter exists and is true; entities without it do not
            // count as light objects.
            return sceneEntity.Parameters.TryGetParameter(IsT3DLOEntityParameterKey, out bool value) && value;
        }

        // Maps inputValue from [0, 1] to [0, 0.9]
        private static float GetTransparency(float inputValue)
        {
            var inputRange = new Range<float>(0, 1);
            var outputRange = new Range<float>(0, 0.9f);

            float slope = (outputRange.Max - outputRange.Min) / (inputRange.Max - inputRange.Min);
            // The result is not clamped: 0.5 gives 0.45, while 2 gives 1.8.
            var transformed = outputRange.Min + ((inputValue - inputRange.Min) * slope);

            return transformed;
        }
    }
}
