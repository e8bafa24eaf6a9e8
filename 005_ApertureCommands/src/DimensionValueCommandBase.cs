/*
 * Base for dimension commands that carry one numeric value: it stores the value and routes
 * CreateCommand to the subclass's ApplyTo with that value.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal abstract class DimensionValueCommandBase : DimensionCommandBase
    {
        /// <summary>
        /// The NaN initializer is always overwritten by the constructor.
        /// </summary>
        private readonly double amount = double.NaN;

        protected DimensionValueCommandBase(Dimension dimension, double amount) : base(dimension)
        {
            this.amount = amount;
        }

        protected double Amount
        {
            get
            {
                return amount;
            }
        }

        /// <summary>
        /// Each target dimension gets the same stored amount.
        /// </summary>
        protected override Command CreateCommand(Dimension dimension)
        {
            return ApplyTo(dimension, Amount);
        }

        protected abstract Command ApplyTo(Dimension dimension, double value);
    }
}
