using VeltaZa.Core.CustomVertices;
using VeltaZa.Mediate;
using VeltaZa.Rendering.Sas.Parameters;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GalmeRel;
using SlimDX;
using SlimDX.Direct3D9;

namespace VeltaZa.Rendering.ScreenSpace
{
    /// <summary>
    /// Sky gradient filter, screen space filter of the sky dome.
    /// </summary>
    public class Sky : ScreenSpaceProcess
    {
        private const string EFFECT_NAME = "Sky.fx";
        private const string TECHNIQUE_NAME = "Main";

        private readonly Scene.Camera m_camera;
        private bool m_areParamsInted;
        private SasParameter m_gWvpIXfParameter;

        #region Parameters needed for technique creation.

        private SasParameter m_multiplier;
        private SasParameter m_rgbUnitConversion;
        private SasParameter m_haze;
        private SasParameter m_redBlueShift;
        private SasParameter m_saturation;
        private SasParameter m_horizonHeight;
        private SasParameter m_horizonBlur;
        private SasParameter m_groundColor;
        private SasParameter m_nightColor;
        private SasParameter m_sunDirection;
        private SasParameter m_sunDiskIntensity;
        private SasParameter m_sunDiskScale;
        private SasParameter m_sunGlowIntensity;

        #endregion

        /// <summary>
        /// Overall color brightness.
        /// </summary>
        public float Multiplier
        {
            // Every sky property reads and writes the effect parameter directly. None of them is
            // usable until OnLoadContent has bound the field.
            get { return m_multiplier.GetValue<float>(); }
            set { m_multiplier.SetValue(value); }
        }

        #region Atmosphere parameters.

        /// <summary>
        /// Values will modulate the horizon color per channel. 
        /// Can be used for scene like end-level areas to give the sky a neidred/crimson feel. 
        /// </summary>
        public Color RgbUnitConversion
        {
            // The colour is stored in the shader as a Float4 and converted through ARGB both ways,
            // so precision beyond 8 bits per channel is lost on read.
            get { return System.Drawing.Color.FromArgb(m_rgbUnitConversion.GetValue<Float4>().ToArgb(false)); }
            set { m_rgbUnitConversion.SetValue(Float4.FromArgb(value.ToArgb())); }
        }

        /// <summary>
        /// Haze is an estimation of the atmospheric density for the scene.
        /// </summary>
        public float Haze
        {
            get { return m_haze.GetValue<float>(); }
            set { m_haze.SetValue(value); }
        }

        /// <summary>
        /// Changes the color of the sky based on the the view angle yielding a slight red/blue shift.
        /// </summary>
        public float RedBlueShift
        {
            get { return m_redBlueShift.GetValue<float>(); }
            set { m_redBlueShift.SetValue(value); }
        }

        /// <summary>
        /// Controls the saturation of the sky.
        /// </summary>
        public float Saturation 
        {
            get { return m_saturation.GetValue<float>(); }
            set { m_saturation.SetValue(value); }
        }

        /// <summary>
        /// Controls the altitude of horizon in the sky, lower values move the horizon toward the top of the screen.
        /// </summary>
        public float HorizonHeight 
        {
            get { return m_horizonHeight.GetValue<float>(); }
            set { m_horizonHeight.SetValue(value); }
        }

        /// <summary>
        /// Controls the sharpness of the horizon (lower values yield a smoother horizon).
        /// </summary>
        public float HorizonBlur 
        {
            get { return m_horizonBlur.GetValue<float>(); }
            set { m_horizonBlur.SetValue(value); }
        }

        /// <summary>
        /// Ground color.
        /// </summary>
        public Color GroundColor 
        {
            get { return System.Drawing.Color.FromArgb(m_groundColor.GetValue<Float4>().ToArgb(false)); }
            set { m_groundColor.SetValue(Float4.FromArgb(value.ToArgb())); }
        }

        /// <summary>
        /// Nighttime sky color.
        /// </summary>
        public Color NightColor 
        {
            get { return Color.FromArgb(m_nightColor.GetValue<Float4>().ToArgb(false)); }
            set { m_nightColor.SetValue(Float4.FromArgb(value.ToArgb())); }
        }
        #endregion

        #region Sun parameters

        /// <summary>
        /// Direction vector of the sun.
        /// </summary>
        public Float3 SunDirection 
        {
            get { return m_sunDirection.GetValue<Float3>(); }
            set { m_sunDirection.SetValue(value); }
        }

