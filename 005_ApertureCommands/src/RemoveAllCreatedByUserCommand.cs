/*
 * Removes the visible draft elements that were not auto-created, each through
 * RemoveDraftElementCommand. The executed results are gathered in one cumulative command.
 */
using DralaVan;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using System;
using Priteza.Framework;

namespace ApertureCommands
{
    internal class RemoveAllCreatedByUserCommand : DocumentCommand
    {
        public RemoveAllCreatedByUserCommand()
        {
            Description = CommandsStrings.REMOVE_ALL_CREATED_BY_USER;
        }

        private DraftElementCollection DraftElements
        {
            get;
            set;
        }

        public override Command Execute(Document document)
        {
            // Collected on the first run only, so a repeated Execute works on the same elements.
            if (DraftElements == null)
            {
                DraftElements = DraftElementManager.GetVisibleDraftElements(document, true);
            }

            if (DraftElements.Count == 0)
            {
                return DoNothing;
            }

            CumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

            DraftElement currentDraftElement = document.CurrentDraftElement;

            foreach (DraftElement dimension in DraftElements)
            {
                if (!dimension.AutoCreated)
                {
                    cumulativeCommand.Insert(new RemoveDraftElementCommand(dimension).Execute(document));
                }
            }
            
            // If the former current element is among the visible elements, an
            // ActivateDraftElementCommand for it is added unexecuted, unlike the removals, whose
            // executed results are inserted. The check also covers auto-created elements, which
            // stay in the document.
            if (DraftElements.Contains(currentDraftElement))
            {
                cumulativeCommand.Add(new ActivateDraftElementCommand(currentDraftElement));
            }
            
            return cumulativeCommand;
        }
    }
}
