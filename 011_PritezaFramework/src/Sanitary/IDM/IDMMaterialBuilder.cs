/*
 * Builds render materials and texture-mapping data for IDM furniture parts such as carcases,
 * fronts, worktops, plinths and fillers. Most entry points look up the option the object has
 * selected for a variation type and resolve it through the manufacturer database manager to an
 * IDMMaterial (GetIDMMaterial). GetMaterial then turns that into a Material with a texture or
 * color. Texture width, height and a rotation are computed from CalculateMappingScale and the
 * material's delivered orientation, and the result is wrapped in IDMMaterialData. Fixed materials
 * (glass, inner, helper, sides, virtual box, dishwasher panel) skip the lookup, and several
 * methods call back through the shared Instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Gives every part type the same lookup, sizing and rotation steps, with fixed fallback colors
    /// when a variation cannot be resolved.
    /// </summary>
    public class IDMMaterialBuilder
    {
        /// <summary>
        /// Private so that callers obtain the builder only through Instance.
        /// </summary>
        private IDMMaterialBuilder() 
        { 
        }

        /// <summary>
        /// Backing field for Instance, created on first access and reused afterwards.
        /// </summary>
        private static IDMMaterialBuilder instance;

        /// <summary>
        /// A quarter turn in radians, used as the texture rotation when the delivered orientation
        /// calls for it.
        /// </summary>
        protected double PI_DIV_BY_2 { get { return (Math.PI / 2d); } }
        /// <summary>
        /// Width and height used whenever no IDMMaterial is resolved, and for the fixed materials.
        /// </summary>
        protected uint DEFAULT_TEXTURE_WIDTH { get { return 500; } }
        protected uint DEFAULT_TEXTURE_HEIGHT { get { return 500; } }
        /// <summary>
        /// Target size for the larger side under mapping algorithm 0; the trailing note gives its
        /// unit as pixels per meter.
        /// </summary>
        protected static uint TEXTURE_PIXEL_PER_METER_DEFAULT { get; } = 1000; // [pixel/m]

        /// <summary>
        /// Neutral gray used for the carcase when no carcase variation is selected;
        /// GetKorpusVariationMaterial reads it through DefaultCarcaseColor.
        /// </summary>
        private Color defaultCarcaseColor = System.Drawing.Color.FromArgb(110, 110, 110);
        public Color DefaultCarcaseColor  => defaultCarcaseColor;

        /// <summary>
        /// Creates the builder on the first read; every later read returns that same object.
        /// </summary>
        public static IDMMaterialBuilder Instance
        {
            get
            {
                if(instance == null)
                { instance = new IDMMaterialBuilder(); }

                return instance;
            }

        }

        /// <summary>
        /// Outside developers mode, or when no algorithm is set, the raw REAL_MEASUREMENT_X/Y
        /// values come back unchanged. Algorithm 0 enlarges the size so that the larger side
        /// reaches TEXTURE_PIXEL_PER_METER_DEFAULT. Algorithm 10 derives the size from the texture
        /// image's pixel size and resolution. Any other value multiplies the raw measurements by
        /// MAPPING_SCALE.
        /// </summary>
        public static (uint width, uint height) CalculateMappingScale(IDMMaterial idmMaterial)
        {
            uint idmMatWidth = idmMaterial.REAL_MEASUREMENT_X;
            uint idmMatHeight = idmMaterial.REAL_MEASUREMENT_Y;

            // The algorithm selection only takes effect in developers mode; all other users get
            // the raw measurements.
            if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            { return (idmMatWidth, idmMatHeight); }

            if (!idmMaterial.CALC_MAPPING_ALGORITM.HasValue)
            { return (idmMatWidth, idmMatHeight); }

            if (idmMaterial.CALC_MAPPING_ALGORITM.HasValue && idmMaterial.CALC_MAPPING_ALGORITM.Value == 0)
            {
                // Only sizes whose larger side is below the target are enlarged, and the aspect
                // ratio is kept. For example, 200 x 100 gives a maximum of 200 and a factor of
                // 1000 / 200 = 5, so the result is 1000 x 500. A size whose larger side is 1000 or
                // more is returned as is.
                double maxSize = Math.Max(idmMatWidth, idmMatHeight);
                if(maxSize < TEXTURE_PIXEL_PER_METER_DEFAULT)
                {
                    double factor = TEXTURE_PIXEL_PER_METER_DEFAULT / maxSize;
                    // The casts to uint drop any fraction.
                    idmMatWidth = (uint)(idmMatWidth * factor);
                    idmMatHeight = (uint)(idmMatHeight * factor);
                }
                return (idmMatWidth, idmMatHeight);
            }

            //FIXED SCALE
            if (idmMaterial.CALC_MAPPING_ALGORITM.Value == 10)
            {
                // Bind image size
                GetImageScreenSize(
                    Path.Combine(Get.PritezaSettings.DrametroDatabasePath, idmMaterial.BrandID, "images", idmMaterial.TextureFileName),
                    out int width,
                    out int height,
                    out float horizontalResolution,
                    out float verticalResolution);

                // Each pixel count is divided by one of the image's resolution values, which gives
                // inches when the image stores dots per inch.
                float realWidth = (float)width / verticalResolution;
                float realHeight = (float)height / horizontalResolution;

                //[mm]
                double cmToMmConvertion = Math.Round((realWidth * 2.54), 2) * 10;
                // Inches times 2.54 gives centimeters, rounded to two decimals; times 10 gives
                // millimeters, which are then scaled by MAPPING_SCALE. For example, 600 px at 300
                // dpi is 2 in, 5.08 cm and 50.8 mm; with MAPPING_SCALE 2 that is 101.6, truncated
                // to 101.
                uint texturePWith = (uint)(cmToMmConvertion * idmMaterial.MAPPING_SCALE);

                // Same conversion for the height, reusing the variable.
                cmToMmConvertion = Math.Round((realHeight * 2.54), 2) * 10;
                uint texturePHeight = (uint)(cmToMmConvertion * idmMaterial.MAPPING_SCALE);

                return (texturePWith, texturePHeight);
            }

            //SCALE
            float tmpWidth = (float)idmMatWidth;
            // Both raw measurements are multiplied by MAPPING_SCALE; for example, 800 x 600 with a
            // scale of 1.5 becomes 1200 x 900, and the uint casts drop any fraction.
            tmpWidth = (float)(tmpWidth * idmMaterial.MAPPING_SCALE);
            idmMatWidth = (uint)tmpWidth;

            float tmpHeight = (float)idmMatHeight;
            tmpHeight = (float)(tmpHeight * idmMaterial.MAPPING_SCALE);
            idmMatHeight = (uint)tmpHeight;
            return (idmMatWidth, idmMatHeight);
        }
        /// <summary>
        /// Opens the file read-only with shared read access and reports its pixel size and both
        /// resolutions. Embedded color management and image-data validation are turned off on load.
        /// A missing or undecodable file throws, and the exception leaves CalculateMappingScale as
        /// well.
        /// </summary>
        static void GetImageScreenSize(string path, out int imageWidth, out int imageHeight, out float horRes, out float verRes)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var image = System.Drawing.Image.FromStream(fs, false, false))
                {
                    var imageSize = image.Size;

                    // The stream is decoded once and the image is disposed after reading.
                    horRes = image.HorizontalResolution;
                    verRes = image.VerticalResolution;

                    imageWidth = imageSize.Width;
                    imageHeight = imageSize.Height;
                }
            }
        }

        /// <summary>
        /// Gray material at 0.9 transparency, with default size and no rotation;
        /// Vxgi_UsedWithVoxelization is set to false, as for most generated materials here.
        /// </summary>
        public IDMMaterialData GetVirtualBoxMaterialData()
        {
            Material mat = new Material(Color.Gray);
            mat.SetParameter("Vxgi_UsedWithVoxelization", false);
            mat.Transparency = 0.9f;

            uint texWidth = this.DEFAULT_TEXTURE_WIDTH;
            uint texHeight = this.DEFAULT_TEXTURE_HEIGHT;
            double offset = 0;

            return new IDMMaterialData(mat, offset, texWidth, texHeight);
        }

        /// <summary>
        /// Raumabschluss fronts take the Verkleidung variation directly. Otherwise the Korpus
        /// variation is used, and for plinthSide objects it is replaced by PlinthSideColor when
        /// that variation resolves. Here an "H" delivered orientation yields the quarter turn.
        /// </summary>
        public IDMMaterialData GetCarcaseMaterialData(IDMObject idmObject)
        {
            if (idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.Raumabschluss)
            {
                return this.GetVariationMaterial(idmObject, IDMVariationTypes.Verkleidung);
            }

            Material material = this.GetKorpusVariationMaterial(idmObject, out IDMMaterial idmMaterial);

            //check if side faces have different material
            if (idmObject.BaseType == IDMTypeKeys.plinthSide)
            {
                // The override happens only when the plinth-side lookup resolved an IDMMaterial;
                // otherwise the carcase material stays.
                var plinthSideVariationMaterial = Instance.GetVariationMaterial(idmObject, IDMVariationTypes.PlinthSideColor);
                if (plinthSideVariationMaterial?.IDMMaterial != null)
                {
                    material = plinthSideVariationMaterial.Material;
                    idmMaterial = plinthSideVariationMaterial.IDMMaterial;
                }
            }

            uint texWidth = this.DEFAULT_TEXTURE_WIDTH;
            uint texHeight = this.DEFAULT_TEXTURE_HEIGHT;
            double offset = 0;

            // Without an IDMMaterial (no selection, or a failed lookup) the 500 x 500 defaults and
            // rotation 0 remain.
            if (idmMaterial != null)
            {
                var (widthMapping, heightMapping) = CalculateMappingScale(idmMaterial);
                texWidth = widthMapping;
                texHeight = heightMapping;
                // "H" rotates by a quarter turn; any other value, including null, keeps 0.
                if (idmMaterial.TEXTURE_DELIVERED_ORIENTATION == "H")
                {
                    offset = PI_DIV_BY_2;
                }
                else
                {
                    offset = 0;
                }
            }

            return new IDMMaterialData(material, offset, texWidth, texHeight);
        }

        /// <summary>
        /// Worktop data comes from the Werkplatte variation, with size and rotation set by
        /// GetMaterialDataByType.
        /// </summary>
        public IDMMaterialData GetWorktopMaterialData(IDMObject idmObject)
        {
            Material material = this.GetWorktopMaterial(idmObject, out double offset, out uint texWidth, out uint texHeight);

            return new IDMMaterialData(material, offset, texWidth, texHeight);
        }

        public IDMMaterialData GetCeilingFillerMaterialData(IDMObject idmObject)
        {
            return GetMaterialDataByType(idmObject, IDMVariationTypes.Dekorgruppe_ObenFiller);
        }

        /// <summary>
        /// Works for any variation type: it resolves the material, then applies size and "V"-based
        /// rotation through the protected overload.
        /// </summary>
        public IDMMaterialData GetMaterialDataByType(IDMObject idmObject, IDMVariationTypes type)
        {
            double offset;
            uint texWidth;
            uint texHeight;

            Material material = GetVariationMaterial(idmObject, type, out IDMMaterial idmMaterial);
            Material mat = GetMaterialDataByType(material, idmMaterial, out offset, out texWidth, out texHeight);

            return new IDMMaterialData(mat, offset, texWidth, texHeight);
        }

        protected Material GetWorktopMaterial(IDMObject iDMObject, out double texOrientation, out uint texWidth, out uint texHeight)
        {
            Material material = GetWorktopVariationMaterial(iDMObject, out IDMMaterial idmMaterial);
            return GetMaterialDataByType(
                material,
                idmMaterial,
                out texOrientation,
                out texWidth,
                out texHeight);
        }

        /// <summary>
        /// Uses the defaults when idmMaterial is null; otherwise it takes the size from
        /// CalculateMappingScale and a quarter turn for "V". The given material is returned
        /// unchanged.
        /// </summary>
        protected Material GetMaterialDataByType(Material material, IDMMaterial idmMaterial, out double texOrientation, out uint texWidth, out uint texHeight)
        {
            texWidth = this.DEFAULT_TEXTURE_WIDTH;
            texHeight = this.DEFAULT_TEXTURE_HEIGHT;
            texOrientation = 0;

            if (idmMaterial != null)
            {
                var (widthMapping, heightMapping) = CalculateMappingScale(idmMaterial);
                texWidth = widthMapping;
                texHeight = heightMapping;
                if (idmMaterial.TEXTURE_DELIVERED_ORIENTATION == "V")
                {
                    texOrientation = PI_DIV_BY_2;
                }
                else
                {
                    texOrientation = 0;
                }
            }

            return material;
        }

        /// <summary>
        /// For Left/Right sides always aplie plane material
        /// </summary>
        /// <returns></returns>
        public IDMMaterialData GetLeftRightSidesMaterialData()
        {
            // A plain default material with a fixed 100 x 100 texture size instead of the 500
            // defaults.
            Material material = new Material();
            material.SetParameter("Vxgi_UsedWithVoxelization", false);

            return new IDMMaterialData(material, 0, 100, 100);
        }

        public IDMMaterialData GetPlinthMaterialData(IDMObject idmObject)
        {
            Material material = this.GetPlinthMaterial(idmObject, out double texOrientation, out uint texWidth, out uint texHeight);

            return new IDMMaterialData(material, texOrientation, texWidth, texHeight);
        }

        /// <summary>
        /// Applies the same sizing and "V" rotation rule as GetMaterialDataByType, to the
        /// PlinthColor variation.
        /// </summary>
        protected Material GetPlinthMaterial(IDMObject iDMObject, out double texOrientation, out uint texWidth, out uint texHeight)
        {
            Material material = this.GetPlinthVariationMaterial(iDMObject, out IDMMaterial idmMaterial);

            texWidth = this.DEFAULT_TEXTURE_WIDTH;
            texHeight = this.DEFAULT_TEXTURE_HEIGHT;
            texOrientation = 0;

            if (idmMaterial != null)
            {
                var (widthMapping, heightMapping) = CalculateMappingScale(idmMaterial);
                texWidth = widthMapping;
                texHeight = heightMapping;
                if (idmMaterial.TEXTURE_DELIVERED_ORIENTATION == "V")
                {
                    texOrientation = PI_DIV_BY_2;
                    return material;
                }

                texOrientation = 0;
                return material;
            }

            return material;
        }

        /// <summary>
        /// Apply glass appearance
        /// </summary>
        /// <returns>Material data based on glass brush</returns>
        protected Material FillGlassMaterialData(Material material)
        {
            // The passed-in material is changed in place and returned.
            material.Diffuse = Color.Black;
            material.Description = "GLASS";
            material.Transparency = 0.9f;
            material.Reflectivity = 0.9f;

            material.SetParameter("Vxgi_UsedWithVoxelization", false);
            return material;
        }

        /// <summary>
        /// Uses the BlueGlass association from MaterialManager, with a quarter-turn rotation and
        /// the default size.
        /// </summary>
        public IDMMaterialData GetGlassMaterialData()
        {
            return new IDMMaterialData(
                MaterialManager.GetAssociativeMaterial(MaterialAssociation.BlueGlass),
                PI_DIV_BY_2,
                DEFAULT_TEXTURE_WIDTH,
                DEFAULT_TEXTURE_HEIGHT);
        }

        /// <summary>
        /// Uses the BlackPlastic2 association, with a quarter-turn rotation and the default size.
        /// </summary>
        public IDMMaterialData GetInsideHandlesMaterial()
        {
            return new IDMMaterialData(
                MaterialManager.GetAssociativeMaterial(MaterialAssociation.BlackPlastic2),
                PI_DIV_BY_2,
                DEFAULT_TEXTURE_WIDTH, 
                DEFAULT_TEXTURE_HEIGHT);
        }

        /// <summary>
        /// Side drawers with a carcase width of 30 or less reuse the carcase material, and
        /// Raumabschluss fronts use Verkleidung. Otherwise the Front variation is the starting
        /// point: the listed cabinet base types use it as is, organizer trim and ceiling filler
        /// prefer their own variation, and side drawers may switch to a variation named by a color
        /// option.
        /// </summary>
        public IDMMaterialData GetFrontMaterialData(IDMObject idmObject)
        {
            // A width of exactly 30 still takes the carcase path.
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.SideDrawer && idmObject.GetCarcaseWidth() <= 30)
            {
                return GetCarcaseMaterialData(idmObject);
            }

            if (idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.Raumabschluss)
            {
                return this.GetVariationMaterial(idmObject, IDMVariationTypes.Verkleidung);
            }

            uint texWidth = this.DEFAULT_TEXTURE_WIDTH;
            uint texHeight = this.DEFAULT_TEXTURE_HEIGHT;
            double offset = 0;

            Material mat = this.GetFrontVariationMaterial(idmObject, out IDMMaterial idmMaterial);

            // Yellow remains only for base types not matched below, unless the side-drawer branch
            // replaces it; sizing then still uses the Front IDMMaterial if one resolved.
            Material frontMaterial = new Material(Color.Yellow);
            if (idmObject.BaseType == IDMTypeKeys.BaseCabinet)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.TallCabinet)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.WallCabinet)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.wallUnitShort)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.shelf)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.drawerUnit)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.rimlessDrawerUnit)
            {
                frontMaterial = mat;
            }
            else if (idmObject.BaseType == IDMTypeKeys.organizerTrim)
            {
                // organizer trim has its front material stored under MATERIAL_CONCEPT 561 (Organizer Front)
                IDMMaterialData getData = Instance.GetVariationMaterial(idmObject, IDMVariationTypes.OrganizerFront);
                // If OrganizerFront does not resolve, the Front material is used and idmMaterial
                // stays the Front one for sizing.
                if (getData?.IDMMaterial != null)
                {
                    idmMaterial = getData.IDMMaterial;
                    frontMaterial = getData.Material;
                }
                else
                {
                    frontMaterial = mat;
                }
            }
            else if (idmObject.BaseType == IDMTypeKeys.CeilingFiller)
            {
                // Ceiling filler (leveling filler) has its front material stored under MATERIAL_CONCEPT 507 (Dekorgruppe Oben Filler)
                IDMMaterialData getData = Instance.GetVariationMaterial(idmObject, IDMVariationTypes.Dekorgruppe_ObenFiller);
                // Same fallback to the Front material when Dekorgruppe_ObenFiller does not
                // resolve.
                if (getData?.IDMMaterial != null)
                {
                    idmMaterial = getData.IDMMaterial;
                    frontMaterial = getData.Material;
                }
                else
                {
                    frontMaterial = mat;
                }
            }

            // Runs after the base-type choice and can override it.
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.SideDrawer)
            {
                // For Drawers materials must pe read from different variations
                IDMOption frontColorOptionForDrawerBox = IDMVariationManager.Instance.GetAdditionGraphicalRelevantColorOption(idmObject);
                // The miscellaneous color option is tried only when the graphical option is
                // missing and no Front variation is selected.
                if (frontColorOptionForDrawerBox == null && !idmObject.SelectedVariationIDs.ContainsKey(((int)IDMVariationTypes.Front).ToString()))
                {
                    // If there is no material in principe body front color variation, try with basic drawer body color definition
                    frontColorOptionForDrawerBox = IDMVariationManager.Instance.GetAdditionMiscellaneousColorOption(idmObject);
                }

                // The option's FeatureID names the variation type to read; a non-numeric ID skips
                // this step and keeps the earlier choice.
                if(frontColorOptionForDrawerBox != null && uint.TryParse(frontColorOptionForDrawerBox.FeatureID, out uint featueId))
                {
                    // The cast has no range check; an ID that is not among the selected variations
                    // fails in GetIDMMaterial, and the Front material is used instead.
                    IDMVariationTypes variationType = (IDMVariationTypes)featueId;

                    var drawerMaterial = Instance.GetVariationMaterial(idmObject, variationType);
                    if (drawerMaterial?.IDMMaterial != null)
                    {
                        idmMaterial = drawerMaterial.IDMMaterial;
                        frontMaterial = drawerMaterial.Material;
                    }
                    else
                    {
                        frontMaterial = mat;
                    }
                }
            }

            // Sizing uses whichever IDMMaterial was chosen last; "H" gives the quarter turn, as in
            // the carcase path.
            if (idmMaterial != null)
            {
                var (widthMapping, heightMapping) = CalculateMappingScale(idmMaterial);
                texWidth = widthMapping;
                texHeight = heightMapping;
                if (idmMaterial.TEXTURE_DELIVERED_ORIENTATION == "H")
                {
                    offset = PI_DIV_BY_2;
                }
                else
                {
                    offset = 0;
                }
            }

            return new IDMMaterialData(frontMaterial, offset, texWidth, texHeight);
        }

        /// <summary>
        /// Returns light gray, with idmMaterial left null, when the object has no selections or the
        /// Front variation does not resolve.
        /// </summary>
        public Material GetFrontVariationMaterial(IDMObject iDMObject, out IDMMaterial idmMaterial)
        {
            idmMaterial = null;
            Material mat = new Material(Color.LightGray);
            if (iDMObject.SelectedVariationIDs.Count == 0)
                return mat;

            IDMMaterial material = GetIDMMaterial(iDMObject, IDMVariationTypes.Front);
            if (material != null)
            {
                idmMaterial = material;
                mat = GetMaterial(material, iDMObject.ProductGroup.Series.DatabaseInfo.ID);
            }

            return mat;
        }

        /// <summary>
        /// The voxelization flag is cleared only on the no-selection fallback, not when the
        /// variation resolves or fails to.
        /// </summary>
        public Material GetWorktopVariationMaterial(IDMObject iDMObject, out IDMMaterial idmMaterial)
        {
            idmMaterial = null;
            Material mat = new Material(Color.LightGray);
            if (iDMObject.SelectedVariationIDs.Count == 0)
            {
                mat.SetParameter("Vxgi_UsedWithVoxelization", false);
                return mat;
            }

            IDMMaterial material = GetIDMMaterial(iDMObject, IDMVariationTypes.Werkplatte_IndustriellOberflaechefarbe);
            if (material != null)
            {
                idmMaterial = material;
                mat = GetMaterial(material, iDMObject.ProductGroup.Series.DatabaseInfo.ID);
            }

            return mat;
        }

        /// <summary>
        /// Also exposes the resolved IDMMaterial; callers check it for null to see whether the
        /// variation actually resolved.
        /// </summary>
        public IDMMaterialData GetVariationMaterial(IDMObject idmObject, IDMVariationTypes variationType)
        {
            double texOrientation;
            uint texWidth;
            uint texHeight;

            Material material = GetVariationMaterial(idmObject, variationType, out texOrientation, out texWidth, out texHeight, out IDMMaterial idmMaterial);

            return new IDMMaterialData(material, texOrientation, texWidth, texHeight)
            {
                IDMMaterial = idmMaterial
            };
        }

        /// <summary>
        /// Verkleidung rotates on "H" and every other variation type on "V"; without a resolved
        /// material the defaults and rotation 0 stay.
        /// </summary>
        protected Material GetVariationMaterial(IDMObject iDMObject, IDMVariationTypes variationType, out double texOrientation, out uint texWidth, out uint texHeight, out IDMMaterial idmMaterial)
        {
            idmMaterial = null;
            Material material = GetVariationMaterial(iDMObject, variationType, out IDMMaterial tmp);
            idmMaterial = tmp;

            texWidth = this.DEFAULT_TEXTURE_WIDTH;
            texHeight = this.DEFAULT_TEXTURE_HEIGHT;
            texOrientation = 0;

            if (tmp != null)
            {
                var (widthMapping, heightMapping) = CalculateMappingScale(tmp);
                texWidth = widthMapping;
                texHeight = heightMapping;
                if(variationType == IDMVariationTypes.Verkleidung)
                {
                    if (tmp.TEXTURE_DELIVERED_ORIENTATION == "H")
                    {
                        texOrientation = PI_DIV_BY_2;
                        return material;
                    }
                    texOrientation = 0;
                    return material;
                }

                if (tmp.TEXTURE_DELIVERED_ORIENTATION == "V")
                {
                    texOrientation = PI_DIV_BY_2;
                    return material;
                }
                texOrientation = 0;
            }

            return material;
        }

        /// <summary>
        /// Used by the other variation getters: returns light gray with idmMaterial null when
        /// nothing is selected or GetIDMMaterial returns null; otherwise it returns GetMaterial's
        /// result for the series database ID.
        /// </summary>
        public Material GetVariationMaterial(IDMObject iDMObject, IDMVariationTypes variationType, out IDMMaterial idmMaterial)
        {
            idmMaterial = null;
            Material mat = new Material(Color.LightGray);
            if (iDMObject.SelectedVariationIDs.Count == 0)
            {
                mat.SetParameter("Vxgi_UsedWithVoxelization", false);
                return mat;
            }

            IDMMaterial material = GetIDMMaterial(iDMObject, variationType);
            if (material != null)
            {
                idmMaterial = material;
                mat = GetMaterial(material, iDMObject.ProductGroup.Series.DatabaseInfo.ID);
            }

            return mat;
        }

        /// <summary>
        /// Same pattern as GetVariationMaterial, fixed to the PlinthColor variation.
        /// </summary>
        public Material GetPlinthVariationMaterial(IDMObject iDMObject, out IDMMaterial idmMaterial)
        {
            idmMaterial = null;
            Material mat = new Material(Color.LightGray);
            if (iDMObject.SelectedVariationIDs.Count == 0)
            {
                mat?.SetParameter("Vxgi_UsedWithVoxelization", false);
                return mat;
            }

            IDMMaterial material = GetIDMMaterial(iDMObject,IDMVariationTypes.PlinthColor);
            if (material != null)
            {
                idmMaterial = material;
                mat = GetMaterial(material, iDMObject.ProductGroup.Series.DatabaseInfo.ID);
            }

            return mat;
        }

        /// <summary>
        /// The fallback here uses DefaultCarcaseColor, and voxelization is also turned off on a
        /// resolved material. A selected but unresolved variation keeps the gray default with the
        /// flag untouched.
        /// </summary>
        public Material GetKorpusVariationMaterial(IDMObject iDMObject, out IDMMaterial idmMaterial)
        {
            idmMaterial = null;
            Material mat = new Material(this.DefaultCarcaseColor);
            if (iDMObject.SelectedVariationIDs.Count == 0)
            {
                mat.SetParameter("Vxgi_UsedWithVoxelization", false);
                return mat;
            }

            IDMMaterial material = GetIDMMaterial(iDMObject, IDMVariationTypes.KorpusFarbe_BeilageFuellungSichtflaechen);
            if (material != null)
            {
                idmMaterial = material;
                mat = GetMaterial(material, iDMObject.ProductGroup.Series.DatabaseInfo.ID);
                mat.SetParameter("Vxgi_UsedWithVoxelization", false);
            }

            return mat;
        }

        /// <summary>
        /// Resolves in this order: the selected option key for the variation (keyed by its number
        /// as a string), the feature with that number in the manufacturer's MapFeatures, the option
        /// with a matching OptionKey, and finally that option's MATERIAL_NO in MapMaterials. A miss
        /// at any step returns null.
        /// </summary>
        public IDMMaterial GetIDMMaterial(IDMObject iDMObject, IDMVariationTypes variationType)
        {
            IDMMaterial material = null;

            if (iDMObject.SelectedVariationIDs.Count == 0)
                return material;

            if (iDMObject.SelectedVariationIDs.ContainsKey(((uint)variationType).ToString()) == false)
            {
                // variation not found
                return material;
            }

            IDMManufacturerDBManager manufacturerMaterialDBManager = IDMDbManager.Instance.GetManufacturerDBManager(iDMObject.ProductGroup.Series.DatabaseInfo);
            // Loads the manufacturer's variation data when needed, before MapFeatures and
            // MapMaterials are read.
            manufacturerMaterialDBManager.ReadVariationsDataIfNecessary();
            if (manufacturerMaterialDBManager.MapFeatures == null || !manufacturerMaterialDBManager.MapFeatures.ContainsKey((uint)variationType))
            {
                // Object is missing variations in DB
                return null;
            }

            IDMFeature variationFeature = manufacturerMaterialDBManager.MapFeatures[(uint)variationType];

            string optionKey = iDMObject.SelectedVariationIDs[((uint)variationType).ToString()];
            // If several options share the key, the first one wins.
            IDMOption idmOptionFromVariation = variationFeature?.Options.Where(a => a.OptionKey == optionKey).FirstOrDefault();
            if (idmOptionFromVariation == null || idmOptionFromVariation.Material == null)
            {
                // Missing Material definition under this specific variation
                return null;
            }

            // A material number that is missing from MapMaterials also yields null.
            if (manufacturerMaterialDBManager.MapMaterials.ContainsKey(idmOptionFromVariation.Material.MATERIAL_NO))
            { material = manufacturerMaterialDBManager.MapMaterials[idmOptionFromVariation.Material.MATERIAL_NO]; }


            return material;
        }

        /// <summary>
        /// A texture file under the database's images folder takes priority, then the material's
        /// color; a material with neither stays red. Glossiness starts at 0.7, and the optional
        /// reflectivity and glossiness values override the defaults.
        /// </summary>
        public Material GetMaterial(IDMMaterial idmMaterial, string databaseID)
        {
            Material material = new Material(Color.Red);

            if (!String.IsNullOrEmpty(idmMaterial.TextureFileName))
            {
                // Only the path is stored; this method does not check that the file exists.
                string texturePath = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, databaseID, "images", idmMaterial.TextureFileName);

                material = new Material();
                material.DiffuseMap = new UserImageTextureSource(texturePath);
            }
            else if (idmMaterial.Color.IsEmpty == false)
            {
                material = new Material(idmMaterial.Color);
            }

            material.Glossiness = 0.7f;
            // TRANSPARENCY is read as a percentage, so 25 becomes 0.25.
            material.Transparency = (float)idmMaterial.TRANSPARENCY / 100;
            if (idmMaterial.Reflectivity.HasValue) { material.Reflectivity = idmMaterial.Reflectivity.Value; }
            if (idmMaterial.Glossiness.HasValue) { material.Glossiness = idmMaterial.Glossiness.Value; }
            material.CubeMapReflection = true;

            return material;
        }

        protected Material GetInnerMaterial()
        {
            Material mat = new Material(Color.DarkGray);
            mat.SetParameter("Vxgi_UsedWithVoxelization", false);
            return mat;
        }

        /// <summary>
        /// Dark gray inner material with a quarter-turn rotation and the default size.
        /// </summary>
        public IDMMaterialData GetInnerMaterialData()
        {
            Material material = this.GetInnerMaterial();

            double offset = PI_DIV_BY_2;

            uint i = this.DEFAULT_TEXTURE_WIDTH;
            uint j = this.DEFAULT_TEXTURE_HEIGHT;

            return new IDMMaterialData(material, offset, i, j);
        }

        /// <summary>
        /// Transparent helper material with a fixed 100 x 100 size.
        /// </summary>
        public IDMMaterialData GetHelperMaterialData()
        {
            Material material = new Material(Color.Transparent);
            material.SetParameter("Vxgi_UsedWithVoxelization", false);

            return new IDMMaterialData(material, 0, 100, 100);
        }

        /// <summary>
        /// Get material for dishwasher (visuals)
        /// </summary>
        public IDMMaterialData GetDishwasherPanelMaterial(string size, uint width, uint height)
        {
            // The size string goes into the file name, so "60" gives Dishwasher60.png in the
            // Kitchen folder under the data path; a missing file falls back to the inner material
            // data.
            var file = Path.Combine(Get.PritezaSettings.PritezaDataPath, "Kitchen", $"Dishwasher{size}.png");
            if (!File.Exists(file))
            {
                return GetInnerMaterialData();
            }

            var mat = new Material()
            {
                DiffuseMap = new UserImageTextureSource(file)
            };
            mat.SetParameter("Vxgi_UsedWithVoxelization", false);

            // The caller's width and height are used directly, with no rotation.
            return new IDMMaterialData(mat, 0, width, height);
        }
    }
}
