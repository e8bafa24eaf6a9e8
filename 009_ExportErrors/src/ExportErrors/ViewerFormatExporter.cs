/*
 * Converts the scene graph held by a view adapter's exporter into a serializable SceneImage, then
 * writes it to a stream or a file. ToStream and ToFile both go through ExportScene, which fills
 * the image in a fixed order: settings, lights, drawing objects, optional viewpoints, then sky. It
 * wraps any exception raised along the way in ExportException. Viewpoint export stores hidden
 * objects by their position among exported drawing objects, so it repeats the same empty-geometry
 * test that ExportDrawingObjects uses to drop objects. Textures, reflection maps and bump maps are
 * not stored inside each drawing object image; they go into scene-level collections keyed by the
 * drawing object's ID.
 */
using System;
using System.Collections.Generic;
using System.IO;

using VeltaZa.Exporter;
using VeltaZa.Exporter.PritezaEngine1;
using VeltaZa.Viewer.Images;
using VeltaZa.Viewer.Serialization;

using Util = VeltaZa.Tools.Util;

using VeltaZa.Mediate;
using VeltaZa.Scene;
using VeltaZa.Rendering;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Rendering.ScreenSpace;

using Priteza.Datamodel.Viewpoints;
using Priteza.Wrapper3D;

using ExportErrors;

namespace ExportErrors
{
    /// <summary>
    /// The single failure type that ExportScene raises. The original error is kept as
    /// InnerException, so callers can still see whether a cast, a null value or the viewpoint
    /// callback caused the failure.
    /// </summary>
    internal class ExportException : ApplicationException
    {

        /// <summary>
        /// The three constructors follow the usual exception pattern; ExportScene uses the
        /// message-and-inner-exception form.
        /// </summary>
        public ExportException() { }

        public ExportException(String message)
            : base(message) { }

        public ExportException(String message, Exception innerException)
            : base(message, innerException) { }
    }
}

namespace VeltaZa.Viewer
{
    /// <summary>
    /// Holds no fields. Each export call builds its own SceneImage and only reads the adapter's
    /// scene graph and control adapter.
    /// </summary>
    public static class ViewerFormatExporter
    {
        /// <summary>
        /// The adapter's Exporter must be a JalreVio. If it is not, the cast in
        /// ExportScene fails and the failure is reported as an ExportException.
        /// </summary>
        public static void ToStream(Stream stream, LevelViewAdapter viewAdapter, List<Priteza.Datamodel.Viewpoints.Viewpoint> viewpoints,
                                    Action<Viewpoint> onActivateViewpoint)
        {
            SceneImage sceneImage;
            // ExportScene either assigns sceneImage or throws ExportException, so the
            // serialization below only ever sees a fully built image.
            ExportScene(viewAdapter, viewpoints, onActivateViewpoint, out sceneImage);

            SerializationManager.Serialize(stream, sceneImage, true);
        }

        /// <summary>
        /// Runs the same pipeline as ToStream, but accepts any ViewAdapter and has
        /// SerializationManager write to the named file. Errors raised while writing happen outside
        /// ExportScene's try block and are not wrapped in ExportException.
        /// </summary>
        public static void ToFile(String fileName, ViewAdapter viewAdapter, List<Priteza.Datamodel.Viewpoints.Viewpoint> viewpoints,
                                  Action<Viewpoint> onActivateViewpoint)
        {
            SceneImage sceneImage;
            ExportScene(viewAdapter, viewpoints, onActivateViewpoint, out sceneImage);


            SerializationManager.Serialize(fileName, sceneImage);
        }

