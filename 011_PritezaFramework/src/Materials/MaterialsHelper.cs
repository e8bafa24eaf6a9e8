/*
 * Works on the materials of the current design: it refreshes materials from their predefined
 * templates, resolves default wall and mural materials from user settings, and copies file
 * textures into backup folders. It also collects textured wall, floor and ceiling regions, room
 * objects, countertops and apertures into material-info lists for display. Default materials are
 * looked up once by a "brand:id" string and cached in a static dictionary, and every caller gets
 * its own copy. The Set*DefaultSurfaceMaterial methods rely on the same defaults and replace the
 * fill region of each face with a new textured region.
 */
#region Using Directives

using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Util.FileUtils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Document;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Util;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;
using Region = Priteza.Datamodel.Regions.Region;
using System.Drawing;

#endregion

namespace Priteza.Framework.Materials
{
    public static class MaterialsHelper
    {
        /// <summary>
        /// Cache of resolved default materials keyed by the "brand:id" string from user settings;
        /// it is shared by all callers, lives for the process, and is never cleared in this class.
        /// A failed lookup is cached too, as a fallback entry.
        /// </summary>
        private static Dictionary<string, MaterialObject> DefaultRegionMaterialsDic = new Dictionary<string, MaterialObject>();
        /// <summary>
        /// Size returned when a texture source is null; it matches the 500 fallback used for zero
        /// texture dimensions in CreateRegionMaterial.
        /// </summary>
        private static readonly SizeF m_defaultTextureSize = new SizeF(500, 500);        
		/// <summary>
		/// Separator between brand id and material id in default-material strings, written by
		/// GetDefaultSurfaceMaterialString and split by GetMaterial.
		/// </summary>
		private const String COLON = ":";

