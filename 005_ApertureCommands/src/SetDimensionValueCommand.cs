/*
 * Carries a numeric value for a dimension through DimensionValueCommandBase, but ApplyTo makes no
 * change to the dimension and returns Command.DoNothing.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class SetDimensionValueCommand : DimensionValueCommandBase
    {
        /// <summary>
        /// Passes null as the dimension.
        /// </summary>
        public SetDimensionValueCommand(double value) : this((Dimension)null, value)
        {
        }

        public SetDimensionValueCommand(Dimension dimension, double value) : base(dimension, value)
        {
            base.Description = DralaVan.CommandsStrings.SET_DIMENSION_VALUE;
        }

        protected override Command ApplyTo(Dimension dimension, double value)
        {
            return Command.DoNothing;
        }
    }
}