        /// <summary>
        /// How bright the sun is.Should generally be between 0.5 and 2.0.
        /// </summary>
        public float SunDiskIntensity 
        {
            get { return m_sunDiskIntensity.GetValue<float>(); }
            set { m_sunDiskIntensity.SetValue(value); }
        }

        /// <summary> 
        /// How big the sun is. Large values reduce the size of the apparent disk of the sun (higher values yield a smaller and sharper sun).
        /// </summary>
        public float SunDiskScale 
        {
            get { return m_sunDiskScale.GetValue<float>(); }
            set { m_sunDiskScale.SetValue(value); }
        }

        /// <summary>
        ///  Intensity of the glow around the sun, appears around the horizon even if the sun is not currently in the sky.
        /// Should generally be between 0.2 and 2.0.
        /// </summary>
        public float SunGlowIntensity 
        {
            get { return m_sunGlowIntensity.GetValue<float>(); }
            set { m_sunGlowIntensity.SetValue(value); }
        }
        #endregion

        public override bool IsAvailable
        {
            get
            {
                // The capability check runs once and is cached in m_isAvailable; later device
                // changes are not picked up. It also requires the base pixel shader 3.0 check to
                // pass.
                if (!m_isAvailable.HasValue)
                    m_isAvailable = (base.IsAvailable && (PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device.Capabilities.MaxPixelShader30InstructionSlots >= 1024));

                // This is true only when the cached value exists and is true; a null cache reads
                // as unavailable.
                return m_isAvailable.GetValueOrDefault() == true && m_isAvailable.HasValue;
            }
        }

        /// <summary>
        /// Instantiates the Sky process.
        /// </summary>
        /// <param name="generation">Rendering generation instance.</param>
        public Sky(AdvancedGeneration generation)
            : base(EFFECT_NAME, TECHNIQUE_NAME, DrawingOrderType.First)
        {
            m_camera = generation.SceneGraph.Camera;
        }

        public override void Perform(RenderQuad renderQuad)
        {
            // The sky shader gets the inverse of view times projection, so it can turn screen
            // positions back into world-space view rays.
            var projMatrix = Float4x4.Identity * m_camera.ViewMatrix * m_camera.ProjectionMatrix;
            // Invert works in place on the local copy, so the camera's own matrices are left
            // unchanged.
            projMatrix.Invert();
            m_gWvpIXfParameter.SetValue(projMatrix);

            // The matrix must be set before the base draw, or the quad would render with the
            // previous frame's inverse.
            base.Perform(renderQuad);
        }

        public override void OnLoadContent()
        {
            base.OnLoadContent();

            // The lookup by name happens only once; if the effect has no "gWvpIXf" parameter, this
            // stays null and Perform will throw.
            if (m_gWvpIXfParameter == null)
                m_gWvpIXfParameter = SasEffect.Parameters.FirstOrDefault(p => p.Name == "gWvpIXf");
            
            #region Initialize parameters.

            // Parameter fields are bound on the first load only. Later reloads keep the
            // SasParameter objects found the first time.
            if (!m_areParamsInted)
            {
                foreach (var parameter in SasEffect.Parameters)
                {
                    // Names must match the effect file exactly. Unmatched parameters are ignored,
                    // and any property whose field was never bound throws on access.
                    switch (parameter.Name)
                    {
                        case "multiplier":
                            m_multiplier = parameter;
                            break;
                        case "rgb_unit_conversion":
                            m_rgbUnitConversion = parameter;
                            break;
                        case "haze":
                            m_haze = parameter;
                            break;
                        case "redblueshift":
                            m_redBlueShift = parameter;
                            break;
                        case "saturation":
                            m_saturation = parameter;
                            break;
                        case "horizon_height":
                            m_horizonHeight = parameter;
                            break;
                        case "horizon_blur":
                            m_horizonBlur = parameter;
                            break;
                        case "ground_color":
                            m_groundColor = parameter;
                            break;
                        case "night_color":
                            m_nightColor = parameter;
                            break;
                        case "sun_direction":
                            m_sunDirection = parameter;
                            break;
                        case "sun_disk_intensity":
                            m_sunDiskIntensity = parameter;
                            break;
                        case "sun_disk_scale":
                            m_sunDiskScale = parameter;
                            break;
                        case "sun_glow_intensity":
                            m_sunGlowIntensity = parameter;
                            break;
                    }
                }

                m_areParamsInted = true;
            }
            #endregion
        }
    }
}
