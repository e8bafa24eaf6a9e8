/*
 * Adds a draft element supplied by a subclass to the document as an undoable step. A subclass sets
 * DraftElement before Execute runs. Execute runs a rectangle selection, adds the element, makes it
 * current and selected, and invalidates menu state. It returns a cumulative command that holds the
 * selection's result and a DraftElementRemoveCommand.
 */
using System;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public abstract class AddDraftElementCommand : DocumentCommand
    {
        private DraftElement draftElement;
        private DraftElementCollection draftElements;

        public AddDraftElementCommand()
        {
        }

        protected DraftElement DraftElement
        {
            get { return draftElement; }
            set { draftElement = value; }
        }

        public override Command Execute(Document document)
        {
            if (DraftElement == null)
            {
                throw new InvalidOperationException("DraftElement == null");
            }

            // The selection result is inserted first, so the cumulative command holds it ahead of
            // the removal of the new element.
            CumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

            RectangleSelectionCommand selectionCommand = new RectangleSelectionCommand();

            cumulativeCommand.Insert(selectionCommand.Execute(document));

            if (draftElements == null)
            {
                draftElements = document.DraftElements;
            }

            // Captured before the new element becomes current, so the remove command can hand
            // currency back to it.
            DraftElement previousDraftElement = document.CurrentDraftElement;

            document.DraftElements.Add(DraftElement);

            document.CurrentDraftElement = DraftElement;

            document.DraftElements.Select(DraftElement);

            ChangeManager.Invalidate(DraftElement, ChangeAspect.MenuItemsState);

            cumulativeCommand.Insert(new DraftElementRemoveCommand(this, previousDraftElement, DraftElement));

            ChangeManager.PerformUpdate();

            return cumulativeCommand;
        }
    }
}
