using System;
using System.Linq;

namespace Priteza.JALRILIO.Scene
{
	/// <summary>
	/// This class  contains get names for standard scene entities parameters names. 
	/// </summary>
	public static class StandardSceneParameters
	{
		/// <summary>
		/// All members are const, so their values are compiled into every assembly that uses them.
		/// After changing a value, rebuild every dependent assembly, or the old string stays in
		/// effect there.
		/// </summary>
		public const string SCENE_PARAMETER_CLEAR_COLOR = "ClrCol";
		public const string SCENE_PARAMETER_SCENE_SCALE = "ScnScl";
		/// <summary>
		/// The value is expected to be one of the three SCENE_PARAMETER_RENDERING_TECHNIQUE_*
		/// strings that follow.
		/// </summary>
		public const string SCENE_PARAMETER_RENDERING_TECHNIQUE = "RNDRTech";
		/// <summary>
		/// These one- and two-character technique tokens are compared as whole strings, so "D" and
		/// "D+" remain separate values.
		/// </summary>
		public const string SCENE_PARAMETER_RENDERING_TECHNIQUE_DEFERRED = "D";
		public const string SCENE_PARAMETER_RENDERING_TECHNIQUE_DEFERRED_PLUS = "D+";
		public const string SCENE_PARAMETER_RENDERING_TECHNIQUE_FORWARD = "F";


		public const string SCENE_PARAMETER_PLANARREFLECTIONISENABLED = "PREnabled";
		public const string SCENE_PARAMETER_PLANARREFLECTIONLEVEL1MAXREFL = "PRL1Lim";
		public const string SCENE_PARAMETER_PLANARREFLECTIONLEVEL2MAXREFL = "PRL2Lim";

		/// <summary>
		///  Highlights emmisive color from boxes for making brighter mirrors reflection in planar reflection technique
		/// </summary>
		public const string SCENE_PARAMETER_PLANARREFLECTIONLEVEL1MAXGLOSS = "PRL1LimGloss";
		public const string SCENE_PARAMETER_PLANARREFLECTIONLEVEL2MAXGLOSS = "PRL2LimGloss";
		public const string SCENE_PARAMETER_PLANEMIRROREXTENTLIMIT = "PRExtLim";
		public const string SCENE_PARAMETER_NORMAL_DEVIATION_PM_CM_MULTIPLIER = "NormDevPmCmMult";
		public const string SCENE_PARAMETER_PLANARREFLECTION_MERGE_DISTANCE = "PRMergeDistance";
		public const string SCENE_PARAMETER_PLANARREFLECTION_MERGE_OBJECT_DISTANCE = "PRMergeObjectDistance";

		public const string SCENE_PARAMETER_ISSURFACEREFLECTIONENABLED = "SREnabled";
		public const string SCENE_PARAMETER_SURFACEREFLECTIONMAXREFLECTIVITY = "SRReflLim";

		public const string SCENE_PARAMETER_ARESHADOWSENABLED = "ShEnabled";
		public const string SCENE_PARAMETER_GLOBALILLUMINATION_ENABLED = "GlobalIlluminationEnabled";
		public const string SCENE_PARAMETER_GLOBAL_REFLECTION_ENABLED = "GlobalReflectionEnabled";
		public const string SCENE_PARAMETER_GLOBALAMBIENTINTENSITY = "GAIntens";
		/// <summary>
		/// This is separate from SCENE_PARAMETER_GLOBALAMBIENTINTENSITY, so a second ambient value
		/// can be kept alongside the first.
		/// </summary>
		public const string SCENE_PARAMETER_GLOBALAMBIENTINTENSITY_FOR_RESET_IN_PERFOMANCE_MODE = "GAIntensForRestInPerfomanceMode";
		public const string SCENE_PARAMETER_SHOWDEBUGINFO = "DbgInf";

		public const string SCENE_PARAMETER_REFLECTIONMATTEISENABLED = "RefMatteIsEn";
		public const string SCENE_PARAMETER_REFLECTIONMATTEROUGHNESSCURVE = "RefRoughCurve";
		public const string SCENE_PARAMETER_REFLECTIONDOFCURVE = "RefDOFCurve";
		public const string SCENE_PARAMETER_REFLECTIONMATTEDOFMAXDISTANCE = "RefDOFMaxDist";
		public const string SCENE_PARAMETER_REFLECTIONMATTEMAXCOC = "RefMaxCoC";
		public const string SCENE_PARAMETER_REFLECTIONMATTESATLUMINANCECUTOFF = "RefSATCutoff";

		public const string SCENE_PARAMETER_FILLMODECOLOR = "FMCl";
		public const string SCENE_PARAMETER_FILLMODEWIREFRAME = "FMWf";
		public const string SCENE_PARAMETER_FILLMODENORMALS = "FMNr";
		public const string SCENE_PARAMETER_FILLMODE_SANITARY_TRANSPARENSY = "FM_Transparent_Sanitary";
		public const string SCENE_PARAMETER_FILLMODE_SANITARY_TRANSPARENSY_VALUE = "FM_Transparent_Sanitary_Value";

		public const string SCENE_PARAMETER_DIAGNOSTICS_SHOW_REFLECTION_PROBES_REFLECTIVE_GEOMETRY = "ShwRpGeo";
		public const string SCENE_PARAMETER_DIAGNOSTICS_VUSUALIZE_REFLECTION_PROBES_MESHKEY = "VrpMshK";

		public const string SCENE_PARAMETER_GIINTENSITY = "GIIntensity";

		public const string SCENE_PARAMETER_ISFASTRENDERMODE = "isFastRenderMode";

		public const string SCENE_PARAMETER_SUSPEND_CUBEMAP_REFRESH = "SuspendCubemapRefresh";
		public const string SCENE_PARAMETER_SUSPEND_SHADOWMAP_REFRESH = "SuspendShadowmapRefresh";
		public const string SCENE_PARAMETER_INVALIDATE_SHADOWMAP = "InvalidateShadowmap";

		public const string SCENE_PARAMETER_GEOMETRY_ENTITIES_AMOUNT = "GeometryEntitiesAmount";
		public const string SCENE_PARAMETER_GEOMETRY_PARALLAX_FACTOR_MULTIPLIER = "ParallaxFactorMultiplier";
		public const string SCENE_PARAMETER_GEOMETRY_PARALLAX_LOD_THRESHOLD = "ParallaxLODThreshold";
		public const string SCENE_PARAMETER_GEOMETRY_PARALLAX_MIN_SAMPLES = "ParallaxMinSamples";
		public const string SCENE_PARAMETER_GEOMETRY_PARALLAX_MAX_SAMPLES = "ParallaxMaxSamples";


		/// <summary>
		/// Identifies algorithm of lightning calculations
		/// </summary>
		public const string SCENE_PARAMETER_LIGHTNING_SETUP_VERSION = "LightningSetupVersion";
		 

		// Tonemapper parameters
		public const string SCENE_PARAMETER_TONEMAPPER_AUTOEXPOSUREMIDDLEGREY = "TmAEMiddleGrey";
		/// <summary>
		/// This identifies which tonemapper is used. The SCENE_PARAMETER_TONEMAPPER_* shape values
		/// below share the "TmFilmicU2" prefix.
		/// </summary>
		public const string SCENE_PARAMETER_TONEMAPPER_ID = "TmTonemapperID";

		public const string SCENE_PARAMETER_TONEMAPPER_SHOULDERSTRENGTH = "TmFilmicU2ShoulderStrength";
		public const string SCENE_PARAMETER_TONEMAPPER_LINEARSTRENGTH = "TmFilmicU2LinearStrength";
		public const string SCENE_PARAMETER_TONEMAPPER_LINEARANGLE = "TmFilmicU2LinearAngle";
		public const string SCENE_PARAMETER_TONEMAPPER_TOESTRENGTH = "TmFilmicU2ToeStrength";
		public const string SCENE_PARAMETER_TONEMAPPER_TOENUMERATOR = "TmFilmicU2ToeNumerator";
		public const string SCENE_PARAMETER_TONEMAPPER_TOEDENOMINATOR = "TmFilmicU2ToeDenominator";

