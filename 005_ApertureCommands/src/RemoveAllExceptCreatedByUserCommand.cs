/*
 * Hides the auto-created dimensions among the visible draft elements and leaves everything else in
 * place. It filters those dimensions out and hands them to RemoveAllDraftElementsCommand. For
 * auto-created Dimension elements, that command only sets visibility off instead of removing them.
 */
using DralaVan;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    internal class RemoveAllExceptCreatedByUserCommand : DocumentCommand
    {
        public RemoveAllExceptCreatedByUserCommand()
        {
            Description = CommandsStrings.REMOVE_ALL_EXCEPT_CREATED_BY_USER;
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
                // Collected on the first run and kept for repeated executions.
                DraftElements = DraftElementManager.GetVisibleDraftElements(true);
            }

            if (DraftElements == null || DraftElements.Count == 0)
            {
                return DoNothing;
            }

            DraftElementCollection draftElementsToRemove = new DraftElementCollection();

            foreach (DraftElement draftElement in DraftElements)
            {
                if (draftElement.AutoCreated && draftElement is Dimension)
                {
                    draftElementsToRemove.Add(draftElement);
                }
            }

            // An empty filter result must not reach the delegate, which would otherwise fall back
            // to the current element if there is one.
            if (draftElementsToRemove.Count == 0)
            {
                return DoNothing;
            }

            // This command's own description is passed on, so the delegate runs under it.
            RemoveAllDraftElementsCommand removeAllDraftElementsCommand = new RemoveAllDraftElementsCommand(Description, draftElementsToRemove);

            // The delegate's result is returned as is, so undo goes through the delegate's
            // cumulative command.
            return removeAllDraftElementsCommand.Execute(document);
        }
    }
}
