/*
 * Sets the text of a simple dimension, or of one element of a chain. It returns a
 * DimensionTextCommand with the previous text and the same element index.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class SetDimensionTextCommand : DimensionCommandBase
    {
        /// <summary>
        /// -1 selects the dimension's own text rather than one chain element.
        /// </summary>
        private int elementIndex = -1;

        public SetDimensionTextCommand(string text, int elementIndex) : this(null, text, elementIndex)
        {
        }

        public SetDimensionTextCommand(Dimension dimension, string text, int elementIndex) : base(dimension)
        {
            base.Description = DralaVan.CommandsStrings.SET_DIMENSION_TEXT;
            this.Text = text;
            this.elementIndex = elementIndex;
        }

        private string Text { get; set; }

        protected override Command CreateCommand(Dimension dimension)
        {
            SimpleDimension simpleDimension = dimension as SimpleDimension;
            // Dimensions that are not SimpleDimension are left unchanged.
            if (simpleDimension == null)
            {
                return Command.DoNothing;
            }
            string text = simpleDimension.Text;
            ChainDimension chainDimension = dimension as ChainDimension;
            // An element is targeted only for a chain with more than one segment and an index
            // other than -1. A single-segment chain, or index -1, sets the dimension's own text.
            if (chainDimension != null && chainDimension.SegmentsCount > 1 && this.elementIndex != -1)
            {
                ChainDimensionElement chainElement = chainDimension.GetChainElement(this.elementIndex);
                text = chainElement.Text;
                chainElement.Text = this.Text;
            }
            else
            {
                simpleDimension.Text = this.Text;
            }
            ChangeManager.Invalidate(dimension, ChangeAspect.DimensionText);
            // The index is passed on even when the dimension's own text was set.
            return new DimensionTextCommand(dimension, text, this.elementIndex);
        }
    }
}