		public const string SCENE_PARAMETER_TONEMAPPER_AUTOEXPOSURELOWRANGELIMIT = "TmAELowRangeLimit";
		public const string SCENE_PARAMETER_TONEMAPPER_AUTOEXPOSUREHIGHRANGELIMIT = "TmAEHighRangeLimit";

		public const string SCENE_PARAMETER_TONEMAPPER_COLORCORRECTIONISENABLED = "TmCcEnabled";
		public const string SCENE_PARAMETER_TONEMAPPER_COLORCORRECTIONCM2FACTOR = "TmCcCm2";
		public const string SCENE_PARAMETER_TONEMAPPER_COLORCORRECTIONSATURATION = "TmCcSat";
		public const string SCENE_PARAMETER_TONEMAPPER_COLORCORRECTIONBURNHIGHLIGHTS = "TmCcBH";
		public const string SCENE_PARAMETER_TONEMAPPER_COLORCORRECTIONCRUSHBLACKS = "TmCcCB";
		public const string SCENE_PARAMETER_TONEMAPPER_COLORCORRECTION_SRGB_GAMMA_CORRECTION_ENABLED = "TmCcsRgbG";

		public const string SCENE_PARAMETER_TONEMAPPER_BLOOMISENABLED = "TmBlEnabled";
		public const string SCENE_PARAMETER_TONEMAPPER_BLOOMTHRESHOLD = "TmBlThresh";
		public const string SCENE_PARAMETER_TONEMAPPER_BLOOMMULTIPLIER = "TmBlMultipl";
		public const string SCENE_PARAMETER_TONEMAPPER_ACES_FILMIC_ENABLED = "AcesFilmicEnabled";
		public const string SCENE_PARAMETER_TONEMAPPER_ADD_GRAIN_ENABLED = "AddGrainEnabled";
		/// <summary>
		/// The value is expected to be one of the four SCENE_PARAMETER_TONEMAPPER_EXPOSUREMODE_*
		/// strings below.
		/// </summary>
		public const string SCENE_PARAMETER_TONEMAPPER_EXPOSUREMODE = "TMExposureMode";
		public const string SCENE_PARAMETER_TONEMAPPER_EXPOSUREMODE_DISABLED = "TMExposureModeDisabled";
		public const string SCENE_PARAMETER_TONEMAPPER_EXPOSUREMODE_AUTO = "TMExposureModeAuto";
		/// <summary>
		/// Together with LOCKEDREAD, this pairs a mode that writes a stored exposure with a mode
		/// that reads it, as the names state.
		/// </summary>
		public const string SCENE_PARAMETER_TONEMAPPER_EXPOSUREMODE_AUTOLOCKEDWRITE = "TMExposureModeAutoLockedWrite";
		public const string SCENE_PARAMETER_TONEMAPPER_EXPOSUREMODE_LOCKEDREAD = "TMExposureModeLockedRead";

		public const string SCENE_PARAMETER_TONEMAPPER_EXPOSURE_CORRECTION_VALUE = "TMExposureCorrectionValue";

		// Screen Space Local Reflections SSLR
		public const string SCENE_PARAMETER_SSLR_ISENABLED = "SSLRIsEnabled";

		/// <summary>The possible thickness in z-space.
		///  Should be adjusted according to the scene's z values.
		///  64.0 works well for most scenes</summary>
		public const string SCENE_PARAMETER_SSLR_ZTHICKNESS = "SSLRZThickness";

		/// <summary> The size of each step we ray march</summary>
		public const string SCENE_PARAMETER_SSLR_STRIDE = "SSLRStride";

		/// <summary>The number of steps we ray march for.
		/// Since we go until we reach max steps or ray lands behind geometry (or screen edge),
		///  making this bigger means longer rays.The more steps, the worse the performance.</summary>
		public const string SCENE_PARAMETER_SSLR_MAXSTEPS = "SSLRMaxSteps";

		/// <summary>How far away from the original pixel the reflection can land.
		/// The further the distance, the more blurry the reflection is, but the more accurate.</summary>
		public const string SCENE_PARAMETER_SSLR_MAXDISTANCE = "SSLRMaxDistance";

		/// <summary>Break our ray marching at a certain hit point when we are near geometry?
		///  Phantom/weird reflections near backfaced geometry stop a lot of those reflections</summary>
		public const string SCENE_PARAMETER_SSLR_STRIDEZCUTOFF = "SSLRStrideZCutoff";




		/// <summary> Specific section of scene entity that influ to shadow flow.
		///  Understands next flags:
		///  Cast - always apply shadow to this object
		///  NotCast - always do not apply shadow to this object (for example glass)
		/// </summary>
		public const string SCENE_ENTITY_CAST_SHADOWS = "CastShadowOverride";
		/// <summary>
		/// These are the two accepted values of SCENE_ENTITY_CAST_SHADOWS.
		/// </summary>
		public const string SCENE_ENTITY_CAST_SHADOWS_CAST = "Cast";
		public const string SCENE_ENTITY_CAST_SHADOWS_NOT_CAST = "NotCast";



		/// <summary>
		/// The value is expected to be one of SCENE_PARAMETER_SHADOWTYPE_HARD, _PCF or _PCSS.
		/// </summary>
		public const string SCENE_PARAMETER_SHADOWTYPE = "Shadows_Type"; // int selection, one from SCENE_PARAMETER_SHADOWTYPE_*        
		/// <summary>
		/// 0.0f and 1.0f are the ends of the documented range.
		/// </summary>
		public const string SCENE_PARAMETER_SHADOWDENSITY = "Shadows_Density"; // float, from 0.0f to 1.0f

		public const string SCENE_PARAMETER_SHADOWTYPE_HARD = "Shadows_Hard";
		public const string SCENE_PARAMETER_SHADOWTYPE_PCF = "Shadows_PCF";
		public const string SCENE_PARAMETER_SHADOWTYPE_PCSS = "Shadows_PCSS";


		/// <summary>
		/// The value is expected to be one of the four SCENE_PARAMETER_SHADOWPOISSON_* strings,
		/// which run from low to ultra.
		/// </summary>
		public const string SCENE_PARAMETER_SHADOWPOISSON = "Shadows_PoissonQuality"; // string one from SCENE_PARAMETER_SHADOWPOISSON_*
		public const string SCENE_PARAMETER_SHADOWPOISSON_LOW = "Shadows_PoissonLow";
		public const string SCENE_PARAMETER_SHADOWPOISSON_AVERAGE = "Shadows_PoissonAverage";
		public const string SCENE_PARAMETER_SHADOWPOISSON_HIGH = "Shadows_PoissonHigh";
		public const string SCENE_PARAMETER_SHADOWPOISSON_ULTRA = "Shadows_PoissonUltra";

		// used for PCSS
		public const string SCENE_PARAMETER_SHADOWLIGHTSIZE_X = "Shadows_LightSizeX";
		/// <summary>
		/// This is paired with SCENE_PARAMETER_SHADOWLIGHTSIZE_X, and both apply to the PCSS shadow
		/// type according to the comment above.
		/// </summary>
		public const string SCENE_PARAMETER_SHADOWLIGHTSIZE_Y = "Shadows_LightSizeY";
		public const string SCENE_PARAMETER_SHADOWDEPTHGRADIENT = "Shadows_DepthGradient";

		public const string SCENE_PARAMETER_SHADOWWORKS_ISENABLED = "ShadowWorks_IsEnabled";
		public const string SCENE_PARAMETER_SHADOWWORKS_NEARPLANE = "ShadowWorks_NearPlane";
		public const string SCENE_PARAMETER_SHADOWWORKS_FARPLANE = "ShadowWorks_FarPlane";

