/*
 * Binds dimension commands to the PerElementCommand pattern, with Dimension as the element type.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal abstract class DimensionCommandBase : PerElementCommand<Dimension>
    {
        protected DimensionCommandBase(Dimension dimension) : base(dimension)
        {
        }
    }
}
