/*
 * Base for full-screen shader passes. The constructor creates the named effect. Each frame,
 * BeginScene selects the technique by name and starts the effect on the current render target and
 * depth-stencil surface, Perform refreshes pixel-to-texel parameters when the quad size changes
 * and then draws, and EndScene closes the scene. OnLoadContent pairs each parameter that carries a
 * ConvertPixelsToTexels annotation with the parameter that annotation names, and OnUnloadContent
 * releases those pairs. BeginScene, Perform and EndScene do nothing without pixel shader 3.0.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GalmeRel;
using SlimDX.Direct3D9;
using System;
using System.Xml.Serialization;
using VeltaZa.Core.Components;
using VeltaZa.Mediate;
using VeltaZa.Rendering.Sas;

namespace VeltaZa.Rendering.ScreenSpace
{
    /// <summary>
    /// Base class for all sreenspace processes like color grading, depth of field, bloom , motion blur etc.
    /// </summary>
    public class ScreenSpaceProcess : IDrawingOrderableResource
    {
        /// <summary>
        /// Annotation whose string value names the pixel-size array parameter from which the
        /// annotated texel-size parameter is derived.
        /// </summary>
        private const string CONVERT_PIXELS_TO_TEXELS = "ConvertPixelsToTexels";

        protected readonly string m_effectName;
        protected string m_techniqueName;
        protected DrawingOrderType m_drawingOrderType;

        private readonly SasEffect m_sasEffect;
        /// <summary>
        /// Null until IsAvailable first runs, then cached so the device capabilities are read once;
        /// subclasses may store a stricter result.
        /// </summary>
        protected bool? m_isAvailable;
        /// <summary>
        /// Empty is 0 by 0, so the first Perform with a nonzero quad always computes texel sizes.
        /// </summary>
        private Size m_lastSize = Size.Empty;

        /// <summary>
        /// Parallel lists: entry i of each list forms one texel/pixel pair, and the two entries are
        /// added and removed together.
        /// </summary>
        private readonly List<EffectHandle> m_texelParameters = new List<EffectHandle>();
        private readonly List<EffectHandle> m_pixelParameters = new List<EffectHandle>();

        /// <summary>
        /// Returns the drawing order of the resource.
        /// </summary>
        public DrawingOrderType DrawingOrderType
        {
            get { return m_drawingOrderType; }
        }

        public SasEffect SasEffect
        {
            get { return m_sasEffect; }
        }
        
        public bool UseGBuffer { get; protected set; }

        public virtual bool IsAvailable
        {
            get
            {
                if (!m_isAvailable.HasValue)
                    m_isAvailable = (PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device.Capabilities.PixelShaderVersion >= System.Version.Parse("3.0"));
                return m_isAvailable.GetValueOrDefault() == true && m_isAvailable.HasValue;
            }
        }

        /// <summary>
        /// Creates a new instantio of ScreenSpaceProcess.
        /// </summary>
        /// <param name="effectName">Effect name.</param>
        /// <param name="techniqueName">Effect's technique name.</param>
        /// <param name="drawingOrderType">DrawingOrder type.</param>
        public ScreenSpaceProcess(string effectName, string techniqueName, DrawingOrderType drawingOrderType = DrawingOrderType.NeverMind)
        {
            m_effectName = effectName;
            m_techniqueName = techniqueName;
            m_drawingOrderType = drawingOrderType;
            m_sasEffect = PritezaEngine.Instance.EffectManager.CreateSasEffect(m_effectName);
        }

        public virtual void BeginScene()
        {
            if (!IsAvailable) return;

            // If no technique has that name, Technique is set to null.
            var technique = m_sasEffect.Techniques.FirstOrDefault(t => t.Name == m_techniqueName);
            m_sasEffect.Technique = technique;

            var device = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device;
            m_sasEffect.BeginScene(device.GetRenderTarget(0), device.DepthStencilSurface);
        }

        public virtual void Perform(RenderQuad renderQuad)
        {
            if (!IsAvailable) return;

            var effect = SasEffect.Effect;
            // Texel sizes are rebuilt only when the quad size differs from the last one. For an
            // 800 by 600 quad, invSize is (0.00125, 0.00167), and each element of the pixel array
            // is combined with it.
            if (m_lastSize.Width != renderQuad.Width || m_lastSize.Height != renderQuad.Height)
            {
                for (int i = 0; i < m_texelParameters.Count; i++)
                {
                    var invSize = new Float2(1.0f / renderQuad.Width, 1.0f / renderQuad.Height);
                    var parameter = m_texelParameters[i];
                    // The element count of the texel parameter sizes both the read of its pixel
                    // partner and the new array.
                    var length = effect.GetParameterDescription(parameter).Elements;
                    var pixelSizesArray = effect.GetValue<Float2>(m_pixelParameters[i], length);
                    var texelSizesArray = new Float2[length];
                    for (int j = 0; j < length; j++)
                        texelSizesArray[j] = Float2.Modulate(pixelSizesArray[j], invSize);
                    effect.SetValue(m_texelParameters[i], texelSizesArray);
                }
                // Remembered so that later frames at the same size skip the recomputation.
                m_lastSize = new Size(renderQuad.Width, renderQuad.Height);
            }

            m_sasEffect.Draw(renderQuad);
        }

        public virtual void EndScene()
        {
            if (!IsAvailable) return;

            m_sasEffect.EndScene();
        }

        public virtual void Initialize(Core.Rendering.GraphicsDeviceManager graphicsDeviceManager)
        {
        }

        public virtual void OnLoadContent()
        {
             // Walks every effect parameter by index; handles that are not kept as a pair are
             // disposed at the end of the iteration.
             for (int i = 0; i < SasEffect.Effect.Description.Parameters; i++)
            {
                var p = SasEffect.Effect.GetParameter(null, i);
                var hasOffsets = false;
                using (var annotation = SasEffect.Effect.GetAnnotation(p, CONVERT_PIXELS_TO_TEXELS))
                {
                    if (annotation != null)
                    {
                        // Parameters whose named partner does not exist are skipped.
                        var match = SasEffect.Effect.GetParameter(null, SasEffect.Effect.GetString(annotation));
                        if (match == null)
                            continue;

                        m_texelParameters.Add(p);
                        m_pixelParameters.Add(match);
                        hasOffsets = true;
                    }
                }
                if (!hasOffsets)
                    p.Dispose();
            }
        }

        public virtual void OnUnloadContent()
        {
            // Resetting the size makes the next Perform after a reload recompute texel values even
            // when the size is unchanged.
            m_lastSize = Size.Empty;

            foreach (var p in m_texelParameters)
                p.Dispose();
            foreach (var p in m_pixelParameters)
                p.Dispose();
            // Cleared so a later OnLoadContent does not add duplicate pairs.
            m_texelParameters.Clear();
            m_pixelParameters.Clear();
        }

        public virtual void Dispose()
        { }
    }
}
