/*
 * Sets a dimension's font size to the stored amount and returns a DimensionFontSizeCommand built
 * with the previous size.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetDimensionFontSizeCommand : DimensionValueCommandBase
    {
        /// <summary>
        /// Passes null as the dimension, together with the given size.
        /// </summary>
        public SetDimensionFontSizeCommand(double fontSize) : this((Dimension)null, fontSize)
        {
        }

        public SetDimensionFontSizeCommand(Dimension dimension, double fontSize) : base(dimension, fontSize)
        {
            base.Description = DralaVan.CommandsStrings.SET_DIMENSION_FONT_SIZE;
        }

        protected override Command ApplyTo(Dimension dimension, double value)
        {
            // Read first, so the returned command holds the size from before the change.
            double oldSize = dimension.FontData.Size;
            dimension.FontData.Size = value;
            return new DimensionFontSizeCommand(dimension, oldSize);
        }
    }
}
