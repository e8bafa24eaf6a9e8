/*
 * Groups every global-illumination tuning value (ambient curve, Hbao, and Vxgi tracing for diffuse
 * and specular light) into one flat value type, and supplies five ready presets as static fields.
 * ExporterSettings holds one of these in its GlobalIllumination property, and both of its own
 * presets pick Low. The struct carries no logic, so changing a preset only changes the data handed
 * to whatever reads it. Because it is a struct, every read of a preset or of that property yields
 * a copy, and edits reach the exporter only when the edited copy is assigned back.
 */
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor
{
	/// <summary>
	/// A mutable struct of public fields with no constructor of its own, so new
	/// GlobalIlluminationSettings() leaves every member at zero, false, null or the enum's zero
	/// value, and each preset below only overrides what it lists. Editing a field through
	/// ExporterSettings.GlobalIllumination directly does not compile, because the getter returns a
	/// copy. Read it into a local, change the field, then assign it back; the assignment also
	/// raises SettingsChanged when FireSettingsChangedOnChange is true.
	/// </summary>
	public struct GlobalIlluminationSettings
	{
		/// <summary>
		/// Set to 3 here and to 1 in the next field in every preset, Limited included, so the two
		/// ambient values never differ between quality levels.
		/// </summary>
		public float GlobalAmbientCurvePower;
		public float GlobalAmbientMaxValue;

		/// <summary>
		/// Hbao is off in every preset. The Hbao values that Low and above still fill in (radius 1,
		/// step 4, angle bias 10, blur radius 16, sharpness 8) are identical across them, so
		/// turning this flag on gives the same Hbao tuning whichever of those presets it starts
		/// from.
		/// </summary>
		public bool HbaoIsEnabled;
		public float HbaoRadius;
		public int HbaoStepSize;
		public float HbaoAngleBias;
		public float HbaoStrength;
		public float HbaoPowerExponent;
		/// <summary>
		/// FULL_RES_AO in every preset that sets it; Limited leaves it at the enum's zero value.
		/// </summary>
		public HbaoResolutionModes HbaoResolutionMode;
		public int HbaoBlurRadius;
		public float HbaoBlurSharpness;
		public bool HbaoUseBlending;

		/// <summary>
		/// True in Low, Medium, High and Ultra, and false only in Limited, the one preset where
		/// both this and HbaoIsEnabled are off.
		/// </summary>
		public bool VxgiIsEnabled;

		public DebugMode VxgiDebugMode; // the debug mode for the shader
		/// <summary>
		/// Each preset that sets the debug values uses NoDebugRendering, level 0 and no debug-scene
		/// voxelization.
		/// </summary>
		public int VxgiDebugLevel;
		public bool VxgiVoxelizeDebugScene;

		/// <summary>
		/// Left at 0 in every preset.
		/// </summary>
		public float VxgiClipmapRange;
		/// <summary>
		/// One of the values that scale with quality: 32 in Low, 64 in Medium, and 128 in both High
		/// and Ultra.
		/// </summary>
		public int VxgiMaxSamples;
		/// <summary>
		/// Climbs 3, 4, 5, 5 from Low to Ultra alongside VxgiMaxSamples, so High and Ultra share
		/// the same sample and stack settings.
		/// </summary>
		public int VxgiStackLevels; // how many levels of clipmap detail should be kept
		public float VxgiReflectionDOFDistance;
		public bool VxgiInCubemaps; // if vxgi will take into account shadows and lighting when rendering in the environment map
		/// <summary>
		/// None in Low and PM1 in Medium, High and Ultra; Limited leaves the enum's zero value.
		/// </summary>
		public GIplaneMirrorLevel VxgiPMlevel;
		/// <summary>
		/// Paired with VxgiPMlevel. Low sets both thresholds to 1.0, Medium and High set both to
		/// 0.5, and Ultra lowers only the level-one value to 0.25 while keeping level two at 0.5.
		/// </summary>
		public float VxgiPMLevel1ReflectionThreshold;
		public float VxgiPMLevel2ReflectionThreshold;
		/// <summary>
		/// Falls 800, 300, 200, 50 from Low to Ultra, the only value that differs between every
		/// pair of adjacent presets.
		/// </summary>
		public float VxgiVoxelizationEntityVolumeThreshold;

		/// <summary>
		/// Diffuse tracing is on wherever Vxgi is on. Its tuning is the same in Low through Ultra
		/// except for VxgiDiffuseTracingNumberOfCones.
		/// </summary>
		public bool VxgiDiffuseTracingIsEnabled;
		public float VxgiDiffuseTracingIndirectLightingIntensity;
		public int VxgiDiffuseTracingMaxSampleCount;
		public float VxgiDiffuseTracingTracingStep;
		public float VxgiDiffuseTracingInitialOffsetDistanceFactor;
		public float VxgiDiffuseTracingInitialOffsetBias;
		/// <summary>
		/// Typed as object and null in every preset, so the struct places no constraint on what an
		/// environment map is. Copying the struct copies this reference, not the object it points
		/// to, so copies share one map.
		/// </summary>
		public object VxgiDiffuseTracingEnvironemtMap;
		/// <summary>
		/// Float3.Zero in every preset, as is VxgiDiffuseTracingBackgroundColor.
		/// </summary>
		public Float3 VxgiDiffuseTracingEnvironmentMapTint;
		public Float3 VxgiDiffuseTracingBackgroundColor;
		public float VxgiDiffuseTracingMultiBounceIrradianceScale;
		/// <summary>
		/// 4 in Low and Medium, 8 in High and 32 in Ultra. Meanwhile VxgiDiffuseTracingConeAngle
		/// stays at 60 with VxgiDiffuseTracingAutoConeAngle true throughout.
		/// </summary>
		public int VxgiDiffuseTracingNumberOfCones;
		public bool VxgiDiffuseTracingAutoConeAngle;
		public int VxgiDiffuseTracingTracingSparsity;
		public float VxgiDiffuseTracingConeAngle;
		public bool VxgiDiffuseTracingConeRotation;
		public bool VxgiDiffuseTracingRefineSparceTracing;
		/// <summary>
		/// No preset assigns this field, so it is false in all five.
		/// </summary>
		public bool VxgiDiffuseTracingFlipOpacityDirections;
		public bool VxgiDiffuseTracingRandomConeOffsets;
		public float VxgiDiffuseTracingOpacityCorrectionFactor;
		public float VxgiDiffuseTracingConeOffsetAlongNormal;
		public float VxgiDiffuseTracingConeGroupingAroundNormal;
		/// <summary>
		/// False in every preset, yet the previous-frame weight of 0.9, max surface distance 1.0
		/// and normal exponent 0.0 below are still filled in from Low upward.
		/// </summary>
		public bool VxgiDiffuseTracingUseTemporalFiltering;
		public float VxgiDiffuseTracingTemporalFilterPreviousFrameWeight;
		public float VxgiDiffuseTracingTemporalFilterMaxSurfaceDistance;
		public float VxgiDiffuseTracingTemporalFilterNormalDifferenceExponent;
		public float VxgiDiffuseTracingAmbientRange;
		public float VxgiDiffuseTracingAmbientScale;
		public float VxgiDiffuseTracingAmbientBias;
		public float VxgiDiffuseTracingAmbientPower;
		public float VxgiDiffuseTracingAmbientDistanceDarkening;
		public bool VxgiDiffuseTracingEnableReprojectionFromSameFrame;
		/// <summary>
		/// True in each preset from Low upward, as is VxgiDiffuseTracingRefineSparceTracing, so the
		/// two agree in all five presets; both are false in Limited.
		/// </summary>
		public bool VxgiDiffuseTracingEnableSparseTracingRefinement;
		public float VxgiDiffuseTracingInterpolationWeightThreshold;
		/// <summary>
		/// Each Alt value in the presets matches a non-Alt value above: offset bias 2.0, distance
		/// factor 1.0 and tracing step 0.5. The normal offset factor of 0.5 equals
		/// VxgiDiffuseTracingConeOffsetAlongNormal.
		/// </summary>
		public float VxgiDiffuseTracingAltInitialOffsetBias;
		public float VxgiDiffuseTracingAltInitiAlOffsetDistanceFactor;
		public float VxgiDiffuseTracingAltNormalOffsetFactor;
		public float VxgiDiffuseTracingAltTracingStep;
		/// <summary>
		/// SSAO is off in every preset. Its surface bias 0.2, world radius 50, background depth
		/// 1000, scale 1 and exponent 2 are the same wherever they are set.
		/// </summary>
		public bool VxgiDiffuseTracingEnableSSAO;
		public float VxgiDiffuseTracingSSAOsurfaceBias;
		public float VxgiDiffuseTracingSSAOradiusWorld;
		public float VxgiDiffuseTracingSSAObackgroundViewDepth;
		public float VxgiDiffuseTracingSSAOscale;
		public float VxgiDiffuseTracingSSAOpowerExponent;

		/// <summary>
		/// Specular tracing is off in every preset, and every specular value set in Low through
		/// Ultra is identical, so raising the quality level changes nothing on the specular side.
		/// </summary>
		public bool VxgiSpecularTracingIsEnabled;
		public float VxgiSpecularTracingIndirectLightingIntensity;
		public int VxgiSpecularTracingMaxSampleCount;
		public float VxgiSpecularTracingTracingStep;
		public float VxgiSpecularTracingInitialOffsetDistanceFactor;
		public float VxgiSpecularTracingInitialOffsetBias;
		/// <summary>
		/// Typed as object and null everywhere, like the diffuse environment map field, and shared
		/// by reference between copies in the same way.
		/// </summary>
		public object VxgiSpecularTracingEnvironemtMap;
		public Float3 VxgiSpecularTracingEnvironmentMapTint;
		/// <summary>
		/// FILTER_NONE wherever it is set. The reprojection weight 0.8, max surface distance 0.25
		/// and normal exponent 20 that follow are also the same in Low through Ultra.
		/// </summary>
		public SpecularTracingFilter VxgiSpecularFilter;
		/// <summary>
		/// No preset assigns the sample jitter, so it stays 0 in all five.
		/// </summary>
		public float VxgiSpecularTracingSamplePositionJitter;
		public float VxgiSpecularTracingTemporalReprojectionWeight;
		public float VxgiSpecularTracingTemporalFilterMaxSurfaceDistance;
		public float VxgiSpecularTracingTemporalFilterNormalDifferenceExponent;
		public bool VxgiSpecularTracingEnableReprojectionFromSameFrame;

		/// <summary>
		/// Sets only the two ambient values and switches off both Hbao and Vxgi. Every other field
		/// keeps its default, so the Hbao and Vxgi numbers here are zero, not the Low values.
		/// ExporterSettings.Limited takes Low rather than this preset, so its global illumination
		/// still has Vxgi on.
		/// </summary>
		public static readonly GlobalIlluminationSettings Limited = new GlobalIlluminationSettings()
		{
			GlobalAmbientCurvePower = 3,
			GlobalAmbientMaxValue = 1,
			HbaoIsEnabled = false,
			VxgiIsEnabled = false,
		};

		/// <summary>
		/// The preset that both ExporterSettings.Default and ExporterSettings.Limited choose.
		/// Static readonly stops the field from being replaced or edited in place, but reading it
		/// gives a separate copy that can be changed without affecting later reads.
		/// </summary>
		public static readonly GlobalIlluminationSettings Low = new GlobalIlluminationSettings()
		{
			GlobalAmbientCurvePower = 3,
			GlobalAmbientMaxValue = 1,
			HbaoIsEnabled = false,
			HbaoRadius = 1,
			HbaoStepSize = 4,
			HbaoAngleBias = 10,
			HbaoStrength = 1,
			HbaoPowerExponent = 1,
			HbaoResolutionMode = HbaoResolutionModes.FULL_RES_AO,
			HbaoBlurRadius = 16,
			HbaoBlurSharpness = 8,
			HbaoUseBlending = true,

			VxgiIsEnabled = true,
			VxgiDebugMode = DebugMode.NoDebugRendering,
			VxgiDebugLevel = 0,
			VxgiVoxelizeDebugScene = false,

			VxgiClipmapRange = 0,
			VxgiMaxSamples = 32,
			VxgiStackLevels = 3,
			VxgiReflectionDOFDistance = 3000,
			VxgiInCubemaps = false,

			VxgiPMlevel = GIplaneMirrorLevel.None,

			VxgiPMLevel1ReflectionThreshold = 1.0f,
			VxgiPMLevel2ReflectionThreshold = 1.0f,

			VxgiVoxelizationEntityVolumeThreshold = 800.0f,

			VxgiDiffuseTracingIsEnabled = true,
			VxgiDiffuseTracingIndirectLightingIntensity = 0.01f,
			VxgiDiffuseTracingMaxSampleCount = 128,
			VxgiDiffuseTracingTracingStep = 0.500f,
			VxgiDiffuseTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingEnvironemtMap = null,
			VxgiDiffuseTracingEnvironmentMapTint = Float3.Zero,
			VxgiDiffuseTracingBackgroundColor = Float3.Zero,
			VxgiDiffuseTracingMultiBounceIrradianceScale = 1.00f,
			VxgiDiffuseTracingNumberOfCones = 4,
			VxgiDiffuseTracingAutoConeAngle = true,
			VxgiDiffuseTracingTracingSparsity = 2,
			VxgiDiffuseTracingConeAngle = 60.00f,
			VxgiDiffuseTracingConeRotation = false,
			VxgiDiffuseTracingRefineSparceTracing = true,
			VxgiDiffuseTracingRandomConeOffsets = false,
			VxgiDiffuseTracingOpacityCorrectionFactor = 1.00f,
			VxgiDiffuseTracingConeOffsetAlongNormal = 0.5f,
			VxgiDiffuseTracingConeGroupingAroundNormal = 0.00f,
			VxgiDiffuseTracingUseTemporalFiltering = false,
			VxgiDiffuseTracingTemporalFilterPreviousFrameWeight = 0.9f,
			VxgiDiffuseTracingTemporalFilterMaxSurfaceDistance = 1.0f,
			VxgiDiffuseTracingTemporalFilterNormalDifferenceExponent = 0.0f,
			VxgiDiffuseTracingAmbientRange = 512.0f,
			VxgiDiffuseTracingAmbientScale = 1.0f,
			VxgiDiffuseTracingAmbientBias = 0.0f,
			VxgiDiffuseTracingAmbientPower = 1.0f,
			VxgiDiffuseTracingAmbientDistanceDarkening = 0.25f,
			VxgiDiffuseTracingEnableReprojectionFromSameFrame = false,
			VxgiDiffuseTracingEnableSparseTracingRefinement = true,
			VxgiDiffuseTracingInterpolationWeightThreshold = 0.0001f,
			VxgiDiffuseTracingAltInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingAltInitiAlOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingAltNormalOffsetFactor = 0.5f,
			VxgiDiffuseTracingAltTracingStep = 0.500f,
			VxgiDiffuseTracingEnableSSAO = false,
			VxgiDiffuseTracingSSAOsurfaceBias = 0.2f,
			VxgiDiffuseTracingSSAOradiusWorld = 50.0f,
			VxgiDiffuseTracingSSAObackgroundViewDepth = 1000.0f,
			VxgiDiffuseTracingSSAOscale = 1.0f,
			VxgiDiffuseTracingSSAOpowerExponent = 2.0f,

			VxgiSpecularTracingIsEnabled = false,
			VxgiSpecularTracingIndirectLightingIntensity = 0.01f,
			VxgiSpecularTracingMaxSampleCount = 128,
			VxgiSpecularTracingTracingStep = 0.500f,
			VxgiSpecularTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiSpecularTracingInitialOffsetBias = 2.00f,
			VxgiSpecularTracingEnvironemtMap = null,
			VxgiSpecularTracingEnvironmentMapTint = Float3.Zero,
			VxgiSpecularFilter = SpecularTracingFilter.FILTER_NONE,
			VxgiSpecularTracingTemporalReprojectionWeight = 0.8f,
			VxgiSpecularTracingTemporalFilterMaxSurfaceDistance = 0.25f,
			VxgiSpecularTracingTemporalFilterNormalDifferenceExponent = 20.0f,
			VxgiSpecularTracingEnableReprojectionFromSameFrame = false,
		};

		/// <summary>
		/// Differs from Low only in VxgiMaxSamples 64, VxgiStackLevels 4, VxgiPMlevel PM1, both PM
		/// thresholds at 0.5, and VxgiVoxelizationEntityVolumeThreshold 300.
		/// </summary>
		public static readonly GlobalIlluminationSettings Medium = new GlobalIlluminationSettings()
		{
			GlobalAmbientCurvePower = 3,
			GlobalAmbientMaxValue = 1,
			HbaoIsEnabled = false,
			HbaoRadius = 1,
			HbaoStepSize = 4,
			HbaoAngleBias = 10,
			HbaoStrength = 1,
			HbaoPowerExponent = 1,
			HbaoResolutionMode = HbaoResolutionModes.FULL_RES_AO,
			HbaoBlurRadius = 16,
			HbaoBlurSharpness = 8,
			HbaoUseBlending = true,

			VxgiIsEnabled = true,
			VxgiDebugMode = DebugMode.NoDebugRendering,
			VxgiDebugLevel = 0,
			VxgiVoxelizeDebugScene = false,

			VxgiClipmapRange = 0,
			VxgiMaxSamples = 64,
			VxgiStackLevels = 4,
			VxgiReflectionDOFDistance = 3000,
			VxgiInCubemaps = false,

			VxgiPMlevel = GIplaneMirrorLevel.PM1,

			VxgiPMLevel1ReflectionThreshold = 0.5f,
			VxgiPMLevel2ReflectionThreshold = 0.5f,

			VxgiVoxelizationEntityVolumeThreshold = 300.0f,

			VxgiDiffuseTracingIsEnabled = true,
			VxgiDiffuseTracingIndirectLightingIntensity = 0.01f,
			VxgiDiffuseTracingMaxSampleCount = 128,
			VxgiDiffuseTracingTracingStep = 0.500f,
			VxgiDiffuseTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingEnvironemtMap = null,
			VxgiDiffuseTracingEnvironmentMapTint = Float3.Zero,
			VxgiDiffuseTracingBackgroundColor = Float3.Zero,
			VxgiDiffuseTracingMultiBounceIrradianceScale = 1.00f,
			VxgiDiffuseTracingNumberOfCones = 4,
			VxgiDiffuseTracingAutoConeAngle = true,
			VxgiDiffuseTracingTracingSparsity = 2,
			VxgiDiffuseTracingConeAngle = 60.00f,
			VxgiDiffuseTracingConeRotation = false,
			VxgiDiffuseTracingRefineSparceTracing = true,
			VxgiDiffuseTracingRandomConeOffsets = false,
			VxgiDiffuseTracingOpacityCorrectionFactor = 1.00f,
			VxgiDiffuseTracingConeOffsetAlongNormal = 0.5f,
			VxgiDiffuseTracingConeGroupingAroundNormal = 0.00f,
			VxgiDiffuseTracingUseTemporalFiltering = false,
			VxgiDiffuseTracingTemporalFilterPreviousFrameWeight = 0.9f,
			VxgiDiffuseTracingTemporalFilterMaxSurfaceDistance = 1.0f,
			VxgiDiffuseTracingTemporalFilterNormalDifferenceExponent = 0.0f,
			VxgiDiffuseTracingAmbientRange = 512.0f,
			VxgiDiffuseTracingAmbientScale = 1.0f,
			VxgiDiffuseTracingAmbientBias = 0.0f,
			VxgiDiffuseTracingAmbientPower = 1.0f,
			VxgiDiffuseTracingAmbientDistanceDarkening = 0.25f,
			VxgiDiffuseTracingEnableReprojectionFromSameFrame = false,
			VxgiDiffuseTracingEnableSparseTracingRefinement = true,
			VxgiDiffuseTracingInterpolationWeightThreshold = 0.0001f,
			VxgiDiffuseTracingAltInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingAltInitiAlOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingAltNormalOffsetFactor = 0.5f,
			VxgiDiffuseTracingAltTracingStep = 0.500f,
			VxgiDiffuseTracingEnableSSAO = false,
			VxgiDiffuseTracingSSAOsurfaceBias = 0.2f,
			VxgiDiffuseTracingSSAOradiusWorld = 50.0f,
			VxgiDiffuseTracingSSAObackgroundViewDepth = 1000.0f,
			VxgiDiffuseTracingSSAOscale = 1.0f,
			VxgiDiffuseTracingSSAOpowerExponent = 2.0f,

			VxgiSpecularTracingIsEnabled = false,
			VxgiSpecularTracingIndirectLightingIntensity = 0.01f,
			VxgiSpecularTracingMaxSampleCount = 128,
			VxgiSpecularTracingTracingStep = 0.500f,
			VxgiSpecularTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiSpecularTracingInitialOffsetBias = 2.00f,
			VxgiSpecularTracingEnvironemtMap = null,
			VxgiSpecularTracingEnvironmentMapTint = Float3.Zero,
			VxgiSpecularFilter = SpecularTracingFilter.FILTER_NONE,
			VxgiSpecularTracingTemporalReprojectionWeight = 0.8f,
			VxgiSpecularTracingTemporalFilterMaxSurfaceDistance = 0.25f,
			VxgiSpecularTracingTemporalFilterNormalDifferenceExponent = 20.0f,
			VxgiSpecularTracingEnableReprojectionFromSameFrame = false,
		};

		/// <summary>
		/// Differs from Medium in VxgiMaxSamples 128, VxgiStackLevels 5,
		/// VxgiVoxelizationEntityVolumeThreshold 200 and VxgiDiffuseTracingNumberOfCones 8; the PM
		/// level and both PM thresholds match Medium.
		/// </summary>
		public static readonly GlobalIlluminationSettings High = new GlobalIlluminationSettings()
		{
			GlobalAmbientCurvePower = 3,
			GlobalAmbientMaxValue = 1,
			HbaoIsEnabled = false,
			HbaoRadius = 1,
			HbaoStepSize = 4,
			HbaoAngleBias = 10,
			HbaoStrength = 1,
			HbaoPowerExponent = 1,
			HbaoResolutionMode = HbaoResolutionModes.FULL_RES_AO,
			HbaoBlurRadius = 16,
			HbaoBlurSharpness = 8,
			HbaoUseBlending = true,

			VxgiIsEnabled = true,
			VxgiDebugMode = DebugMode.NoDebugRendering,
			VxgiDebugLevel = 0,
			VxgiVoxelizeDebugScene = false,

			VxgiClipmapRange = 0,
			VxgiMaxSamples = 128,
			VxgiStackLevels = 5,
			VxgiReflectionDOFDistance = 3000,
			VxgiInCubemaps = false,

			VxgiPMlevel = GIplaneMirrorLevel.PM1,

			VxgiPMLevel1ReflectionThreshold = 0.5f,
			VxgiPMLevel2ReflectionThreshold = 0.5f,

			VxgiVoxelizationEntityVolumeThreshold = 200.0f,

			VxgiDiffuseTracingIsEnabled = true,
			VxgiDiffuseTracingIndirectLightingIntensity = 0.01f,
			VxgiDiffuseTracingMaxSampleCount = 128,
			VxgiDiffuseTracingTracingStep = 0.500f,
			VxgiDiffuseTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingEnvironemtMap = null,
			VxgiDiffuseTracingEnvironmentMapTint = Float3.Zero,
			VxgiDiffuseTracingBackgroundColor = Float3.Zero,
			VxgiDiffuseTracingMultiBounceIrradianceScale = 1.00f,
			VxgiDiffuseTracingNumberOfCones = 8,
			VxgiDiffuseTracingAutoConeAngle = true,
			VxgiDiffuseTracingTracingSparsity = 2,
			VxgiDiffuseTracingConeAngle = 60.00f,
			VxgiDiffuseTracingConeRotation = false,
			VxgiDiffuseTracingRefineSparceTracing = true,
			VxgiDiffuseTracingRandomConeOffsets = false,
			VxgiDiffuseTracingOpacityCorrectionFactor = 1.00f,
			VxgiDiffuseTracingConeOffsetAlongNormal = 0.5f,
			VxgiDiffuseTracingConeGroupingAroundNormal = 0.00f,
			VxgiDiffuseTracingUseTemporalFiltering = false,
			VxgiDiffuseTracingTemporalFilterPreviousFrameWeight = 0.9f,
			VxgiDiffuseTracingTemporalFilterMaxSurfaceDistance = 1.0f,
			VxgiDiffuseTracingTemporalFilterNormalDifferenceExponent = 0.0f,
			VxgiDiffuseTracingAmbientRange = 512.0f,
			VxgiDiffuseTracingAmbientScale = 1.0f,
			VxgiDiffuseTracingAmbientBias = 0.0f,
			VxgiDiffuseTracingAmbientPower = 1.0f,
			VxgiDiffuseTracingAmbientDistanceDarkening = 0.25f,
			VxgiDiffuseTracingEnableReprojectionFromSameFrame = false,
			VxgiDiffuseTracingEnableSparseTracingRefinement = true,
			VxgiDiffuseTracingInterpolationWeightThreshold = 0.0001f,
			VxgiDiffuseTracingAltInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingAltInitiAlOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingAltNormalOffsetFactor = 0.5f,
			VxgiDiffuseTracingAltTracingStep = 0.500f,
			VxgiDiffuseTracingEnableSSAO = false,
			VxgiDiffuseTracingSSAOsurfaceBias = 0.2f,
			VxgiDiffuseTracingSSAOradiusWorld = 50.0f,
			VxgiDiffuseTracingSSAObackgroundViewDepth = 1000.0f,
			VxgiDiffuseTracingSSAOscale = 1.0f,
			VxgiDiffuseTracingSSAOpowerExponent = 2.0f,

			VxgiSpecularTracingIsEnabled = false,
			VxgiSpecularTracingIndirectLightingIntensity = 0.01f,
			VxgiSpecularTracingMaxSampleCount = 128,
			VxgiSpecularTracingTracingStep = 0.500f,
			VxgiSpecularTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiSpecularTracingInitialOffsetBias = 2.00f,
			VxgiSpecularTracingEnvironemtMap = null,
			VxgiSpecularTracingEnvironmentMapTint = Float3.Zero,
			VxgiSpecularFilter = SpecularTracingFilter.FILTER_NONE,
			VxgiSpecularTracingTemporalReprojectionWeight = 0.8f,
			VxgiSpecularTracingTemporalFilterMaxSurfaceDistance = 0.25f,
			VxgiSpecularTracingTemporalFilterNormalDifferenceExponent = 20.0f,
			VxgiSpecularTracingEnableReprojectionFromSameFrame = false,
		};

		/// <summary>
		/// Differs from High only in VxgiPMLevel1ReflectionThreshold 0.25,
		/// VxgiVoxelizationEntityVolumeThreshold 50 and VxgiDiffuseTracingNumberOfCones 32. Samples
		/// and stack levels stay at High's 128 and 5.
		/// </summary>
		public static readonly GlobalIlluminationSettings Ultra = new GlobalIlluminationSettings()
		{
			GlobalAmbientCurvePower = 3,
			GlobalAmbientMaxValue = 1,
			HbaoIsEnabled = false,
			HbaoRadius = 1,
			HbaoStepSize = 4,
			HbaoAngleBias = 10,
			HbaoStrength = 1,
			HbaoPowerExponent = 1,
			HbaoResolutionMode = HbaoResolutionModes.FULL_RES_AO,
			HbaoBlurRadius = 16,
			HbaoBlurSharpness = 8,
			HbaoUseBlending = true,

			VxgiIsEnabled = true,
			VxgiDebugMode = DebugMode.NoDebugRendering,
			VxgiDebugLevel = 0,
			VxgiVoxelizeDebugScene = false,

			VxgiClipmapRange = 0,
			VxgiMaxSamples = 128,
			VxgiStackLevels = 5,
			VxgiReflectionDOFDistance = 3000,
			VxgiInCubemaps = false,

			VxgiPMlevel = GIplaneMirrorLevel.PM1,

			VxgiPMLevel1ReflectionThreshold = 0.25f,
			VxgiPMLevel2ReflectionThreshold = 0.5f,

			VxgiVoxelizationEntityVolumeThreshold = 50.0f,

			VxgiDiffuseTracingIsEnabled = true,
			VxgiDiffuseTracingIndirectLightingIntensity = 0.01f,
			VxgiDiffuseTracingMaxSampleCount = 128,
			VxgiDiffuseTracingTracingStep = 0.500f,
			VxgiDiffuseTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingEnvironemtMap = null,
			VxgiDiffuseTracingEnvironmentMapTint = Float3.Zero,
			VxgiDiffuseTracingBackgroundColor = Float3.Zero,
			VxgiDiffuseTracingMultiBounceIrradianceScale = 1.00f,
			VxgiDiffuseTracingNumberOfCones = 32,
			VxgiDiffuseTracingAutoConeAngle = true,
			VxgiDiffuseTracingTracingSparsity = 2,
			VxgiDiffuseTracingConeAngle = 60.00f,
			VxgiDiffuseTracingConeRotation = false,
			VxgiDiffuseTracingRefineSparceTracing = true,
			VxgiDiffuseTracingRandomConeOffsets = false,
			VxgiDiffuseTracingOpacityCorrectionFactor = 1.00f,
			VxgiDiffuseTracingConeOffsetAlongNormal = 0.5f,
			VxgiDiffuseTracingConeGroupingAroundNormal = 0.00f,
			VxgiDiffuseTracingUseTemporalFiltering = false,
			VxgiDiffuseTracingTemporalFilterPreviousFrameWeight = 0.9f,
			VxgiDiffuseTracingTemporalFilterMaxSurfaceDistance = 1.0f,
			VxgiDiffuseTracingTemporalFilterNormalDifferenceExponent = 0.0f,
			VxgiDiffuseTracingAmbientRange = 512.0f,
			VxgiDiffuseTracingAmbientScale = 1.0f,
			VxgiDiffuseTracingAmbientBias = 0.0f,
			VxgiDiffuseTracingAmbientPower = 1.0f,
			VxgiDiffuseTracingAmbientDistanceDarkening = 0.25f,
			VxgiDiffuseTracingEnableReprojectionFromSameFrame = false,
			VxgiDiffuseTracingEnableSparseTracingRefinement = true,
			VxgiDiffuseTracingInterpolationWeightThreshold = 0.0001f,
			VxgiDiffuseTracingAltInitialOffsetBias = 2.00f,
			VxgiDiffuseTracingAltInitiAlOffsetDistanceFactor = 1.00f,
			VxgiDiffuseTracingAltNormalOffsetFactor = 0.5f,
			VxgiDiffuseTracingAltTracingStep = 0.500f,
			VxgiDiffuseTracingEnableSSAO = false,
			VxgiDiffuseTracingSSAOsurfaceBias = 0.2f,
			VxgiDiffuseTracingSSAOradiusWorld = 50.0f,
			VxgiDiffuseTracingSSAObackgroundViewDepth = 1000.0f,
			VxgiDiffuseTracingSSAOscale = 1.0f,
			VxgiDiffuseTracingSSAOpowerExponent = 2.0f,

			VxgiSpecularTracingIsEnabled = false,
			VxgiSpecularTracingIndirectLightingIntensity = 0.01f,
			VxgiSpecularTracingMaxSampleCount = 128,
			VxgiSpecularTracingTracingStep = 0.500f,
			VxgiSpecularTracingInitialOffsetDistanceFactor = 1.00f,
			VxgiSpecularTracingInitialOffsetBias = 2.00f,
			VxgiSpecularTracingEnvironemtMap = null,
			VxgiSpecularTracingEnvironmentMapTint = Float3.Zero,
			VxgiSpecularFilter = SpecularTracingFilter.FILTER_NONE,
			VxgiSpecularTracingTemporalReprojectionWeight = 0.8f,
			VxgiSpecularTracingTemporalFilterMaxSurfaceDistance = 0.25f,
			VxgiSpecularTracingTemporalFilterNormalDifferenceExponent = 20.0f,
			VxgiSpecularTracingEnableReprojectionFromSameFrame = false,
		};
	}
}
