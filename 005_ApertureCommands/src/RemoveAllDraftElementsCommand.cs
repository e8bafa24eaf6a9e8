/*
 * Removes a set of draft elements, by default the elements that are visible when the command is
 * constructed. Auto-created dimensions and output symbols are only hidden through
 * SetDimensionVisibilityCommand; every other element is removed. The executed results go into one
 * cumulative command, followed by an unexecuted ActivateDraftElementCommand for the element that
 * was current beforehand.
 */
using DralaVan;
using Priteza.Datamodel.Document;
using Priteza.Framework.Command;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.OutputSymbols;

namespace ApertureCommands
{
    internal class RemoveAllDraftElementsCommand : DocumentCommand
    {
        public RemoveAllDraftElementsCommand()
        {
            Description = CommandsStrings.REMOVE_ALL_DRAFT_ELEMENTS;
            
            // Taken when the command is constructed, not when Execute runs.
            DraftElements = DraftElementManager.GetVisibleDraftElements(true);
        }

        public RemoveAllDraftElementsCommand(string description, DraftElementCollection draftElements)
        {
            Description = description;

            DraftElements = draftElements;
        }

        private DraftElementCollection DraftElements
        {
            get;
            set;
        }

        public override Command Execute(Document document)
        {
            if (DraftElements == null)
            {
                return DoNothing;
            }

            DraftElement currentDraftElement = document.CurrentDraftElement;

            // An empty set falls back to the current element, which is added to the stored
            // collection itself and so stays there for later runs. Without a current element,
            // nothing happens.
            if (DraftElements.Count == 0)
            {
                if (currentDraftElement != null)
                {
                    DraftElements.Add(currentDraftElement);
                }
                else
                {
                    return DoNothing;
                }
            }

            CumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

            foreach (DraftElement draftElement in DraftElements)
            {
                if (draftElement.AutoCreated)
                {
                    // Auto-created elements of any other type fall through and are removed.
                    if (draftElement is Dimension || draftElement is SimpleOutputSymbol)
                    {
                        cumulativeCommand.Insert(new SetDimensionVisibilityCommand(draftElement, false).Execute(document));

                        continue;
                    }
                }

                cumulativeCommand.Insert(new RemoveDraftElementCommand(draftElement).Execute(document));
            }

            cumulativeCommand.Add(new ActivateDraftElementCommand(currentDraftElement));

            return cumulativeCommand;
        }
    }
}
