/*
 * Rebuilds the draft elements of one associated mode. Every element whose AssociatedMode equals
 * the given mode is removed, except elevation marks; user-created elements are removed too.
 * Dimensions and electric symbols are then auto-created again through the mode's shell. All three
 * results are inserted into one cumulative command, so the reset is recorded as a single command.
 */
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    internal class ResetDraftElementsCommand : DocumentCommand
    {
        private readonly AssociatedMode associatedMode;

        internal ResetDraftElementsCommand(AssociatedMode associatedMode)
        {
            Description = CommandsStrings.RESET_DRAFT_ELEMENTS;

            this.associatedMode = associatedMode;
        }

        private AssociatedMode AssociatedMode
        {
            get
            {
                return associatedMode;
            }
        }

        public override Command Execute(Document document)
        {
            if (AssociatedMode == null)
            {
                return DoNothing;
            }

            CumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

            DraftElementCollection existedDraftElements = GetExistedDraftElements(document, AssociatedMode);

            // Removal runs before both auto-create commands, which collect the mode's auto-created
            // elements from the document when they execute.
            cumulativeCommand.Insert(new RemoveSelectedElementsCommand(existedDraftElements).Execute(document));

            // The shell may be null. In that case the auto-create commands fall back to the
            // manager's current associated mode, which need not be this one.
            AssociatedModeShell shell = DraftElementManager.GetAssociatedModeShell(AssociatedMode);

            cumulativeCommand.Insert(new DimensionAutoCreateCommand(shell).Execute(document));

            cumulativeCommand.Insert(new AutoCreateElectricSymbolsCommand(shell).Execute(document));

            return cumulativeCommand;
        }

        /// <summary>
        /// Elevation marks are kept; any other element in the mode is collected regardless of
        /// AutoCreated.
        /// </summary>
        private static DraftElementCollection GetExistedDraftElements(Document document, AssociatedMode associatedMode)
        {
            DraftElementCollection draftElementCollection = new DraftElementCollection();

            foreach (DraftElement current in document.DraftElements)
            {
                if (current.AssociatedMode.Equals(associatedMode))
                {
                    if (!(current is ElevationMark))
                    {
                        draftElementCollection.Add(current);
                    }
                }
            }

            return draftElementCollection;
        }
    }
}