        /// <summary>
        /// A null viewpoints list skips viewpoint export entirely. With a non-null list,
        /// onActivateViewpoint is invoked once per viewpoint, so it must be non-null then; an empty
        /// list never calls it.
        /// </summary>
        internal static void ExportScene(ViewAdapter viewAdapter, List<Priteza.Datamodel.Viewpoints.Viewpoint> viewpoints, Action<Viewpoint> onActivateViewpoint, out SceneImage sceneImage)
        {
            try
            {
                // Every later step reads exporter.SceneGraph; the sky step also needs
                // exporter.ControlAdapter to reach the generation settings.
                JalreVio exporter = (JalreVio)(viewAdapter).Exporter;

                sceneImage = new SceneImage();

                ExportSettings(sceneImage, exporter.SceneGraph);
                ExportLights(sceneImage, exporter.SceneGraph);
                // Drawing objects are exported before viewpoints so that sceneImage.DrawingObjects
                // already holds the filtered list that the viewpoint indexes refer to.
                ExportDrawingObjects(sceneImage, exporter.SceneGraph);
                if (viewpoints != null)
                {
                    ExportViewpoints(sceneImage, exporter.SceneGraph, viewpoints, onActivateViewpoint);
                }
                // The sky is handled last. It only assigns sceneImage.Sky and does not touch
                // anything the earlier steps wrote.
                ExportSky(exporter.SceneGraph, exporter.ControlAdapter, sceneImage);
            }
            catch (Exception ex)
            {
                // Any failure inside the try is wrapped here, including one thrown by the caller's
                // onActivateViewpoint callback. Because sceneImage is an out parameter, callers
                // get no partial image when this throws.
                throw new ExportException("Error in exporting a scene.", ex);
            }
        }

        /// <summary>
        /// Both colors go through Util.ToColorSafe; the reflection, shadow and quality settings are
        /// copied unchanged.
        /// </summary>
        private static void ExportSettings(SceneImage sceneImage, SceneGraph sceneGraph)
        {
            sceneImage.Settings.ClearColor = Util.ToColorSafe(sceneGraph.Settings.ClearColor);
            sceneImage.Settings.GlobalAmbient = Util.ToColorSafe(sceneGraph.Settings.GlobalAmbient);
            sceneImage.Settings.Reflection = sceneGraph.Settings.Reflection;
            sceneImage.Settings.Shadows = sceneGraph.Settings.Shadows;
            sceneImage.Settings.ShadowsDensity = sceneGraph.Settings.ShadowsDensity;
            sceneImage.Settings.VisualisationQuality = sceneGraph.Settings.VisualisationQuality;
        }

