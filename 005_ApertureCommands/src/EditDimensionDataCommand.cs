/*
 * Applies a whole DimensionData snapshot to a dimension. It returns an EditDimensionDataCommand
 * holding the data it replaced, so executing that command puts the old data back.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    internal class EditDimensionDataCommand : DimensionCommandBase
    {
        private DimensionData data;

        /// <summary>
        /// Passes null as the dimension.
        /// </summary>
        public EditDimensionDataCommand(DimensionData data) : this(null, data)
        {
        }

        public EditDimensionDataCommand(Dimension dimension, DimensionData data) : base(dimension)
        {
            this.data = data;
            base.Description = DralaVan.CommandsStrings.EDIT_DIMENSION;
        }

        private DimensionData Data
        {
            get
            {
                return data;
            }
        }

        protected override Command CreateCommand(Dimension dimension)
        {
            // If the dimension already holds equal data, nothing changes and no command is
            // recorded.
            if (DimensionData.GetData(dimension).Equals(Data))
            {
                return Command.DoNothing;
            }
            // The snapshot is taken before SetTo overwrites the dimension.
            DimensionData oldData = DimensionData.GetData(dimension);
            Data.SetTo(dimension);
            return new EditDimensionDataCommand(dimension, oldData);
        }
    }
}
