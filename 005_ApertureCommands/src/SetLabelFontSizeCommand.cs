/*
 * Sets the font size of a label through LabelValueCommandBase, which passes the stored size to
 * Apply; the returned command of the same type carries the old size.
 */
using DralaVan;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetLabelFontSizeCommand : LabelValueCommandBase
    {
        public SetLabelFontSizeCommand(Label label, double size)
            : base(label, size)
        {
            Description = CommandsStrings.SET_LABEL_FONT_SIZE;
        }

        public SetLabelFontSizeCommand(double size)
            : this(null, size)
        {
        }

        protected override Command Apply(Label label, double size)
        {
            double oldSize = label.FontData.Size;
            label.FontData.Size = size;

            return new SetLabelFontSizeCommand(label, oldSize);
        }
    }
}