        /// <summary>
        /// Produces one ViewpointImage per input viewpoint, in input order. A viewpoint whose class
        /// is not recognised still gets an entry, typed as a numbered custom viewpoint or as
        /// Unknown.
        /// </summary>
        private static void ExportViewpoints(SceneImage sceneImage, SceneGraph sceneGraph, IEnumerable<Priteza.Datamodel.Viewpoints.Viewpoint> viewpoints, Action<Viewpoint> onActivateViewpoint)
        {
            foreach (Priteza.Datamodel.Viewpoints.Viewpoint viewpoint in viewpoints)
            {
                // The type tests run top to bottom and the first match wins. An object that passes
                // an earlier test never reaches a later one, so inserting or reordering branches
                // can change the stored type.
                Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType viewpointType;
                if (viewpoint is TopViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Top;
                }
                else if (viewpoint is CenterViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Center;
                }
                else if (viewpoint is LeftViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Left;
                }
                else if (viewpoint is RightViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Right;
                }
                else if (viewpoint is FrontViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Front;
                }
                else if (viewpoint is BackViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Back;
                }
                else if (viewpoint is FromBestAngleViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.FromBestAngle;
                }
                else if (viewpoint is FromLeastWallViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.FromLeastWall;
                }
                else if (viewpoint is ToBestAngleViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.ToBestAngle;
                }
                else if (viewpoint is ToLargestWallViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.ToLargestWall;
                }
                else if (viewpoint is BathTopViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.BathTop;
                }
                else if (viewpoint is FromDoorViewpoint)
                {
                    // CatViewFromDoorViewpoint is tested inside the FromDoor branch. An object
                    // that is both therefore gets CatViewFromDoor (27) rather than FromDoor (12).
                    viewpointType = viewpoint is CatViewFromDoorViewpoint ? Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CatViewFromDoor : Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.FromDoor;
                }
                else if (viewpoint is SideViewOfBidetViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfBidet;
                }
                else if (viewpoint is SideViewOfBidetArmatureViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfBidetArmature;
                }
                else if (viewpoint is SideViewOfToiletViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfToilet;
                }
                else if (viewpoint is SideViewOfFlushViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfFlush;
                }
                else if (viewpoint is SideViewOfWashBasin)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfWash;
                }
                else if (viewpoint is SideViewOfWashbasinArmatureViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfWashbasinArmature;
                }
                else if (viewpoint is SittingInBathViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SittingInBath;
                }
                else if (viewpoint is SideViewOfBathViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfBath;
                }
                else if (viewpoint is SideViewOfBathArmatureViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfBathArmature;
                }
                else if (viewpoint is SideViewOfShowerViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfShower;
                }
                else if (viewpoint is SideViewOfShowerArmatureViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SideViewOfShowerArmature;
                }
                else if (viewpoint is ToDoorViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.ToDoor;
                }
                else if (viewpoint is ToiletTopViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.ToiletTop;
                }
                else if (viewpoint is WashbasinTopViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.WashbasinTop;
                }
                else if (viewpoint is SittingOnToiletViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.SittingOnToiletViewpoint;
                }
                else if (viewpoint is CustomViewpoint)
                {
                    viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint;
                }
                else
                {
                    // Viewpoints of no listed class are numbered by their position in the current
                    // document's viewpoint list, not in the viewpoints argument. Example: a
                    // viewpoint at document index 2 gets CustomViewpoint3 (31). One at index 10 or
                    // later, or absent from that list so IndexOf returns -1, gets Unknown (0).
                    switch (Priteza.Framework.Get.Document.Viewpoints.IndexOf(viewpoint))
                    {
                        case 0:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint1;
                            break;

                        case 1:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint2;
                            break;

                        case 2:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint3;
                            break;

                        case 3:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint4;
                            break;

                        case 4:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint5;
                            break;

                        case 5:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint6;
                            break;

                        case 6:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint7;
                            break;

                        case 7:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint8;
                            break;

                        case 8:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint9;
                            break;

                        case 9:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.CustomViewpoint10;
                            break;

                        default:
                            viewpointType = Priteza.LorleRel.Layout.Scene3D.ViewpointsAnimation.ViewpointType.Unknown;
                            break;
                    }
                }

                // Type is stored as the enum's integer value, and the double fields are narrowed
                // to float. Locations pass through ToGalmeRelFloat3RightUpForward before being
                // copied component by component into Vector3Image.
                var viewpointImage = new ViewpointImage
                {
                    Type = (int)viewpointType,
                    Name = viewpoint.Description,

                    AngleOfView = (float)viewpoint.AngleOfView,
                    Offset = (float)viewpoint.Offset,
                    Pan = (float)viewpoint.Pan,
                    Position = ToVector3Image(viewpoint.Location.ToGalmeRelFloat3RightUpForward()),
                    Tilt = (float)viewpoint.Tilt,
                    HasTarget = viewpoint.HasTarget
                };

                // Target and opposite-viewpoint fields are filled only for viewpoints with a
                // target. For the others they keep whatever defaults a new ViewpointImage has, so
                // readers should check HasTarget first.
                if (viewpoint.HasTarget)
                {
                    viewpointImage.TargetLocation = ToVector3Image(viewpoint.TargetLocation.ToGalmeRelFloat3RightUpForward());
                    viewpointImage.TargetDirection = ToVector3Image(viewpoint.TargetDirection.ToGalmeRelFloat3RightUpForward());

                    viewpointImage.OppositeAngleOfView = (float)viewpoint.OppositeViewpoint.AngleOfView;
                    viewpointImage.OppositeOffset = (float)viewpoint.OppositeViewpoint.Offset;
                    viewpointImage.OppositePan = (float)viewpoint.OppositeViewpoint.Pan;
                    viewpointImage.OppositePosition = ToVector3Image(viewpoint.OppositeViewpoint.Location.ToGalmeRelFloat3RightUpForward());
                    viewpointImage.OppositeTilt = (float)viewpoint.OppositeViewpoint.Tilt;
                }

                // The callback runs before the visibility scan below. The Visible flags recorded
                // are therefore the ones the scene graph holds after the callback returns for this
                // viewpoint.
                onActivateViewpoint(viewpoint);

                // Indexes are positions in sceneImage.DrawingObjects, so objects that
                // ExportDrawingObjects skipped for empty geometry are not counted. Example: if
                // object 0 was skipped and object 3 is hidden, 2 is stored, the position that
                // object has in sceneImage.DrawingObjects.
                int exportedIndex = 0;
                for (int index = 0; index < sceneGraph.DrawingObjects.Count; index++)
                {
                    DrawingObject drawingObject = sceneGraph.DrawingObjects[index];
                    // This test must stay identical to the skip condition in ExportDrawingObjects.
                    // If the two differ, the stored indexes point at the wrong entries in
                    // sceneImage.DrawingObjects.
                    if (drawingObject.Points == null || drawingObject.Points.Length <= 0 || drawingObject.Indices == null || drawingObject.Indices.Length <= 0)
                        continue;
                    if (!drawingObject.Visible)
                        viewpointImage.InvisibleDrawingObjectIndexes.Add(exportedIndex);
                    exportedIndex++;
                }

                sceneImage.Viewpoints.Add(viewpointImage);
            }
        }

