/*
 * Rendering style backed by a SAS effect created by name. The constructor makes one
 * RenderingStyleMode for each technique of the effect and selects as Mode the technique equal to
 * the first entry of the effect's StandardGlobal Script. Apply and UnApply pass the effect name,
 * and on apply the mode name, to the control adapter's generation, and only when it is an
 * AdvancedGeneration.
 */
using RenderingStyleControls;
using Priteza.Wrapper3D;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Mediate;
using VeltaZa.Rendering;
using VeltaZa.Rendering.Sas;
using VeltaZa.Rendering.Sas.Parameters;
using GalmeRel;

namespace VeltaZa.Exporter.PritezaEngine1.RenderingStyles
{
    /// <summary>
    /// This class represents rendering style using SAS effect
    /// </summary>
    public class SasRenderingStyle : RenderingStyleBase
    {
        #region Fields

        private readonly string _effectName;
        private readonly ControlAdapter _controlAdapter;
        private readonly SasEffect _sasEffect;

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="SasRenderingStyle"/> class.
        /// </summary>
        /// <param name="effectName">Name of the effect.</param>
        /// <param name="controlAdapter">The control adapter.</param>
        /// <param name="styleName">Name of the style.</param>
        public SasRenderingStyle(string effectName, ControlAdapter controlAdapter, string styleName)
            : base(styleName)
        {
            _effectName = effectName;
            _controlAdapter = controlAdapter;
            // One effect is created for each style, and all of its modes share it.
            _sasEffect = PritezaEngine.Instance.EffectManager.CreateSasEffect(_effectName);

            RenderingStyleMode defaultMode = null;

            foreach (var technique in _sasEffect.Techniques)
            {
                var mode = new RenderingStyleMode(_sasEffect,
                                                technique,
                                                this);

                // If no technique matches, Mode is set to null; an empty Script makes the index
                // throw.
                if (technique == _sasEffect.StandardGlobal.Script[0])
                {
                    defaultMode = mode;
                }

                Modes.Add(mode);
            }
            
            Mode = defaultMode;
        }

        #region RenderingStyleBase Members

        /// <summary>
        /// Applies this instance.
        /// </summary>
        public override void Apply()
        {
            // Nothing is applied when the generation is not an AdvancedGeneration or when no mode
            // is selected.
            var generation = _controlAdapter.Generation as AdvancedGeneration;
            if (generation != null && Mode != null)
            {
                generation.ApplyRenderingStyle(_effectName, Mode.Name);
            }
        }

        /// <summary>
        /// Unapplies this instance.
        /// </summary>
        public override void UnApply()
        {
            var generation = _controlAdapter.Generation as AdvancedGeneration;
            if (generation != null)
            {
                // Unapplying needs only the effect name, not the mode.
                generation.UnapplyRenderingStyle(_effectName);
            }
        }

        #endregion
    }
}
