namespace VeltaZa.Exporter
{
    /// <summary>
    /// View properties structure
    /// </summary>
    public struct ViewProperties
    {
        /// <summary>
        /// The effects quality of the visualization
        /// </summary>
        public VisualizationEffectsQuality EffectsQuality;

        /// <summary>
        /// Should planar reflections effect be enabled
        /// </summary>
        public bool IsPlanarReflectionEnabled;

        /// <summary>
        /// Should cube map reflections effect be enabled
        /// </summary>
        public bool IsCubeMapReflectionEnabled;

        /// <summary>
        /// Should matte reflections effect be enabled
        /// </summary>
        public bool IsMatteReflectionEnabled;

        /// <summary>
        /// Should shadows effect be enabled
        /// </summary>
        public bool AreShadowsEnabled;

        /// <summary>
        /// Sets the density value to use when shadows effect is enabled
        /// </summary>
        public float ShadowsDensity;

        /// <summary>
        /// Sets the GI light bounce amount.
        /// </summary>
        public float GIIntensity;

        /// <summary>
        /// Should Global Illumination effect be enabled
        /// </summary>
        public bool IsGlobalIlluminationEnabled;

        /// <summary>
        /// Sets the exposure correction
        /// </summary>
        public float ExposureCorrection;

        /// <summary>
        /// Should the antialiasing effect be enabled
        /// </summary>
        public bool IsAntialiasingAvailable;

        /// <summary>
        /// Name of the rendering style
        /// </summary>
        public string RenderingStyle;

        /// <summary>
        /// Is showing debug info enabled.
        /// Should be used for measuring perfomance and don't use this mode on release
        /// </summary>
        public bool ShowDebugInfo;

        /// <summary>
        /// Mode of filling the model
        /// </summary>
        public FillMode FillMode;

        /// <summary>
        /// Gets or sets the sanitary transparency.
        /// </summary>
        /// <value>The sanitary transparency.</value>
        public float SanitaryTransparency;

        /// <summary>
        ///  Sets type of stereo rendering
        /// </summary>
        public StereoscopicMode StereoscopicMode;

        /// <summary>
        ///  Defines "positively" behind window stereo
        ///  depth effect amount.
        /// </summary>
        public float StereoDepthAmount;
		
		/// <summary>
        ///  Set intensity of highlight.
        /// </summary>
        public float GlobalHighlight;

        /// <summary>
        /// Identifier of current light setup version.
        /// </summary>
        public int LightingSetupVersion;

        /// <summary>
        /// View properties with low quality effects
        /// </summary>
        public static ViewProperties Low
        {
            get
            {
                // Fields not set here keep their default of zero: ShadowsDensity, GIIntensity,
                // ExposureCorrection and LightingSetupVersion. RenderingStyle is string.Empty
                // rather than null, so a default-constructed ViewProperties (null style) never
                // equals Low.
                return new ViewProperties
                           {
                               EffectsQuality = VisualizationEffectsQuality.Low,
                               IsPlanarReflectionEnabled = false,
                               IsCubeMapReflectionEnabled = false,
                               IsMatteReflectionEnabled = false,
                               AreShadowsEnabled = false,
                               IsGlobalIlluminationEnabled = false,
                               IsAntialiasingAvailable = true,
                               RenderingStyle = string.Empty,
                               ShowDebugInfo = false,
                               FillMode = FillMode.Color,
                               StereoscopicMode = StereoscopicMode.None,
                               StereoDepthAmount = 18f,
                               GlobalHighlight = 10f,
                               SanitaryTransparency = 0.1f,
                           };
            }
        }

