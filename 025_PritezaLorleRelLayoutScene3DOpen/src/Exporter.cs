/*
 * Writes the current project into a new scene document, with one scene graph per project variation
 * holding grouped geometry, materials, lights, sun, sky environment, enabled viewpoints and
 * automatically placed reflection probes. Export creates the document and a DocumentModel that
 * holds all shared state of one export. ExportVariations steps through the variations by applying
 * room snapshots, and restores the user's variation afterwards. A LevelWrapper is given this
 * exporter as its acceptor, and the accepter overrides below fill the current scene graph. Mesh
 * buffers become binary geometry resources and textures are re-encoded into image resources, and
 * elements refer to them by resource name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.JALRILIO;
using Priteza.JALRILIO.Portals;
using Priteza.Wrapper3D;
using Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel;
using VeltaZa.Exporter;
using GalmeRel;
using Path = System.IO.Path;
using Priteza.Geom3D.Objects3d;
using CustomViewpoint = Priteza.Datamodel.Viewpoints.CustomViewpoint;
using ImageUtil = Priteza.Framework.Util.ImageUtil;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    public class Exporter : AbstractWrapperObjectAccepter
    {
        //This is the measurement unit: 1 unit = 1 centimeter (1/100 m)
        private const float PathNodeMinDistance = 0.1f;
        private const float PathLengthDefaultSpeed = 1000.0f; // (centimeters/second) 
        
        /// <summary>
        /// State of the export that is running: the document, the scene graph being filled,
        /// processed objects and lights, and the material, image and geometry counters. It is set
        /// only inside Export and cleared afterwards, so the accepter overrides only work during an
        /// export.
        /// </summary>
        private DocumentModel _docModel;

        /// <summary>
        /// Upper limit handed to ReflectionProbeAssistant.Build when probes are placed for each
        /// variation.
        /// </summary>
        private readonly int _maxReflectionProbes;

        public Exporter(int maxReflectionProbes)
        {
            _maxReflectionProbes = maxReflectionProbes;
        }

        /// <summary>
        /// Creates the document at pathToFile, exports every variation into it and saves it. The
        /// finally block disposes the document and drops the model even when an export step throws,
        /// so a failed export leaves no model behind. A document that was created before the
        /// failure is still disposed.
        /// </summary>
        public void Export(string pathToFile)
        {
            Document lorleRelDoc = null;

            try
            {
                lorleRelDoc = Document.Create(pathToFile);

                _docModel = new DocumentModel(lorleRelDoc);

                ExportVariations();

                _docModel.Document.Save();
            }
            finally
            {
                lorleRelDoc?.Dispose();
                _docModel = null;
            }
        }

        private void ExportVariations()
        { 
            // Every variation is exported by applying it to the live document. The current
            // variation is captured first so that the finally block can put it back.
            var dmDoc = Framework.Get.Document;

            // With a single variation nothing is switched or restored. The loop below then runs
            // once on the current state.
            bool hasVariations = dmDoc.VariationsCount > 1;

            RoomSnapshot cloneSnapshot = null;

            // The default variation is not kept as a room snapshot of its own, so it has to be
            // cloned before anything is switched. A non-default variation already has a snapshot
            // in RoomSnapshots and is looked up there instead.
            bool hasDefaultVariationId = Framework.Get.Document.CurrentProjectVariationInfo.IsDefault;

            if (hasVariations) 
                { 
                    if (hasDefaultVariationId) 
                    {
                        var variationName = dmDoc.CurrentProjectVariationInfo.Name;
                        // The clone needs a name, so an empty name falls back to a fixed one.
                        if (string.IsNullOrEmpty(variationName))
                            variationName = "variation";

                        // A variation without a thumbnail gets a blank 300 by 300 bitmap, because
                        // creating a snapshot takes an image.
                        Image thumbnail = dmDoc.CurrentProjectVariationInfo.Thumbnail ?? new Bitmap(300, 300);
                        cloneSnapshot = Framework.Get.Document.VariationsManager.CreateSnapshot(variationName, thumbnail, dmDoc, false);
                    }
                    else
                        cloneSnapshot = dmDoc.VariationsManager.RoomSnapshots.FirstOrDefault(n => n.Info == dmDoc.CurrentProjectVariationInfo);
                }
            
            // The default material is written once to the document content, not once per scene.
            ExportMaterials();
            try
            {
                // A single wrapper is reused for all variations. It calls back into this exporter,
                // which writes into whichever scene graph is current.
                var wrapper = new LevelWrapper { Acceptor = this };

                // The loop runs VariationsCount times, and ApplyNextSnapshot advances to the next
                // variation at the end of each pass. With three variations, scenes 0, 1 and 2 are
                // written in the order the applier cycles through them.
                for (int i = 0; i < dmDoc.VariationsCount; i++)
                {
                    ExportVariation(wrapper);

			        // Viewpoints and probes are written after the level, so they land in the scene
			        // graph that ExportVariation just created.
			        ExportViewpoints();

                    ExportAutomaticPlacedReflectionProbes();
                    
                    if (hasVariations)
                        InvokeSnapshotApplier("ApplyNextSnapshot");
                }
            }
            finally
            {
                // Runs even if an export step threw, so the user's variation is applied again. A
                // clone that was made from the default variation is deleted afterwards, and the
                // restored variation is marked as default again.
                if (cloneSnapshot != null)
                {
                    InvokeSnapshotApplier("ApplySnapshot", cloneSnapshot);
                    if (hasDefaultVariationId)
                    {
                        Framework.Get.Document.VariationsManager.DeleteVariation(cloneSnapshot);
                        Framework.Get.Document.CurrentProjectVariationInfo.IsDefault = true;
                    }
                }
            }
        }

        /// <summary>
        /// Variations are switched by the snapshot applier of the ApertureCommands module (loaded at
        /// run time like the other modules), which applies a room snapshot to the current room.
        /// </summary>
        private static void InvokeSnapshotApplier(string methodName, params object[] arguments)
        {
            // The type is resolved by assembly-qualified name with throwOnError set, so a missing
            // module or type throws instead of being skipped. The method is looked up by name and
            // invoked as a static method with a null target. ApplyNextSnapshot takes no arguments
            // and ApplySnapshot takes the snapshot.
            Type.GetType("ApertureCommands.RoomSnapshotApplier, ApertureCommands", true).GetMethod(methodName).Invoke(null, arguments);
        }

        /// <summary>
        /// Probes are only placed once AddObjectGroup has recorded a floor area during this export.
        /// Without a processed RoomFloor face this step writes nothing.
        /// </summary>
        private void ExportAutomaticPlacedReflectionProbes()
        {
            if (_docModel.AreaToProcessForAutomaticReflectionProbes != null)
            {
                // Build gets the level and the probe limit. Each probe it returns becomes one
                // element with position, scope, linked object and quality.
                var probes = ReflectionProbeAssistant.Build(Framework.Get.CurLevel, _maxReflectionProbes);

                foreach (var probe in probes)
                {
                    var element = new Element();

                    element.Properties.Items.Add(new Record("Position", probe.Origin));
                    element.Properties.Items.Add(new Record("IsGlobal", probe.IsGlobal));
                    element.Properties.Items.Add(new Record("LinkedObjectID", probe.LinkedObjectID));
                    // Quality is stored as its integer value, not as its name.
                    element.Properties.Items.Add(new Record("Quality", (int) probe.Quality));

                    _docModel.CurrentSceneGraph.ReflectionProbes.Add(element);
                }
            }
        }

        /// <summary>
        /// Builds one element from the default value of every descriptor in the material library,
        /// using the same conversion as per-object materials. Emissive values are therefore scaled
        /// and textures are embedded here as well.
        /// </summary>
        private void ExportMaterials()
        {
            var defaultMaterialElement = new Element();

            foreach (MaterialParameterDescriptor descriptor in Framework.Get.MaterialsManager.DescriptorLibrary)
            {
                AddMaterialParamter(descriptor.Name, descriptor.DefaultValue, defaultMaterialElement);
            }

            _docModel.Document.Content.DefaultMaterial = defaultMaterialElement;
        }

        /// <summary>
        /// A fresh scene graph is created before the level is walked, because all accepter
        /// callbacks write into CurrentSceneGraph. It is added to the document only after
        /// ProcessLevel returns. If ProcessLevel throws, the partly filled graph is never added.
        /// </summary>
        private void ExportVariation(LevelWrapper wrapper)
        {
            _docModel.CurrentSceneGraph = new SceneGraph();

            wrapper.ProcessLevel(Framework.Get.CurLevel);

            _docModel.Document.Content.Scenes.Add(_docModel.CurrentSceneGraph);
        }

        private void ExportViewpoints()
        {
            // The viewpoint that is active now is kept so that the finally block can activate it
            // again after every viewpoint has been activated in turn.
            var activeViewpoint = Priteza.Framework.Util.ViewPoint.ViewpointsUtil.GetCurrentViewpoint();
            try
            {
                var room = Framework.Get.CurRoom;
                // ToArray takes a copy of the viewpoint list before filtering, and only enabled
                // viewpoints are exported.
                var enabledViewpoints = ViewpointsUtil.GetAllViewpoints(room)
                                                      .ToArray()
                                                      .Where(ViewpointsUtil.IsViewpointEnabled)
                                                      .ToList(); 
                
                foreach (var viewpoint in enabledViewpoints)
                {
                    var vExport = new Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel.Viewpoint();
                    var customViewpoint = viewpoint as CustomViewpoint;

                    // A custom viewpoint is named by its 1-based index, so index 0 gives
                    // "CustomViewpoint1". Every other viewpoint is named by its runtime type.
                    var typeInfo = customViewpoint != null
                                       ? "CustomViewpoint" + (customViewpoint.CustomViewpointIndex + 1)
                                       : viewpoint.GetType().Name;

                    vExport.Properties.Items.Add(new Record("Type", typeInfo));

                    // Positions go through the same right-up-forward conversion as lights and
                    // transforms, so all records share one axis convention.
                    vExport.Properties.Items.Add(new Record("Location", viewpoint.Location.ToGalmeRelFloat3RightUpForward()));
                    vExport.Properties.Items.Add(new Record("Tilt", (float)viewpoint.Tilt));
                    vExport.Properties.Items.Add(new Record("Pan", (float)viewpoint.Pan));
                    vExport.Properties.Items.Add(new Record("AngleOfView", (float)viewpoint.AngleOfView));
                    vExport.Properties.Items.Add(new Record("Offset", (float)viewpoint.Offset));
                    vExport.Properties.Items.Add(new Record("Width", (float)viewpoint.Width));
                    vExport.Properties.Items.Add(new Record("Height", (float)viewpoint.Height));
                    vExport.Properties.Items.Add(new Record("Projection", viewpoint.Projection.ToString()));

                    // exlude invisible objects
                    Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(viewpoint, room);
                    // The viewpoint is activated before its invisible objects are queried. Each
                    // hidden object is then added together with all of its descendants.
                    foreach (AbstractChild c in viewpoint.GetInvisibleObjects(room).OfType<AbstractChild>())
                    {
                        ExcludeObject(vExport, c);
                    }

                    _docModel.CurrentSceneGraph.Viewpoints.Add(vExport);
                }
            }
            finally
            {
                Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(activeViewpoint, Framework.Get.CurRoom);
            }
        }

        /// <summary>
        /// Adds the object's InternalID and recurses into its children. The Contains check skips
        /// IDs that are already listed, so no ID appears twice and a subtree that was already added
        /// is not walked again. A null child ends that branch.
        /// </summary>
        private static void ExcludeObject(Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel.Viewpoint viewpoint, AbstractChild abstractChild)
        {
            if (abstractChild == null)
                return;

            if (viewpoint.InvisibleGeometry.Contains(abstractChild.InternalID))
                return;

            viewpoint.InvisibleGeometry.Add(abstractChild.InternalID);

            var children = abstractChild.GetChildren();

            foreach (AbstractChild c in children)
            {
                ExcludeObject(viewpoint, c);
            }
        }

        /// <summary>
        /// Tells the wrapper whether AddObjectGroup has already recorded this object during the
        /// current export.
        /// </summary>
        public override bool Contains(AbstractChild key)
        {
            return _docModel.ProcessedGeometry.Contains(key);
        }

        /// <summary>
        /// Tells the wrapper whether AddLight has already recorded this light. SetSun does not
        /// record the sun here.
        /// </summary>
        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return _docModel.ProcessedLights.Contains(light);
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            // Uses the identity singleton, which AddObjectMetaTransform recognises by reference
            // and leaves out of the transform product.
            AddObjectGroup(geometry, association, IdentityTransform.Instance);
        }

        /// <summary>
        /// Writes one element group for the object. The group carries meta data and a transform,
        /// and each usable mesh becomes one element with geometry resources, a material ID,
        /// billboard flags and mirror data.
        /// </summary>
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            // An empty collection writes no group and does not mark the object as processed.
            if (geometry.Count == 0)
                return;

            var group = new ElementGroup();

            // The WallFace is made visible on the model object itself before its meta data is
            // read, so a wall face always records IsEnabled as true.
            if (association is WallFace)
                association.Visible = true;

            AddAbstractChildMeta(association, group);

            Float4x4 transformFloat4x4;
            // The combined transform is stored on the group, and is also returned because mirror
            // planes are computed in local space and must be moved into the same space.
            AddObjectMetaTransform(geometry, group, initialTransform, out transformFloat4x4);

            foreach (var wrapperObject in geometry)
            {
                // A mesh without indexes or points is skipped before a geometry index is taken, so
                // the numbering in resource names has no gaps.
                if (wrapperObject.Indexes == null || wrapperObject.Points == null)
                    continue;

                var element = new Element();

                // Post-increment: the element gets the current counter value and the counter
                // advances. The first mesh of an export writes I_0.bin, V_0.bin and so on.
                var geometryUniqueIndex = _docModel.GeometryUniqueIndex++;
                AddWrapperGeometry(wrapperObject, element, geometryUniqueIndex);

                AddWrapperMaterial(wrapperObject, element);
                AddWrapperMeta(wrapperObject, element);
                AddPlanarMirror(wrapperObject, association, element, transformFloat4x4);

                group.Elements.Add(element);
            }

            _docModel.CurrentSceneGraph.Geometry.Add(group);
            _docModel.ProcessedGeometry.Add(association);

            // Processing the faces of a room floor enables automatic probe placement. The area is
            // taken from the floor, and the probe height is set to three quarters of the room
            // height, so a room of height 240 gives 240 - 60 = 180. A later floor overwrites both
            // values.
            var face = association as ConstructionFace;
            if (face != null)
            {
                var floor = face.Construction as RoomFloor;
                if (floor != null)
                {
                    _docModel.AreaToProcessForAutomaticReflectionProbes = floor.Area;
                    _docModel.AutomaticReflectionProbesAreaHeight = floor.Room.Height -(floor.Room.Height / 4);
                }
            }
        }

        /// <summary>
        /// Billboard data is recorded on every element, billboard or not, so a reader always finds
        /// both keys.
        /// </summary>
        private void AddWrapperMeta(WrapperObject wrapperObject, Element element)
        {
            element.Properties.Items.Add(new Record("IsBillboard", wrapperObject.IsBillboard));
            element.Properties.Items.Add(new Record("BillboardRotationAxis", wrapperObject.BillboardRotationAxis));
        }

        private static void AddAbstractChildMeta(AbstractChild association, ElementGroup group)
        {
            // InternalID is written under both ID and InternalID. IsEnabled reflects Visible after
            // the WallFace adjustment made by the caller.
            group.Meta.Items.Add(new Record("ID", association.InternalID));
            group.Meta.Items.Add(new Record("Type", association.GetType().FullName));
            group.Meta.Items.Add(new Record("InternalID", association.InternalID));
            group.Meta.Items.Add(new Record("IsEnabled", association.Visible));
        }

        /// <summary>
        /// Every element gets IsPlaneMirror. Only elements whose material has PlanarReflection set
        /// also get the plane, as normal plus distance in a Float4.
        /// </summary>
        private void AddPlanarMirror(WrapperObject wrapperObject, AbstractChild association, Element element, Float4x4 transformMatrix)
        {
            var wrapperMat = wrapperObject.Material;
            var isPlanarReflection = wrapperObject.Material.GetParameterBoolean("PlanarReflection");
            element.Properties.Items.Add(new Record("IsPlaneMirror", isPlanarReflection));

            if (isPlanarReflection)
            {
                // Without a stored mirror normal the plane is derived from the mesh alone. When a
                // normal is stored, it is converted to the document's axis convention and passed
                // as the expected orientation.
                var reflectionPlane = wrapperObject.MirrorPlaneNormal.IsZero()
                    ? PlaneReflectionHelper.CalculateReflectionPlane(wrapperObject.Points, wrapperObject.Indexes, wrapperObject.Normals)
                    : PlaneReflectionHelper.CalculateReflectionPlane(wrapperObject.Points, wrapperObject.Indexes, wrapperObject.Normals, wrapperObject.MirrorPlaneNormal.ToGalmeRelFloat3RightUpForward());

                reflectionPlane.D -= 5.0f; // ofset by 5 cm to prevent render artefacts / z fighting
                var planeMirrorReflectionPlane = new GalmeRel.Plane();
                var result = new GalmeRel.Plane();
                // The plane is moved by the group's transform into the group's space and then
                // normalised, so the stored normal has unit length even if the transform scales.
                GalmeRel.Plane.Transform(ref reflectionPlane, ref transformMatrix, out result);
                GalmeRel.Plane.Normalize(ref result, out planeMirrorReflectionPlane);

                element.Properties.Items.Add(new Record("PlaneMirrorReflectionPlane", new Float4(planeMirrorReflectionPlane.Normal, planeMirrorReflectionPlane.D)));
            }
        }



        private static void AddObjectMetaTransform(WrapperObjectCollection serialFormat, ElementGroup group, ITransform3D initialTransform, out Float4x4 transformFloat4x4)
        {
            // The identity case uses only the collection's own transform. Otherwise the initial
            // transform is multiplied in front of the collection transform, in that order, because
            // matrix products do not commute.
            Matrix4D transformMatrix4d = initialTransform == IdentityTransform.Instance //equality because we asumme this is a singleton
                                             ? serialFormat.Transform.BuildMatrix()
                                             : initialTransform.BuildMatrix() * serialFormat.Transform.BuildMatrix();


            transformFloat4x4 = transformMatrix4d.ToGalmeRelFloat4x4RightUpForward();
            group.Meta.Items.Add(new Record("Transform", transformFloat4x4));
        }

        /// <summary>
        /// Each distinct material instance is written once per export and is referenced by index.
        /// The first new material gets 0, the next 1, because the index is the map's count before
        /// insertion.
        /// </summary>
        private void AddWrapperMaterial(WrapperObject wrapperObject, Element element)
        {
            int materialIndex;

            var wrapperMaterial = wrapperObject.Material;

            if (!_docModel.MaterialsToUniqueIndexMap.TryGetValue(wrapperMaterial, out materialIndex))
            {
                materialIndex = _docModel.MaterialsToUniqueIndexMap.Count;
                // The index is registered before the parameters are converted. The material goes
                // into the scene graph that is current when it is first met, because the map lives
                // for the whole export.
                _docModel.MaterialsToUniqueIndexMap[wrapperMaterial] = materialIndex;

                var material = new ElementWithID();

                foreach (MaterialParameter parameter in wrapperMaterial.Parameters)
                {
                    AddMaterialParamter(parameter.Name, parameter.Value, material);
                }

                material.ID = materialIndex;
                _docModel.CurrentSceneGraph.Materials.Add(material);
            }

            element.Properties.Items.Add(new Record("MaterialID", materialIndex));
        }

        /// <summary>
        /// Converts a parameter value into one record by testing its runtime type in a fixed order:
        /// float, color, boolean, string, texture. A value of any other type adds nothing, and so
        /// does a texture that cannot be resolved.
        /// </summary>
        private void AddMaterialParamter(string name, MaterialParameterValue parameter, Element element)
        {
            var materialFloat = parameter as MaterialFloat;
            if (materialFloat != null)
            {
                float value = materialFloat.ValueFloat;
                // Emissive is scaled by 1000 on export, so a stored 0.5 becomes 500. All other
                // floats are written unchanged.
                if (name == "Emissive")
                    value *= 1000;

                element.Properties.Items.Add(new Record(name, value));
                return;
            }

            var materialColor = parameter as MaterialColor;
            if (materialColor != null)
            {
                // Colors become a Float4 in R, G, B, A order.
                element.Properties.Items.Add(new Record(name, new Float4(materialColor.R, materialColor.G, materialColor.B, materialColor.A)));
                return;
            }

            var materialBoolean = parameter as MaterialBoolean;
            if (materialBoolean != null)
            {
                element.Properties.Items.Add(new Record(name, materialBoolean.ValueBoolean));
                return;
            }

            var materialString = parameter as MaterialString;
            if (materialString != null)
            {
                element.Properties.Items.Add(new Record(name, materialString.ValueString));
                return;
            }

            var tex = parameter as MaterialTexture;
            if (tex != null)
            {
                var source = tex.Source;

                if (source == null)
                    return; //dont add tex names 


                string resourceName = null;

                var fileSource = source as FileTextureSource;
                if (fileSource != null)
                {
                    // A file source whose stored full path no longer exists is resolved by its
                    // relative name through the document's texture manager. If that file is
                    // missing too, resourceName stays null and no record is written.
                    string textureFullPath = File.Exists(fileSource.FullPath)
                                                                ? fileSource.FullPath
                                                                : Framework.Document.TextureImageManager.GetTextureFileName(fileSource.RelativeFilename);

                    // A path found in the map reuses the earlier resource name through the out
                    // parameter. Only an unseen path is read from disk and added as a new image
                    // resource.
                    if (File.Exists(textureFullPath) && !_docModel.FullImageNameToResourceNameMap.TryGetValue(textureFullPath, out resourceName))
                    {
                        using (Stream stream = new FileStream(textureFullPath, FileMode.Open, FileAccess.Read))
                        {
                            string suggestedName = SanitizeImageFileName(textureFullPath);
                            resourceName = AddImageFileToDocument(stream, suggestedName);
                        }
                    }
                }

                var memorySource = source as MemoryTextureSource;
                if (memorySource != null)
                {
                    // Memory textures are keyed by their preferred export file name, so two
                    // sources with the same name share one image resource.
                    var fileName = memorySource.GetPreferredExportFilename();

                    if (!_docModel.FullImageNameToResourceNameMap.TryGetValue(fileName, out resourceName))
                    {
                        string suggestedName = SanitizeImageFileName(fileName);

                        Stream stream = memorySource.GetStream();
                        // The stream is rewound because it may already have been read elsewhere,
                        // and the decoder reads from the current position.
                        stream.Seek(0, SeekOrigin.Begin);

                        resourceName = AddImageFileToDocument(stream, suggestedName);

                        _docModel.FullImageNameToResourceNameMap[fileName] = resourceName;
                    }
                }

                // An empty or whitespace resource name writes no record, so the texture key is
                // simply missing from the element.
                if (!string.IsNullOrWhiteSpace(resourceName))
                {
                    element.Properties.Items.Add(new Record(name, resourceName));
                }
            }
        }

        /// <summary>
        /// Decodes the image and re-encodes it in the format implied by the name's extension. It
        /// stores the result as an image resource and returns the resource as "group/name". The
        /// mapping from the given name to that string is recorded for later lookups.
        /// </summary>
        private string AddImageFileToDocument(Stream stream, string name)
        {
            string retVal;

            using (var image = ImageUtil.LoadFromEncodedStream(stream))
            {
                var outputStream = new MemoryStream();
                image.Save(outputStream, GetImageFormat(name));
                // The output stream is rewound so that AddStream receives the whole encoded image.
                outputStream.Seek(0, SeekOrigin.Begin);

                var resName = _docModel.Document.ImageReources.AddStream(outputStream, name);
                retVal = resName.Group + @"/" + resName.Name;

                _docModel.FullImageNameToResourceNameMap[name] = retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Maps the extension case-insensitively, so "Wood.JPG" gives JPEG. A null or unknown
        /// extension, such as ".tga", falls back to BMP content whatever the name says.
        /// </summary>
        private ImageFormat GetImageFormat(string name)
        {
            var ext = Path.GetExtension(name);

            switch (ext?.ToLower())
            {
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;

                case ".gif":
                    return ImageFormat.Gif;

                case ".png":
                    return ImageFormat.Png;

                default:
                    return ImageFormat.Bmp;
            }
        }

        /// <summary>
        /// Keeps only the file name, replaces every invalid file name character with '!', and adds
        /// a counter prefix until the name is not yet used by an image resource. If "tile.png" is
        /// taken, the result is "0_tile.png", then "1_tile.png", and so on. The prefix is always
        /// applied to the sanitized base name, so prefixes never pile up.
        /// </summary>
        private string SanitizeImageFileName(string fullPath)
        {
            var fileName = Path.GetFileName(fullPath);

            var sb = new StringBuilder(fileName);
            char[] illegal = Path.GetInvalidFileNameChars().ToArray();

            int index = -1;

            // IndexOfAny resumes one past the last hit, starting from 0. Replacing in the
            // StringBuilder keeps positions aligned, because each replacement swaps one character
            // for one.
            while ((index = fileName.IndexOfAny(illegal, index + 1)) >= 0)
            {
                sb[index] = '!';
            }

            string retVal = sb.ToString();
            string result = retVal;
            int counter = 0;

            while (_docModel.Document.ImageReources.ContainsResources(result))
            {
                result = counter++ + @"_" + retVal;
            }

            return result;
        }

        /// <summary>
        /// Writes up to four buffers per mesh, named by prefix and the same unique index: I_ for
        /// indexes, V_ for vertices, N_ for normals and T_ for texture coordinates. Normals and
        /// texture coordinates are skipped when the mesh has none, and then their records are
        /// absent.
        /// </summary>
        private void AddWrapperGeometry(WrapperObject serialFormat, Element element, int geometryUniqueIndex)
        {

            AddBytesOfIndexesToDocumentAndAsRecord(serialFormat, element, geometryUniqueIndex);
            AddBytesOfVerticesToDocumentAndAsRecord(serialFormat, element, geometryUniqueIndex);
            AddBytesOfNormalsToDocumentAndAsRecord(serialFormat, element, geometryUniqueIndex);
            AddBytesOfTexCoordsToDocumentAndAsRecord(serialFormat, element, geometryUniqueIndex);
        }

        private void AddBytesOfIndexesToDocumentAndAsRecord(WrapperObject serialFormat, Element element, int uniqueIndex)
        {
            if (serialFormat.Indexes == null)
                return;

            ResourceInfo resource;
            using (var indexesStream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(indexesStream))
            {
                // Each index is written as a 4-byte int in BinaryWriter's little-endian order, one
                // after another with no header or count.
                foreach (int i in serialFormat.Indexes)
                {
                    binaryWriter.Write(i);
                }

                // AddStream is called inside the using block, before the writer and stream are
                // disposed.
                resource = _docModel.Document.GeometryReources.AddStream(indexesStream, @"I_" + uniqueIndex + @".bin");
            }

            // The record holds the geometry resource group name, a slash and the resource name,
            // which is how a reader locates the buffer.
            element.Properties.Items.Add(new Record("IndexesBin", _docModel.Document.GeometryReources.Name + @"/" + resource.Name));
        }

        private void AddBytesOfVerticesToDocumentAndAsRecord(WrapperObject serialFormat, Element element, int uniqueIndex)
        {
            ResourceInfo resource;
            using (var verticesStream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(verticesStream))
            {
                // Points are written as X, Y, Z triples in vertex order, so vertex n starts at the
                // n-th triple and the indexes refer to these positions.
                foreach (var v in serialFormat.Points)
                {
                    binaryWriter.Write(v.X);
                    binaryWriter.Write(v.Y);
                    binaryWriter.Write(v.Z);
                }
                resource = _docModel.Document.GeometryReources.AddStream(verticesStream, @"V_" + uniqueIndex + @".bin");
            }

            element.Properties.Items.Add(new Record("VerticesBin", _docModel.Document.GeometryReources.Name + @"/" + resource.Name));
        }

        private void AddBytesOfNormalsToDocumentAndAsRecord(WrapperObject serialFormat, Element element, int uniqueIndex)
        {
            if (!serialFormat.HasNormals)
                return;
            
            ResourceInfo res;
            using (var stream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(stream))
            {

                // Normals use the same X, Y, Z layout as the vertices, one per vertex.
                foreach (var n in serialFormat.Normals)
                {
                    binaryWriter.Write(n.X);
                    binaryWriter.Write(n.Y);
                    binaryWriter.Write(n.Z);
                }

                res = _docModel.Document.GeometryReources.AddStream(stream, @"N_" + uniqueIndex + @".bin");
            }

            element.Properties.Items.Add(new Record("NormalsBin", _docModel.Document.GeometryReources.Name + @"/" + res.Name));
        }

        private void AddBytesOfTexCoordsToDocumentAndAsRecord(WrapperObject serialFormat, Element element, int uniqueIndex)
        {
            if (!serialFormat.HasTexCoords)
                return;
            
            ResourceInfo res;

            using (var stream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(stream))
            {

                // Texture coordinates are written as X, Y pairs, one per vertex.
                foreach (var uv in serialFormat.TexCoords)
                {
                    binaryWriter.Write(uv.X);
                    binaryWriter.Write(uv.Y);
                }

                res = _docModel.Document.GeometryReources.AddStream(stream, @"T_" + uniqueIndex + @".bin");
            }

            element.Properties.Items.Add(new Record("TexCoordsBin", _docModel.Document.GeometryReources.Name + @"/" + res.Name));
        }

        /// <summary>
        /// Visibility changes are not applied to the written document, and false is always
        /// returned.
        /// </summary>
        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
        {
            return false;
        }

        // The document is written once from a whole level, so nothing is removed, moved or
        // hidden afterwards and the camera is taken from the viewpoints.
        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
        }

        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
        }

        public override void RemoveAll()
        {
        }

        public override void RemoveAllLights()
        {
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        /// <summary>
        /// Always reports false, because the exporter keeps no visibility state.
        /// </summary>
        public override bool CheckVisibility(AbstractChild key)
        {
            return false;
        }

        public override void SetCamera(Camera camera)
        {
        }

        /// <summary>
        /// Writes one light element with its common properties, optional position and IES data, and
        /// a type-specific block. The light is then recorded as processed so that ContainsLight
        /// reports it.
        /// </summary>
        public override void AddLight(ICommonLightPropertiesProvider light)
        {
            var element = new Element();

            element.Properties.Items.Add(new Record("InternalID", light.InternalID));
            element.Properties.Items.Add(new Record("IsEnabled", light.IsEnabled));

            // Only lights of type Light have a connector, so other light providers are written
            // without a Position record.
            var lightPosition = light as Light;
            if (null != lightPosition)
                element.Properties.Items.Add(new Record("Position", lightPosition.Connector.Location.ToGalmeRelFloat3RightUpForward()));

            element.Properties.Items.Add(new Record("Color", light.Color.ToGalmeRelFloat4()));

            element.Properties.Items.Add(new Record("IntensityLumen", (float)light.IntensityLumen));

            element.Properties.Items.Add(new Record("Radius", (float)light.Radius));

            element.Properties.Items.Add(new Record("IsShadowSource", light.Shadow));

            element.Properties.Items.Add(new Record("SourceRadius", (float)light.SourceRadius));
            element.Properties.Items.Add(new Record("SourceLength", (float)light.SourceLength));
            element.Properties.Items.Add(new Record("FalloffExponent", 8.0f)); // Default value
            element.Properties.Items.Add(new Record("MinRoughness", 0.08f));   // Default value
            element.Properties.Items.Add(new Record("DistanceFadeMAD", new Float2(0, 0)));   // Default value
            element.Properties.Items.Add(new Record("InverseSquaredFalloff", true)); // Default value
            element.Properties.Items.Add(new Record("IsGiSource", light.IsGiSource));
            element.Properties.Items.Add(new Record("IsRecessedSource", light.IsRecessedSource));

            var hasIes = light.IesMap != null;
            element.Properties.Items.Add(new Record("HasIes", hasIes));

            if (hasIes)
            {

                // The IES table is flattened into VerticalAnglesCount records, AngleCandelasItem0
                // to AngleCandelasItemN-1. Each holds horizontal angle, vertical angle and candela
                // taken from column 0 of the table only.
                element.Properties.Items.Add(new Record("VerticalAnglesCount", (int)light.IesMap.VerticalAnglesCount));

                for (int i = 0; i < light.IesMap.VerticalAnglesCount; i++)
                {
                    var angleCandela = light.IesMap.AngleCandelas[i, 0];
                    var key = String.Format("AngleCandelasItem{0}", i);
                    element.Properties.Items.Add(new Record(key, new Float3(angleCandela.horizontalAngle, angleCandela.verticalAngle, angleCandela.candela)));
                }

                // The candela multiplier is scaled by the ratio of the light's lumen to the lamp
                // lumen of the IES file. A 1600 lm light with an 800 lm lamp and a multiplier of 1
                // gives 2.
                var raportedLampPower = light.IntensityLumen / light.IesMap.LumensPerLamp;
                var iesMapMultiplier = light.IesMap.CandelaMultiplier * raportedLampPower;
                element.Properties.Items.Add(new Record("CandelaMultiplier", (float)iesMapMultiplier));
            }

            var portal = light as PortalLight;
            var spot = light as SpotLight;
            var roo = light as RoomObjectLight;
            var sun = light as SunLight;

            // The first matching type wins, in the order portal, spot, room object light, sun. Any
            // other light is written as a PointLight.
            if (null != portal)
                AddMetaPortalLight(portal, element);
            else if (null != spot)
                AddMetaSpotLight(spot, element);
            else if (null != roo)
                AddMetaRoomObjectLight(roo, element);
            else if (null != sun)
                AddMetaSunLight(sun, element);
            else
                element.Properties.Items.Add(new Record("Type", "PointLight"));

            _docModel.CurrentSceneGraph.Lights.Add(element);
            _docModel.ProcessedLights.Add(light);
        }

        private void AddMetaPortalLight(PortalLight portalLight, Element element)
        {
            element.Properties.Items.Add(new Record("Type", "PortalLight"));
        }

        private void AddMetaSpotLight(SpotLight spotLight, Element element)
        {
            element.Properties.Items.Add(new Record("Type", "SpotLight"));

            element.Properties.Items.Add(new Record("Angle", (float)spotLight.Angle));
            element.Properties.Items.Add(new Record("Cutoff", (float)spotLight.Cutoff));

            element.Properties.Items.Add(new Record("Direction", spotLight.Direction.ToGalmeRelFloat3RightUpForward()));
        }

        /// <summary>
        /// Lumen repeats the common IntensityLumen. A PrimitiveType outside the four listed cases
        /// writes no PrimitiveType record.
        /// </summary>
        private void AddMetaRoomObjectLight(RoomObjectLight roomObjectLight, Element element)
        {
            element.Properties.Items.Add(new Record("Type", "RoomObjectLight"));
            element.Properties.Items.Add(new Record("Lumen", (float)roomObjectLight.IntensityLumen));
            switch (roomObjectLight.PrimitiveType)
            {
                case PrimitiveType.Sphere:
                    element.Properties.Items.Add(new Record("PrimitiveType", "Sphere"));
                    break;
                case PrimitiveType.Geometry:
                    element.Properties.Items.Add(new Record("PrimitiveType", "Geometry"));
                    break;
                case PrimitiveType.Rectangular:
                    element.Properties.Items.Add(new Record("PrimitiveType", "Rectangular"));
                    break;
                case PrimitiveType.Spot:
                    element.Properties.Items.Add(new Record("PrimitiveType", "Spot"));
                    break;
            }
        }

        private void AddMetaSunLight(SunLight sunLight, Element element)
        {
            element.Properties.Items.Add(new Record("Type", "SunLight"));
        }

        /// <summary>
        /// The sun becomes one more element in the light list, with its direction computed by
        /// SunUtils. Unlike AddLight, it is not added to ProcessedLights.
        /// </summary>
        public override void SetSun(Sun sun)
        {
            var element = new Element();

            element.Properties.Items.Add(new Record("Type", "Sun"));

            element.Properties.Items.Add(new Record("Color", sun.Color.ToGalmeRelFloat4()));

            element.Properties.Items.Add(new Record("BrightnessMultiplier", sun.BrightnessMultiplier));

            element.Properties.Items.Add(new Record("Direction", SunUtils.GetLightDirection(sun).ToGalmeRelFloat3RightUpForward()));
            
            element.Properties.Items.Add(new Record("IsShadowSource", sun.Shadow));
            element.Properties.Items.Add(new Record("ShadowSoftness", (float)sun.ShadowSoftness));

            element.Properties.Items.Add(new Record("IsEnabled", sun.Visible));
            element.Properties.Items.Add(new Record("InternalID", sun.InternalID));

            _docModel.CurrentSceneGraph.Lights.Add(element);
        }

        public override void SetSky(Sky sky)
        {
            // Sky.None is recognised by Equals before any type tests. A sky of a type not handled
            // below writes nothing to the environment.
            if (sky.Equals(Sky.None))
            {
                ProcessSkyNone();
                return;
            }

            var physicalSky = sky as PhysicalSky;
            if (null != physicalSky)
            {
                ProcessPhysicalSky(physicalSky);
                return;
            }

            var worldBox = sky as WorldBox;
            if (null != worldBox)
            {
                ProcessWorldBox(worldBox);
                return;
            }

            var worldSphere = sky as WorldSphere;
            if (null != worldSphere)
            {
                ProcessWorldSphere(worldSphere);
                return;
            }

            var pe = sky as PartialEnvironment;
            if (null != pe)
            {
                ProcessPartialEnvironment(pe);
                return;
            }
        }

        /// <summary>
        /// Reads the partial environment image through the sky manager, which reports whether it
        /// produced an HDR image or a bitmap. HDR data is stored under SkyImage.hdr, and anything
        /// else is re-encoded as BMP under SkyImage.bmp.
        /// </summary>
        private void ProcessPartialEnvironment(PartialEnvironment pe)
        {
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Type", "PartialEnvironment"));

            SkyImageFormat skyImageFormat = default(SkyImageFormat);
            HdrImage hdrImage = default(HdrImage);
            Bitmap bitmap = null;

            Framework.Get.Framework.SkyManager.ReadAndProcessPartialEnvironmentImage(pe,
                HDImage.HDImage.FromFile, 
                out bitmap, 
                out hdrImage, 
                out skyImageFormat);

            string resourceName;

            switch (skyImageFormat)
            {
                case SkyImageFormat.Hdr:
                    {
                        const string defaultHdrName = @"SkyImage.hdr";
                        _docModel.Document.ImageReources.AddStream(hdrImage.ToStream(), defaultHdrName);
                        // The Image record holds the fixed resource name without a group prefix,
                        // unlike texture records.
                        resourceName = defaultHdrName;
                        break;
                    }
                default:
                    {
                        var ms = new MemoryStream();
                        bitmap.Save(ms, ImageFormat.Bmp);
                        const string defaultBmpName = @"SkyImage.bmp";
                        _docModel.Document.ImageReources.AddStream(ms, defaultBmpName);
                        resourceName = defaultBmpName;
                        break;
                    }
            }

            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Image", resourceName));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("YawAngle", pe.YawAngle));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("HorizonHeight", pe.HorizonHeight));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Scale",pe.Scale));

            // The ground color is fixed to light gray, the same value ProcessSkyNone writes.
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("GroundColor", Color.LightGray.ToGalmeRelFloat4()));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("InternalID", pe.InternalID));
        }

        private void ProcessWorldSphere(WorldSphere sphere)
        {
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Type", "WorldSphere"));

            SkyImageFormat skyImageFormat = default(SkyImageFormat);
            HdrImage hdrImage = default(HdrImage);
            Bitmap bitmap = null;

            // Same flow as the partial environment, but an HDR sphere image is added from its file
            // on disk. Its full path is what the Image record holds.
            Framework.Get.Framework.SkyManager.ReadAndProcessWorldSphereImage(sphere,
                HDImage.HDImage.FromFile, 
                out bitmap, 
                out hdrImage, 
                out skyImageFormat);

            string resourceName;

            switch (skyImageFormat)
            {
                case SkyImageFormat.Hdr:
                    {
                        var fullPath = SkyManager.GetPathToEnvironmentImageFile(sphere, Framework.Get.Document.FolderPath);
                        _docModel.Document.ImageReources.AddFile(fullPath);
                        resourceName = fullPath;
                        break;
                    }
                default:
                    {
                        var ms = new MemoryStream();
                        bitmap.Save(ms, ImageFormat.Bmp);
                        const string defaultBmpName = @"SkyImage.bmp";
                        _docModel.Document.ImageReources.AddStream(ms, defaultBmpName);
                        resourceName = defaultBmpName;
                        break;
                    }
            }

            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Image", resourceName));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("YawAngle", sphere.YawAngle));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("HorizonHeight", sphere.HorizonHeight));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("InternalID", sphere.InternalID));
        }

        /// <summary>
        /// A world box records only its type and horizon height.
        /// </summary>
        private void ProcessWorldBox(WorldBox box)
        { 
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Type", "WorldBox"));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("HorizonHeight", box.HorizonHeight));
           
        }

        /// <summary>
        /// Copies every physical sky parameter into the environment. Colors are converted to Float4
        /// values and the other values are written as read.
        /// </summary>
        private void ProcessPhysicalSky(PhysicalSky ps)
        {
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Type", "PhysicalSky"));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("GroundColor", ps.GroundColor.ToGalmeRelFloat4()));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Haze", ps.Haze));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("HorizonBlur", ps.HorizonBlur));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("HorizonHeight", ps.HorizonHeight));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Multiplier", ps.Multiplier));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("NightColor", ps.NightColor.ToGalmeRelFloat4()));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("RedBlueShift", ps.RedBlueShift));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("RgbUnitConversion", ps.RgbUnitConversion.ToGalmeRelFloat4()));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Saturation", ps.Saturation));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("SunDiskIntensity", ps.SunDiskIntensity));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("SunDiskScale", ps.SunDiskScale));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("SunGlowIntensity", ps.SunGlowIntensity));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("InternalID", ps.InternalID));
        }

        /// <summary>
        /// Without a sky, the environment still gets a type and a light gray ground color, so it is
        /// never left empty.
        /// </summary>
        private void ProcessSkyNone()
        {
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("Type", "SkyNone"));
            _docModel.CurrentSceneGraph.Environment.Properties.Items.Add(new Record("GroundColor", Color.LightGray.ToGalmeRelFloat4()));
        }
    }
}
