using Priteza.JALRILIO.Scene;
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor
{
  /// <summary>
  /// Holds information about the reflection settings to show in GUI.
  /// </summary>
  public struct ReflectionSettings
  {
    #region Planar reflections

    /// <summary>
    /// Enables planar reflections.
    /// </summary>
    public bool PlanarReflectionIsEnabled;
    /// <summary>
    /// Reflectivity limit for saving of the rendering context (lossless compression).
    /// </summary>
    public float PlanarReflectionL1MinRefl;
    /// <summary>
    /// Reflectivity limit for saving of the rendering context (near lossless compression).
    /// </summary>
    public float PlanarReflectionL2MinRefl;
    /// <summary>
    /// Glossiness limit for saving of the rendering context (lossless compression).
    /// </summary>
    public float PlanarReflectionL1MinGloss;
    /// <summary>
    /// Glossiness limit for saving of the rendering context (near lossless compression).
    /// </summary>
    public float PlanarReflectionL2MinGloss;
    /// <summary>
    /// Minimal thickness (the smallest value in scene units) of reflected object for planar reflections.
    /// </summary>
    public float PlanarReflectionMinExtent;
    /// <summary>
    /// Maximal affection of normalMap.
    /// </summary>
    public float PlanarNormalCubeMapDeviationMultiplier;
    /// <summary>
    /// Merge distance.
    /// </summary>
    public float PlanarReflectionMergeDistance;
    /// <summary>
    /// Merge object distance.
    /// </summary>
    public float PlanarReflectionMergeObjectDistance;

    #endregion
    #region Local reflections

    /// <summary>
    /// Enables local reflections.
    /// </summary>
    public bool LocalReflectionIsEnabled;
    /// <summary>
    /// Z-thickness of reflected object for local reflections.
    /// </summary>
    public float LocalReflectionZThickness;
    /// <summary>
    /// Size of the step of tracing local reflections.
    /// </summary>
    public float LocalReflectionStride;
    /// <summary>
    /// Number of steps of tracing local reflections.
    /// </summary>
    public float LocalReflectionMaxSteps;
    /// <summary>
    /// Max tracing distance of local reflections.
    /// </summary>
    public float LocalReflectionMaxDistance;
    /// <summary>
    /// Enables demagnifying of hits when ray distance is less than threshold.
    /// </summary>
    public float LocalReflectionStrideZCutoff;

    #endregion
    #region Cube reflection

    /// <summary>
    /// Enables cube map reflections.
    /// </summary>
    public bool CubeMapReflectionIsEnabled;
    /// <summary>
    /// Reflectivity limit for applying of cube map reflection.
    /// </summary>
    public float CubeMapReflectionMinRefl;
    /// <summary>
    /// Max count of applied cube maps per fragment.
    /// </summary>
    public int CubeMapMaxQuantity;
    /// <summary>
    /// Highlight multiplier of environment in reflection.
    /// </summary>
    public float EnvironmentInReflectionHighlightMutliplier;
    /// <summary>
    /// Prescribes the type of blending reflections.
    /// </summary>
    public ReflectionBlendingType ReflectionBlendingType;

    #endregion
    #region Common reflection settings

    /// <summary>
    /// Non-linear curve from shininess to roughness.
    /// </summary>
    public float MatteRoughnessCurve;
    /// <summary>
    /// Coefficient for DOF of matte reflections (set 0 to disable dof of matte reflections).
    /// </summary>
    public float MatteDofCurve;
    /// <summary>
    /// Max distance of matte reflection tracing.
    /// </summary>
    public float MatteDofMaxDistance;
    /// <summary>
    /// Threshold for COC of matte reflections.
    /// </summary>
    public float MatteMaxCoc;
    /// <summary>
    /// Luminance of matte reflections SAT cut-off (To delete jumps of luminance).
    /// </summary>
    public float MatteSATLuminanceCutOff;

    #endregion

    /// <summary>
    /// Limited preset for reflections: planar, local and cube map reflections are all switched off,
    /// and only the blending type is set. Every field not named here keeps its default, so all
    /// thresholds, distances and matte values are zero and CubeMapMaxQuantity is 0. This preset is
    /// a static readonly struct, so reading it hands the caller a copy. Changing that copy never
    /// alters the shared preset, and a field cannot be assigned through Limited directly.
    /// </summary>
    public static readonly ReflectionSettings Limited = new ReflectionSettings()
    {
      PlanarReflectionIsEnabled = false,
      LocalReflectionIsEnabled = false,
      CubeMapReflectionIsEnabled = false,
      ReflectionBlendingType = ReflectionBlendingType.Simple
    };
    /// <summary>
    /// Low quality of reflections.
    /// </summary>
    public static readonly ReflectionSettings Low = new ReflectionSettings()
    {
      PlanarReflectionIsEnabled = true,
      PlanarReflectionL1MinRefl = 0.99f,
      PlanarReflectionL2MinRefl = 1.00f,
      PlanarReflectionL1MinGloss = 1.00f,
      PlanarReflectionL2MinGloss = 1.00f,
      PlanarReflectionMinExtent = 20.00f,
      PlanarNormalCubeMapDeviationMultiplier = 1000.00f,
      PlanarReflectionMergeDistance = 20.00f,
      PlanarReflectionMergeObjectDistance = 150.00f,

      LocalReflectionIsEnabled = false,

      CubeMapReflectionIsEnabled = true,
      CubeMapReflectionMinRefl = 0.12f,
      CubeMapMaxQuantity = 1,
      EnvironmentInReflectionHighlightMutliplier = 1.0f,
      ReflectionBlendingType = ReflectionBlendingType.Simple,

      MatteRoughnessCurve = 2.7f,
      MatteDofCurve = 0.8f,
      MatteDofMaxDistance = 1000,
      MatteMaxCoc = 100,
      MatteSATLuminanceCutOff = 1000,
    };
    /// <summary>
    /// Medium quality of reflections.
    /// </summary>
    public static readonly ReflectionSettings Medium = new ReflectionSettings()
    {
      PlanarReflectionIsEnabled = true,
      PlanarReflectionL1MinRefl = 0.7f,
      PlanarReflectionL2MinRefl = 1.00f,
      PlanarReflectionL1MinGloss = 0.9f,
      PlanarReflectionL2MinGloss = 1.00f,
      PlanarReflectionMinExtent = 10.00f,
      PlanarNormalCubeMapDeviationMultiplier = 1000.00f,
      PlanarReflectionMergeDistance = 10.00f,
      PlanarReflectionMergeObjectDistance = 100.00f,

      LocalReflectionIsEnabled = false,
      LocalReflectionZThickness = 50.00f,
      LocalReflectionStride = 10.00f,
      LocalReflectionMaxSteps = 25.0f,
      LocalReflectionMaxDistance = 5000.0f,
      LocalReflectionStrideZCutoff = 0,

      CubeMapReflectionIsEnabled = true,
      CubeMapReflectionMinRefl = 0.12f,
      CubeMapMaxQuantity = 5,
      EnvironmentInReflectionHighlightMutliplier = 1.0f,
      ReflectionBlendingType = ReflectionBlendingType.SATBoxLQ,

      MatteRoughnessCurve = 2.7f,
      MatteDofCurve = 0.8f,
      MatteDofMaxDistance = 1000,
      MatteMaxCoc = 100,
      MatteSATLuminanceCutOff = 1000,
    };
    /// <summary>
    /// High quality of reflections.
    /// </summary>
    public static readonly ReflectionSettings High = new ReflectionSettings()
    {
      PlanarReflectionIsEnabled = true,
      PlanarReflectionL1MinRefl = 0.16f,
      PlanarReflectionL2MinRefl = 1.00f,
      PlanarReflectionL1MinGloss = 0.77f,
      PlanarReflectionL2MinGloss = 1.00f,
      PlanarReflectionMinExtent = 5.00f,
      PlanarNormalCubeMapDeviationMultiplier = 1000.00f,
      PlanarReflectionMergeDistance = 5.00f,
      PlanarReflectionMergeObjectDistance = 50.00f,

      LocalReflectionIsEnabled = false,
      LocalReflectionZThickness = 50.00f,
      LocalReflectionStride = 10.00f,
      LocalReflectionMaxSteps = 100.0f,
      LocalReflectionMaxDistance = 5000.0f,
      LocalReflectionStrideZCutoff = 0,

      CubeMapReflectionIsEnabled = true,
      CubeMapReflectionMinRefl = 0.12f,
      CubeMapMaxQuantity = 9,
      ReflectionBlendingType = ReflectionBlendingType.SATBoxMQ,

      MatteRoughnessCurve = 2.7f,
      MatteDofCurve = 1,
      MatteDofMaxDistance = 1000,
      MatteMaxCoc = 200,
      MatteSATLuminanceCutOff = 1000,

      EnvironmentInReflectionHighlightMutliplier = 1.0f,
    };
    /// <summary>
    /// Ultra quality of reflections.
    /// </summary>
    public static readonly ReflectionSettings Ultra = new ReflectionSettings()
    {
      PlanarReflectionIsEnabled = true,
      PlanarReflectionL1MinRefl = 0.1f,
      PlanarReflectionL2MinRefl = 0.1f,
      PlanarReflectionL1MinGloss = 0,
      PlanarReflectionL2MinGloss = 0,
      PlanarReflectionMinExtent = 1.00f,
      PlanarNormalCubeMapDeviationMultiplier = 1000.00f,
      PlanarReflectionMergeDistance = 1.0f,
      PlanarReflectionMergeObjectDistance = 10.00f,

      LocalReflectionIsEnabled = false,
      LocalReflectionZThickness = 50.00f,
      LocalReflectionStride = 10.00f,
      LocalReflectionMaxSteps = 100.0f,
      LocalReflectionMaxDistance = 5000.0f,
      LocalReflectionStrideZCutoff = 0,

      CubeMapReflectionIsEnabled = true,
      CubeMapReflectionMinRefl = 0.12f,
      CubeMapMaxQuantity = 17,
      EnvironmentInReflectionHighlightMutliplier = 1.0f,
      ReflectionBlendingType = ReflectionBlendingType.SATBoxHQ,

      MatteRoughnessCurve = 2.7f,
      MatteDofCurve = 1.1f,
      MatteDofMaxDistance = 1000,
      MatteMaxCoc = 200,
      MatteSATLuminanceCutOff = 1000,
    };
  }

  /// <summary>
  /// Holds information about the antialiasing settings to show in GUI.
  /// </summary>
  public struct AntialiasingSettings
  {
    #region FXAA

    /// <summary>
    /// Gets a value indicating whether the FXAA is enabled.
    /// </summary>
    public bool FxaaIsEnabled;
    /// <summary>
    /// Sets or gets the FXAA quality preset (<see cref="FxaaPreset.Three"/>,
    /// <see cref="FxaaPreset.Five"/> or <see cref="FxaaPreset.Twelve"/>).
    /// </summary>
    public FxaaPreset FxaaPreset;
    /// <summary>
    /// Enables FXAA antialiasing for GUI.
    /// </summary>
    public bool GuiFxaaEnabled;

    #endregion

    #region TAA

    /// <summary>
    /// Enables/disables temporal antialiasing.
    /// </summary>
    public bool TemporalAAIsEnabled;
    /// <summary>
    /// Texture size for TAA.
    /// </summary>
    public Float2 TemporalAATextureSize;
    /// <summary>
    /// Resampling filter type.
    /// </summary>
    public FilterTypes TemporalAAFilterType;
    /// <summary>
    /// Gaussian filter width (0 to 2.0).
    /// </summary>
    public float TemporalAAFilterSize;
    /// <summary>
    /// Gaussian filter precision (0 to 2.0).
    /// </summary>
    public float TemporalAAGaussianSigma;
    /// <summary>
    /// Cubic filter 'B' value (0 to 1.0).
    /// </summary>
    public float TemporalAACubicB;
    /// <summary>
    /// Cubic filter 'C' value (0 to 1.0).
    /// </summary>
    public float TemporalAACubicC;
    /// <summary>
    /// Enables/disables standard resolve method (no filtering).
    /// </summary>
    public bool TemporalAAUseStandardResolve;
    /// <summary>
    /// Enables/disables filtering with inverse luminance weighting.
    /// </summary>
    public bool TemporalAAInverseLuminanceFiltering;
    /// <summary>
    /// Enables/disables filtering with exposure weighting.
    /// </summary>
    public bool TemporalAAUseExposureFiltering;
    /// <summary>
    /// Exposure filter offset.
    /// </summary>
    public float TemporalAAExposureFilterOffset;
    /// <summary>
    /// Blend factor. From 0.0 (no history) to 0.99 (high feedback).
    /// </summary>
    public float TemporalAABlendFactor;
    /// <summary>
    /// Enables/disables temporal color difference weighting.
    /// </summary>
    public bool TemporalAAUseTemporalColorWeighting;
    /// <summary>
    /// Color clamping mode.
    /// </summary>
    public NeighborhoodClampModes TemporalAANeighborhoodClampMode;
    /// <summary>
    /// Gamma value for Variance color clipping.
    /// </summary>
    public float TemporalAAVarianceClipGamma;
    /// <summary>
    /// Low-frequency sample weight (0 to 1.0).
    /// </summary>
    public float TemporalAALowFreqWeight;
    /// <summary>
    /// High-frequency sample weight (0 to 1.0).
    /// </summary>
    public float TemporalAAHiFreqWeight;
    /// <summary>
    /// Dilation mode.
    /// </summary>
    public DilationModes TemporalAADilationMode;
    /// <summary>
    /// Manual exposure scale, used to compensate for any bleed through.
    /// </summary>
    public float TemporalAAExposureScale;
    /// <summary>
    /// Key value for automatic exposure. Used to expose highlights.
    /// </summary>
    public float TemporalAAManualExposure;
    /// <summary>
    /// Jitter mode.
    /// </summary>
    public JitterModes TemporalAAJitterMode;
    /// <summary>
    /// Jitter scale. Used to override jitter sample values.
    /// </summary>
    public float TemporalAAJitterScale;
    /// <summary>
    /// Jitter sample radius.
    /// </summary>
    public int TemporalAASampleRadius;
    /// <summary>
    /// Enables/disables temporal antialiasing using velocity.
    /// </summary>
    public bool TemporalAAVelocityEnabled;
    /// <summary>
    /// Gets a value indicating whether you can use the advanced adaptive temporal antialiasing.
    /// </summary>
    public bool TemporalAAAdaptiveClampModeIsEnabled;
    #endregion

    /// <summary>
    /// Antialiasing settings for limited quality.
    /// </summary>
    public static AntialiasingSettings Limited
    {
      // Unlike the reflection and tonemapper presets, each antialiasing preset is a property that
      // builds a new value on every read. Edits to one returned value therefore never reach
      // another caller or the next read.
      get
      {
        // FXAA is the only active antialiasing at this level, using preset Three. TAA is off, but
        // its fields are still filled in full, so switching TemporalAAIsEnabled on gives a
        // complete set of values instead of zeros. TemporalAAUseStandardResolve is not set here or
        // in any other preset, so it is always false.
        return new AntialiasingSettings()
        {
          FxaaIsEnabled = true,
          FxaaPreset = FxaaPreset.Three,
          GuiFxaaEnabled = true,
          TemporalAAIsEnabled = false,
          TemporalAATextureSize = new Float2(1f, 1f),
          TemporalAAFilterType = FilterTypes.BSpline,
          TemporalAAFilterSize = 2f,
          TemporalAAGaussianSigma = 0.5f,
          TemporalAACubicB = 0.33f,
          TemporalAACubicC = 0.33f,
          TemporalAAInverseLuminanceFiltering = false,
          TemporalAAUseExposureFiltering = false,
          TemporalAAExposureFilterOffset = 2f,
          TemporalAABlendFactor = 0.9f,
          TemporalAAUseTemporalColorWeighting = false,
          TemporalAANeighborhoodClampMode = NeighborhoodClampModes.Variance_Clip,
          TemporalAAVarianceClipGamma = 1.5f,
          TemporalAALowFreqWeight = 0.25f,
          TemporalAAHiFreqWeight = 0.85f,
          TemporalAADilationMode = DilationModes.DilateNearestDepth,
          TemporalAAExposureScale = 0f,
          TemporalAAManualExposure = -2.5f,
          TemporalAAJitterMode = JitterModes.Hammersley4x,
          TemporalAAJitterScale = 1.0f,
          TemporalAASampleRadius = 1,
          TemporalAAVelocityEnabled = true,
          TemporalAAAdaptiveClampModeIsEnabled = true
        };
      }
    }
    /// <summary>
    /// Antialiasing settings for low quality.
    /// </summary>
    public static AntialiasingSettings Low
    {
      // Same pattern as Limited: a new value is built on every read.
      get
      {
        // Every field here equals the Limited preset, so FXAA preset Three runs with TAA off. To
        // make Low differ from Limited, the two blocks have to be edited separately because
        // neither refers to the other.
        return new AntialiasingSettings()
        {
          FxaaIsEnabled = true,
          FxaaPreset = FxaaPreset.Three,
          GuiFxaaEnabled = true,
          TemporalAAIsEnabled = false,
          TemporalAATextureSize = new Float2(1f, 1f),
          TemporalAAFilterType = FilterTypes.BSpline,
          TemporalAAFilterSize = 2f,
          TemporalAAGaussianSigma = 0.5f,
          TemporalAACubicB = 0.33f,
          TemporalAACubicC = 0.33f,
          TemporalAAInverseLuminanceFiltering = false,
          TemporalAAUseExposureFiltering = false,
          TemporalAAExposureFilterOffset = 2f,
          TemporalAABlendFactor = 0.9f,
          TemporalAAUseTemporalColorWeighting = false,
          TemporalAANeighborhoodClampMode = NeighborhoodClampModes.Variance_Clip,
          TemporalAAVarianceClipGamma = 1.5f,
          TemporalAALowFreqWeight = 0.25f,
          TemporalAAHiFreqWeight = 0.85f,
          TemporalAADilationMode = DilationModes.DilateNearestDepth,
          TemporalAAExposureScale = 0f,
          TemporalAAManualExposure = -2.5f,
          TemporalAAJitterMode = JitterModes.Hammersley4x,
          TemporalAAJitterScale = 1.0f,
          TemporalAASampleRadius = 1,
          TemporalAAVelocityEnabled = true,
          TemporalAAAdaptiveClampModeIsEnabled = true
        };
      }
    }
    /// <summary>
    /// Antialiasing settings for medium quality.
    /// </summary>
    public static AntialiasingSettings Medium => High;
    /// <summary>
    /// Antialiasing settings for high quality.
    /// </summary>
    public static AntialiasingSettings High
    {
      // Medium forwards to this getter, so every change made here also changes the Medium preset.
      get
      {
        // From this level up, TAA replaces FXAA for the scene: FxaaIsEnabled is false while
        // TemporalAAIsEnabled is true. FxaaPreset is still set to Five, and GuiFxaaEnabled stays
        // true, so FXAA on the GUI remains active alongside TAA. The TAA values match the ones
        // kept in the Limited and Low presets, so the levels differ only in which method is
        // switched on.
        return new AntialiasingSettings()
        {
          FxaaIsEnabled = false,
          FxaaPreset = FxaaPreset.Five,
          GuiFxaaEnabled = true,
          TemporalAAIsEnabled = true,
          TemporalAATextureSize = new Float2(1f, 1f),
          TemporalAAFilterType = FilterTypes.BSpline,
          TemporalAAFilterSize = 2f,
          TemporalAAGaussianSigma = 0.5f,
          TemporalAACubicB = 0.33f,
          TemporalAACubicC = 0.33f,
          TemporalAAInverseLuminanceFiltering = false,
          TemporalAAUseExposureFiltering = false,
          TemporalAAExposureFilterOffset = 2f,
          TemporalAABlendFactor = 0.9f,
          TemporalAAUseTemporalColorWeighting = false,
          TemporalAANeighborhoodClampMode = NeighborhoodClampModes.Variance_Clip,
          TemporalAAVarianceClipGamma = 1.5f,
          TemporalAALowFreqWeight = 0.25f,
          TemporalAAHiFreqWeight = 0.85f,
          TemporalAADilationMode = DilationModes.DilateNearestDepth,
          TemporalAAExposureScale = 0f,
          TemporalAAManualExposure = -2.5f,
          TemporalAAJitterMode = JitterModes.Hammersley4x,
          TemporalAAJitterScale = 1.0f,
          TemporalAASampleRadius = 1,
          TemporalAAVelocityEnabled = true,
          TemporalAAAdaptiveClampModeIsEnabled = true
        };
      }
    }
    /// <summary>
    /// Antialiasing settings for ultra quality.
    /// </summary>
    public static AntialiasingSettings Ultra
    {
      // Built anew on each read, like the other antialiasing presets.
      get
      {
        // These values match the High preset field for field, so Ultra, High and Medium all give
        // the same antialiasing. Ultra is a separate copy, not a forward to High, so it will not
        // follow later edits made to High.
        return new AntialiasingSettings()
        {
          FxaaIsEnabled = false,
          FxaaPreset = FxaaPreset.Five,
          GuiFxaaEnabled = true,
          TemporalAAIsEnabled = true,
          TemporalAATextureSize = new Float2(1f, 1f),
          TemporalAAFilterType = FilterTypes.BSpline,
          TemporalAAFilterSize = 2f,
          TemporalAAGaussianSigma = 0.5f,
          TemporalAACubicB = 0.33f,
          TemporalAACubicC = 0.33f,
          TemporalAAInverseLuminanceFiltering = false,
          TemporalAAUseExposureFiltering = false,
          TemporalAAExposureFilterOffset = 2f,
          TemporalAABlendFactor = 0.9f,
          TemporalAAUseTemporalColorWeighting = false,
          TemporalAANeighborhoodClampMode = NeighborhoodClampModes.Variance_Clip,
          TemporalAAVarianceClipGamma = 1.5f,
          TemporalAALowFreqWeight = 0.25f,
          TemporalAAHiFreqWeight = 0.85f,
          TemporalAADilationMode = DilationModes.DilateNearestDepth,
          TemporalAAExposureScale = 0f,
          TemporalAAManualExposure = -2.5f,
          TemporalAAJitterMode = JitterModes.Hammersley4x,
          TemporalAAJitterScale = 1.0f,
          TemporalAASampleRadius = 1,
          TemporalAAVelocityEnabled = true,
          TemporalAAAdaptiveClampModeIsEnabled = true
        };
      }
    }
  }

  /// <summary>
  /// Holds information about the tonemapper settings to show in GUI.
  /// </summary>
  public struct TonemapperSettings
  {
    #region GlobalTonemapper
    /// <summary>
    /// Sets or gets the tonemapper's auto exposure mode.
    /// </summary>
    public TonemapperExposureMode AutoExposureMode;
    /// <summary>
    /// Sets or gets the tonemapper's tonemapping algorithm.
    /// </summary>
    public TonemapperTypes TonemapperID;
    /// <summary>
    /// Sets or gets the tonemapper white point value (in stops).
    /// </summary>
    public float AutoExposureMiddleGrey;
    /// <summary>
    /// Sets or gets the tonemapper exposure correction in stops.
    /// </summary>
    public float ExposureCorrectionValue;
    /// <summary>
    /// Sets or gets the tonemapper automatic exposure streamline value (for custom tonemappers)
    /// </summary>
    public float AutoExposureLowRangeLimit;
    /// <summary>
    /// Sets or gets the tonemapper automatic exposure streamline value (for custom tonemappers).
    /// </summary>
    public float AutoExposureHighRangeLimit;
    #endregion
    #region ColorCurves

    /// <summary>
    /// Color curve correction.
    /// </summary>
    public bool ColorCorrectionIsEnabled;
    /// <summary>
    /// Sets or gets a value indicating the ColorCorrection curve position where 50% gray transitions to CM2.
    /// </summary>
    public float ColorCorrectionCM2Factor;
    /// <summary>
    /// Sets or gets a value indicating the image saturation.
    /// </summary>
    public float ColorCorrectionSaturation;
    /// <summary>
    /// Sets or gets a value indicating the ColorCorrection curve DeSaturation.
    /// </summary>
    public float ColorCorrectionBurnHighlights;
    /// <summary>
    /// Sets or gets a value indicating the ColorCorrection curve CrushBlacks.
    /// </summary>
    public float ColorCorrectionCrushBlacks;
    #endregion
    #region CustomTonemapper

    /// <summary>
    /// Custom tonemapping (shoulder strength).
    /// </summary>
    public float TonemapperShoulderStrength;
    /// <summary>
    /// Custom tonemapping (linear strength).
    /// </summary>
    public float TonemapperLinearStrength;
    /// <summary>
    /// Custom tonemapping (linear angle).
    /// </summary>
    public float TonemapperLinearAngle;
    /// <summary>
    /// Custom tonemapping (toe strength).
    /// </summary>
    public float TonemapperToeStrength;
    /// <summary>
    /// Custom tonemapping (toe numerator).
    /// </summary>
    public float TonemapperToeNumerator;
    /// <summary>
    /// Custom tonemapping (toe denominator).
    /// </summary>
    public float TonemapperToeDenominator;
    #endregion
    #region FinalImage

    /// <summary>
    /// Sets or gets a value indicating whether the Srgb conversion is enabled.
    /// </summary>
    public bool SrgbGammaCorrectionEnabled;
    #endregion
    #region BloomEffect

    /// <summary>
    /// Enables/disables glow.
    /// </summary>
    public bool BloomIsEnabled;
    /// <summary>
    /// Sets or gets the glow threshold.
    /// </summary>
    public float BloomThreshold;
    /// <summary>
    /// Sets or gets the glow multiplier.
    /// </summary>
    public float BloomMultiplier;
    #endregion
    #region AcesFilmicToneMappingEffect

    /// <summary>
    /// Enables/disables aces filmic tonemapper.
    /// </summary>
    public bool AcesFilmicEnabled;
    #endregion
    #region GrainEffect

    /// <summary>
    /// Adds grain to the final image.
    /// </summary>
    public bool AddGrainEnabled;
    #endregion

    /// <summary>
    /// Tonemapper settings for limited quality.
    /// </summary>
    public static readonly TonemapperSettings Limited = new TonemapperSettings()
    {
      AutoExposureMode = TonemapperExposureMode.Disabled,
      ColorCorrectionIsEnabled = false,
      SrgbGammaCorrectionEnabled = true,
      BloomIsEnabled = false,
      AcesFilmicEnabled = false,
    };
    /// <summary>
    /// Tonemapper settings for default quality.
    /// </summary>
    public static readonly TonemapperSettings Default = new TonemapperSettings()
    {
      AutoExposureMode = TonemapperExposureMode.Auto,
      TonemapperID = TonemapperTypes.Filmic,
      ExposureCorrectionValue = 0f,
      AutoExposureMiddleGrey = 0.4f,
      TonemapperShoulderStrength = 0.15f,
      TonemapperLinearStrength = 0.5f,
      TonemapperLinearAngle = 0.1f,
      TonemapperToeStrength = 0.2f,
      TonemapperToeNumerator = 0.02f,
      TonemapperToeDenominator = 0.3f,
      AutoExposureLowRangeLimit = 0.05f,
      AutoExposureHighRangeLimit = 0.35f,
      ColorCorrectionIsEnabled = true,
      ColorCorrectionCM2Factor = 1f,
      ColorCorrectionSaturation = 1f,
      ColorCorrectionBurnHighlights = 1f,
      ColorCorrectionCrushBlacks = 0f,
      SrgbGammaCorrectionEnabled = true,
      BloomIsEnabled = true,
      BloomThreshold = 2f,
      BloomMultiplier = 0.002f,
      AcesFilmicEnabled = true,
      AddGrainEnabled = true,
    };
    /// <summary>
    /// Tonemapper settings for single 3D objects.
    /// </summary>
    public static readonly TonemapperSettings Object3D = new TonemapperSettings()
    {
      AutoExposureMode = TonemapperExposureMode.Auto,
      TonemapperID = TonemapperTypes.Filmic,
      ExposureCorrectionValue = 0f,
      AutoExposureMiddleGrey = 0.6f,
      TonemapperShoulderStrength = 0.15f,
      TonemapperLinearStrength = 0.5f,
      TonemapperLinearAngle = 0.1f,
      TonemapperToeStrength = 0.2f,
      TonemapperToeNumerator = 0.02f,
      TonemapperToeDenominator = 0.3f,
      AutoExposureLowRangeLimit = 0.05f,
      AutoExposureHighRangeLimit = 0.7f,
      ColorCorrectionIsEnabled = true,
      ColorCorrectionCM2Factor = 1.1f,
      ColorCorrectionSaturation = 1f,
      ColorCorrectionBurnHighlights = 1.4f,
      ColorCorrectionCrushBlacks = 0f,
      SrgbGammaCorrectionEnabled = true,
      BloomIsEnabled = true,
      BloomThreshold = 2f,
      BloomMultiplier = 0.002f,
      AcesFilmicEnabled = true,
      AddGrainEnabled = true,
    };
  }
}
