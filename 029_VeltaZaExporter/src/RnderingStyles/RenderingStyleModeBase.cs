/*
 * Stores a rendering mode's parameters and converts them to and from text: ToString writes the
 * mode Name and then each parameter, each followed by ';', and UpdateFromString reads back only
 * the parameter part, assigning tokens to Parameters by position.
 * RenderingStyleBase.UpdateFromString strips the mode name before calling it and then sets the
 * mode, which applies it.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace VeltaZa.Exporter.RnderingStyles
{
    /// <summary>
    /// Defines rendering style mode
    /// </summary>
    public abstract class RenderingStyleModeBase
    {
        #region Constants
        /// <summary>
        /// Name of rendering style mode
        /// </summary>
        public abstract string UiName { get; }

        /// <summary>
        /// Engine-based name of mode
        /// </summary>
        public abstract string Name { get; }

        #endregion

        #region Vars
        protected const string RenderingStyleModePrefix = "MODE";
        protected RenderingStyleBase _Style = null;
        #endregion

        /// <summary>
        /// Apllies settings on rendering pipeline.
        /// </summary>
        public abstract void Apply();

        /// <summary>
        /// Custom parameters of rendering style mode
        /// </summary>
        public Collection<IStyleParameter> Parameters { get; private set; }

        /// <summary>
        /// Parent style
        /// </summary>
        public RenderingStyleBase Style { get { return _Style; } }

        /// <summary>
        /// Initializes a new RenderingStyleModeBase
        /// </summary>
        /// <param name="parentStyle"></param>
        protected RenderingStyleModeBase(RenderingStyleBase parentStyle)
        {
            _Style = parentStyle;

            // The order of this collection is the serialization order, so ToString and
            // UpdateFromString both depend on parameters keeping their indices.
            Parameters = new Collection<IStyleParameter>();
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder(Name);

            str.Append(RenderingStyleBase.RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR);

            foreach (IStyleParameter parameter in Parameters)
            {
                // Appends the parameter's own ToString text; with a mode named X and parameters a
                // and b the result is "X;a;b;", ending with a separator.
                str.Append(parameter);
                str.Append(RenderingStyleBase.RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR);
            }

            return str.ToString();
        }

        public void UpdateFromString(string str)
        {
            // An empty parameter string is accepted only for a mode that has no parameters.
            if (string.IsNullOrEmpty(str))
            {
                if(Parameters.Count > 0)
                    throw new ArgumentException("script");

                return;
            }

            // RemoveEmptyEntries drops the trailing ';' and empty slots, so "a;;b;" yields two
            // tokens.
            string[] tokens = str.Split(new[] { RenderingStyleBase.RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);

            // The token count must match exactly; "a;b" for three parameters throws before any
            // parameter is changed.
            if (tokens.Length != Parameters.Count)
            {
                throw new ArgumentException("script");
            }
            else
            {
                for (int idxParam = 0; idxParam < tokens.Length; idxParam++)
                {
                    Parameters[idxParam].UpdateFromString(tokens[idxParam]);
                }
            }
        }
    }
}