		/// <summary>
		/// Each map in this ShadowWorks group is given as a scale and resolution pair under
		/// matching keys.
		/// </summary>
		public const string SCENE_PARAMETER_SHADOWWORKS_SHADOWMAP_SCALE = "ShadowWorks_ShadowMapScale";
		public const string SCENE_PARAMETER_SHADOWWORKS_SHADOWMAP_RESOLUTION = "ShadowWorks_ShadowMapResolution";

		public const string SCENE_PARAMETER_SHADOWWORKS_RTMAP_SCALE = "ShadowWorks_RTMapScale";
		public const string SCENE_PARAMETER_SHADOWWORKS_RTMAP_RESOLUTION = "ShadowWorks_RTMapResolution";

		public const string SCENE_PARAMETER_SHADOWWORKS_FTMAP_SCALE = "ShadowWorks_FTMapScale";
		public const string SCENE_PARAMETER_SHADOWWORKS_FTMAP_RESOLUTION = "ShadowWorks_FTMapResolution";

		/// <summary>
		/// The shadow buffer is sized by separate width and height keys instead of a scale.
		/// </summary>
		public const string SCENE_PARAMETER_SHADOWWORKS_SHADOWBUFFER_RESOLUTION_WIDTH = "ShadowWorks_ShadowBuffer_ResolutionWidth";
		public const string SCENE_PARAMETER_SHADOWWORKS_SHADOWBUFFER_RESOLUTION_HEIGHT = "ShadowWorks_ShadowBuffer_ResolutionHeight";

		public const string SCENE_PARAMETER_ULTRA_FRAME = "Ultra_frame";
		public const string SCENE_PARAMETER_EXTRA_REFINE = "Extra_refine";         


		public const string SCENE_ENTITY_INTERNAL_ID = "InternalID";

		/// <summary>
		/// Every entity is tagged under this key with one of the SCENE_ENTITY_TYPE_* values.
		/// Several parameter keys below reuse the same strings and are separated only by this tag.
		/// </summary>
		public const string SCENE_ENTITY_TYPE = "SE_TYPE";

		#region Geometry

		/// <summary>
		/// Keys in this region are geometry parameters that are read on entities whose type is
		/// SE_GEOMETRY.
		/// </summary>
		public const string SCENE_ENTITY_TYPE_GEOMETRY = "SE_GEOMETRY";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_DIFFUSE = "Diffuse"; // RGB value as Color3. Default value is White
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_AMBIENT = "Ambient"; // RGB value as Color3. 
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_EMISSIVE = "Emissive";// RGB value as Color3. Default value is Black
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_REFLECTIVITY = "Reflectivity"; // float value between 0.0f to 1.0f
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_BRDFZERODEGREEREFLECTIVITY = "BrdfZeroDegreeReflectivity";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_BRDFNINETYDEGREEREFLECTIVITY = "BrdfNinetyDegreeReflectivity";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_BRDF_CURVE = "brdf_curve";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_DIFFUSEMAP = "DiffuseMap"; // string (scene asset name)
		/// <summary>
		/// 0.0f means fully opaque and 1.0f fully transparent, so larger values show more of what
		/// lies behind.
		/// </summary>
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_TRANSPARENCY = "Transparency"; // float between 0.0f and 1.0f. 0.0f - opacity, 1.0f - transparency 
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_GLOSSINESS = "Glossiness"; // float between 0.0f (non glossiness) and 1.0f - full glossiness
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_HASPLANARREFLECTION = "PlanarReflection"; // Boolean value
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_HASCUBEMAPSREFLECTION = "CubeMapReflection"; // Boolean value
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_STATIC_CUBE_MAP_KEY = "StaticCubemapKey";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_PLANARREFLECTIONPLANE = "REFL_P_Plane"; // Plane value
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_MESHKEY = "meshKey"; // string mesh key in resource handle
		/// <summary>
		/// This has the same string as SCENE_ENTITY_GEOMETRY_PARAMETER_MATERIAL_DOUBLE_SIDE, so
		/// wherever keys are compared by value the two names refer to one parameter. Changing one
		/// value alone splits them into two keys.
		/// </summary>
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_DOUBLESIDED = "Doublesided"; // boolean
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_HEIGHTMAP_FACTOR = "BumpFactor";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_DISPLACEMENTMAP_FACTOR = "DisplacementFactor";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_BUMPMAP = "BumpMap";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_NORMALMAP = "NormalMap";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_DISPLACEMENTMAP = "DisplacementMap";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_REFLECTION_MAP = "ReflectionMap";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_GLOSSINESS_MAP = "GlossinessMap";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_SPECULAR = "Specular";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_ISREFLECTIONPROBESOURCE = "IsReflProbSource";
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_PARALLAX_FACTOR = "ParallaxFactor"; 
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_REFLECTION_IS_METAL = "refl_is_metal";
		/// <summary>
		/// The value refers to another geometry entity that supplies material values.
		/// </summary>
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_TEMPLATE = "Template"; // Reference to geometry entity from what material is source
		/// <summary>
		/// Per the existing note, values that a file loader would otherwise apply are kept when
		/// this parameter is present.
		/// </summary>
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_VARIATION = "Variation"; // Geometry entity parameter loader from file wont override this entity parameter
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_WIREFRAME = "Wireframe";  // Gemetry entity render mode. false - fill, true = wireframe.
		/// <summary>
		/// This shares the value "Doublesided" with SCENE_ENTITY_GEOMETRY_PARAMETER_DOUBLESIDED, so
		/// both names read and write the same entry.
		/// </summary>
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_MATERIAL_DOUBLE_SIDE = "Doublesided"; 
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_MATERIAL_DESCRIPTION = "Description"; 
		public const string SCENE_ENTITY_GEOMETRY_PARAMETER_FRESNEL = "brdf_fresnel";
		#endregion


		#region Light
		public const string SCENE_ENTITY_TYPE_LIGHT = "SE_LIGHT";
		/// <summary>
		/// The value is expected to be one of the SCENE_ENTITY_LIGHT_TYPE_* strings that follow.
		/// </summary>
		public const string SCENE_ENTITY_LIGHT_TYPE = "LS_TYPE";
		public const string SCENE_ENTITY_LIGHT_TYPE_POINT = "LS_P"; // different values of LS_TYPE parameters
		public const string SCENE_ENTITY_LIGHT_TYPE_POINT_RECESSED = "LS_PR";
		public const string SCENE_ENTITY_LIGHT_TYPE_SPOT = "LS_S";
		public const string SCENE_ENTITY_LIGHT_TYPE_SPOT_OMNI_DIRECTIONAL = "LS_S_OD"; // omni directional spot (on some orbite it transacts to a point) 
		public const string SCENE_ENTITY_LIGHT_TYPE_DIRECTIONAL = "LS_D";

		/// <summary>
		/// The value "Color" is also used by SCENE_ENTITY_GUI_COLOREDMESH_COLOR and
		/// SCENE_ENTITY_GUI_RECTANGLE2D_COLOR. The three are told apart only by the entity type
		/// they are stored on.
		/// </summary>
		public const string SCENE_ENTITY_LIGHT_COLOR = "Color"; // Color of light source (value 3)
		public const string SCENE_ENTITY_LIGHT_POSITION = "Position"; // Position of light source (vector value 3)
		public const string SCENE_ENTITY_LIGHT_DIRECTION = "Direction"; // Direction of light source (vector 3)
		public const string SCENE_ENTITY_LIGHT_ISSHADOWSOURCE = "IsShadowSource"; // boolean value
		public const string SCENE_ENTITY_LIGHT_IS_GI_SOURCE = "IsGISource"; // boolean value
		/// <summary>
		/// 0.0f gives a hard shadow and 1.0f the softest.
		/// </summary>
		public const string SCENE_ENTITY_LIGHT_SHADOWSOFTNESS = "ShadowSoftness"; // float value in range from 0.0f to 1.0f. 
																						// 0.0f - hard shadow, 1.0f - most softest shadow.		
		public const string SCENE_ENTITY_LIGHT_EMISSION_LUMEN = "Lumen"; // float value, physical emission source. Usually from 0.0f to 1.0f. 