        /// <summary>
        /// ViewProperties with high quality effects
        /// </summary>
        public static ViewProperties High
        {
            get
            {
                // This differs from Low only in EffectsQuality and in turning on planar, cube map
                // and matte reflections, shadows and global illumination. The zero-valued fields
                // stay unset here as well.
                return new ViewProperties
                           {
                               EffectsQuality = VisualizationEffectsQuality.High,
                               IsPlanarReflectionEnabled = true,
                               IsCubeMapReflectionEnabled = true,
                               IsMatteReflectionEnabled = true,
                               AreShadowsEnabled = true,
                               IsGlobalIlluminationEnabled = true,
                               IsAntialiasingAvailable = true,
                               RenderingStyle = string.Empty,
                               ShowDebugInfo = false,
                               FillMode = FillMode.Color,
                               StereoscopicMode = StereoscopicMode.None,
                               StereoDepthAmount = 18f,
                               GlobalHighlight = 10f,
                               SanitaryTransparency = 0.1f
                           };
            }
        }

        #region Operators and methods
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(ViewProperties other)
        {
            // Every field takes part, so a new field must be added both here and in GetHashCode,
            // or two values with equal hashes could compare unequal. Floats go through Equals, so
            // NaN equals NaN here. RenderingStyle uses ordinal string equality, so null and empty
            // count as different.
            return EffectsQuality == other.EffectsQuality && IsPlanarReflectionEnabled == other.IsPlanarReflectionEnabled && IsCubeMapReflectionEnabled == other.IsCubeMapReflectionEnabled && IsMatteReflectionEnabled == other.IsMatteReflectionEnabled && AreShadowsEnabled == other.AreShadowsEnabled && IsGlobalIlluminationEnabled == other.IsGlobalIlluminationEnabled && IsAntialiasingAvailable == other.IsAntialiasingAvailable && string.Equals(RenderingStyle, other.RenderingStyle) && ShowDebugInfo.Equals(other.ShowDebugInfo) && FillMode == other.FillMode && StereoscopicMode == other.StereoscopicMode && StereoDepthAmount.Equals(other.StereoDepthAmount) && GlobalHighlight.Equals(other.GlobalHighlight) && SanitaryTransparency.Equals(other.SanitaryTransparency) && ShadowsDensity.Equals(other.ShadowsDensity) && GIIntensity.Equals(other.GIIntensity) && ExposureCorrection.Equals(other.ExposureCorrection) && LightingSetupVersion.Equals(other.LightingSetupVersion);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        /// <param name="obj">Another object to compare to.</param>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The type test also rejects boxed values of other types, which the cast would
            // otherwise throw on.
            return obj is ViewProperties && Equals((ViewProperties)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 overflows for most inputs. The unchecked block lets it wrap
            // instead of throwing when the project compiles checked.
            unchecked
            {
                // The order of the fields below does not need to match Equals. It only has to fold
                // in every field that Equals compares.
                int hashCode = (int)EffectsQuality;
                hashCode = (hashCode * 397) ^ IsPlanarReflectionEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsCubeMapReflectionEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsMatteReflectionEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ AreShadowsEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsGlobalIlluminationEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsAntialiasingAvailable.GetHashCode();
                // A null RenderingStyle contributes 0. This stays consistent with Equals, because
                // null never equals a non-null style there.
                hashCode = (hashCode * 397) ^ (RenderingStyle != null ? RenderingStyle.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ShowDebugInfo.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)FillMode;
                hashCode = (hashCode * 397) ^ SanitaryTransparency.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)StereoscopicMode;
                hashCode = (hashCode * 397) ^ StereoDepthAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ GlobalHighlight.GetHashCode();
                hashCode = (hashCode * 397) ^ ShadowsDensity.GetHashCode();
                hashCode = (hashCode * 397) ^ GIIntensity.GetHashCode();
                hashCode = (hashCode * 397) ^ ExposureCorrection.GetHashCode();
                hashCode = (hashCode * 397) ^ LightingSetupVersion.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(ViewProperties left, ViewProperties right)
        {
            // Both operands are struct copies, so this compares values and can never see a null.
            return left.Equals(right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(ViewProperties left, ViewProperties right)
        {
            return !(left == right);
        }
        #endregion
    }
}
