/*
 * Turns one or more FontStyle flags on or off in a label's font data, leaving the other flags as
 * they are.
 */
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetLabelFontStyleCommand : LabelCommandBase
    {
        private readonly FontStyle fontStyle;
        private readonly bool value;

        public SetLabelFontStyleCommand(Label label, FontStyle fontStyle, bool value)
            : base(label)
        {
            this.fontStyle = fontStyle;
            this.value = value;
            Description = CommandsStrings.SET_LABEL_FONT_STYLE;
        }

        public SetLabelFontStyleCommand(FontStyle fontStyle, bool value)
            : this(null, fontStyle, value)
        {
        }

        protected override Command CreateCommand(Label label)
        {
            FontStyle oldStyle = label.FontData.Style;
            // Example: the old style is Bold and this command turns Italic on. The new style is
            // Bold | Italic, the XOR below is Italic, and the reverse clears Italic only. Had
            // Italic already been set, the XOR would be Regular (no flags) and the reverse would
            // change nothing.
            if (value)
            {
                label.FontData.Style |= fontStyle;
            }
            else
            {
                label.FontData.Style &= ~fontStyle;
            }

            // Undo touches only the flags this command actually changed.
            return new SetLabelFontStyleCommand(label, oldStyle ^ label.FontData.Style, !value);
        }
    }
}