		// All physical based values. Raw implementation of physical values may be significallyincorrect due method usage of physical coefficients. See pbrt3 "light sources"

		// Values for use in  Unreal Engine 4 (UE4) PBR model (http://docs.unrealengine.com/en-US/Engine/Rendering/LightingAndShadows/LightTypes)
		public const string SCENE_ENTITY_UE4_LIGHT_FALLOFF_EXPONENT = "FalloffExponent";
		public const string SCENE_ENTITY_UE4_LIGHT_SOURCE_RADIUS = "SourceRadius";
		public const string SCENE_ENTITY_UE4_LIGHT_SOURCE_LENGTH =	"SourceLength";
		public const string SCENE_ENTITY_UE4_LIGHT_MIN_ROUGHNESS = "MinRoughness";
		public const string SCENE_ENTITY_UE4_LIGHT_DISTANCE_FADE_MAD = "DistanceFadeMAD";
		public const string SCENE_ENTITY_UE4_LIGHT_INVERSE_SQUARED_FALLOFF = "InverseSquaredFalloff";

		/// <summary>
		/// This is the distance beyond which the light is treated as having no effect.
		/// </summary>
		public const string SCENE_ENTITY_LIGHT_ATTENUATION_RADIUS = "Radius"; // float value for max light source affects on  a scene. All values not effective far this value will be culled by 
		/// <summary>
		/// The inner and outer cone angles apply only to spot-type lights. Per their comments, the
		/// inner angle is the tighter beam and the outer one the wider.
		/// </summary>
		public const string SCENE_ENTITY_LIGHT_SPOT_INNERCONEANGLE = "InnerConeAngle"; // float value. use it for light source if it is spot type. it is father scatter of light beam.
		public const string SCENE_ENTITY_LIGHT_SPOT_OUTERCONEANGLE = "OuterConeAngle"; // float value. use it for light source if it is spot type. it is Wider scatter of light beam.
		public const string SCENE_ENTITY_LIGHT_IES_MAP = "IesMap"; // optional spot light source. containts Ies map file (sitributiuion light source modification)
		/// <summary>
		/// This is the number of angle and candela pairs stored under
		/// SCENE_ENTITY_LIGHT_IES_MAP_ANGLE_CANDELAS_ITEM. Item 0 of each pair is the angle and
		/// item 1 is the candela.
		/// </summary>
		public const string SCENE_ENTITY_LIGHT_IES_MAP_VERTICAL_ANGLES_COUNT = "VerticalAnglesCount"; // integers. Value indicates how many Angle/Candela we have in ies file
		public const string SCENE_ENTITY_LIGHT_IES_MAP_ANGLE_CANDELAS_ITEM = "AngleCandelasItem"; // item #0 is angle value, item #1 is Candela value pair, ies file based
		public const string SCENE_ENTITY_LIGHT_IES_MAP_CANDELA_MULTIPLIER = "CandelaMultiplier";

		// Uses in static rendering mode. When camera placed inside a box, 
		// this values helps visualize influence of light inside a box. 
		// Perfomance and glass tree rendering mode.
		public const string SCENE_ENTITY_LIGHT_INSIDE_LIGHT_COLOR_MULTIPLIER = "InsideLightColorMultiplier";
		public const string SCENE_ENTITY_LIGHT_SUN_COLOR_MULTIPLIER = "SunColorMultiplier";

		public const string SCENE_ENTITY_LIGHT_IS_RECESSED_SOURCE = "IsRecessedLight";

		#endregion

		#region Environment

		public const string SCENE_ENTITY_TYPE_ENVIRONMENT = "SE_ENVIRONMENT";

		/// <summary>
		/// The value is expected to be one of the five SCENE_ENTITY_ENVIRONMENT_PARAMETER_* type
		/// tags that follow.
		/// </summary>
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_TYPE = "EN_TYPE";

		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_SOLID = "EN_SOLID";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_WORLDBOX = "EN_WORLDBOX";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_WORLDSPHERE = "EN_WORLDSPHERE";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_PHYSICALSKY = "EN_PHYSICALSKY";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_PARTIALENVIRONMENT = "EN_PARTIALENVIRONMENT";

		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_GROUNDCOLOR = "GroundColor"; //Color
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_HAZE = "Haze"; // float value between 0.0f (not haze) to 1.0f (most haze)
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_HORIZONBLUR = "HorizonBlur";// float value between 0.0f (not blur) to 1.0f (most blur)
		/// <summary>
		/// 0.0f places the horizon at mid-screen and 1.0f at the top of the screen.
		/// </summary>
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_HORIZONHEIGHT = "HorizonHeight";// float value between 0.0f  (horizon middle 
																								// screen position) to 1.0f (most screen height)
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_MULTIPLIER = "Multiplier"; // float value. General brightness of environment. By deafult, value is 1.0f
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_NIGHTCOLOR = "NightColor"; // Color
		/// <summary>
		/// This is signed, so -1.0f shifts toward red, 1.0f toward blue, and 0.0f gives no shift.
		/// </summary>
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_REDBLUESHIFT = "RedBlueShift"; // float value between -1.0f (shift in red color) to 1.0f (blue shift)
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_RGBUNITCONVERSION = "RgbUnitConversion";
		/// <summary>
		/// The value "Saturation" is also used by
		/// SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_DESATURATION. An entity that
		/// carried both would hold one value for both meanings.
		/// </summary>
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_SATURATION = "Saturation"; // float value between 0.0f (nonsaturated) to 1.0f (most saturated by color)
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_SUNDIRECTION = "SunDirection"; // Vector3
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_SUNDISKINTENSITY = "SunDiskIntensity"; // float value
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_SUNDISKSCALE = "SunDiskScale"; // float value
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_SUNGLOWINTENSITY = "SunGlowIntensity";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_TEXTURE = "Texture";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_MESH = "Mesh";
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_MESH_BS = "MBS"; // Mesh bounding sphere
		public const string SCENE_ENTITY_ENVIRONMENT_PARAMETER_YAW = "Yaw";

        public const string SCENE_PARAMETER_ENVIRONMENT_HIGHLIGHT_IN_REFLECTION_MULTIPLIER = "HLinR";


        #endregion

        #region Effects

        #region CubeReflectionMap



        public const string SCENE_ENTITY_TYPE_CUBEREFLECTIONMAP = "SE_CM";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_POSITION = "CM_POS";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_IS_GLOBAL = "CM_IsGl";
        /// <summary>
        /// The value is expected to be SCENE_ENTITY_CUBEREFLECTIONMAP_QUALITY_LOW or _HIGH.
        /// </summary>
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_QUALITY = "CM_Q";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_QUALITY_LOW = "CM_LQ";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_QUALITY_HIGH = "CM_HQ";
        /// <summary>
        /// The only proxy type defined is AABB, which is bounded by the _PROXY_AABB_MIN and _MAX
        /// keys.
        /// </summary>
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_PROXY_TYPE = "CM_PT";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_PROXY_TYPE_AABB = "CM_PT_AABB";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_PROXY_AABB_MIN = "CM_AABB_MIN";
        public const string SCENE_ENTITY_CUBEREFLECTIONMAP_PROXY_AABB_MAX = "CM_AABB_MAX";
		public const string SCENE_ENTITY_CUBEREFLECTIONMAP_LINKEDOBJECTID = "CM_LOID";

		#endregion

		#endregion

		#region Postprocess

		#region HBAO settings
		public const string SCENE_ENTITY_TYPE_HBAO = "SE_HBAO";
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_RADIUS = "hbao_radius"; // float
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_STEPSIZE = "hbao_stepSize"; // float
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_ANGLEBIAS = "hbao_angleBias"; // float
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_STRENGTH = "hbao_strength"; // float
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_POWEREXPONENT = "hbao_powerExponent"; // float