        /// <summary>
        /// Objects missing points or indices, whether null or of zero length, are dropped with no
        /// placeholder. Every later object's position in sceneImage.DrawingObjects shifts down by
        /// one for each object dropped before it.
        /// </summary>
        private static void ExportDrawingObjects(SceneImage sceneImage, SceneGraph sceneGraph)
        {
            // Iterates the list returned by Util.TheadSafeCopy rather than the scene graph's own
            // list.
            foreach (DrawingObject drawingObject in Util.TheadSafeCopy(sceneGraph.DrawingObjects))
            {
                if (drawingObject.Points == null || drawingObject.Points.Length <= 0 || drawingObject.Indices == null || drawingObject.Indices.Length <= 0)
                {
                    continue;
                }
                // The source ID is kept on the image because the texture, reflection map and bump
                // map collections use it as their key.
                DrawingObjectImage drawingObjectImage = new DrawingObjectImage
                {
                    ID = drawingObject.ID,
                    Type = (int)drawingObject.Type,
                    Visible = drawingObject.Visible,
                    IsBillboard = drawingObject.IsBillboard,
                    BillboardRotationAxis = new Vector3Image(drawingObject.BillboardRotationAxis.X,
                                                             drawingObject.BillboardRotationAxis.Y,
                                                             drawingObject.BillboardRotationAxis.Z)
                };

                // Material and geometry are written into sub-objects the new image already holds.
                // The three map exports add to scene-level collections instead and may add
                // nothing.
                ExportMaterial(drawingObjectImage.MaterialImage, drawingObject.Material);
                ExportGeometry(drawingObject, drawingObjectImage.GeometryImage);
                ExportTexture(sceneImage, drawingObject, drawingObjectImage);
                ExportReflectionMap(sceneImage, drawingObject, drawingObjectImage);
                ExportBumpMap(sceneImage, drawingObject, drawingObjectImage);

                sceneImage.DrawingObjects.Add(drawingObjectImage);
            }
        }

