/*
 * Sets the font name in a label's font data and returns a command of the same type with the old
 * name as its reverse.
 */
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetLabelFontCommand : LabelCommandBase
    {
        private readonly string fontName;

        public SetLabelFontCommand(Label label, string fontName)
            : base(label)
        {
            this.fontName = fontName;
            Description = CommandsStrings.SET_LABEL_FONT;
        }

        /// <summary>
        /// Label-less form: a null label goes to the base, and the label comes in through
        /// CreateCommand.
        /// </summary>
        public SetLabelFontCommand(string fontName)
            : this(null, fontName)
        {
        }

        protected override Command CreateCommand(Label label)
        {
            string oldFont = label.FontData.Name;
            label.FontData.Name = fontName;

            return new SetLabelFontCommand(label, oldFont);
        }
    }
}