        /// <summary>
        /// The value is expected to be one of the two
        /// SCENE_ENTITY_HBAO_PARAMETER_HBAO_RESOLUTIONMODE_* strings.
        /// </summary>
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_RESOLUTIONMODE = "hbao_resolutionMode";
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_RESOLUTIONMODE_HALF_RES_AO = "hbao_rm_hrAO";
        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_RESOLUTIONMODE_FULL_RES_AO = "hbao_rm_frAO";

        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_BLURRADIUS = "hbao_blurRadius"; // float

        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_BLURSHARPNESS = "hbao_blurSharpness"; // float

        public const string SCENE_ENTITY_HBAO_PARAMETER_HBAO_USEBLENDING = "hbao_useBlending"; // boolean
		#endregion


		#region VXGI Settings
		/// <summary>
		/// Entity id tag
		/// </summary>
		public const string SCENE_ENTITY_TYPE_VXGI = "SE_VXGI";

		/// <summary> For debugging only - rather way to visualize particular VXGI working stuff 
		/// !! Atention !! While debug is enabled  
		/// BakeScene() method will not produce clean image at all cost
		/// Some post effects pipeline means may be broken
		/// </summary>
		public const string SCENE_ENTITY_VXGI_DEBUGMODE = "VXGIDebugMode";
		/// <summary>
		/// These are the accepted values of SCENE_ENTITY_VXGI_DEBUGMODE. NODEBUGRENDERING is the
		/// value that turns debug rendering off.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_DEBUGMODE_NODEBUGRENDERING = "VXGIDM_NODEBUGRENDERING";
		public const string SCENE_ENTITY_VXGI_DEBUGMODE_ALLOCATION_MAP = "VXGIDM_ALLOCATION_MAP";
		public const string SCENE_ENTITY_VXGI_DEBUGMODE_OPACITY_TEXTURE = "VXGIDM_OPACITY_TEXTURE";
		public const string SCENE_ENTITY_VXGI_DEBUGMODE_EMITTANCE_TEXTURE = "VXGIDM_EMITTANCE_TEXTURE";
		public const string SCENE_ENTITY_VXGI_DEBUGMODE_IRRADIANCE_TEXTURE = "VXGIDM_IRRADIANCE_TEXTURE";
		public const string SCENE_ENTITY_VXGI_DEBUGMODE_VOXELIZATIONOUTPUT = "VXGIDM_VOXELIZATIONOUTPUT";

		/// <summary> For debugging only - rather way to visualize particular VXGI working stuff 
		/// !! Atention !! While debug is enabled  
		/// BakeScene() method will not produce clean image at all cost
		/// Some post effects pipeline means may be broken
		/// </summary>
		public const string SCENE_ENTITY_VXGI_DEBUGLEVEL = "VXGIDebugLevel";

		/// <summary>While voxelization of scene
		/// Set true for voxelize scene in such state when all enabled features are suppressed
		/// because they are unable process virtual boxes
		/// For debugging purposes only - do not use in production
		/// Setting true may cause troubles with voxelizaion process
		/// </summary>
		public const string SCENE_ENTITY_VXGI_VIXELIZEDEBUGSCENE = "VXGIVoxelizeDebugScene";

		/// <summary>
		/// #Load application options#
		/// Specifies an amount of additional cascades allocated on top of scene bound.
		/// Set to math.Abs(min(sceneMinEdge)) for right work of VXGI.
		/// Needed for reflection tracing.      
		/// </summary>
		public const string SCENE_ENTITY_VXGI_CLIPMAPRANGE = "VXGIClipmapRange";

		/// <summary>
		/// #Load application options#
		/// Number of traced directions used in tracing of diffuse irradiance at any point.
		/// Corresponds to 2, 3, 4 or 6 cone dirs. By default = 3.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_MAXSAMPLES = "VXGIMaxSamples";

		/// <summary>
		/// #Load application options#
		/// Optional cascaded "stack" methods
		/// By default = 2.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_STACKLEVELS = "VXGIStackLevels";

		/// <summary>
		/// #Diagnostic purposes#
		/// Distance in world units at which the primaryTex is defocused to some extent.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_REFLECTIONDOFDISTANCE = "VXGIReflDOFDist";


		/// <summary>
		/// The diffuse tracing keys below are named with the "VXGIDiffuseTracing" prefix and the
		/// specular ones with "VXGISpecularTracing". Keep the prefixes distinct so the two groups
		/// do not share a key.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGISENABLED = "VXGIDiffuseTracingIsEnabled";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGINDIRECTLIGHTINGINTENSITY = "VXGIDiffuseTracingIndirectLightingIntensity";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGMAXSAMPLECOUNT = "VXGIDiffuseTracingMaxSampleCount";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGTRACINGSTEP = "VXGIDiffuseTracingTracingStep";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGINITIALOFFSETDISTANCEFACTOR = "VXGIDiffuseTracingInitialOffsetDistanceFactor";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGINITIALOFFSETBIAS = "VXGIDiffuseTracingInitialOffsetBias";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGENVIRONMENTMAPTINT = "VXGIDiffuseTracingEnvironmentMapTint";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGMULTIBOUNCEIRRADIANCESCALE = "VXGIDiffuseTracingMultiBounceIrradianceScale";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGNUMBEROFCONES = "VXGIDiffuseTracingNumberOfCones";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGAUTOCONEANGLE = "VXGIDiffuseTracingAutoConeAngle";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGTRACINGSPARSITY = "VXGIDiffuseTracingTracingSparsity";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGCONEANGLE = "VXGIDiffuseTracingConeAngle";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGCONEROTATION = "VXGIDiffuseTracingConeRotation";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGREFINESPARCETRACING = "VXGIDiffuseTracingRefineSparceTracing";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGFLIPOPACITYDIRECTIONS = "VXGIDiffuseTracingFlipOpacityDirections";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGRANDOMCONEOFFSETS = "VXGIDiffuseTracingRandomConeOffsets";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGOPACITYCORRECTIONFACTOR = "VXGIDiffuseTracingOpacityCorrectionFactor";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGCONEOFFSETALONGNORMAL = "VXGIDiffuseTracingConeOffsetAlongNormal";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGCONEGROUPINGAROUNDNORMAL = "VXGIDiffuseTracingConeGroupingAroundNormal";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGUSETEMPORALFILTERING = "VXGIDiffuseTracingUseTemporalFiltering";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGTEMPORALFILTERPREVIOUSFRAMEWEIGHT = "VXGIDiffuseTracingTemporalFilterPreviousFrameWeight";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGTEMPORALFILTERMAXSURFACEDISTANCE = "VXGIDiffuseTracingTemporalFilterMaxSurfaceDistance";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGTEMPORALFILTERNORMALDIFFERENCEEXPONENT = "VXGIDiffuseTracingTemporalFilterNormalDifferenceExponent";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGAMBIENTRANGE = "VXGIDiffuseTracingAmbientRange";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGAMBIENTSCALE = "VXGIDiffuseTracingAmbientScale";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGAMBIENTBIAS = "VXGIDiffuseTracingAmbientBias";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGAMBIENTPOWER = "VXGIDiffuseTracingAmbientPower";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGAMBIENTDISTANCEDARKENING = "VXGIDiffuseTracingAmbientDistanceDarkening";

		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGENABLEREPROJECTIONFROMSAMEFRAME = "VXGIDiffuseTracingEnableReprojectionFromSameFrame";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGENABLESPARSETRACINGREFINEMENT = "VXGIDiffuseTracingEnableSparseTracingRefinement";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGINTERPOLATIONWEIGHTTHRESHOLD = "VXGIDiffuseTracingInterpolationWeightThreshold";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGINBACKGROUNDCOLOR = "VXGIDiffuseTracingBackgroundColor";
		/// <summary>
		/// The value contains "Initil", so lookups must use this constant and not a retyped string.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGALTINITIALOFFSETBIAS = "VXGIDiffuseTracingAltInitilOffsetBias";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGALTINITIALOFFSETDISTANCEFACTOR = "VXGIDiffuseTracingAltInitialOffsetDistanceFactor";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGALTNORMALOFFSETFACTOR = "VXGIDiffuseTracingAltNormalOffsetFactor";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGALTTRACINGSTEP = "VXGIDiffuseTracingAltTracingStep";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGENABLESSAO = "VXGIDiffuseTracingEnableSSAO";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGSSAOSURFACEBIAS = "VXGIDiffuseTracingSSAOsurfaceBias";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGSSAORADIUSWORLD = "VXGIDiffuseTracingSSAOradiusWorld";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGSSAOBACKGROUNDVIEWDEPTH = "VXGIDiffuseTracingSSAObackgroundViewDepth";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGSSAOSCALE = "VXGIDiffuseTracingSSAOscale";
		public const string SCENE_ENTITY_VXGI_DIFFUSETRACINGSSAOPOWEREXPONENT = "VXGIDiffuseTracingSSAOpowerExponent";

