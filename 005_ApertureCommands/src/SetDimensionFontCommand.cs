/*
 * Sets the font name of a dimension and returns a DimensionFontNameCommand built with the name it
 * had before.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetDimensionFontCommand : DimensionCommandBase
    {
        /// <summary>
        /// The cast selects the two-argument constructor and passes null as the dimension.
        /// </summary>
        public SetDimensionFontCommand(string fontName) : this((Dimension)null, fontName)
        {
        }

        public SetDimensionFontCommand(Dimension dimension, string fontName) : base(dimension)
        {
            FontName = fontName;
            base.Description = DralaVan.CommandsStrings.SET_DIMENSION_FONT;
        }

        private string FontName { get; set; }

        protected override Command CreateCommand(Dimension dimension)
        {
            // Read before assignment, so the returned command gets the old name.
            string oldFontName = dimension.FontData.Name;
            dimension.FontData.Name = FontName;
            return new DimensionFontNameCommand(dimension, oldFontName);
        }
    }
}
