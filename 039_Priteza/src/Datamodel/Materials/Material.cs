/*
 * Material keeps every property as a named value in one parameter list, and the typed properties
 * read and write that list through the GetParameterX and SetParameter pairs. The getters and most
 * setters check that the value held under a name has the expected type, and the setters raise
 * PropertyChanged with the parameter key. A second list, m_originalParameters, holds a snapshot
 * that IsModified, ResetToOriginalState, Equals and the serializers all use. Data enters and
 * leaves through three formats: binary serialization (GetObjectData writes XML plus a version, and
 * the protected constructor reads major versions 1 and 2 and upgrades older layouts),
 * ToXml/FromXml, and the compact ToShortBinaryForm/FromShortBinaryForm pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Priteza.Datamodel.Diagnostics;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Datamodel.Materials.Textures;

using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Apart from UniqueID, IsTileMaterial and the debug fields, all state lives in the parameter
    /// list, so adding a property means adding a key and routing it through the matching typed
    /// getter and setter.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(MaterialDebugProxy))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Material : ISerializable, IXmlSerializable, ICloneable, IEquatable<Material>, INotifyPropertyChanged
    {
        #region [Type names]
        /// <summary>
        /// GetStringIdForType and GetTypeFromStringId map these strings to CLR types in both
        /// directions, so a change here changes every id either method produces or accepts.
        /// </summary>
        private const string TYPE_ID_MATERIAL = "DatamodelMaterial";
        private const string TYPE_ID_CUSTOMIZED_MATERIAL = "DatamodelCustomizedMaterial";
        private const string TYPE_ID_REGION_MATERIAL = "RegionMaterial";
        #endregion

        #region [XML node and attribute names]
        /// <summary>
        /// Element names used by ToXml and FromXml; the original-state element is written only when
        /// a snapshot exists and is optional on read.
        /// </summary>
        private const string XML_NODE_PARAMETERS = "Parameters";
        private const string XML_NODE_ORIGINAL_MATERIAL_PARAMETERS = "OriginalMaterial";
        #endregion

        #region [Parameters]
        /// <summary>
        /// Each typed property reads and writes the stored entry under one of these keys, so
        /// renaming a key makes the property use a different entry.
        /// </summary>
        private const string PARAMETER_NAME = "Name";
        private const string PARAMETER_DESCRIPTION = "Description";
        private const string PARAMETER_EFFECT_NAME = "EffectName";
        private const string PARAMETER_DIFFUSE = "Diffuse";
        private const string PARAMETER_TEXTURE_FILE_NAME = "TextureFileName";
        private const string PARAMETER_REFLECTIVITY = "Reflectivity";
        private const string PARAMETER_REFLECTION_MAP = "ReflectionMap";
        private const string PARAMETER_GLOSSINESS = "Glossiness"; // Specularity
        /// <summary>
        /// SpecularMultiplier is stored under this key, and SetParameter raises PropertyChanged
        /// with this key rather than with the property name.
        /// </summary>
        private const string PARAMETER_SPECULAR_MULTIPLIER = "hl_vs_refl_balance"; // Specular
        private const string PARAMETER_GLOSSINESS_MAP = "GlossinessMap";
        private const string PARAMETER_IOR = "Ior";
        private const string PARAMETER_TRANSPARANCY = "Transparency"; // Opacity
        private const string PARAMETER_EMISSIVE = "Emissive";
        private const string PARAMETER_BUMP_MAP = "BumpMap";
        private const string PARAMETER_BUMP_FACTOR = "BumpFactor";
        private const string PARAMETER_NORMAL_MAP = "NormalMap";
        private const string PARAMETER_AMBIENT_OCCLUSION_MAP = "AmbientOcclusionMap";
        private const string PARAMETER_DISPLACEMENT_MAP = "DisplacementMap";
        private const string PARAMETER_DISPLACEMENT_FACTOR = "DisplacementFactor";
        private const string PARAMETER_TEXTURE_WIDTH = "TextureWidth";
        private const string PARAMETER_TEXTURE_HEIGHT = "TextureHeight";
        private const string PARAMETER_TEMPLATE_NAME = "Template";
        private const string PARAMETER_TEMPLATE_VARIATION_NAME = "Variation";
        private const string PARAMETER_DIFFUSE_MAP = "DiffuseMap";
        private const string PARAMETER_PREVIEW_IMAGE = "PreviewImage";
        /// <summary>
        /// These keys are public, so other code can pass them to SetParameter and the typed getters
        /// directly.
        /// </summary>
        public const string PARAMETER_CUBE_MAP_REFLECTION = "CubeMapReflection";
        public const string PARAMETER_DOUBLE_SIDE = "Doublesided";
        public const string PARAMETER_METALIC_MODE = "refl_is_metal";
        public const string PARAMETER_BRDF_ZERO_DEGREE_REFLECTION = "BrdfZeroDegreeReflectivity";

        /// <summary>
        /// CastShadows stores one of the two strings that follow rather than a boolean value.
        /// </summary>
        private const string PARAMETER_CAST_SHADOWS = "CastShadowOverride";
        private const string PARAMETER_CAST_SHADOWS_CAST = "Cast";
        private const string PARAMETER_CAST_SHADOWS_NOT_CAST = "NotCast";

        /// <summary>
        /// Used during upgrades of old serialized data: a Glossiness or SpecularMultiplier below
        /// this, such as 0.00005, counts as zero and is replaced with a fallback.
        /// </summary>
        private const float FLT_EPSILON = 0.0001f;

        #endregion

        #region [Files format]
        /// <summary>
        /// Written by GetObjectData and ToShortBinaryForm; the deserializing constructor switches
        /// only on minors 0 to 2 of major 2, so data stamped 2.5 gets no minor-specific upgrade.
        /// </summary>
        private static readonly Version s_currentVersion = new Version(2, 5, 0, 0);
        #endregion

        #region [Material parameters and their type representation]
        /// <summary>
        /// Snapshot of the parameters; null means no snapshot, in which case IsModified returns
        /// false and ResetToOriginalState does nothing.
        /// </summary>
        private MaterialParametersList m_originalParameters;
        /// <summary>
        /// The reference never changes after construction; Assign and ResetToOriginalState
        /// overwrite its contents in place.
        /// </summary>
        private readonly MaterialParametersList m_parameters;

        /// <summary>
        /// Writing through this list skips the type checks and the PropertyChanged call that
        /// SetParameter performs.
        /// </summary>
        public MaterialParametersList Parameters { get { return m_parameters; } }

        public virtual string Name
        {
            get { return GetParameterString(PARAMETER_NAME); }
            set { SetParameter(PARAMETER_NAME, value); }
        }
        /// <summary>
        /// Not stored among the parameters, so Equals and GetHashCode ignore it, and a material
        /// made with the copy constructor gets its own new value.
        /// </summary>
        public string UniqueID { get; private set; }

        public string Description
        {
            get { return GetParameterString(PARAMETER_DESCRIPTION); }
            set { SetParameter(PARAMETER_DESCRIPTION, value); }
        }
        public string EffectName
        {
            get { return GetParameterString(PARAMETER_EFFECT_NAME); }
            set { SetParameter(PARAMETER_EFFECT_NAME, value); }
        }
        /// <summary>
        /// The texture properties return null when the slot holds a texture value with no source;
        /// HasTexture depends on that.
        /// </summary>
        public ITextureSource DiffuseMap
        {
            get { return GetParameterTexture(PARAMETER_DIFFUSE_MAP); }
            set { SetParameter(PARAMETER_DIFFUSE_MAP, value); }
        }
        public ITextureSource PreviewImage
        {
            get { return GetParameterTexture(PARAMETER_PREVIEW_IMAGE); }
            set { SetParameter(PARAMETER_PREVIEW_IMAGE, value); }
        }
        public Color Diffuse
        {
            get { return GetParameterColor(PARAMETER_DIFFUSE); }
            set { SetParameter(PARAMETER_DIFFUSE, value); }
        }
        /// <summary>
        /// These static accessors expose private keys so callers can refer to those parameters
        /// without the constants.
        /// </summary>
        public static string DiffuseParameterName
        {
            get { return PARAMETER_DIFFUSE; }
        }
        public static string ReflectivityParameterName
        {
            get { return PARAMETER_REFLECTIVITY; }
        }
        public static string TransparencyParameterName
        {
            get { return PARAMETER_TRANSPARANCY; }
        }

        /// <summary>
        /// True when any of the seven map slots has a source; each getter throws
        /// InvalidOperationException if its slot does not hold a texture value.
        /// </summary>
        public bool HasTexture
        {
            get
            {
                return (DiffuseMap != null) ||
                       (BumpMap != null) ||
                       (ReflectionMap != null) ||
                       (GlossinessMap != null) ||
                       (DisplacementMap != null) ||
                       (AmbientOcclusionMap != null) ||
                       (NormalMap != null);
            }
        }

        /// <summary>
        /// Derives a file name from the diffuse map according to its concrete type, checked in the
        /// order shown, and returns an empty string when the map is null or of any other type.
        /// </summary>
        public string TextureFileName
        {
            get
            {
                ITextureSource ts = DiffuseMap;

                DrametroTextureSource agts = ts as DrametroTextureSource;
                if (agts != null)
                {
                    return agts.Filename;
                }

                TileImageTextureSource etsfts = ts as TileImageTextureSource;
                if (etsfts != null)
                {
                    return etsfts.Filename;
                }

                FileTextureSource ftsfts = ts as FileTextureSource;
                if (ftsfts != null)
                {
                    // File-based sources report the name they prefer for export instead of a
                    // stored file name.
                    return ftsfts.GetPreferredExportFilename();
                }

                return ("");
            }
        }

        public float Reflectivity
        {
            get { return GetParameterFloat(PARAMETER_REFLECTIVITY); }
            set { SetParameter(PARAMETER_REFLECTIVITY, value); }
        }
        public ITextureSource ReflectionMap
        {
            get { return GetParameterTexture(PARAMETER_REFLECTION_MAP); }
            set { SetParameter(PARAMETER_REFLECTION_MAP, value); }
        }
        public float Glossiness
        {
            get { return GetParameterFloat(PARAMETER_GLOSSINESS); }
            set { SetParameter(PARAMETER_GLOSSINESS, value); }
        }
        public float SpecularMultiplier
        {
            get { return GetParameterFloat(PARAMETER_SPECULAR_MULTIPLIER); }
            set { SetParameter(PARAMETER_SPECULAR_MULTIPLIER, value); }
        }
        public ITextureSource GlossinessMap
        {
            get { return GetParameterTexture(PARAMETER_GLOSSINESS_MAP); }
            set { SetParameter(PARAMETER_GLOSSINESS_MAP, value); }
        }
        public float Ior
        {
            get { return GetParameterFloat(PARAMETER_IOR); }
            set { SetParameter(PARAMETER_IOR, value); }
        }
        public float Transparency
        {
            get { return GetParameterFloat(PARAMETER_TRANSPARANCY); }
            set { SetParameter(PARAMETER_TRANSPARANCY, value); }
        }
        public float Emissive
        {
            get { return GetParameterFloat(PARAMETER_EMISSIVE); }
            set { SetParameter(PARAMETER_EMISSIVE, value); }
        }
        public ITextureSource BumpMap
        {
            get { return GetParameterTexture(PARAMETER_BUMP_MAP); }
            set { SetParameter(PARAMETER_BUMP_MAP, value); }
        }
        public float BumpFactor
        {
            get { return GetParameterFloat(PARAMETER_BUMP_FACTOR); }
            set { SetParameter(PARAMETER_BUMP_FACTOR, value); }
        }
        public ITextureSource NormalMap
        {
            get { return GetParameterTexture(PARAMETER_NORMAL_MAP); }
            set { SetParameter(PARAMETER_NORMAL_MAP, value); }
        }
        public ITextureSource AmbientOcclusionMap
        {
            get { return GetParameterTexture(PARAMETER_AMBIENT_OCCLUSION_MAP); }
            set { SetParameter(PARAMETER_AMBIENT_OCCLUSION_MAP, value); }
        }
        public ITextureSource DisplacementMap
        {
            get { return GetParameterTexture(PARAMETER_DISPLACEMENT_MAP); }
            set { SetParameter(PARAMETER_DISPLACEMENT_MAP, value); }
        }
        public float DisplacementFactor
        {
            get { return GetParameterFloat(PARAMETER_DISPLACEMENT_FACTOR); }
            set { SetParameter(PARAMETER_DISPLACEMENT_FACTOR, value); }
        }
        /// <summary>
        /// Width and height are two separate float parameters, so the setter raises PropertyChanged
        /// twice, first for width and then for height.
        /// </summary>
        public virtual SizeF TextureSize
        {
            get
            {
                float width = GetParameterFloat(PARAMETER_TEXTURE_WIDTH);
                float height = GetParameterFloat(PARAMETER_TEXTURE_HEIGHT);
                return new SizeF(width, height);
            }
            set
            {
                SetParameter(PARAMETER_TEXTURE_WIDTH, value.Width);
                SetParameter(PARAMETER_TEXTURE_HEIGHT, value.Height);
            }
        }
        public string TemplateName
        {
            get { return GetParameterString(PARAMETER_TEMPLATE_NAME); }
            set { SetParameter(PARAMETER_TEMPLATE_NAME, value); }
        }
        public string TemplateVariationName
        {
            get { return GetParameterString(PARAMETER_TEMPLATE_VARIATION_NAME); }
            set { SetParameter(PARAMETER_TEMPLATE_VARIATION_NAME, value); }
        }

        public bool CastShadows
        {
            get
            {
                // Any stored string that DMUtil.CompareNoCase does not match with "Cast",
                // including "NotCast", reads as false.
                return DMUtil.CompareNoCase(GetParameterString(PARAMETER_CAST_SHADOWS), PARAMETER_CAST_SHADOWS_CAST) ;
            }
            set
            {
                SetParameter(PARAMETER_CAST_SHADOWS, value ? PARAMETER_CAST_SHADOWS_CAST : PARAMETER_CAST_SHADOWS_NOT_CAST);
            }
        }

        /// <summary>
        /// Affects how old texture paths are converted, Equals, GetHashCode and the XML attribute,
        /// and AssignOnlyParameters copies it; it has no PropertyChanged notification.
        /// </summary>
        private bool IsTileMaterial { get; set; }

        public bool CubeMapReflection
        {
            get { return GetParameterBoolean(PARAMETER_CUBE_MAP_REFLECTION); }
            set { SetParameter(PARAMETER_CUBE_MAP_REFLECTION, value); }
        }
        public bool DoubleSided
        {
            get { return GetParameterBoolean(PARAMETER_DOUBLE_SIDE); }
            set { SetParameter(PARAMETER_DOUBLE_SIDE, value); }
        }
        public bool MetalicMode
        {
            get { return GetParameterBoolean(PARAMETER_METALIC_MODE); }
            set { SetParameter(PARAMETER_METALIC_MODE, value); }
        }
        public float BrdfZeroDegree_Refl
        {
            get { return GetParameterFloat(PARAMETER_BRDF_ZERO_DEGREE_REFLECTION); }
            set { SetParameter(PARAMETER_BRDF_ZERO_DEGREE_REFLECTION, value); }
        }

        /// <summary>
        /// Static and shared by every instance: when true, constructors attach a MaterialDebugInfo,
        /// and the instance property _DebugMaterials writes this same flag.
        /// </summary>
        public static bool DebugMaterials = false;


        #endregion

        /// <summary>
        /// The numeric value is written as one byte in the short binary form (None 0, Boolean 1,
        /// Float 2, Color 3, String 4, Texture 5), so reordering members changes how stored data is
        /// read back.
        /// </summary>
        private enum MaterialParameterType : byte
        {
            None,
            Boolean,
            Float,
            Color,
            String,
            Texture
        }
        /// <summary>
        /// A new material gets a fresh parameter list, a snapshot equal to it, and a new UniqueID,
        /// so IsModified is false until a parameter changes.
        /// </summary>
        public Material()
        {
            if (DebugMaterials)
            {
                _DebugInfo = new MaterialDebugInfo();
            }

            m_parameters = new MaterialParametersList();
            // m_originalParameters is still null at this point, so the consistency check inside
            // RememberStateAsOriginal cannot throw.
            RememberStateAsOriginal();
            AssignNewIdIfNeeded();
        }

        /// <summary>
        /// Generates an id only when none is set, so constructors that chain to this() keep the id
        /// they already have.
        /// </summary>
        private void AssignNewIdIfNeeded()
        {
            if (String.IsNullOrEmpty(UniqueID))
            {
                UniqueID = System.Guid.NewGuid().ToString();
            }
        }

        public Material(Color diffuse) : this()
        {
            Diffuse = diffuse;
        }

        /// <summary>
        /// Scales white by the value with truncation, for example 0.5 gives 127 in each channel;
        /// values above 1 make IntenseColor exceed 255.
        /// </summary>
        public Material(double diffuse) : this(IntenseColor(Color.White, (float) diffuse))
        {
        }

        /// <summary>
        /// Builds a gray with the same value in every channel; Color.FromArgb throws for values
        /// outside 0 to 255.
        /// </summary>
        public Material(int diffuse) : this(Color.FromArgb(diffuse, diffuse, diffuse))
        {
        }

        public Material(float diffuse) : this(IntenseColor(Color.White, diffuse))
        {
        }

        public Material(TextureSource diffuseMap) : this()
        {
            DiffuseMap = diffuseMap;
        }

        /// <summary>
        /// Ambient and emissive are stored as floats, while diffuse is stored as a color.
        /// </summary>
        public Material(float ambient, Color diffuse, float emissive) : this()
        {
            SetParameter("Ambient", ambient);
            SetParameter(PARAMETER_DIFFUSE, diffuse);
            SetParameter(PARAMETER_EMISSIVE, emissive);
        }

        /// <summary>
        /// Used by FromXml; it does not chain to this(), so no snapshot and no debug info are made,
        /// and m_originalParameters stays null unless the caller sets it.
        /// </summary>
        private Material(IEnumerable<MaterialParameter> parameters)
        {
            m_parameters = new MaterialParametersList(parameters);
            AssignNewIdIfNeeded();
        }

        /// <summary>
        /// this() first builds a default list and snapshot; Assign then replaces the parameters,
        /// the tile flag and the snapshot (copied, or cleared when the origin has none).
        /// </summary>
        public Material(Material origin) : this()
        {
            if (origin == null)
                throw new ArgumentNullException("origin");

            if (DebugMaterials)
            {
                _DebugInfo = new MaterialDebugInfo()
                    {
                        m_clonedFrom = origin
                    };
            }

            Assign(origin);
            AssignNewIdIfNeeded();
        }

        /// <summary>
        /// Converts a color-based description into float parameters. For example, specular
        /// brightness 0.9 sets Reflectivity to 0.3 and SpecularMultiplier to 0.9, and sharpness 64
        /// sets Glossiness to 0.5.
        /// </summary>
        public Material(Color ambient, Color diffuse, Color specular, Color emissive, int specularSharpness) : this()
        {
            SetParameter("Ambient", ambient.GetBrightness());
            SetParameter(PARAMETER_DIFFUSE, diffuse);
            SetParameter(PARAMETER_EMISSIVE, emissive.GetBrightness());

            var specBrightness = specular.GetBrightness();
            // Reflectivity is set only for bright speculars; at brightness 0.75 or below it keeps
            // its default.
            if (specBrightness > 0.75){
                SetParameter(PARAMETER_REFLECTIVITY, specBrightness / 3);
            }
            
            // A fully bright specular colour (brightness 1) is not written, so SpecularMultiplier
            // keeps its default in that case.
            if (specBrightness < 1){
                SetParameter(PARAMETER_SPECULAR_MULTIPLIER, specular.GetBrightness() * 1);
            }

            // Integer sharpness divided by 128: 128 gives 1.0, 256 gives 2.0, and zero or negative
            // sharpness leaves Glossiness at its default.
            var g = specularSharpness / 128f;
            if (g > 0)
            {
                SetParameter(PARAMETER_GLOSSINESS, g);
            }
        }
        
        /// <summary>
        /// Each typed setter checks the value currently held under the name, so it succeeds only
        /// when that value already has the matching type; the new value is a fresh object that
        /// replaces the old one, and the event carries the parameter key.
        /// </summary>
        public void SetParameter(string name, bool value)
        {
            if (Parameters[name] as MaterialBoolean == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't bool.");
            }
            Parameters[name] = new MaterialBoolean(value);
            InvokePropertyChanged(name);
        }

        public void SetParameter(string name, Color value)
        {
            if (Parameters[name] as MaterialColor == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't color.");
            }
            // Byte channels are scaled to 0..1 floats, such as 255 to 1.0 and 128 to about 0.502,
            // and passed in A, R, G, B order.
            Parameters[name] = new MaterialColor(value.A/255f, value.R/255f, value.G/255f, value.B/255f);
            InvokePropertyChanged(name);
        }

        public void SetParameter(string name, float value)
        {
            if (Parameters[name] as MaterialFloat == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't float.");
            }
            Parameters[name] = new MaterialFloat(value);
            InvokePropertyChanged(name);
        }

        public void SetParameter(string name, string value)
        {
            if (Parameters[name] as MaterialString == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't string.");
            }
            Parameters[name] = new MaterialString(value);
            InvokePropertyChanged(name);
        }

        /// <summary>
        /// There is no type check here, so a texture can be placed under any name; a null source is
        /// still stored, wrapped in a MaterialTexture.
        /// </summary>
        public void SetParameter(string name, ITextureSource value)
        {
            Parameters[name] = new MaterialTexture(value);
            InvokePropertyChanged(name);
        }

        /// <summary>
        /// Stores the given value as it is, with no type check.
        /// </summary>
        public void SetParameter(string name, MaterialParameterValue value)
        {
            Parameters[name] = value;
            InvokePropertyChanged(name);
        }

        /// <summary>
        /// Each typed getter throws InvalidOperationException when the stored value is not of the
        /// requested kind, then casts the same entry and returns its payload.
        /// </summary>
        public bool GetParameterBoolean(string name)
        {
            if (Parameters[name] as MaterialBoolean == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't bool.");
            }
            return ((MaterialBoolean) Parameters[name]).ValueBoolean;
        }

        public Color GetParameterColor(string name)
        {
            if (Parameters[name] as MaterialColor == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't color.");
            }
            // MaterialColor keeps 0..1 floats, and ToColor turns them back into a Color.
            return ((MaterialColor)Parameters[name]).ToColor();
        }

        public float GetParameterFloat(string name)
        {
            if (Parameters[name] as MaterialFloat == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't float.");
            }
            return ((MaterialFloat) Parameters[name]).ValueFloat;
        }

        public string GetParameterString(string name)
        {
            if (Parameters[name] as MaterialString == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't string.");
            }
            return ((MaterialString) Parameters[name]).ValueString;
        }

        public ITextureSource GetParameterTexture(string name)
        {
            if (Parameters[name] as MaterialTexture == null)
            {
                throw new InvalidOperationException("Type of the parameter with specified name isn't a texture.");
            }
            return ((MaterialTexture) Parameters[name]).Source;
        }

        /// <summary>
        /// Multiplies each channel and truncates, then builds an opaque color; an intensity of 1.2
        /// on white gives 306, which Color.FromArgb rejects.
        /// </summary>
        private static Color IntenseColor(Color color, float intensity)
        {
            var r = (int)(color.R * intensity);
            var g = (int)(color.G * intensity);
            var b = (int)(color.B * intensity);
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Reads the parameter list, using an empty list when the element is missing, and the
        /// optional original list, then builds the material through the private constructor so that
        /// no default snapshot is made.
        /// </summary>
        public static Material FromXml(XmlDeserializationInfo info)
        {
            var parameters = info.GetCustomElement(XML_NODE_PARAMETERS, new XmlList<MaterialParameter>());
            var originalParameters = info.GetCustomElement<XmlList<MaterialParameter>>(XML_NODE_ORIGINAL_MATERIAL_PARAMETERS, null);
            var result = new Material(parameters)
                {
                    IsTileMaterial = info.GetBooleanAttribute("IsTileMaterial", false)
                };

            if (originalParameters != null)
            {
                // The snapshot is set only when the XML carries it; otherwise it stays null and
                // IsModified returns false.
                result.m_originalParameters = new MaterialParametersList(originalParameters);
            }
            
            return result;
        }

        /// <summary>
        /// Counterpart of FromXml: the parameters are always written, the snapshot only when
        /// present, and the tile flag as an attribute.
        /// </summary>
        public virtual void ToXml(XmlSerializationInfo info)
        {
            info.AddCustomElement(XML_NODE_PARAMETERS, new XmlList<MaterialParameter>(Parameters));
            if (m_originalParameters != null)
            {
                info.AddCustomElement(XML_NODE_ORIGINAL_MATERIAL_PARAMETERS, new XmlList<MaterialParameter>(m_originalParameters));
            }
            info.AddBooleanAttribute("IsTileMaterial", IsTileMaterial);
        }

        /// <summary>
        /// Turns an old string path parameter into a texture source; returns null when the value is
        /// not a string or is empty, and otherwise chooses the source type from IsTileMaterial and
        /// the shape of the path.
        /// </summary>
        private TextureSource GetMapFromOldVersionString(string parameterName)
        {
            MaterialParameterValue v = Parameters[parameterName];
            
            if (v is MaterialString)
            {
                string filename = ((MaterialString)v).ValueString;
                if (!String.IsNullOrEmpty(filename))
                {
                    // Slashes are normalized before any index search, so the comparisons that
                    // follow see the same separators.
                    filename = IOUtils.FixPathSlashes(filename);

                    FileTextureSource ts = null;

                    if (IsTileMaterial)
                    {
                        // Reads the current diffuse map. In the upgrade path the diffuse slot is
                        // converted first, so the other maps compare against the new diffuse
                        // source.
                        string curDiffusemapShortFilename =
                            (DiffuseMap == null)
                                ? null
                                : (IOUtils.GetFullPathWithoutExtension(DiffuseMap.GetPreferredExportFilename()));

                        if (curDiffusemapShortFilename != null)
                        {
                            int ind;
                            // The match on the diffuse path without its extension ignores case.
                            if ((ind = filename.IndexOf(curDiffusemapShortFilename, StringComparison.OrdinalIgnoreCase))
                                != -1)
                            {
                                // Only rooted paths that contain "_map_" are rewritten; the part
                                // before the match is passed to IOUtils.MakeRelativePath as the
                                // base.
                                if (IOUtils.IsPathRooted(filename) && filename.Contains("_map_"))
                                {
                                    string diffPath = filename.Substring(0, ind);
                                    filename = IOUtils.MakeRelativePath(filename, diffPath);
                                }
                            }
                        }

                        // In the tile branch every non-empty path becomes a
                        // TileImageTextureSource, whether or not it was rewritten.
                        ts = new TileImageTextureSource(filename);
                    }
                    else
                    {
                        // A rooted path with "\mat\" whose third character before that segment is
                        // a backslash is cut so that two characters are kept before "\mat\". The
                        // result becomes an DrametroTextureSource. For example, "C:\x\ab\mat\t.jpg"
                        // becomes "ab\mat\t.jpg". Any other path falls back to
                        // OldVersionFileTextureSource.
                        if (IOUtils.IsPathRooted(filename))
                        {
                            int mat = filename.IndexOf("\\mat\\", StringComparison.OrdinalIgnoreCase);
                            if (mat != -1)
                            {
                                if (mat > 3)
                                {
                                    if (filename[mat - 3] == '\\')
                                    {
                                        filename = filename.Remove(0, (mat - 2));

                                        ts = new DrametroTextureSource(filename);
                                    }
                                }
                            }
                        }

                        if (ts == null)
                        {
                            ts = new OldVersionFileTextureSource(filename);
                        }
                    }

                    // Old-version sources are returned as they are; every other source is wrapped
                    // in a ProjectFolderCopyTextureSource along with the path, shortened if a
                    // branch above shortened it.
                    OldVersionFileTextureSource osts = ts as OldVersionFileTextureSource;
                    if (osts != null)
                    {
                        return osts;
                    }
                    
                    return new ProjectFolderCopyTextureSource(filename, ts);
                }
            }
            return null;
        }

        /// <summary>
        /// Deserialization entry point. The version defaults to 1.0 when "__Version" is missing;
        /// major 1 reads the legacy field layout, and major 2 reads embedded XML and then applies
        /// the minor-version upgrades.
        /// </summary>
        protected Material(SerializationInfo info, StreamingContext context)
        {
             // This constructor does not chain to this(), so the id, the parameter list and the
             // debug info must each be set up here.
             AssignNewIdIfNeeded();

            if (DebugMaterials)
            {
                _DebugInfo = new MaterialDebugInfo()
                    {
                        m_serializedFrom = info
                    };
            }

            var infoEx = new SerializationInfoEx(info);
            var version = infoEx.GetValue("__Version", new Version(1, 0));
            switch (version.Major)
            {
                case 1:
                    {
                        // Must exist before DeserializeVersionOne, because that method writes
                        // through SetParameter into this list.
                        m_parameters = new MaterialParametersList();

                        DeserializeVersionOne(info);
                        // Old data often had zero in these fields; Glossiness falls back to 1 and
                        // SpecularMultiplier to 0.7.
                        if (this.Glossiness < FLT_EPSILON)
                        {
                            this.Glossiness = 1f;
                        }

                        if (this.SpecularMultiplier < FLT_EPSILON)
                        {
                            this.SpecularMultiplier = 0.7f;
                        }
                    }
                    break;
                case 2:
                    {
                        var xmlData = info.GetString("XML");
                        // The element name "this" matches the one GetObjectData passes to
                        // XmlSerializer.Serialize.
                        var deserialized = XmlSerializer.Deserialize<Material>(xmlData, "this");

                        if (DebugMaterials)
                        {
                            _DebugInfo.m_sourceXml = xmlData;
                        }

                        m_parameters = new MaterialParametersList();


                        // Copies parameters, tile flag and snapshot from the temporary object into
                        // this instance.
                        Assign(deserialized);

                        // Cases fall through with goto: minor 0 runs all three upgrades, minor 1
                        // runs the last two, minor 2 runs only the reflection flags, and other
                        // minors run none.
                        switch (version.Minor)
                        {
                            case 0:
                                {
                                    // Presence is checked on the deserialized object, but the
                                    // conversion reads and writes this instance's copy, which
                                    // still holds the string at this point.
                                    if (deserialized.Parameters.Contains(PARAMETER_TEXTURE_FILE_NAME))
                                    {
                                        Parameters[PARAMETER_DIFFUSE_MAP] = new MaterialTexture(GetMapFromOldVersionString(PARAMETER_TEXTURE_FILE_NAME));
                                    }

                                    if (deserialized.Parameters.Contains(PARAMETER_BUMP_MAP))
                                    {
                                        Parameters[PARAMETER_BUMP_MAP] = new MaterialTexture(GetMapFromOldVersionString(PARAMETER_BUMP_MAP));
                                    }

                                    if (deserialized.Parameters.Contains(PARAMETER_REFLECTION_MAP))
                                    {
                                        Parameters[PARAMETER_REFLECTION_MAP] = new MaterialTexture(GetMapFromOldVersionString(PARAMETER_REFLECTION_MAP));
                                    }

                                    if (deserialized.Parameters.Contains(PARAMETER_GLOSSINESS_MAP))
                                    {
                                        Parameters[PARAMETER_GLOSSINESS_MAP] = new MaterialTexture(GetMapFromOldVersionString(PARAMETER_GLOSSINESS_MAP));
                                    }
                                }
                                goto case 1;
                            case 1:
                                {
                                    // Ambient and Emissive colors become float brightness values;
                                    // white, for example, gives 1.0.
                                    if (deserialized.Parameters.Contains("Ambient") &&
                                        (deserialized.Parameters["Ambient"] as MaterialColor) != null)
                                    {
                                        Parameters["Ambient"] = new MaterialFloat(((MaterialColor)deserialized.Parameters["Ambient"]).ToColor().GetBrightness());
                                    }
                                    if (deserialized.Parameters.Contains(PARAMETER_EMISSIVE) &&
                                        (deserialized.Parameters[PARAMETER_EMISSIVE] as MaterialColor) != null)
                                    {
                                        Parameters[PARAMETER_EMISSIVE] = new MaterialFloat(((MaterialColor)deserialized.Parameters[PARAMETER_EMISSIVE]).ToColor().GetBrightness());
                                    }
                                    if (deserialized.Parameters.Contains("Specular") &&
                                        (deserialized.Parameters["Specular"] as MaterialColor) != null)
                                    {
                                        // The brightness of an old Specular color becomes
                                        // SpecularMultiplier, and the zero check below then
                                        // replaces a value near zero with 0.7.
                                        var v = ((MaterialColor)deserialized.Parameters["Specular"]).ToColor().GetBrightness();
                                        this.SpecularMultiplier = v;
                                    }
                                    if (this.Glossiness < FLT_EPSILON)
                                    {
                                        this.Glossiness = 1f;
                                    }

                                    if (this.SpecularMultiplier < FLT_EPSILON)
                                    {
                                        this.SpecularMultiplier = 0.7f;
                                    }
                                }
                                goto case 2;
                            case 2:
                                {
                                    // Sets the reflection flags from the material's Description.
                                    AddSupportPlanarReflectionAndCubeMapReflection(Description, this);
                                }
                                break;
                        }
                    }
                    break;
            }

            // Moves each parameter's ApplicationParameterValue into the snapshot, creating the
            // snapshot on the first such value and clearing the field on the parameter.
            foreach (MaterialParameter p in Parameters)
            {
                MaterialParameterValue v = p.ApplicationParameterValue;
                p.ApplicationParameterValue = null;
                if (v != null)
                {
                    if (m_originalParameters == null)
                    {
                        m_originalParameters = new MaterialParametersList();
                    }
                    m_originalParameters[p.Name] = v;
                }
            }
            
            // The snapshot may still be null here if neither Assign nor the loop above created
            // one.
            m_originalParameters?.RemoveInvalid();
            Parameters.RemoveInvalid();

            // Fix old materials with environment map
            Parameters.Remove("EnvironmentMap");
        }

        /// <summary>
        /// Sets the reflection flags by the description in upper case, so "Mirror" and "MIRROR"
        /// behave alike: mirror-like descriptions get both flags, the listed reflective materials
        /// get cube map only, and any other description changes nothing.
        /// </summary>
        public static void AddSupportPlanarReflectionAndCubeMapReflection(string description, Material material)
        {
            var d = description.ToUpper();

            switch (d)
            {
                case "MIRROR_TEMPORARY":
                case "TILE":
                case "MIRROR":
                    {
                        material.SetParameter("PlanarReflection", true);
                        material.SetParameter(PARAMETER_CUBE_MAP_REFLECTION, true);
                        return;
                    }

                case "CERAMICS":
                case "CERAMICS_TEMPORARY":
                case "GLASS":
                case "WATER":
                case "CHROME":
                case "BRONZE":
                case "COPPER":
                case "GOLD":
                case "STEEL":
                    {
                        material.SetParameter(PARAMETER_CUBE_MAP_REFLECTION, true);
                        material.SetParameter("PlanarReflection", false);
                        return;
                    }                    
            }
        }

        /// <summary>
        /// Unlike the method above, this one leaves PlanarReflection as it is for glass, water and
        /// the other surfaces in the middle group, and has no case for TILE.
        /// </summary>
        public static void FixUsageOfPlanarReflectionAndCubeMapReflection(string description, Material material)
        {
            var d = description.ToUpper();

            switch (d)
            {
                // planar reflection off
                case "CERAMICS":
                case "CERAMICS_TEMPORARY":
                case "CHROME":
                case "BRONZE":
                case "COPPER":
                case "GOLD":
                case "STEEL":
                    {
                        material.SetParameter("PlanarReflection", false);
                        material.SetParameter(PARAMETER_CUBE_MAP_REFLECTION, true);
                        return;
                    }

                // planar reflection unchanged
                case "GLASS":
                case "SHOWER_GLASS":
                case "WOOD":
                case "STONE":
                case "PLASTIC":
                case "WATER":
                case "LEATHER":
                    {
                        material.SetParameter(PARAMETER_CUBE_MAP_REFLECTION, true);
                        return;
                    }

                // planar reflection on
                case "MIRROR":
                    {
                        material.SetParameter("PlanarReflection", true);
                        material.SetParameter(PARAMETER_CUBE_MAP_REFLECTION, true);
                        return;
                    }
            }
        }

        /// <summary>
        /// Gives both glass descriptions a zero-degree reflectivity of 0.2; other descriptions keep
        /// their value.
        /// </summary>
        public static void FixShowerGlassReflection(string description, Material material)
        {
            var d = description.ToUpper();

            if (d == "SHOWER_GLASS" || d == "GLASS")
            {
                material.SetParameter(PARAMETER_BRDF_ZERO_DEGREE_REFLECTION, 0.2f);
            }
        }

        /// <summary>
        /// Writes the whole material as XML under "XML" with the current version, which the major 2
        /// branch of the protected constructor reads back.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            string xml;
            XmlSerializer.Serialize("this", this, out xml);
            info.AddValue("XML", xml);
            info.AddValue("__Version", s_currentVersion);
        }

        /// <summary>
        /// Reads the legacy field names, using current parameter values as defaults, and maps the
        /// old material type to a Description.
        /// </summary>
        private void DeserializeVersionOne(SerializationInfo info)
        {
            AssignNewIdIfNeeded();

            var is1 = new SerializationInfoEx(info);

            var reflectivity = (float)is1.GetValue<double>("m_reflection", this.Reflectivity);

            // A value of -1 when the field is missing falls to the default case below.
            int res = is1.GetValue<int>("m_materialType", -1);

            string typeDesc;
            switch (res)
            {
                // Mirror
                case 1:
                    typeDesc = "MIRROR";
                    break;

                // Chrome
                case 2:
                    typeDesc = "CHROME";
                    break;

                // Ceramics
                case 3:
                    typeDesc = "CERAMICS";
                    break;

                default:
                    // Legacy flags can still select a type: environment mapping jumps to the
                    // CHROME case, and a flat mirror with reflectivity above 0.85 (for example
                    // type 0, flat mirror, 0.9) jumps to MIRROR.
                    if (is1.GetValue<bool>("m_enviropmentMapping", false)) goto case 2;
                    if (is1.GetValue<bool>("m_flatMirror", false) && reflectivity > 0.85f) goto case 1;

                    typeDesc = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(typeDesc))
            {
                SetParameter(PARAMETER_DESCRIPTION, typeDesc);
            }
            
            if ((this.Description == "CHROME") || (this.Description == "CERAMICS") || (this.Description == "MIRROR"))
            {
                // The predefined material replaces all parameters and the snapshot, so each value
                // read below must be applied after this step to survive.
                Assign(MaterialManager.GetPredefinedMaterial(this.Description));
            }
            SetParameter(PARAMETER_REFLECTIVITY, reflectivity);

            // Color.Empty is the default, meaning the field was not stored; in that case Ambient
            // keeps its current value.
            Color ambient = is1.GetValue<Color>("m_ambient", Color.Empty);
            if (!ambient.IsEmpty)
            {
                SetParameter("Ambient", ambient.GetBrightness());
            }

            Color diffuse = is1.GetValue<Color>("m_diffuse", this.Diffuse);
            SetParameter(PARAMETER_DIFFUSE, diffuse);

            Color emissive = is1.GetValue<Color>("m_emissive", Color.Empty);
            if (!emissive.IsEmpty)
            {
                SetParameter(PARAMETER_EMISSIVE, emissive.GetBrightness());
            }
            
            // The current DoubleSided value is the default, so a missing field leaves it
            // unchanged.
            bool doublesided = is1.GetValue<bool>("m_doublesided", GetParameterBoolean(PARAMETER_DOUBLE_SIDE));
            SetParameter(PARAMETER_DOUBLE_SIDE, doublesided);
            
            string name = is1.GetValue<string>("m_name", string.Empty);
            SetParameter(PARAMETER_NAME, name);

            string additionalParameters = is1.GetValue<string>("m_additionalParameters", string.Empty);
            SetParameter("AdditionalParameters", additionalParameters);

            // A stored texture name becomes an old-version file source in the diffuse slot.
            string filename = is1.GetValue<string>("m_textureFileName", default(string));
            if (!string.IsNullOrEmpty(filename))
            {
                DiffuseMap = new OldVersionFileTextureSource(filename);
            }
            
            float glossinessDefaultValue = this.Glossiness;
            float glossiness = is1.GetValue<float>("m_glossiness", glossinessDefaultValue);
            SetParameter(PARAMETER_GLOSSINESS, glossiness);
            

            if (is1.ContainsEntry("m_opacity"))
            {
                // Opacity is stored inverted: an opacity of 0.25 gives Transparency 0.75.
                double opacity = is1.GetValue<double>("m_opacity");
                this.Transparency = (float)(1.0 - opacity);
            }
            
            // Transparency is then set from the diffuse alpha: alpha 255 gives 0, alpha 0 gives 1,
            // and alpha 128 gives about 0.498.
            this.Transparency = 1 - this.Diffuse.A / 255f;


            // SizeF.Empty means no size was stored, and the texture dimensions are left unchanged.
            SizeF size = is1.GetValue("m_size", SizeF.Empty);
            if (size != SizeF.Empty)
            {
                SetParameter(PARAMETER_TEXTURE_WIDTH, size.Width);
                SetParameter(PARAMETER_TEXTURE_HEIGHT, size.Height);
            }
    

            if (is1.ContainsEntry("m_specular"))
            {
                Color spec = is1.GetValue<Color>("m_specular", Color.Empty);
                // Only the brightness of the old specular color is kept, as the multiplier.
                this.SpecularMultiplier = spec.GetBrightness();
                
            }
        }

        /// <summary>
        /// Exact type match only, so any other subclass throws NotImplementedException.
        /// </summary>
        public static string GetStringIdForType(Type t)
        {
            if (t == typeof(Material))
            {
                return TYPE_ID_MATERIAL;
            }
            if (t == typeof(CustomizedMaterial))
            {
                return TYPE_ID_CUSTOMIZED_MATERIAL;
            }
            if (t == typeof(RegionMaterial))
            {
                return TYPE_ID_REGION_MATERIAL;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Inverse of GetStringIdForType; an unknown id throws NotImplementedException.
        /// </summary>
        public static Type GetTypeFromStringId(string typeId)
        {
            switch (typeId)
            {
                case TYPE_ID_MATERIAL:
                    return typeof(Material);

                case TYPE_ID_CUSTOMIZED_MATERIAL:
                    return typeof(CustomizedMaterial);

                case TYPE_ID_REGION_MATERIAL:
                    return typeof(RegionMaterial);
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Clone and Copy both go through the copy constructor; subclasses override Copy to return
        /// their own type.
        /// </summary>
        public virtual object Clone()
        {
            return Copy();
        }

        public virtual Material Copy()
        {
            return new Material(this);
        }


        #region [Misc parameters]

        public override string ToString()
        {      
            return string.Format("Name: {0}, Template:{1}, VariationName: {2}", Name, TemplateName,TemplateVariationName);
        }

        /// <summary>
        /// Collects the names that differ in either direction, copies the parameters and tile flag,
        /// and only then raises PropertyChanged, so handlers see the new values. For example,
        /// {A=1,B=2} against {B=3,C=4} notifies A, B and C once each.
        /// </summary>
        public virtual void AssignOnlyParameters(Material newMaterial)
        {
            var changedParametersNames = new List<string>();
            // Check for old parameters
            foreach (var p in m_parameters)
            {
                if (!newMaterial.m_parameters.Contains(p.Name) ||
                    !p.Value.Equals(newMaterial.m_parameters[p.Name]))
                {
                    changedParametersNames.Add(p.Name);
                }                
            }

            // Check for new parameters
            foreach (var p in newMaterial.m_parameters)
            {
                if (!m_parameters.Contains(p.Name) ||
                    !p.Value.Equals(m_parameters[p.Name]))
                {
                    changedParametersNames.Add(p.Name);
                }                
            }

            // A name that differs appears in both loops, so duplicates are removed to raise each
            // event once.
            changedParametersNames = changedParametersNames.Distinct().ToList();

            m_parameters.Assign(newMaterial.m_parameters);
            IsTileMaterial = newMaterial.IsTileMaterial;

            foreach (var name in changedParametersNames)
            {
                this.InvokePropertyChanged(name);
            }
        }

        /// <summary>
        /// Besides the parameters, takes a copy of the other material's snapshot, or clears this
        /// one's when the other has none.
        /// </summary>
        public void Assign(Material newMaterial)
        {
            AssignOnlyParameters(newMaterial);

            if (newMaterial.m_originalParameters != null)
            {
                m_originalParameters = new MaterialParametersList(newMaterial.m_originalParameters);
            }
            else
            {
                m_originalParameters = null;
            }
        }

        /// <summary>
        /// Handles nulls before calling Equals, so two null references compare equal and null
        /// against a material compares unequal.
        /// </summary>
        public static bool operator ==(Material a, Material b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }

            return (a.Equals(b));
        }

        public static bool operator !=(Material a, Material b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares the tile flag, the parameters and the snapshot, where object.Equals treats two
        /// null snapshots as equal; UniqueID is not compared.
        /// </summary>
        public bool Equals(Material other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            return IsTileMaterial.Equals(other.IsTileMaterial) && m_parameters.Equals(other.m_parameters) && object.Equals(m_originalParameters, other.m_originalParameters);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any Material or subclass is accepted, and Equals(Material) does not compare runtime
            // types, so a subclass instance can equal a plain Material.
            if (obj.GetType() != typeof(Material) && !obj.GetType().IsSubclassOf(typeof(Material)))
            {
                return false;
            }

            return Equals((Material)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same three fields as Equals, each multiplied by 397 and XORed; the
                // parameters can change, so the hash changes with them while a material sits in a
                // hashed collection.
                return (IsTileMaterial.GetHashCode() * 397) ^ (m_parameters != null ? m_parameters.GetHashCode() * 397 : 0) ^ (m_originalParameters != null ? m_originalParameters.GetHashCode() * 397 : 0);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(string propertyName)
        {
            // The delegate is copied to a local so the null check and the call use the same
            // handler list.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Throws when a snapshot exists and differs from the current parameters; to take a new
        /// baseline after changes, call ForgetOriginalState first.
        /// </summary>
        public void RememberStateAsOriginal()
        {
            if (m_originalParameters != null && !m_originalParameters.Equals(m_parameters))
            {
                throw new InvalidOperationException();
            }
            m_originalParameters = new MaterialParametersList(m_parameters);
        }

        public void ForgetOriginalState()
        {
            m_originalParameters = null;
        }

        /// <summary>
        /// Copies the snapshot into the live list in place and raises no PropertyChanged.
        /// </summary>
        public void ResetToOriginalState()
        {
            if (m_originalParameters != null)
            {
                m_parameters.Assign(m_originalParameters);
            }
        }

        /// <summary>
        /// With no snapshot a material never counts as modified.
        /// </summary>
        public bool IsModified()
        {
            if (m_originalParameters == null) return false;

            return !m_originalParameters.Equals(m_parameters);
        }

        /// <summary>
        /// The type comes from the descriptor's default value rather than from the stored value,
        /// and None is returned when the default matches no known kind.
        /// </summary>
        private static MaterialParameterType GetParameterType(MaterialParameter parameter)
        {
            if (parameter.Descriptor.DefaultValue as MaterialBoolean != null)
            {
                return MaterialParameterType.Boolean;
            }
            if (parameter.Descriptor.DefaultValue as MaterialFloat != null)
            {
                return MaterialParameterType.Float;
            }
            if (parameter.Descriptor.DefaultValue as MaterialColor != null)
            {
                return MaterialParameterType.Color;
            }
            if (parameter.Descriptor.DefaultValue as MaterialString != null)
            {
                return MaterialParameterType.String;
            }
            if (parameter.Descriptor.DefaultValue as MaterialTexture != null)
            {
                return MaterialParameterType.Texture;
            }
            return MaterialParameterType.None;
        }
        #endregion

        /// <summary>
        /// Layout: four Int32 version parts, an Int32 count, and for each parameter an Int32 byte
        /// length, the UTF-8 name, a one-byte type tag and a payload. A Float named "Ior" takes
        /// 4+3+1+4 = 12 bytes.
        /// </summary>
        public byte[] ToShortBinaryForm(bool saveFileTextureSource = false)
        {
            // Parameters still at their default are skipped, so the count written below is the
            // filtered count.
            var parameters = this.m_parameters.Where(materialParameter => !materialParameter.IsDefault).ToList();
            var memoryStream = new MemoryStream();
            var binaryWriter = new BinaryWriter(memoryStream);

            binaryWriter.Write(s_currentVersion.Major);
            binaryWriter.Write(s_currentVersion.Minor);
            binaryWriter.Write(s_currentVersion.Build);
            binaryWriter.Write(s_currentVersion.Revision);
            binaryWriter.Write(parameters.Count);

            foreach (var parameter in parameters)
            {
                var bytes = Encoding.UTF8.GetBytes(parameter.Name);
                binaryWriter.Write(bytes.Length);
                binaryWriter.Write(bytes);
                var type = GetParameterType(parameter);
                binaryWriter.Write((byte)type);

                switch (type)
                {
                    case MaterialParameterType.Boolean:
                        binaryWriter.Write(((MaterialBoolean)parameter.Value).ValueBoolean);
                        break;

                    case MaterialParameterType.Float:
                        binaryWriter.Write(((MaterialFloat)parameter.Value).ValueFloat);
                        break;

                    case MaterialParameterType.Color:
                        // Color payload is four floats in R, G, B, A order, which the reader must
                        // follow.
                        binaryWriter.Write(((MaterialColor)parameter.Value).R);
                        binaryWriter.Write(((MaterialColor)parameter.Value).G);
                        binaryWriter.Write(((MaterialColor)parameter.Value).B);
                        binaryWriter.Write(((MaterialColor)parameter.Value).A);
                        break;

                    case MaterialParameterType.String:
                        // BinaryWriter writes strings with a length prefix, which
                        // BinaryReader.ReadString reads back.
                        binaryWriter.Write(((MaterialString)parameter.Value).ValueString);
                        break;

                    case MaterialParameterType.Texture:
                        // Texture payload is written only when the flag is set; without it the tag
                        // is followed by nothing, and a None tag has no payload either.
                        if (saveFileTextureSource)
                        {
                            var textureSourcePath = string.Empty;
                            var fileTextureSource = ((MaterialTexture)parameter.Value).Source as FileTextureSource;
                            if (fileTextureSource != null)
                            {
                                // Only the file name part of the relative path is kept, for
                                // example "tex\wood.jpg" becomes "wood.jpg"; sources that are not
                                // file-based write an empty string.
                                textureSourcePath = System.IO.Path.GetFileName(fileTextureSource.RelativeFilename);
                            }
                            binaryWriter.Write(textureSourcePath);
                        }
                        break;
                }

            }

            return memoryStream.ToArray();
        }

        /// <summary>
        /// Starts from a default material (new id, default snapshot) and overwrites the entries it
        /// reads. The version is returned without any check, and a texture payload is read only
        /// when a builder is passed, so data written with saveFileTextureSource must be read with
        /// one.
        /// </summary>
        public static Material FromShortBinaryForm(byte[] bytes, out Version version, ITextureSourceBuilde textureSourceBuilder = null)
        {
            var memoryStream = new MemoryStream(bytes);
            var binaryReader = new BinaryReader(memoryStream);
            var result = new Material();

            var major = binaryReader.ReadInt32();
            var minor = binaryReader.ReadInt32();
            var build = binaryReader.ReadInt32();
            var revision = binaryReader.ReadInt32();

            version = new Version(major, minor, build, revision);

            var count = binaryReader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                var size = binaryReader.ReadInt32();
                var bytesParamName = binaryReader.ReadBytes(size);
                var name = Encoding.UTF8.GetString(bytesParamName);

                // The tag decides how many bytes follow; a tag of None reads no payload, and the
                // loop continues with the next name.
                var type = (MaterialParameterType)binaryReader.ReadByte();                
                MaterialParameterValue materialParameterValue = null;
                switch (type)
                {
                    case MaterialParameterType.Boolean:
                        materialParameterValue = new MaterialBoolean(binaryReader.ReadBoolean());
                        break;

                    case MaterialParameterType.Float:
                        materialParameterValue = new MaterialFloat(binaryReader.ReadSingle());
                        break;

                    case MaterialParameterType.Color:
                        var r = binaryReader.ReadSingle();
                        var g = binaryReader.ReadSingle();
                        var b = binaryReader.ReadSingle();
                        var a = binaryReader.ReadSingle();
                        // Values are read in R, G, B, A order and passed to the constructor as A,
                        // R, G, B.
                        materialParameterValue = new MaterialColor(a, r, g, b);
                        break;

                    case MaterialParameterType.String:
                        materialParameterValue = new MaterialString(binaryReader.ReadString());
                        break;

                    case MaterialParameterType.Texture:
                        if (textureSourceBuilder!=null)
                        {
                            string path = binaryReader.ReadString();
                            materialParameterValue = new MaterialTexture(textureSourceBuilder.Build(path));
                        }
                        break;
                }

                // Entries with no value or with a name unknown to the descriptor library are
                // dropped after their bytes are consumed, which keeps the stream aligned.
                if (materialParameterValue != null && MaterialManager.DescriptorLibrary.Contains(name))
                {
                    // Written directly into the list with no type check and no PropertyChanged;
                    // the snapshot from new Material() still holds defaults, so IsModified is true
                    // when any loaded value differs from them.
                    result.m_parameters[name]= materialParameterValue;
                }
            }

            binaryReader.Close();
            binaryReader.Dispose();
            memoryStream.Close();
            memoryStream.Dispose();

            // As in the deserializing constructor, any EnvironmentMap entry is dropped.
            result.Parameters.Remove("EnvironmentMap");

            return result;
        }

        #region Internals

        /// <summary>
        /// Records where a material came from when DebugMaterials is on: the serialization source,
        /// the embedded XML, or the material it was copied from.
        /// </summary>
        [TypeConverter(typeof (ExpandableObjectConverter))]
        public class MaterialDebugInfo
        {
            public SerializationInfo m_serializedFrom { get; set; }
            public string m_sourceXml { get; set; }
            public Material m_clonedFrom { get; set; }

            /// <summary>
            /// Created together with the debug info; the StackTrace property returns its Trace
            /// text.
            /// </summary>
            public StackTracer m_trace = new StackTracer();
        }

        public MaterialDebugInfo _DebugInfo { get; set; }

        /// <summary>
        /// Writes the static flag, so setting it on one instance changes the behavior of every
        /// material created afterwards.
        /// </summary>
        public bool _DebugMaterials
        {
            get { return DebugMaterials; }
            set { DebugMaterials = value; }
        }

        /// <summary>
        /// Empty when debug info was not attached at construction.
        /// </summary>
        public string StackTrace
        {
            get
            {
                if (_DebugInfo != null && _DebugInfo.m_trace != null)
                    return _DebugInfo.m_trace.Trace;
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the live snapshot list, or null when there is none.
        /// </summary>
        internal IEnumerable<MaterialParameter> GetOriginalParameters()
        {
            return m_originalParameters;
        }

        /// <summary>
        /// True when any handler is subscribed to PropertyChanged.
        /// </summary>
        public bool IsPropertyChangeHandlerAssigned()
        {
            return this.PropertyChanged != null;
        }

        #endregion
    }
}
