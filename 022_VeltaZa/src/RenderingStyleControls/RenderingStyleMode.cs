/*
 * Represents one technique of a SAS effect as a selectable mode of a rendering style. The
 * constructor makes an editor control for each technique parameter whose UIWidget is Color or
 * Slider and adds it to the inherited Parameters list. Apply makes this technique the effect's
 * current one.
 */
using System.Drawing;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Exporter.PritezaEngine1.RenderingStyles;
using VeltaZa.Rendering.Sas;
using VeltaZa.Rendering.Sas.Parameters;
using GalmeRel;

namespace RenderingStyleControls
{
    /// <summary>
    /// Mode bound to a single technique of a SAS effect that it shares with the style's other
    /// modes.
    /// </summary>
    class RenderingStyleMode: RenderingStyleModeBase
    {
        #region Fields

        private readonly SasEffect _sasEffect;
        private readonly SasTechnique _sasTechnique;

        #endregion

        #region Constructors

        internal RenderingStyleMode( SasEffect sasEffect, SasTechnique sasTechnique, RenderingStyleBase style )
            : base(style)
        {
            _sasEffect = sasEffect;
            _sasTechnique = sasTechnique;
            
            // Parameters with any other UIWidget get no control and are left out of Parameters.
            foreach (var parameter in _sasTechnique.Parameters)
            {
                switch (parameter.UIWidget)
                {
                    case UIWidget.Color:
                        // The controls keep this mode so they can build their names from
                        // Style.Name later.
                        var editParameterColor = new ColorStyleParameter(this, parameter);
                        // The 150x88 size replaces the 150x64 that ColorStyleParameter sets in its
                        // own layout.
                        editParameterColor.Size = new System.Drawing.Size(150, 88);
                        editParameterColor.BackColor = System.Drawing.Color.Transparent;

                        Parameters.Add(editParameterColor);
                        break;
                    case UIWidget.Slider:
                        var sliderParameterColor = new SasSliderStyleParameter(this, parameter);
                        sliderParameterColor.Size = new System.Drawing.Size(150, 88);
                        sliderParameterColor.BackColor = System.Drawing.Color.Transparent;

                        Parameters.Add(sliderParameterColor);
                        break;
                }
            }
        }

        #endregion


        #region RenderingStyleModeBase Members

        public override string UiName
        {
            get
            {
                // The localization key is built from the style name, "MODE" and the technique
                // name.
                return RenderingStyleBase.GetFrameworkStringIncludingOldStyleNames(new string[] { "RENDERING_STYLE", Style.Name, "MODE", _sasTechnique.Name });
            }
        }

        public override string Name
        {
            get
            {
                // The raw technique name; SasRenderingStyle.Apply passes it to the generation as
                // the mode name.
                return _sasTechnique.Name;
            }
        }

        /// <summary>
        /// Parameter values are not copied here; only the effect's current technique is changed.
        /// </summary>
        public override void Apply()
        {
            // just change technique. All the other changes will be applied automatically because of referenced parameters mechanism
            _sasEffect.Technique = _sasTechnique;
        }
        #endregion
    }
}
