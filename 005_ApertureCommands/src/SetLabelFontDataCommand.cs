/*
 * Sets a label's font name, size, color, background color and frame color together, returning a
 * command of the same type with the old values as its reverse.
 */
using System.Drawing;
using DralaVan;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetLabelFontDataCommand : LabelCommandBase
    {
        private FontData fontData;
        private Color frameColor;

        public SetLabelFontDataCommand(Label label, FontData fontData, Color frameColor)
            : base(label)
        {
            Description = CommandsStrings.SET_LABEL_PROPERTIES;
            this.fontData = fontData;
            this.frameColor = frameColor;
        }

        protected override Command CreateCommand(Label label)
        {
            // Only these four fields are saved and applied; the label keeps its own FontData
            // object, and other members such as Style are left as they are.
            FontData oldFontData = new FontData
            {
                Name = label.FontData.Name,
                Size = label.FontData.Size,
                Color = label.FontData.Color,
                BackgroundColor = label.FontData.BackgroundColor
            };
            Color oldFrameColor = label.FrameColor;

            label.FontData.Name = fontData.Name;
            label.FontData.Size = fontData.Size;
            label.FontData.Color = fontData.Color;
            label.FontData.BackgroundColor = fontData.BackgroundColor;
            // Frame color belongs to the label, not to FontData, so it is saved and restored
            // separately.
            label.FrameColor = frameColor;

            return new SetLabelFontDataCommand(label, oldFontData, oldFrameColor);
        }
    }
}