		/// <summary>
		/// These form a level 1 and level 2 pair, matching the two planar reflection levels in the
		/// scene parameters.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_PMLEVEL1REFLECTIONTHRESHOLD = "VxgiPMLevel1ReflectionThreshold";
		public const string SCENE_ENTITY_VXGI_PMLEVEL2REFLECTIONTHRESHOLD = "VxgiPMLevel2ReflectionThreshold";

		public const string SCENE_ENTITY_VXGI_USEDWITHVOXELIZATION = "Vxgi_UsedWithVoxelization";

		public const string SCENE_ENTITY_VXGI_VOXELIZATION_ENTITY_VOLUME_THRESHOLD = "Vxgi_VoxelizationEntityVolumeThreshold";


		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGISENABLED = "VXGISpecularTracingIsEnabled";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGINDIRECTLIGHTINGINTENSITY = "VXGISpecularTracingIndirectLightingIntensity";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGMAXSAMPLECOUNT = "VXGISpecularTracingMaxSampleCount";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGTRACINGSTEP = "VXGISpecularTracingTracingStep";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGINITIALOFFSETDISTANCEFACTOR = "VXGISpecularTracingInitialOffsetDistanceFactor";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGINITIALOFFSETBIAS = "VXGISpecularTracingInitialOffsetBias";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGENVIRONMENTMAPTINT = "VXGISpecularTracingEnvironmentMapTint";

		/// <summary>
		/// The value is expected to be one of the three SCENE_ENTITY_VXGI_SPECULARFILTER_FILTER_*
		/// strings.
		/// </summary>
		public const string SCENE_ENTITY_VXGI_SPECULARFILTER = "VXGISpecularFilter";
		public const string SCENE_ENTITY_VXGI_SPECULARFILTER_FILTER_NONE = "VXGISF_FILTER_NONE";
		public const string SCENE_ENTITY_VXGI_SPECULARFILTER_FILTER_TEMPORAL = "VXGISF_FILTER_TEMPORAL";
		public const string SCENE_ENTITY_VXGI_SPECULARFILTER_FILTER_SIMPLE = "VXGISF_FILTER_SIMPLE";

		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGSAMPLEPOSITIONJITTER = "VXGISpecularTracingSamplePositionJitter";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGTEMPORALREPROJECTIONWEIGHT = "VXGISpecularTracingTemporalReprojectionWeight";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGTEMPORALFILTERMAXSURFACEDISTANCE = "VXGISpecularTracingTemporalFilterMaxSurfaceDistance";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGTEMPORALFILTERNORMALDIFFERENCEEXPONENT = "VXGISpecularTracingTemporalFilterNormalDifferenceExponent";
		public const string SCENE_ENTITY_VXGI_SPECULARTRACINGENABLEREPROJECTIONFROMSAMEFRAME = "VXGISpecularTracingEnableReprojectionFromSameFrame";
		#endregion
		#endregion


		#region 2D, 3D GUI Native controls

		#region GUI common
		public const string SCENE_ENTITY_TYPE_GUI = "SE_GUI";

		/// <summary>
		/// The value is expected to be one of the SCENE_ENTITY_GUI_TYPE_* strings defined in the
		/// regions below.
		/// </summary>
		public const string SCENE_ENTITY_GUI_TYPE = "GUI_TYPE";

		// float (or int) value should able to convert to integer.It is means Z-order in 2D scene layout.
		// Z-order corrrectly works only for GUIPool.USER pool. Other cases it is ignored. 
		public const string SCENE_ENTITY_GUI_ZORDER = "ZOrder"; 
		/// <summary>
		/// When this is false, SCENE_ENTITY_GUI_ZORDER has no effect.
		/// </summary>
		public const string SCENE_ENTITY_GUI_ZENABLED = "ZEnabled"; // boolean.  if true, z order - working, false - z-ordering disable

		public const string SCENE_ENTITY_GUI_TEXT = "Text"; // string shows on a screen
		public const string SCENE_ENTITY_GUI_FOREGROUNDCOLOR = "ForegroundColor"; // color that uses as text foreground  (Color3 value)
		public const string SCENE_ENTITY_GUI_BACKGROUNDCOLOR = "BackgroundColor"; // color that uses as text background  (Color3 value)
		public const string SCENE_ENTITY_GUI_BACKGROUNDTEXTURE = "BackgroundTexture"; // texture asset key
		/// <summary>
		/// The value is expected to be one of the three SCENE_ENTITY_GUI_BLENDINGMODE_* strings.
		/// </summary>
		public const string SCENE_ENTITY_GUI_BLENDINGMODE = "BlendingMode";
		public const string SCENE_ENTITY_GUI_BLENDINGMODE_OVERLAP = "BM_Overlap";
		public const string SCENE_ENTITY_GUI_BLENDINGMODE_ALPHABLEND = "BM_AlphaBlend";
		/// <summary>
		/// The value is "BM_AlpahAdd", so comparisons must use this constant and not a retyped
		/// string.
		/// </summary>
		public const string SCENE_ENTITY_GUI_BLENDINGMODE_ALPHAADD = "BM_AlpahAdd";

		// If "true", GUI control animate like camera facing of its axis.
		// Default value is false
		// It is usefull for test our engine's capability
		public const string SCENE_ENTITY_GUI_ISCAMRAFACED = "IsCameraFaced"; // boolean
		/// <summary>
		/// Per the existing note, (0;1) allows x, (1;0) allows y, and (1;1) allows either.
		/// </summary>
		public const string SCENE_ENTITY_GUI_ROTATIONAXIS = "RotationAxis"; // Vector2 value.(0;1) - x allowed, (1;0) - y, (1;1) - either 

		/// <summary>
		/// The value contains spaces, so it must be passed exactly, spaces included, wherever the
		/// key is looked up.
		/// </summary>
		public const string SCENE_ENTITY_GUI_FONTASSETKEY = "Font Asset Key";
		public const string SCENE_ENTITY_GUI_FONTSCALE = "FontScale";
		public const string SCENE_ENTITY_GUI_LINES3DASSETKEY = "Lines 3D Asset Key";
		public const string SCENE_ENTITY_GUI_MESHASSETKEY = "Mesh Asset Key";
		public const string SCENE_ENTITY_GUI_WIDTH = "Width";
		public const string SCENE_ENTITY_GUI_HEIGHT = "Height";

		/// <summary>
		/// The value of this key is expected to be one of the SCENE_ENTITY_GUI_POOL_* strings.
		/// </summary>
		public const string SCENE_ENTITY_GUI_POOL = "Pool";

		/// <summary>
		/// Both pool values contain a space, and "Pool AA" is a prefix of "Pool Post AA". Prefix
		/// matching on them would therefore be ambiguous.
		/// </summary>
		public const string SCENE_ENTITY_GUI_POOL_AA = "Pool AA";
		public const string SCENE_ENTITY_GUI_POOL_POST_AA = "Pool Post AA";

		#endregion

