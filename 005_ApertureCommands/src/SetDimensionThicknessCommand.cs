/*
 * Sets a dimension's line width to the stored amount and returns a SetDimensionThicknessCommand
 * carrying the previous width, so running that command restores it.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetDimensionThicknessCommand : DimensionValueCommandBase
    {
        public SetDimensionThicknessCommand(double thickness) : this((Dimension)null, thickness)
        {
        }

        public SetDimensionThicknessCommand(Dimension dimension, double thickness) : base(dimension, thickness)
        {
            base.Description = DralaVan.CommandsStrings.SET_DIMENSION_THICKNESS;
        }

        protected override Command ApplyTo(Dimension dimension, double value)
        {
            float oldWidth = dimension.LineWidth;
            // LineWidth is a float, so the double amount is narrowed; the old width is widened
            // back to double for the returned command.
            dimension.LineWidth = (float)value;
            return new SetDimensionThicknessCommand(dimension, (double)oldWidth);
        }
    }
}