        /// <summary>
        /// Chooses at most one sky for the image: the first WorldBox or WorldSphere among the
        /// drawing effects, then possibly a physical sky from the control adapter's generation. If
        /// none applies, sceneImage.Sky is left as it was.
        /// </summary>
        private static void ExportSky(SceneGraph sceneGraph, ControlAdapter controlAdapter, SceneImage sceneImage)
        {
            List<IDrawingEffect> effects = Util.TheadSafeCopy(sceneGraph.DrawingEffects);

            bool foundWorldBox = false;

            // The loop breaks on the first box or sphere it finds, so any later sky effects in the
            // list are ignored.
            foreach (IDrawingEffect effect in effects)
            {
                WorldBox worldBox = effect as WorldBox;
                if (worldBox != null)
                {
                    WorldBoxSkyImage worldBoxSkyImage = new WorldBoxSkyImage
                                                   {
                                                       Enabled = worldBox.Enabled,
                                                       Center = ToVector3Image(worldBox.Center),
                                                       Size = worldBox.Size,
                                                       Color = worldBox.Color.ToArgb(false),
                                                       PX = new TextureImage(worldBox.PX),
                                                       NX = new TextureImage(worldBox.NX),
                                                       PY = new TextureImage(worldBox.PY),
                                                       NY = new TextureImage(worldBox.NY),
                                                       PZ = new TextureImage(worldBox.PZ),
                                                       NZ = new TextureImage(worldBox.NZ)
                                                   };

                    sceneImage.Sky = worldBoxSkyImage;
                    foundWorldBox = true;
                    break;
                }

                WorldSphere worldSphere = effect as WorldSphere;
                if (worldSphere != null)
                {
                    WorldSphereSkyImage worldSphereSkyImage = new WorldSphereSkyImage
                                            {
                                                IsEnabled = worldSphere.IsEnabled,
                                                Center = Util.ToFloat3Image(worldSphere.Center),
                                                Scale = worldSphere.Scale,
                                                Texture = new TextureImage(worldSphere.Texture)
                                            };

                    sceneImage.Sky = worldSphereSkyImage;
                    break;
                }
            }


            // A physical sky is considered whenever no WorldBox was found. It also requires the
            // generation to be an AdvancedGeneration whose PreProcesses list contains that
            // generation's own Sky.
            if (!foundWorldBox)
            {
                AdvancedGeneration advancedGeneration = controlAdapter.Generation as AdvancedGeneration;

                if (advancedGeneration != null && advancedGeneration.PreProcesses.Contains(advancedGeneration.Sky))
                {
                    Sky sky = advancedGeneration.Sky;

                    // Colors and the sun direction are converted with Util helpers; the scalar sky
                    // parameters are copied unchanged.
                    PhysicalSkyImage physicalSkyImage = new PhysicalSkyImage
                                                        {
                                                            GroundColor = Util.ToFloat4Image(sky.GroundColor),
                                                            Haze = sky.Haze,
                                                            HorizonBlur = sky.HorizonBlur,
                                                            HorizonHeight = sky.HorizonHeight,
                                                            Multiplier = sky.Multiplier,
                                                            NightColor = Util.ToFloat4Image(sky.NightColor),
                                                            RedBlueShift = sky.RedBlueShift,
                                                            RgbUnitConversion = Util.ToFloat4Image(sky.RgbUnitConversion),
                                                            Saturation = sky.Saturation,
                                                            SunDiskIntensity = sky.SunDiskIntensity,
                                                            SunDiskScale = sky.SunDiskScale,
                                                            SunGlowIntensity = sky.SunGlowIntensity,
                                                            SunDirection = Util.ToFloat3Image(sky.SunDirection)
                                                        };

                    sceneImage.Sky = physicalSkyImage;
                }
            }
        }

        /// <summary>
        /// Adds nothing when the object has no texture holder, so a missing ID key in
        /// sceneImage.Textures means that object has no texture.
        /// </summary>
        private static void ExportTexture(SceneImage sceneImage, DrawingObject drawingObject, DrawingObjectImage drawingObjectImage)
        {
            if (drawingObject.TextureHolder == null)
            {
                return;
            }
            TextureImage textureImage = new TextureImage(drawingObject.TextureHolder);
            sceneImage.Textures.Add(drawingObjectImage.ID, textureImage);
        }

        /// <summary>
        /// Works the same way as ExportTexture, but fills sceneImage.ReflectionMaps from the
        /// reflection map holder.
        /// </summary>
        private static void ExportReflectionMap(SceneImage sceneImage, DrawingObject drawingObject, DrawingObjectImage drawingObjectImage)
        {
            if (drawingObject.ReflectionMapHolder == null)
            {
                return;
            }
            TextureImage textureImage = new TextureImage(drawingObject.ReflectionMapHolder);
            sceneImage.ReflectionMaps.Add(drawingObjectImage.ID, textureImage);
        }

        /// <summary>
        /// Works the same way as ExportTexture, but wraps the holder in a BumpMapImage and stores
        /// it in sceneImage.BumpMaps.
        /// </summary>
        private static void ExportBumpMap(SceneImage sceneImage, DrawingObject drawingObject, DrawingObjectImage drawingObjectImage)
        {
            if (drawingObject.BumpMapHolder == null)
            {
                return;
            }
            BumpMapImage bumpMapImage = new BumpMapImage(drawingObject.BumpMapHolder);
            sceneImage.BumpMaps.Add(drawingObjectImage.ID, bumpMapImage);
        }

        /// <summary>
        /// Only reached for objects that passed the filter in ExportDrawingObjects, so Points and
        /// Indices are non-null and non-empty here. Normals and texture coordinates are optional
        /// and are written only when present.
        /// </summary>
        private  static void ExportGeometry(DrawingObject drawingObject, GeometryImage geometryImage)
        {
            // Each uint index is cast to ushort element by element before being handed to
            // Util.ToInt32Collection.
            ushort[] array = Array.ConvertAll(drawingObject.Indices, (uint index) => (ushort)index);

            geometryImage.Indices = Util.ToInt32Collection(array);
            geometryImage.Points = Util.Vector3ImageCollection(drawingObject.Points);

            if (drawingObject.Normals != null)
            {
                geometryImage.Normals = Util.Vector3ImageCollection(drawingObject.Normals);
            }
            if (drawingObject.TexCoords != null)
            {
                geometryImage.TexCoords = Util.Vector2ImageCollection(drawingObject.TexCoords);
            }

            // The object's transform is stored as a matrix image, with all sixteen elements copied
            // in the same M11 to M44 layout.
            geometryImage.TransformMatrix = ToMatrixImage(drawingObject.TransformMatrix);
        }