        /// <summary>
        /// Walks every building, level and room of the document and re-applies template parameters
        /// to each material found on surface regions and on room elements.
        /// </summary>
        public static void UpdateMaterialTemplates(Priteza.Datamodel.Document.Document document)
        {
            foreach (Building building in document.LandArea.Buildings)
            {
                foreach (Level level in building.Levels)
                {
                    foreach (Room room in level.Rooms)
                    {
                        foreach (Surface surface in room.AllSurfaces)
                        {
                            // Assumes every surface's main region is a ContainerRegion; the cast
                            // throws otherwise.
                            foreach (Region region in ((ContainerRegion)surface.MainRegion).RegionsInHiererhy)
                            {
                                foreach (Material material in region.GetMaterials())
                                {
                                    UpdateMaterial(material);
                                }
                            }
                        }

                        // One set serves the whole room, so each element adds its materials to
                        // what earlier elements left. Each loop pass updates every material
                        // gathered so far, and earlier ones get updated again.
                        HashSet<Material> materials = new HashSet<Material>();
                        foreach (RoomElement element in room.GetAllChildElements())
                        {
                            element.GetMaterials(materials);
                            foreach (var material in materials)
                            {
                                UpdateMaterial(material);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the variation name over the base template name. If the materials manager knows a
        /// predefined material under that name, each of its parameters is copied onto this material
        /// by name. Unknown templates leave the material unchanged.
        /// </summary>
        private static void UpdateMaterial(Material material)
        {
            string templateName = material.TemplateVariationName ?? material.TemplateName;
            Material predefinedMaterial;
            if (Get.MaterialsManager.GetPredefinedMaterial(templateName, out predefinedMaterial))
            {
                foreach (MaterialParameter parameter in predefinedMaterial.Parameters)
                    material.SetParameter(parameter.Name, parameter.Value);
            }
        }

        /// <summary>
        /// Fireplace, mural side and mural bottom surfaces get the mural default; every other
        /// surface type falls back to the wall default.
        /// </summary>
        public static Material GetDefaultMaterial(SurfaceType surfaceType)
        {
            switch (surfaceType)
            {
                case SurfaceType.Fireplace:
                case SurfaceType.MuralSide:
                case SurfaceType.MuralBottom:
                    return GetDefaultMuralSurfaceMaterial();
                default:
                    return GetDefaultWallSurfaceMaterial();
            }
        }

        /// <summary>
        /// Returns only the parameters whose value is a texture loaded from a file; textures of any
        /// other source are skipped. The parameters are returned as they are, so changing one
        /// changes the material.
        /// </summary>
        public static List<MaterialParameter> GetFileTextureParameters(this Material material)
        {
            var textureParameters = new List<MaterialParameter>();
            foreach (MaterialParameter parameter in material.Parameters)
            {
                if (parameter.Value is MaterialTexture)
                {
                    MaterialTexture tex = parameter.Value as MaterialTexture;
                    if (tex.Source is FileTextureSource)
                    {
                        textureParameters.Add(parameter);
                    }
                }
            }
            return textureParameters;
        }

		/// <summary>
		/// Same filter as GetFileTextureParameters, but keeps textures held in memory.
		/// </summary>
		public static List<MaterialParameter> GetMemoryTextureParameters(this Material material)
        {
            var textureParameters = new List<MaterialParameter>();
            foreach (MaterialParameter parameter in material.Parameters)
            {
                if (parameter.Value is MaterialTexture)
                {
                    MaterialTexture tex = parameter.Value as MaterialTexture;
                    if (tex.Source is MemoryTextureSource)
                    {
                        textureParameters.Add(parameter);
                    }
                }
            }
            return textureParameters;
        }

        /// <param name="context">Pass the source context instance (e.g. Material Library Image) of the texture, if the new copy should reference to the original source.</param>
        public static void CopyBackupTextures(this Material material, 
            UniqueFilesWriter writer, 
            IBackupTextureSourceFactory factory, 
            string localSubfolder,
            bool decode,
            object context = null)
        {
            // Each parameter holding a file texture is written out through the writer and then
            // replaced by a texture pointing at the written copy. Parameters of other kinds, and
            // textures whose stream is null, are left as they were.
            foreach (MaterialParameter parameter in material.Parameters)
            {
                if (parameter.Value is MaterialTexture)
                {
                    MaterialTexture tex = parameter.Value as MaterialTexture;
                    if (tex.Source is FileTextureSource)
                    {
                        // The preferred export name may carry a full path; only the file part is
                        // kept, optionally placed under localSubfolder. For example
                        // "C:\tex\wood.jpg" with subfolder "textures" becomes "textures\wood.jpg".
                        string fileName = tex.Source.GetPreferredExportFilename();
                        // trim off windows folders
                        fileName = Path.GetFileName(fileName);
                        if (!string.IsNullOrEmpty(localSubfolder))
                        {
                            fileName = Path.Combine(localSubfolder, fileName);
                        }
                        // With decode set, the texture loader supplies a decoded stream; otherwise
                        // the source's raw stream is copied as is.
                        Stream textureStream = decode
                            ? Get.MaterialsManager.TextureImageLoader.GetDecodedTextureStream(tex.Source, true, true)
                            : tex.Source.GetStream();
                        if (textureStream != null)
                        {
                            // The writer returns the path it actually used, which may differ from
                            // fileName; later steps must use this returned path.
                            string uniqueFile = writer.AddFile(fileName, textureStream);

                            // If the current source is already a backup of another file, its
                            // original is carried forward. Backups made from backups then still
                            // point at the first original and do not form a chain.
                            FileTextureSource originalSource = tex.Source as FileTextureSource;
                            if (tex.Source is IBackupTextureSource)
                            {
                                IBackupTextureSource textureSource = (IBackupTextureSource)tex.Source;
                                if (textureSource.OriginalSource != null)
                                {
                                    originalSource = textureSource.OriginalSource;
                                }
                            }

                            // The new source stores a path relative to the writer's output
                            // directory, so the backup folder can be moved as a whole.
                            string relativePath = IOUtils.MakeRelativePath(uniqueFile, writer.OutputDirectory);
                            IBackupTextureSource newSource =
                                factory.CreateTextureSource(relativePath,
                                    originalSource,
                                    context);

                            parameter.Value = new MaterialTexture(newSource);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all texture parameters, whatever their source.
        /// </summary>
        public static List<MaterialParameter> GetTextureParameters(this Material material)
        {
            return material.Parameters.Where(a => a.Value is MaterialTexture).ToList();
        }

        #region Textured regions retrieval

        /// <summary>
        /// Builds one info entry per distinct material and UV-transform combination on the current
        /// room's walls, floors and ceilings, in that order.
        /// </summary>
        public static List<TexturedMaterialInfo> GetTexturedRegionsMaterialsInfos()
        {
            // reset material name generator to get number sequence starting from 1 for each call
            MaterialInfoManager.Instance.Reset();

            List<TexturedMaterialInfo> result = new List<TexturedMaterialInfo>();
            // Countertop surfaces are already left out of this list, so only the three categories
            // below are produced.
            List<CategorisedMaterials> categorizedList = GetAllWallFloorCeilingMaterials();


            List<CategorisedMaterials> wallMaterials = categorizedList.Where(ownerMaterial => ownerMaterial.MaterialOwner == MaterialOwner.Wall).ToList();
            List<CategorisedMaterials> floorMaterials = categorizedList.Where(ownerMaterial => ownerMaterial.MaterialOwner == MaterialOwner.Floor).ToList();
            List<CategorisedMaterials> ceilingMaterials = categorizedList.Where(ownerMaterial => ownerMaterial.MaterialOwner == MaterialOwner.Ceiling).ToList();

            // The second argument tells the name generator when a category has exactly one entry.
            result.AddRange(ConvertMaterialsListToInfoList(wallMaterials, wallMaterials.Count == 1));
            result.AddRange(ConvertMaterialsListToInfoList(floorMaterials, floorMaterials.Count == 1));
            result.AddRange(ConvertMaterialsListToInfoList(ceilingMaterials, ceilingMaterials.Count == 1));
            return result;
        }
        /// <summary>
        /// Maps each room object to the material infos of its 3D parts, with parts that share a
        /// material merged into one info. Objects without any material parts get no entry.
        /// </summary>
        public static Dictionary<RoomObject, List<Object3DMaterialInfo<RoomObject>>> GetRoomObjectMaterialsInfos()
        {
            Dictionary<RoomObject, List<Object3DMaterialInfo<RoomObject>>> result = new Dictionary<RoomObject, List<Object3DMaterialInfo<RoomObject>>>();
            foreach (RoomObject obj in Get.CurRoom.RoomObjects)
            {
                // Group root's BoxObject contains all children objects
                // so the bounding box of group root is always smaller or equal to the bounding box of its children
                // ignore the parent's height because it is actually a little smaller than the real bounding box 
                // because of the rotation
                if (obj.Group == null || obj.Height != 0)
                {
                    AddObject3DMaterialInfo(obj, obj.Object3D, result, MaterialOwner.RoomObject, FrameworkStrings.OBJECT_MATERIAL);
                }
            }
            return result;
        }

        /// <summary>
        /// Countertops are not taken from the room's objects; a fresh geometry is built for each
        /// one and wrapped as a single part carrying the countertop's own material. Murals of other
        /// kinds are skipped.
        /// </summary>
        public static List<Object3DMaterialInfo<CounterTopMural>> GetCountertopMaterialsInfos()
        {
            
            List<Object3DMaterialInfo<CounterTopMural>> result = new List<Object3DMaterialInfo<CounterTopMural>>();
            foreach (Mural mural in Get.CurRoom.Murals)
            {
                var countertop = mural as CounterTopMural;
                if(countertop != null)
                {
                    var geometry = CountertopGeometryBuilder.CreateCountertopGeometry(countertop, 45.3, 350d);
                    var materialObject = new MaterialObejct3D(countertop.Material, geometry);
                    var materialInfo = new Object3DMaterialInfo<CounterTopMural>(countertop.Material, MaterialOwner.Countertop, countertop, materialObject);
                    materialInfo.Name = Get.GetObjectName(countertop);
                    result.Add(materialInfo);
                }
            }

            return result;
        }
        /// <summary>
        /// Collects apertures of the current level. For a standard aperture that already got an
        /// entry, the geometry of its transformable parts is added to the same list, merged by
        /// material with the existing infos.
        /// </summary>
        public static Dictionary<Aperture, List<Object3DMaterialInfo<Aperture>>> GetApertureMaterialsInfos()
        {
            Dictionary<Aperture, List<Object3DMaterialInfo<Aperture>>> result = new Dictionary<Aperture, List<Object3DMaterialInfo<Aperture>>>();
            foreach (Aperture aperture in Get.CurLevel.Apertures)
            {
                AddObject3DMaterialInfo(aperture, aperture.Object3D, result, MaterialOwner.Aperture, FrameworkStrings.APERTURE_MATERIAL);
                StandardAperture stdAperture = aperture as StandardAperture;
                // An aperture whose own 3D object has no material parts gets no key, and its
                // transformable parts are skipped as well.
                if (stdAperture != null && result.ContainsKey(aperture))
                {
                    List<Object3DMaterialInfo<Aperture>> listMaterials = result[aperture];
                    foreach (var transformableGeometry in stdAperture.TransformableParts)
                    {
                        AddObject3DMaterialInfo(aperture, listMaterials, MaterialOwner.Aperture, FrameworkStrings.APERTURE_MATERIAL, 
                            GetMaterialObjects(transformableGeometry.Geometry));
					}
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Flattens a 3D object tree depth-first into its material-bearing leaves, in child order.
        /// Groups are recursed into, and objects that are neither groups nor material objects are
        /// dropped. A null input gives an empty list.
        /// </summary>
        public static List<MaterialObejct3D> GetMaterialObjects(Object3D object3D)
        {
            List<MaterialObejct3D> result = new List<MaterialObejct3D>();
            Object3DGroup group = object3D as Object3DGroup;
            if (group != null)
            {
                foreach (Object3D child in group.Children)
                {
                    result.AddRange(GetMaterialObjects(child));
                }
                return result;
            }

            MaterialObejct3D materialObject = object3D as MaterialObejct3D;
            if (materialObject != null)
            {
                result.Add(materialObject);
            }
            return result;
        }

        /// <summary>
        /// Adds a new list for value only when its object has at least one material part.
        /// Dictionary.Add throws if the same value is added twice, so each value must be passed
        /// once.
        /// </summary>
        private static void AddObject3DMaterialInfo<T>(T value, Object3D object3D, Dictionary<T, List<Object3DMaterialInfo<T>>> dic, MaterialOwner owner, string nameLocaleKey) 
        {
            List<MaterialObejct3D> materialObjects = GetMaterialObjects(object3D);
            if (materialObjects.Count == 0)
            {
                return;
            }
            
            List<Object3DMaterialInfo<T>> material3DInfos = new List<Object3DMaterialInfo<T>>();
            dic.Add(value, material3DInfos);

            AddObject3DMaterialInfo(value, material3DInfos, owner, nameLocaleKey, materialObjects);
        }

        /// <summary>
        /// Every part either joins an existing info with an equal material or starts a new info.
        /// For example, parts with materials A, B, A give two infos, and the first holds two parts.
        /// The name is stored as a locale key, not translated here.
        /// </summary>
        private static void AddObject3DMaterialInfo<T>(T value, List<Object3DMaterialInfo<T>> info, MaterialOwner owner, string nameLocaleKey, List<MaterialObejct3D> objectParts)
        {
            foreach (MaterialObejct3D materialObject3D in objectParts)
            {
                if (AddMaterialObject3D(info, materialObject3D))
                {
                    continue;
                }

                Object3DMaterialInfo<T> material3DInfo =
                    new Object3DMaterialInfo<T>(materialObject3D.Material, owner, value,
                                                     materialObject3D);
                material3DInfo.Name = nameLocaleKey;
                info.Add(material3DInfo);
            }
        }

        /// <summary>
        /// Returns true when the part was attached to the first info whose material is equal, and
        /// false when no info matched and the caller must create one.
        /// </summary>
        private static bool AddMaterialObject3D<T>(List<Object3DMaterialInfo<T>> listInfo, MaterialObejct3D newMO3D)
        {
            foreach (Object3DMaterialInfo<T> info in listInfo)
            {
                if (newMO3D.Material.Equals(info.Material))
                {
                    info.ObjectParts.Add(newMO3D);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Groups textured regions sharing one owner category, an equal material and a matching UV
        /// transform. The transform stored is the first region's; regions added later only matched
        /// it within the tolerance used in FindMaterial.
        /// </summary>
        private class CategorisedMaterials
        {
            public RegionMaterial Material ;
            public MaterialOwner MaterialOwner ;
            public List<Region> Regions ;
            public AffineTransform RegionUVTransform;
            

            public CategorisedMaterials(RegionMaterial material, MaterialOwner materialOwner, AffineTransform regionUVTransform)
            {
                Material = material;
                MaterialOwner = materialOwner;
                Regions = new List<Region>();
                RegionUVTransform = regionUVTransform;
            }
        }

        /// <summary>
        /// Method to convert list of materials into list of information about the texture that materials use.
        /// </summary>
        private static List<TexturedMaterialInfo> ConvertMaterialsListToInfoList(List<CategorisedMaterials> materials, bool hasOnlyOneValue)
        {
            List<TexturedMaterialInfo> info = new List<TexturedMaterialInfo>();
            foreach (CategorisedMaterials material in materials)
            {
                // Region areas are summed in square millimetres and divided by 1e6 to give square
                // metres. For example, a 2000 by 3000 mm region gives 6e6 mm², so 6.
                double area = CountTextureAreaMM2(material.Regions) / 1e6;
                TexturedMaterialInfo texturedMaterialInfo = new TexturedMaterialInfo(material.Material, material.MaterialOwner, area, material.RegionUVTransform);
                // Names come from the shared MaterialInfoManager, whose numbering was reset at the
                // start of GetTexturedRegionsMaterialsInfos.
                texturedMaterialInfo.Name = MaterialInfoManager.Instance.GetMaterialInfoName(texturedMaterialInfo, hasOnlyOneValue);
                info.Add(texturedMaterialInfo);
            }
            return info;
        }

        /// <summary>
        /// Method that return MaterialOwner depent on Surface type, used for setting material owner.
        /// </summary>
        private static MaterialOwner GetTypeOfSurface(Surface surface)
        {
            // Maps a surface's construction to an owner category. Countertops are tested before
            // the broader Wall and Mural test so they keep their own category. Roof bevels,
            // dormers and aperture halves count as walls.
            Construction construction = surface.Construction;

            if (construction is RoomFloor)
            {
                return MaterialOwner.Floor;
            }
            if (construction is CounterTopMural)
            {
                return MaterialOwner.Countertop;
            }
            if (construction is Wall || construction is Mural || construction is RoofBevel || construction is RoofDormer)
            {
                return MaterialOwner.Wall;
            }
            if (construction is RoomCeil)
            {
                return MaterialOwner.Ceiling;
            }
            if (construction is HalfAperture)
            {
                return MaterialOwner.Wall;
            }
            // Any other construction type throws, and the exception reaches callers such as
            // GetTexturedRegionsMaterialsInfos.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Collects region materials from every non-countertop surface of the current room and
        /// groups them through FindMaterial. With no current room it returns an empty list.
        /// </summary>
        private static List<CategorisedMaterials> GetAllWallFloorCeilingMaterials()
        {
            List<CategorisedMaterials> materialsList = new List<CategorisedMaterials>();

            //do we have ay rooms, if not return empty list
            if (Get.CurRoom == null)
            {
                return materialsList;
            }

            foreach (Surface surface in Get.CurRoom.AllSurfaces)
            {
                if (surface.Construction is CounterTopMural) { continue; }

                var regions = ((ContainerRegion)surface.MainRegion).RegionsInHiererhy.OfType<TexturedRegion>();
                foreach (TexturedRegion region in regions)
                {
                    Area areaShape = region.Area;
                    if (areaShape == null)
                    {
                        continue;
                    }
                    Rectangle2D bounds = areaShape.GetBounds();
                    // Regions narrower or lower than 0.1 in either direction are ignored as
                    // degenerate and add nothing to the area totals.
                    if (bounds.Width < 0.1 || bounds.Height < 0.1)
                    {
                        continue;
                    }
                    MaterialOwner owner = GetTypeOfSurface(surface);

                    foreach (RegionMaterial material in region.GetMaterials().OfType<RegionMaterial>())
                    {
                        // Looks for an existing group with the same owner, an equal material and a
                        // matching UV matrix. A miss starts a new group seeded with this region.
                        CategorisedMaterials existingMat = FindMaterial(materialsList, owner, 
                            material, region.UVTransform.GetMatrix());
                        if (existingMat == null)
                        {
                            CategorisedMaterials catMat = new CategorisedMaterials(material, owner, region.UVTransform);
                            catMat.Regions.Add(region);
                            materialsList.Add(catMat);
                        }
                        else
                        {
                            existingMat.Regions.Add(region);
                        }
                    }
                }
            }

            return materialsList;
        }

        /// <summary>
        /// Returns the first group that matches in owner, material and UV matrix, or null if none
        /// does.
        /// </summary>
        private static CategorisedMaterials FindMaterial(List<CategorisedMaterials> materialList, 
            MaterialOwner materialOwner, 
            RegionMaterial material,
            System.Drawing.Drawing2D.Matrix uvTransform)
        {
            foreach (var existing in materialList)
            {
                if (existing.MaterialOwner != materialOwner) { continue; }
                if (!existing.Material.Equals(material)) { continue; }
                var m = existing.RegionUVTransform.GetMatrix();
                bool matches = true;
                // A 2D matrix holds six elements; skipping the last two leaves the four scale and
                // rotation terms and ignores the translation. Magnitudes are compared, so
                // transforms that differ only by a sign, such as a mirrored texture, count as the
                // same. Each term must agree within 1e-9.
                for (int i = 0; i < m.Elements.Length - 2; i++)
                {
                    if (!(Math.Abs(Math.Abs(m.Elements[i]) - Math.Abs(uvTransform.Elements[i])) < 1e-9))
                    {
                        matches = false;
                    }
                }
                if (matches) { return existing; }
            }

            return null;
        }

        /// <summary>
        /// Only TexturedRegion entries add to the total; other regions add nothing. The unit is
        /// whatever Area.CalculateArea returns, which the caller treats as mm².
        /// </summary>
        private static double CountTextureAreaMM2(List<Region> texturedRegions)
        {
            double area = 0;
            foreach (Region region in texturedRegions)
            {
                TexturedRegion textRegion = region as TexturedRegion;
                if (textRegion != null)
                {
                    area += textRegion.Area.CalculateArea();
                }
            }
            return area;
        }

        /// <summary>
        /// Copies the library object's catalogue details onto a new region material built from its
        /// material. A null object gives null, and a missing brand or series leaves those fields
        /// unset.
        /// </summary>
        public static RegionMaterial CreateRegionMaterial(MaterialObject materialObject)
        {
            if (materialObject == null)
            {
                return null;
            }
            RegionMaterial regione = new RegionMaterial(materialObject.Material);
            regione.Details.OrderNumber = materialObject.OrderNumber;
            regione.Details.Name = materialObject.Name;
            regione.Details.Description = materialObject.Description;
            regione.Details.GlobalUniqueID = materialObject.GlobalUniqueID;
            regione.Details.MaterialObjectID = materialObject.ObjectID;
            regione.Details.ThumbnailFileName = materialObject.ThumbnailFileName;
            regione.Details.Price = new Price(materialObject.Price);
            regione.Details.AssignMaterialMode = materialObject.AssignMode;
            if (materialObject.Brand != null)
            {
                regione.Details.Manufacturer = materialObject.Brand.Name;
                regione.Details.BrandID = materialObject.Brand.BrandID;
            }
            if (materialObject.Series != null)
            {
                regione.Details.Series = materialObject.Series.Name;
            }
            float width = (float)materialObject.TextureWidth;
            float height = (float)materialObject.TextureHeight;
            // A zero texture dimension becomes 500, so a library entry with width 0 and height 300
            // gives a size of 500 by 300.
            if (width == 0) width = 500;
            if (height == 0) height = 500;
            regione.Details.Size = new SizeF(width, height);

            return regione;
        }
        
        /// <summary>
        /// Gets the current material's texture's file name.
        /// If the material has no file, creates one.
        /// </summary>
        public static String GetMaterialTextureFileName(RegionMaterial regMaterial)
        {
            // Returns the material's existing texture file when there is one. Otherwise it renders
            // a solid image in the diffuse color at the texture size and saves it as a new PNG in
            // the temp folder under a GUID name.
            String fileName = String.Empty;
            // Any exception is discarded and the name reached so far is returned, which may be
            // empty.
            try
            {
                fileName = TextureImageManager.GetTextureFileName(regMaterial);
                if (String.IsNullOrEmpty(fileName))
                {
                    Image img = ImageUtil.GetColorPicture(new Size((int)regMaterial.TextureSize.Width,
                                                                   (int)regMaterial.TextureSize.Height),
                                                          regMaterial.Diffuse);
                    fileName = System.IO.Path.Combine(Get.PritezaSettings.TempPath, Guid.NewGuid() + ".png");

                    ImageUtil.SaveEncodedVsPng(img, fileName);
                    img.Dispose();
                }
            }
            catch (Exception)
            {
            }
            return fileName;
        }

        /// <summary>
        /// Gets material's avatar.
        /// </summary>
        public static Image GetMaterialPreview(RegionMaterial regMaterial)
        {
            // Tries sources in order: the thumbnail file on disk, the stored preview image, then
            // the texture image, with a generated avatar if these yield null. Any exception gives
            // the skin's "na_big.jpg" image instead.
            Image preview;
            try
            {
                if (File.Exists(regMaterial.Details.ThumbnailFileName))
                {
                    preview = ImageUtil.DecodeVsJpeg(regMaterial.Details.ThumbnailFileName, true);
                }
                else if (regMaterial.PreviewImage != null)
                {
                    preview = TextureImageManager.GetPreviewImage(regMaterial);
                }
                else
                {
                    preview = TextureImageManager.GetTextureImage(regMaterial);
                }

                if (preview == null)
                {
                    preview = Get.MaterialsManager.AvatarGenerator.Generate(regMaterial);
                }
            }
            catch (Exception)
            {
                preview = Framework.Instance.SkinManager.GetImageById("na_big.jpg");
            }
            return preview;
        }

		public static string GetFriendlyUiNameForMaterial(Material inputMaterial)
		{
			// The translated template name wins. Only when it is empty does a region material's
			// detail name take its place, and the result can still be null or empty.
			String translated = MaterialTranslator.GetTranslatedMaterialName(inputMaterial.TemplateName);
            if (String.IsNullOrEmpty(translated))
			{
				var regionMaterial = inputMaterial as RegionMaterial;
                if (regionMaterial != null && regionMaterial.Details != null && !String.IsNullOrEmpty(regionMaterial.Details.Name))
				{
                    translated = regionMaterial.Details.Name;
				}
			}
			return translated;
		}

        /// <summary>
        /// Chooses text in the reverse order of GetFriendlyUiNameForMaterial: a region material's
        /// detail name first, then the translated template name, then the material's own name, and
        /// finally an empty string.
        /// </summary>
        public static string GetMaterialDescription(Material material)
        {
            if(material == null)
            {
                return string.Empty;
            }

            RegionMaterial regionMaterial = material as RegionMaterial;
            if (regionMaterial != null)
            {
                if (!string.IsNullOrEmpty(regionMaterial.Details?.Name))
                {
                    return regionMaterial.Details.Name;
                }
            }

            if (!String.IsNullOrEmpty(material.TemplateName))
            {
                return MaterialTranslator.GetTranslatedMaterialName(material.TemplateName);
            }

            return String.IsNullOrEmpty(material.Name) ? string.Empty : material.Name;
        }

        /// <summary>
        /// Returnes projects any materials that have exact same materials on apertures halves.
        /// </summary>
        /// <param name="materialWithOwner"></param>
        /// <param name="aperture"></param>
        public static List<Material> GetSameApertureMaterials(Tuple<Material, MaterialOwner> materialWithOwner, Aperture aperture)
        {
            // Only Item1 of the tuple is used; the owner is not checked. A null aperture gives an
            // empty list, and each used material equal to Item1 is returned.
            List<Material> listMaterials = new List<Material>();
            if (aperture == null)
            {
                return listMaterials;
            }
            foreach (Material material in aperture.GetUsedMaterials())
            {
                if (material.Equals(materialWithOwner.Item1))
                {
                    listMaterials.Add(material);
                }
            }
            return listMaterials;
        }

        /// <summary>
        /// Returns list of all surfaces with same material.
        /// </summary>
        /// <param name="materialWithOwner"></param>
        public static List<Material> GetSameMaterials(Tuple<Material, MaterialOwner> materialWithOwner)
        {
            // Gathers region materials equal to the given one from the current room's surfaces,
            // limited to the surface kinds that fit the owner.
            List<Material> listMaterials = new List<Material>();
            Material material = materialWithOwner.Item1;
            MaterialOwner owner = materialWithOwner.Item2;
            foreach (Surface surface in Get.CurRoom.AllSurfaces)
            {
                // skip surface if its type is not suitable
                bool skip = false;
                // Owners not named below, such as room objects or apertures, leave skip false, so
                // every surface is searched for them.
                switch (owner)
                {
                    case MaterialOwner.Ceiling:
                        skip = !(surface.Construction is RoomCeil);
                        break;
                    case MaterialOwner.Floor:
                        skip = !(surface.Construction is RoomFloor);
                        break;
                    case MaterialOwner.Countertop:
                        skip = !(surface.Construction is CounterTopMural);
                        break;
                    case MaterialOwner.Wall:
                        // This wall test has no RoofDormer case, unlike GetTypeOfSurface, so
                        // dormer surfaces are skipped for a Wall owner here.
                        skip = !(surface.Construction is Wall || surface.Construction is RoofBevel || surface.Construction is Mural || surface.Construction is HalfAperture);
                        break;
                }
                if (skip)
                {
                    continue;
                }

                // get all textured regions

                var regions = ((ContainerRegion)surface.MainRegion).RegionsInHiererhy.OfType<TexturedRegion>();
                foreach (TexturedRegion region in regions)
                {
                    foreach (Material regionMaterial in region.GetMaterials())
                    {
                        if (material.Equals(regionMaterial))
                        {
                            listMaterials.Add(regionMaterial);
                        }
                    }
                }
            }
            return listMaterials;
        }

        /// <summary>
        /// Gets the default wall surface region material based on regional settings value, i.e. it has suitable texture width and height.
        /// </summary>
        public static RegionMaterial GetDefaultWallSurfaceMaterial()
        {
            return GetMaterial(Get.PritezaSettings.CurrentUserSettings.WallSurfaceMaterialId);
        }

        /// <summary>
        /// Gets the default 3D surface region material based on regional settings value, i.e. it has suitable texture width and height.
        /// </summary>
        public static RegionMaterial GetDefaultMuralSurfaceMaterial()
        {
            return GetMaterial(Get.PritezaSettings.CurrentUserSettings.MuralSurfaceMaterialId);
        }

        /// <summary>
        /// Resolves a "brand:id" string to a fresh region material. An empty id gives the built-in
        /// default, a cached id is served from DefaultRegionMaterialsDic, and anything else is
        /// looked up in the material library database.
        /// </summary>
        private static RegionMaterial GetMaterial(string materialId)
        {
            // if no material id use hard coded one
            if (String.IsNullOrEmpty(materialId))
            {
                return TexturedRegion.GetDefaultMaterial();
            }

            if (DefaultRegionMaterialsDic.ContainsKey(materialId))
            {
                // The cached object is copied before it is wrapped, so callers never share or
                // change the cache entry.
                return CreateRegionMaterial(DefaultRegionMaterialsDic[materialId].Copy());
            }

            // Splits at the first colon: "B12:345" gives brand "B12" and local id "345".
            int delimiterIndex = materialId.IndexOf(COLON, StringComparison.Ordinal);
            String brandID = materialId.Substring(0, delimiterIndex);
            String materialIDLocal = materialId.Substring(delimiterIndex + 1, materialId.Length - delimiterIndex - 1);

            MaterialObject materialFromDB = null;
            if (MaterialLibraryDBManager.IsInitialised())
            {
                materialFromDB = MaterialLibraryDBManager.Instance.GetMaterialObject(brandID, materialIDLocal);
            }

            // When the database is not ready or has no such entry, the built-in default is cached
            // under this id. Later calls with the same id keep returning that fallback, even after
            // the database becomes available.
            if (materialFromDB == null)
            {
                RegionMaterial regionMaterial = TexturedRegion.GetDefaultMaterial();       
                materialFromDB = new MaterialObject(0)
                {
                    Material = regionMaterial
                };
                DefaultRegionMaterialsDic.Add(materialId, materialFromDB);
                return CreateRegionMaterial(materialFromDB.Copy());
            }
            else
            {
                // set material values to material parameters, so the exported xml will contain right values in parameters          
                materialFromDB.Material.SetParameter("TextureWidth", (float)materialFromDB.TextureWidth);
                // Copies size and identity into the material's parameters and names the material
                // "Brand_Name", so the exported XML carries these values. The unique id parameter
                // is the brand id and global unique id joined by "#".
                materialFromDB.Material.SetParameter("TextureHeight", (float)materialFromDB.TextureHeight);
                materialFromDB.Material.SetParameter("Global_UniqueID",
                                                     materialFromDB.Brand.BrandID + "#" + materialFromDB.GlobalUniqueID);
                materialFromDB.Material.Name = materialFromDB.Brand.Name + "_" + materialFromDB.Name;

                // we don't have shaders but we have library textures. remove environment. We don't handle it correctly yet
                materialFromDB.Material.SetParameter("EnvironmentMap", string.Empty);

                // A copy is cached, so the object returned below stays apart from the cache.
                if (!DefaultRegionMaterialsDic.ContainsKey(materialId))
                {
                    DefaultRegionMaterialsDic.Add(materialId, materialFromDB.Copy());
                }

                return CreateRegionMaterial(materialFromDB);
            }
        }

        /// <summary>
        /// Builds the "brand:id" string that GetMaterial parses. It is empty when details are
        /// missing, the brand id is null, or the object id is zero.
        /// </summary>
        public static string GetDefaultSurfaceMaterialString(RegionMaterial material)
        {
            if (material?.Details == null)
            {
                return String.Empty;
            }
            if (material.Details.BrandID == null || material.Details.MaterialObjectID == 0)
            {
                return String.Empty;
            }
            return String.Format("{0}{1}{2}", material.Details.BrandID, COLON, material.Details.MaterialObjectID);
        }


        /// <summary>
        /// Assigns available default material to all surfaces.
        /// </summary>
        /// <param name="roofDormer"></param>
        public static void SetRoofDormerDefaultSurfaceMaterial(RoofDormer roofDormer)
        {
            // The default is resolved once and then cloned per face inside SetSurfaceMaterial, so
            // no two faces share a material instance.
            RegionMaterial inheritedMaterial = GetDefaultWallSurfaceMaterial();
            foreach (var face in roofDormer.AllFaces)
            {
                SetSurfaceMaterial(face, inheritedMaterial);
            }
        }

        /// <summary>
        /// Assigns available default material to all surfaces.
        /// </summary>
        /// <param name="roofBevel"></param>
        public static void SetRoofBevelDefaultSurfaceMaterial(RoofBevel roofBevel)
        {
            RegionMaterial inheritedMaterial = GetDefaultWallSurfaceMaterial();
            foreach (var face in roofBevel.AllFaces)
            {
                SetSurfaceMaterial(face, inheritedMaterial);
            }
        }

        /// <summary>
        /// Assigns available default material to the default side surfaces.
        /// </summary>
        /// <param name="wall"></param>
        public static void SetWallDefaultSurfaceMaterial(Wall wall)
        {
            // Only faces of type DefaultSide get the default. Each gets a new textured region
            // whose UV transform follows the material's texture size, with its own clone of the
            // material.
            RegionMaterial inheritedMaterial = GetDefaultWallSurfaceMaterial();
            foreach (var face in wall.AllFaces)
            {
                switch (face.Type)
                {
                    case ConstructionFaceType.DefaultSide:
                        TexturedRegion region = new TexturedRegion();
                        region.UVTransform = AffineTransform.BuildUVTransform(inheritedMaterial.TextureSize);
                        region.Material = (RegionMaterial)inheritedMaterial.Clone();
                        face.Surface.MainRegion.FillRegion = region;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Assigns available default material to all surfaces.
        /// </summary>
        /// <param name="mural"></param>
        public static void SetMuralDefaultSurfaceMaterial(Mural mural)
        {
            RegionMaterial inheritedMaterial = GetDefaultMuralSurfaceMaterial();

            foreach (var face in mural.AllFaces)
            {
                SetSurfaceMaterial(face, inheritedMaterial);
            }
        }

        /// <summary>
        /// Applies the wall default to regions on walls and the mural default to regions on murals.
        /// Other constructions and non-textured regions are left unchanged.
        /// </summary>
        public static void SetDefaultSurfaceMaterial(Region region)
        {
            TexturedRegion texturedRegion = region as TexturedRegion;
            if (texturedRegion != null)
            {
                RegionMaterial inheritedMaterial;
                if (texturedRegion.Surface.Construction is Wall)
                {
                    inheritedMaterial = GetDefaultWallSurfaceMaterial();
                }
                else if (texturedRegion.Surface.Construction is Mural)
                {
                    inheritedMaterial = GetDefaultMuralSurfaceMaterial();
                }
                else
                {
                    return;
                }

                // The existing region keeps its identity; only its UV transform and material are
                // replaced.
                texturedRegion.UVTransform = AffineTransform.BuildUVTransform(inheritedMaterial.TextureSize);
                texturedRegion.Material = (RegionMaterial)inheritedMaterial.Clone();
            }
        }

        /// <summary>
        /// The material is chosen from the wall or mural that holds the aperture. Only faces
        /// attached to a room are updated, and a missing front or back half is skipped.
        /// </summary>
        public static void SetDefaultApertureHalfSurfaceMaterial(Aperture aperture)
        {
            RegionMaterial inheritedMaterial = GetDefaultApertureHalfSurfaceMaterial(aperture.Owner);

            if (aperture.FrontHalf != null)
            {
                var facesToUpdate = aperture.FrontHalf.AllFaces.Where(f => f.Room != null);
                foreach (ConstructionFace face in facesToUpdate)
                {
                    SetSurfaceMaterial(face, inheritedMaterial);
                }
            }
            if (aperture.BackHalf != null)
            {
                var facesToUpdate = aperture.BackHalf.AllFaces.Where(f => f.Room != null);
                foreach (ConstructionFace face in facesToUpdate)
                {
                    SetSurfaceMaterial(face, inheritedMaterial);
                }
            }
        }

        /// <summary>
        /// Murals get the mural default; every other owner, listed or not, gets the wall default.
        /// </summary>
        public static RegionMaterial GetDefaultApertureHalfSurfaceMaterial(IAperturable owner)
        {
            if(owner is Mural)
            {
                return GetDefaultMuralSurfaceMaterial();
            }
            if(owner is Wall || owner is RoofBevel || owner is RoofDormer)
            {
                return GetDefaultWallSurfaceMaterial();
            }
            return GetDefaultWallSurfaceMaterial();
        }

        /// <summary>
        /// Replaces the face surface's fill region with a new textured region, so anything the old
        /// fill region held is dropped. The UV transform is built from the material's texture size,
        /// and the material is cloned for this face.
        /// </summary>
        public static void SetSurfaceMaterial(ConstructionFace face, RegionMaterial material)
        {
            TexturedRegion region = new TexturedRegion();
            region.UVTransform = AffineTransform.BuildUVTransform(material.TextureSize);
            region.Material = (RegionMaterial)material.Clone();
            face.Surface.MainRegion.FillRegion = region;
        }

        
        /// <summary>
        /// Returns the decoded image's pixel size, so a 1024 by 512 texture gives 1024 by 512. A
        /// null source gives the 500 by 500 default, and the image is disposed once it has been
        /// measured.
        /// </summary>
        public static SizeF CalculateTextureSizeFromTextureSource(ITextureSource textureSource)
        {
            if(textureSource == null)
            {
                return m_defaultTextureSize;
            }
            using (Image img = ImageUtil.GetImageFromEncodedStream(textureSource.GetStream()))
            {
                return new SizeF(img.Width, img.Height);
            }
        }
    }
}