		#region GUI GUI_BILLBOARD
		/// <summary>
		/// GUI Entity that operates in pipeline with camera facing
		/// which means that billboard always maneuvers with camera so a user always see only one side of this control.
		/// Use it for text tags, images contains whether text or signs
		/// </summary>
		public const string SCENE_ENTITY_GUI_TYPE_BILLBOARD = "GUI_BILLBOARD";
		public const string SCENE_ENTITY_GUI_BILLBOARD_KEEPTEXTRIGHTORDER = "KeepTextRightOrder";
		public const string SCENE_ENTITY_GUI_BILLBOARD_IS_QUAD_AUTOROTATION_ENABLED = "IsQuadAutoRotationEnabled"; // boolean
		public const string SCENE_ENTITY_IS_BILLBOARD = "IsBillboard";
		#endregion

		#region GUI GUI_LINES3D
		public const string SCENE_ENTITY_GUI_TYPE_LINES3D = "GUI_LINES3D";
		#endregion

		#region GUI GUI_COLOREDMESH
		/// <summary>
		/// For managing color value for particular alpha grey textures.
		/// This gui type uses for dayli/nightly lightning managment.
		/// </summary>
		public const string SCENE_ENTITY_GUI_TYPE_COLOREDMESH = "GUI_COLOREDMESH";
		public const string SCENE_ENTITY_GUI_COLOREDMESH_IMAGEKEY = "ImageKey";
		/// <summary>
		/// This has the same string as SCENE_ENTITY_LIGHT_COLOR and
		/// SCENE_ENTITY_GUI_RECTANGLE2D_COLOR. It is kept distinct only by the entity's type tag.
		/// </summary>
		public const string SCENE_ENTITY_GUI_COLOREDMESH_COLOR = "Color";
		public const string SCENE_ENTITY_GUI_IS_UNBOUND_PROJECTIONMODE = "IsUnboundProjectionMode";
		public const string SCENE_ENTITY_GUI_IS_ANISOTROPE_TEXTURE_FILTERING = "IsAnisotropeTextureFiltering";
		/// <summary>
		/// This holds the count of indexed entries that are built from the two format keys below.
		/// </summary>
		public const string SCENE_ENTITY_GUI_COLOREDMESH_NUMBERUNUCCLUDEDENMESHES = "UOCCMHS number";
		/// <summary>
		/// This is a composite format string. The mesh index replaces {0}; for example,
		/// string.Format with 2 gives "UOCCMHS #2 name". Indices are meant to run below the count
		/// stored under SCENE_ENTITY_GUI_COLOREDMESH_NUMBERUNUCCLUDEDENMESHES.
		/// </summary>
		public const string SCENE_ENTITY_GUI_COLOREDMESH_UNUCCLUDEDMESHNAMEFORMAT = "UOCCMHS #{0} name";
		/// <summary>
		/// This uses the same {0} index pattern as the name format. The name and transform of one
		/// mesh share an index; with 0, the key is "UOCCMHS #0 transfrom".
		/// </summary>
		public const string SCENE_ENTITY_GUI_COLOREDMESH_UNUCCLUDEDMESHTRANSFORMFORMAT = "UOCCMHS #{0} transfrom";
		#endregion

		#region GUI GUI_RECTANGLE2D
		public const string SCENE_ENTITY_GUI_TYPE_RECTANGLE2D = "GUI_RECTANGLE2D";
		public const string SCENE_ENTITY_GUI_RECTANGLE2D_X = "X"; // integer value
		public const string SCENE_ENTITY_GUI_RECTANGLE2D_Y = "Y"; // integer value
		/// <summary>
		/// This shares the value "Color" with the light and coloured-mesh colour keys.
		/// </summary>
		public const string SCENE_ENTITY_GUI_RECTANGLE2D_COLOR = "Color"; // Color3 value
		#endregion

		#region GUI GUI_CONSOLE
		public const string SCENE_ENTITY_GUI_TYPE_CONSOLE = "GUI_CONSOLE";
		#endregion

		#region GUI GUI_DIAGNOSTICS_BUFFER
		public const string SCENE_ENTITY_GUI_TYPE_DIAGNOSTICS_BUFFER = "GUI_DIAGNOSTICS_BUFFER";
		#endregion

		#region GUI GUI_TEXTBOX
		public const string SCENE_ENTITY_GUI_TYPE_TEXTBOX = "GUI_TEXTBOX";
		/// <summary>
		/// This differs from SCENE_ENTITY_GUI_TEXT ("Text") only by case, so the two keys match
		/// only under case-sensitive comparison.
		/// </summary>
		public const string SCENE_ENTITY_GUI_TEXTBOX_TEXT = "text";
		public const string SCENE_ENTITY_GUI_TEXTBOX_FONTRESOURCEKEY = "fontkey";
		public const string SCENE_ENTITY_GUI_TEXTBOX_TEXTMARGIN = "margin";
		/// <summary>
		/// The lower-case "x" and "y" differ from the rectangle's "X" and "Y" only by case.
		/// </summary>
		public const string SCENE_ENTITY_GUI_TEXTBOX_X = "x";
		public const string SCENE_ENTITY_GUI_TEXTBOX_Y = "y";
		/// <summary>
		/// The lower-case "width" and "height" differ from SCENE_ENTITY_GUI_WIDTH and
		/// SCENE_ENTITY_GUI_HEIGHT only by case.
		/// </summary>
		public const string SCENE_ENTITY_GUI_TEXTBOX_WIDTH = "width";
		public const string SCENE_ENTITY_GUI_TEXTBOX_HEIGHT = "height";
		public const string SCENE_ENTITY_GUI_TEXTBOX_FOREGROUNDCOLOR = "fgColor";
		public const string SCENE_ENTITY_GUI_TEXTBOX_BACKGROUNDCOLOR = "bgColor";
		#endregion

		#region GUI GUI_VISUALIZE_REFLECTION_PROBES
		/// <summary>
		///  Visualize all of reflection probes in a scene.
		///  Looks like BRDF sphere render, but uses a texture for render sphere
		///  Only for diagnostics and demonstration purposes (to make sure that reflection map renders right return to user over gui)
		/// </summary>
		public const string SCENE_ENTITY_GUI_TYPE_VISUALIZE_REFLECTION_PROBES = "GUI_VISUALIZE_REFLECTION_PROBES";
		#endregion

		#endregion

		#region Postprocess effects
		public const string SCENE_ENTITY_TYPE_POSTPROCESS = "SE_POSTPROCESS";

		/// <summary>
		/// For entities tagged SE_POSTPROCESS, this selects the kind of effect, for example
		/// SCENE_ENTITY_POSTPROCESS_TYPE_RENDERINGSTYLE.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TYPE = "PP_TYPE";

		#region Rendering Style

		public const string SCENE_ENTITY_POSTPROCESS_TYPE_RENDERINGSTYLE = "PP_RENDERINGSTYLE"; // rendering style container tag
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_NAME = "RS_NAME"; // can uses for identification rendering style effect (generally, sketches properties bags)
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_MODE_NAME = "RSMODE_NAME"; // can uses for identification rendering style mode (generally, simple properties by keys bag)
																						
		// When uses name in SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_NAME  parameter is HAND_DRAW effect.
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING = "RS_HANDDRAWING"; 
		/// <summary>
		/// "Sketch" and "Drawing" are mode values stored under
		/// SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_MODE_NAME when the style name is RS_HANDDRAWING.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_MODE_SKETCH = "Sketch";
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_MODE_DRAWING = "Drawing";
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_EDGE_WIDTH = "EdgeWidth"; // float value 
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_EDGE_INTENSITY = "EdgeIntensity"; // float value 
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_BRIGHT_AMOUNT = "BrightAmount"; // float value 
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_EDGE_SHARPNESS = "EdgeSharpness"; // float value 
		/// <summary>
		/// The range runs from 0.0f to 3.0f, unlike the 0.0f to 1.0f range of OverallDistortion
		/// below.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_PRE_HAND_DRAW = "PreHandDraw"; // float value in range from 0.0f (linear deviation) to 3.0 ( more and moor jaggies)
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_OVERALL_DISTORTION = "OverallDistortion"; // float value in range from 0.0f (no deviation) to 1.0f (whole jaggy) 

