using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Priteza.Framework;

namespace VeltaZa.Exporter.RnderingStyles
{
    /// <summary>
    /// Rendering style.
    /// </summary>
    public abstract class RenderingStyleBase : IDisposable
    {
        /// <summary>
        /// Rendering style serialization name prefix.
        /// </summary>
        public const string RENDERING_STYLE_STRING_PREFIX = "RENDERING_STYLE";

        /// <summary>
        /// Separator for properties in serialized rendering style.
        /// </summary>
        public const char RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR = ';';

        private RenderingStyleModeBase _Mode;

        /// <summary>
        /// Applies rendering style.
        /// </summary>
        public abstract void Apply();

        /// <summary>
        /// Revert the effect of Apply
        /// </summary>
        public abstract void UnApply();

        /// <summary>
        /// Gets or sets the name of rendering style.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets style mode.
        /// </summary>
        public RenderingStyleModeBase Mode
        {
            get
            {
                return _Mode;
            }

            set
            {
                // Assigning a mode applies it at once, and assigning the same mode again applies
                // it again. A null value is stored without calling anything.
                _Mode = value;
                if (_Mode != null)
                    _Mode.Apply();
            }
        }

        /// <summary>
        /// Gets modes.
        /// </summary>
        public Collection<RenderingStyleModeBase> Modes { get; private set; }

        /// <summary>
        /// Initializes rendering style.
        /// </summary>
        /// <param name="name"></param>
        protected RenderingStyleBase(string name)
        {
            Modes = new Collection<RenderingStyleModeBase>();
            Name = name;
        }

        /// <summary>
        /// The expected script is "ModeName;param1;param2;" with the style name already removed.
        /// Null or empty input throws. An unknown mode name returns without changing Mode.
        /// </summary>
        public virtual void UpdateFromString(string script)
        {
            if (string.IsNullOrEmpty(script))
            {
                throw new ArgumentException("script");
            }

            string[] tokens = script.Split(new[] {RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR}, StringSplitOptions.RemoveEmptyEntries);

            foreach (RenderingStyleModeBase mode in Modes)
            {
                if (mode.Name == tokens[0])
                {
                    // This removes the mode name plus exactly one separator. It assumes the script
                    // starts with the name, with no leading separator. Example: "Sketch;3;" leaves
                    // "3;".
                    mode.UpdateFromString(script.Remove(0, tokens[0].Length + 1));

                    // The parameters are updated before the mode is assigned, so Apply in the
                    // setter sees the new values.
                    Mode = mode;

                    return;
                }
            }
        }

        /// <summary>
        /// Gets rendering style from string.
        /// Returns null if it is neccessaty
        /// </summary>
        /// <param name="script"></param>
        /// <param name="styles"></param>
        /// <returns></returns>
        public static RenderingStyleBase GetFromString(string script, IEnumerable<RenderingStyleBase> styles)
        {
            if (!string.IsNullOrEmpty(script))
            {
                string[] tokens = script.Split(new[] { RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);

                // A usable script needs at least a style name and a mode name. A single token
                // returns null, as does no matching style name.
                if(tokens.Length > 1)
                {
                    foreach (RenderingStyleBase style in styles)
                    {
                        if (style.Name == tokens[0])
                        {
                            // The matching instance from styles is updated in place and returned,
                            // not a copy.
                            style.UpdateFromString(script.Remove(0, tokens[0].Length + 1));

                            return style;
                        }
                    }
                }
            }

            return null;
        }

        public override string ToString()
        {
            // This produces "Style;" followed by the mode's own text. Example:
            // "Style;Mode;p1;p2;". With no mode it is "Style;", which GetFromString rejects.
            return string.Format("{0}{1}{2}", Name, RENDERING_STYLE_SCRIPT_ITEM_SEPARATOR, Mode);
        }

        /// <summary>
        /// Return resource string. Supports searching in field with old GIU style names.
        /// </summary>
        /// <param name="fieldParts"></param>
        /// <returns></returns>
        public static string GetFrameworkStringIncludingOldStyleNames(params string[] fieldParts)
        {
            // fieldParts needs at least two entries. Index 1 of the caller's array is overwritten
            // by the fallbacks below, so the caller sees the last name tried.
            string name = FrameworkStrings.GetStringByFieldNameParts(fieldParts);

            if (string.IsNullOrEmpty(name))
            {
                fieldParts[1] = "HANDDRAWING";

                name = FrameworkStrings.GetStringByFieldNameParts(fieldParts);
            }

            if (string.IsNullOrEmpty(name))
            {
                fieldParts[1] = "IMAGEFILTERS";

                name = FrameworkStrings.GetStringByFieldNameParts(fieldParts);
            }

            return name;
        }

        /// <summary>
        /// The base holds nothing to release. Derived styles override this.
        /// </summary>
        public virtual void Dispose()
        {
            
        }
    }
}