        /// <summary>
        /// The material color goes through Util.ToColorSafe and the enum type is stored as an int;
        /// every other property is copied unchanged.
        /// </summary>
        private  static void ExportMaterial(MaterialImage materialImage, Material material)
        {
            materialImage.Color = Util.ToColorSafe(material.Color);
            materialImage.Ambient = material.Ambient;
            materialImage.Emissive = material.Emissive;
            materialImage.Reflection = material.Reflection;
            materialImage.Glossiness = material.Glossiness;
            materialImage.Specular = material.Specular;
            materialImage.Doublesided = material.Doublesided;
            materialImage.MirrorPlaneNormal = ToVector3Image(material.MirrorPlaneNormal);
            materialImage.Type = (int)material.Type;
            materialImage.Brdf0Degree = material.Brdf0Degree;
            materialImage.Brdf90Degree = material.Brdf90Degree;
            materialImage.BrdfCurve = material.BrdfCurve;
            materialImage.ParallaxFactor = material.ParallaxFactor;
            materialImage.ClampColorKoef = material.ClampColorKoef;
        }

        /// <summary>
        /// Only point, spot and directional lights are exported; a light of any other class adds
        /// nothing to sceneImage.Lights. The tests run in that order, and the first match picks the
        /// overload.
        /// </summary>
        private static void ExportLights(SceneImage sceneImage, SceneGraph sceneGraph)
        {
            foreach (Light light in Util.TheadSafeCopy(sceneGraph.Lights))
            {
                if (light is PointLight)
                {
                    ExportLight(sceneImage, (PointLight)(light));
                }
                else if (light is SpotLight)
                {
                    ExportLight(sceneImage, (SpotLight)(light));
                }
                else if (light is DirectionalLight)
                {
                    ExportLight(sceneImage, (DirectionalLight)(light));
                }
            }
        }

        /// <summary>
        /// Sets the shared LightImage fields, then the direction. A directional light image carries
        /// no position or attenuation.
        /// </summary>
        private static void ExportLight(SceneImage sceneImage, DirectionalLight light)
        {
            List<LightImage> lights = sceneImage.Lights;
            var item = new DirectionalLightImage();
            ((LightImage)(item)).Color = Util.ToColorSafe(light.Color);
            ((LightImage)(item)).Enable = light.Enabled;
            ((LightImage)(item)).ShadowSource = light.ShadowSource;
            item.Direction = ToVector3Image(light.Direction);
            lights.Add(item);
        }

        /// <summary>
        /// A spot light carries the shared fields plus position, direction, three attenuation terms
        /// and the inner and outer cone angles.
        /// </summary>
        private static void ExportLight(SceneImage sceneImage, SpotLight light)
        {
            List<LightImage> lights = sceneImage.Lights;
            var item = new SpotLightImage();
            ((LightImage)(item)).Color = Util.ToColorSafe(light.Color);
            ((LightImage)(item)).Enable = light.Enabled;
            ((LightImage)(item)).ShadowSource = light.ShadowSource;
            item.Position = ToVector3Image(light.Position);
            item.Direction = ToVector3Image(light.Direction);
            ((LightImage)(item)).LinearAttenuation = light.LinearAttenuation;
            ((LightImage)(item)).ConstAttenuation = light.ConstAttenuation;
            ((LightImage)(item)).QuadraticAttenuation = light.QuadraticAttenuation;
            item.InnerConeAngle = light.InnerConeAngle;
            item.OuterConeAngle = light.OuterConeAngle;
            lights.Add(item);
        }