		// Sometimes uses name in SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_NAME parameter is IMAGE_FILTER effect (for not restrict this mode to sketch and drawin
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS = "RS_IMAGEFILTERS"; // same as a SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_HANDDRAWING_MODE_DRAWING, but it prevent additional hand drawing effects pipeline. (Edge outling, color brightened, etc)

		// In case of IMAGEFILTERS
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_MODE_GRAYSCALE = "Grayscale";
		/// <summary>
		/// "Grayscale" and "Sepia" are mode values for the RS_IMAGEFILTERS style. Desaturation
		/// applies only to Grayscale and toning only to Sepia.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_MODE_SEPIA = "Sepia";


		/// <summary>
		/// This key's value is "Saturation", the same string as the environment saturation key,
		/// even though the name says desaturation.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_DESATURATION = "Saturation"; // desaturation only for GRAYSCALE
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_TONING = "Tone"; // toning value for handdrawing and filter only for sepia

		// Paper and stain tones are shades that applies when used HandDrawing / Drawing or Image filters.
		// These settings applies only in context nondefault colors (when text font uses black or any bright color
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_PAPER_TONE= "PaperTone"; 
		/// <summary>
		/// Paper and stain tones apply to HandDrawing, Drawing and the image filters alike.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_RENDERINGSTYLE_IMAGEFILTERS_STAIN_TONE= "StainTone";             


		#endregion Rendering Style

		#region NATIVE TAA

		/// <summary>
		/// Anti aliezed with Temporal Anti Aliezing method(a.k.a TAA)
		/// based on INTEL TAA paper.
		/// http://software.intel.com/sites/default/files/managed/2b/5e/TemporalAA.pdf
		/// </summary>
		public const string SCENE_ENTITY_TYPE_TAA = "SE_TAA"; // TAA entity id tag

		/// <summary>
		/// 1.0f is the default, 0.0f is the least blurred and 2.5f the most.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_TEXTURESIZE = "TAA_TextureSize"; // float value (0.0f - nonblurriest image, 2.5f - most blurriest image). 1.0f - default value.

		/// <summary>
		/// reconstruction filter
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE = "TAA_FilterType";
		/// <summary>
		/// These are the accepted values of SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_BOX = "TAA_FT_BOX";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_TRIANGLE = "TAA_FT_TRIANGLE";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_GAUSSIAN = "TAA_FT_GAUSSIAN";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_BLACKMANHARRIS = "TAA_FT_BLACKMANHARRIS";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_SMOOTHSTEP = "TAA_FT_SMOOTHSTEP";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_BSPLINE = "TAA_FT_BSPLINE";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_CATMULLROM = "TAA_FT_CATMULLROM";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_MITCHELL = "TAA_FT_MITCHELL";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_GENERALIZEDCUBIC = "TAA_FT_GENERALIZEDCUBIC";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_TYPE_SINC = "TAA_FT_SINC";

		/// <summary>
		/// TAA_FilterSize - related parameter with TAA_FilterType
		/// To choose TAA type pattern. One of "SIZE_3x3", "SIZE_5x5" value. May be changed and set on FXAA processor runtime.
		/// According to INTEL TAA paper, 3x3 ->  0xA, 5x5 -> 0x5.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_FILTER_SIZE = "TAA_FilterSize";

		/// <summary>
		/// The sigma applies to the Gaussian filter type, and Cubic_B and Cubic_C to the cubic
		/// filter types.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_GAUSSIAN_SIGMA = "TAA_GaussianSigma";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_CUBIC_B = "TAA_Cubic_B";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_CUBIC_C = "TAA_Cubic_C";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_INVERSELUMINANCEFILTERING = "TAA_InverseLuminanceFiltering";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_USEEXPLOSUREFILTERING = "TAA_UseExplosureFiltering";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_EXPLOSURE_SCALE = "TAA_ExplosureScale";
		/// <summary>
		///  See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_MANUAL_EXPLOSURE = "TAA_ManualExplosure";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_EXPOSUREFILTEROFFSET = "TAA_ExposureFilterOffset";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_BLEND_FACTOR = "TAA_blend_factor";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_USE_TEMPORAL_COLOR_WEIGHTING = "TAA_UseTemporalColorWeighting";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_NEIGHBORHOOD_CLAMP_MODE = "TAA_NeighborhoodClampMode";

		/// <summary>
		/// These are the accepted values of SCENE_ENTITY_POSTPROCESS_TAA_NEIGHBORHOOD_CLAMP_MODE.
		/// The variance clip gamma below relates to VARIANCE_CLIP.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_NEIGHBORHOOD_CLAMP_MODE_DISABLED = "TAA_NCM_DISABLED";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_NEIGHBORHOOD_CLAMP_MODE_RGB_CLAMP = "TAA_NCM_RGB_CLAMP";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_NEIGHBORHOOD_CLAMP_MODE_RGB_CLIP = "TAA_NCM_RGB_CLIP";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_NEIGHBORHOOD_CLAMP_MODE_VARIANCE_CLIP = "TAA_NCM_VARIANCE_CLIP";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_VARIANCE_CLIP_GAMMA = "TAA_VarianceClipGamma";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE = "TAA_JitterMode";

		/// <summary>
		/// These are the accepted values of SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE, running from
		/// no jitter up to a 16-sample Hammersley pattern.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE_NONE = "TAA_JM_None";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE_UNIFORM2X = "TAA_JM_U2x";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE_HAMMERSLEY4X = "TAA_JM_H4x";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE_HAMMERSLEY8X = "TAA_JM_H8x";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_MODE_HAMMERSLEY16X = "TAA_JM_H16x";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_JITTER_SCALE = "TAA_JitterScale";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_LOW_FREQ_WEIGHT = "TAA_LowFreqWeight";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_HI_FREQ_WEIGHT = "TAA_HiFreqWeight";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_DILATION_MODE = "TAA_DilationMode";

		/// <summary>
		/// These are the accepted values of SCENE_ENTITY_POSTPROCESS_TAA_DILATION_MODE.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_DILATION_MODE_CENTERAVERATE = "TAA_DM_CA";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_DILATION_MODE_DILATENEARESTDEPTH = "TAA_DM_DND";
		public const string SCENE_ENTITY_POSTPROCESS_TAA_DILATION_MODE_DILATEGREATESTVELOCITY = "TAA_DM_DGV";

		/// <summary>
		/// See INTEL paper.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_SAMPLERADIUS = "TAA_SampleRadius";

		/// <summary>
		/// Unlike the other TAA keys, this value has no "TAA_" prefix.
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_TAA_ADAPTIVECLAMPMODEENABLED = "AdaptiveClampModeEnabled";

		/// <summary>
		/// Velocity is the velocity based image shader toggle.
		/// This is a debug parameter not intended to be part of the final 
		/// product.It allows you to artificially put weights on the values
		/// to better understand the process of producing the velocity based
		/// image.Use boolean true/false for value
		/// </summary>
		public const string SCENE_ENTITY_VELOCITY_ENABLED = "Velocity_enabled";

		#endregion

		#region NATIVE FXAA

		/// <summary>
		/// Anti aliezed with Fast Approximate Anti Aliezing method (a.k.a FXAA)
		/// FXAA entity id tag
		/// Allows to customize pipeline
		/// </summary>
		public const string SCENE_ENTITY_TYPE_FXAA = "SE_FXAA";

		/// <summary>
		/// One of PRESET_10, PRESET_15, PRESET_20, PRESET_25, PRESET_29, PRESET_39 tokens. On default PRESET_10
		/// </summary>
		public const string SCENE_ENTITY_POSTPROCESS_FXAA_PRESET = "FXAA_PRESET";

		#endregion

		#region NATIVE GUI FXAA

		/// <summary>
		/// Anti aliezed 2D GUI model entity
		/// GUI FXAA entity id tag
		/// Allows to customize pipeline
		/// Resetable setup. May be changed and set on FXAA processor runtime.
		/// </summary>
		public const string SCENE_ENTITY_TYPE_GUI_FXAA = "SE_GUI_FXAA";

		#endregion

		#endregion
	}
}