        /// <summary>
        /// A point light carries the shared fields plus position and the three attenuation terms,
        /// but no direction.
        /// </summary>
        private static void ExportLight(SceneImage sceneImage, PointLight light)
        {
            List<LightImage> lights = sceneImage.Lights;
            var item = new PointLightImage();
            ((LightImage)(item)).Color = Util.ToColorSafe(light.Color);
            ((LightImage)(item)).Enable = light.Enabled;
            ((LightImage)(item)).ShadowSource = light.ShadowSource;
            item.Position = ToVector3Image(light.Position);
            ((LightImage)(item)).LinearAttenuation = light.LinearAttenuation;
            ((LightImage)(item)).ConstAttenuation = light.ConstAttenuation;
            ((LightImage)(item)).QuadraticAttenuation = light.QuadraticAttenuation;
            lights.Add(item);
        }

        private static GalmeRel.Float4 ToFloat4(ref GalmeRel.Float3 vector)
        {
            return new GalmeRel.Float4(vector.X, vector.Y, vector.Z, 1f);
        }

        private static GalmeRel.Float4 ToFloat4(GalmeRel.Float3 vector)
        {
            return new GalmeRel.Float4(vector.X, vector.Y, vector.Z, 1f);
        }

        private static GalmeRel.Float3 ToFloat3(Vector3Image vector)
        {
            return new GalmeRel.Float3(vector.X, vector.Y, vector.Z);
        }

        private static GalmeRel.Float3[] ToFloat3(Vector3Image[] vectors)
        {
            GalmeRel.Float3[] array = new GalmeRel.Float3[vectors.Length];
            for (int i = 0; i < vectors.Length; i++)
            {
                array[i] = ToFloat3(vectors[i]);
            }
            return array;
        }

        private static GalmeRel.Float2[] ToFloat2(Vector2Image[] vectors)
        {
            GalmeRel.Float2[] array = new GalmeRel.Float2[vectors.Length];
            for (int i = 0; i < vectors.Length; i++)
            {
                array[i] = ToFloat2(vectors[i]);
            }
            return array;
        }

        private static GalmeRel.Float2 ToFloat2(Vector2Image vector)
        {
            return new GalmeRel.Float2(vector.X, vector.Y);
        }

        /// <summary>
        /// A plain component-wise copy with no axis change, so any coordinate conversion has to
        /// happen before this call, as it does for viewpoint locations.
        /// </summary>
        private static Vector3Image ToVector3Image(GalmeRel.Float3 vector)
        {
            return new Vector3Image(vector.X, vector.Y, vector.Z);
        }

        private static Vector3Image[] ToVector3Image(GalmeRel.Float3[] vectors)
        {
            Vector3Image[] array = new Vector3Image[vectors.Length];
            for (int i = 0; i < vectors.Length; i++)
            {
                array[i] = ToVector3Image(vectors[i]);
            }
            return array;
        }

        private  static Vector2Image[] ToVector2Image(GalmeRel.Float2[] vectors)
        {
            Vector2Image[] array = new Vector2Image[vectors.Length];
            for (int i = 0; i < vectors.Length; i++)
            {
                array[i] = ToVector2Image(vectors[i]);
            }
            return array;
        }

        private static Vector2Image ToVector2Image(GalmeRel.Float2 vector)
        {
            return new Vector2Image(vector.X, vector.Y);
        }

        /// <summary>
        /// Arguments are passed in row order M11 to M44, so the element layout is kept and the
        /// matrix is not transposed.
        /// </summary>
        private  static MatrixImage ToMatrixImage(GalmeRel.Float4x4 matrix)
        {
            return new MatrixImage(matrix.M11, matrix.M12, matrix.M13, matrix.M14, matrix.M21, matrix.M22, matrix.M23, matrix.M24, matrix.M31, matrix.M32, matrix.M33, matrix.M34, matrix.M41, matrix.M42, matrix.M43, matrix.M44);
        }

        private static GalmeRel.Float4x4 ToFloat4x4(MatrixImage matrix)
        {
            var result = new GalmeRel.Float4x4
            {
                M11 = matrix.M11,
                M12 = matrix.M12,
                M13 = matrix.M13,
                M14 = matrix.M14,
                M21 = matrix.M21,
                M22 = matrix.M22,
                M23 = matrix.M23,
                M24 = matrix.M24,
                M31 = matrix.M31,
                M32 = matrix.M32,
                M33 = matrix.M33,
                M34 = matrix.M34,
                M41 = matrix.M41,
                M42 = matrix.M42,
                M43 = matrix.M43,
                M44 = matrix.M44
            };
            return result;
        }
    }
}
