/*
 * Regenerates auto-created draft elements of type T for one associated mode while keeping existing
 * matches. Execute collects the document's auto-created T elements in that mode and asks the
 * subclass once for new elements. FilterExisting picks existing elements to keep; the rest are
 * removed, the new ones are added and the last one is selected. Every step's undo result goes into
 * one cumulative command. Subclasses supply CreateElements for plain modes and for plan page
 * elements.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.Command;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;
using Priteza.Datamodel;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Output;

namespace ApertureCommands
{
    public abstract class AutoCreateCommandBase<T> : DocumentCommand where T: DraftElement
    {
        /// <summary>
        /// Built on the first Execute and kept, so re-executing the command reuses the same element
        /// instances.
        /// </summary>
        private List<T> newDraftElements;

        protected abstract List<T> CreateElements();

        protected abstract List<T> CreateElements(PlanPageElement currentPlanPageElement);

        protected abstract List<T> FilterExisting(DraftElementCollection draftElements, List<T> newDraftElements, bool isDoCommand);

        /// <summary>
        /// A null mode falls back to DraftElementManager.GetAssociatedMode(), so AssociatedMode is
        /// null only if that call returns null.
        /// </summary>
        protected AutoCreateCommandBase(AssociatedMode associatedMode, string description)
        {
            Description = description;

            Considerable = false;

            AssociatedMode = associatedMode;

            if (associatedMode == null)
            {
                AssociatedMode = DraftElementManager.GetAssociatedMode();
            }
        }

        /// <summary>
        /// A null shell passes a null mode to the other constructor, which then takes the manager's
        /// current mode.
        /// </summary>
        protected AutoCreateCommandBase(AssociatedModeShell associatedModeShell, string description)
            : this(associatedModeShell?.AssociatedMode, description)
        {
            AssociatedModeShell = associatedModeShell;
        }

        private List<T> NewDraftElements
        {
            get { return newDraftElements; }
        }

        protected AssociatedMode AssociatedMode
        {
            get;
            private set;
        }

        protected AssociatedModeShell AssociatedModeShell
        {
            get;
            private set;
        }

        protected virtual bool IsAssociatedModeValid(AssociatedMode associatedMode)
        {
            return associatedMode != null;
        }

        public override Command Execute(Document document)
        {
            PlanPageElement planPageElement = AssociatedMode?.Object as PlanPageElement;

            // For a plan page element, the page element's own associated mode is validated rather
            // than the command's.
            if (!IsAssociatedModeValid(planPageElement?.AssociatedMode ?? AssociatedMode))
            {
                return DoNothing;
            }

            CumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

            DraftElementCollection existedDraftElements = CollectAutoCreated(document, AssociatedMode);

            if (NewDraftElements == null)
            {
                if (planPageElement != null)
                {
                    // The shell is cleared while elements are created for the page, so
                    // CreateElements works from the page element alone; it is restored afterwards.
                    AssociatedModeShell tempShell = AssociatedModeShell;

                    AssociatedModeShell = null;

                    newDraftElements = GetPreparedDraftElementsToInsert(
                        planPageElement, 
                        CreateElements(planPageElement));

                    AssociatedModeShell = tempShell;
                }
                else
                {
                    newDraftElements = CreateElements();
                }
            }

            if (NewDraftElements == null)
            {
                newDraftElements = new List<T>();
            }
            
            // Elements that FilterExisting returns are dropped from the removal list and so stay
            // in the document; the subclass may also remove their counterparts from
            // NewDraftElements.
            foreach (T draftElementToRemove in FilterExisting(existedDraftElements, NewDraftElements, true))
            {
                existedDraftElements.Remove(draftElementToRemove);
            }

            if (existedDraftElements.Count > 0)
            {
                RemoveSelectedElementsCommand removeCommand = new RemoveSelectedElementsCommand(existedDraftElements);
                removeCommand.Considerable = false;

                cumulativeCommand.Insert(removeCommand.Execute(document));
            }

            int draftElementsCount = NewDraftElements.Count;

            if (draftElementsCount > 0)
            {
                cumulativeCommand.Insert(AddDraftElements(document, NewDraftElements));

                cumulativeCommand.Insert(new RectangleSelectionCommand().Execute(document));

                // The last new element ends up selected after the rectangle selection.
                SelectionCommandBase selectDefault = new SelectionCommandBase(NewDraftElements[draftElementsCount - 1]);

                selectDefault.Considerable = false;

                cumulativeCommand.Insert(selectDefault.Execute(document));
            }

            // No step was recorded, so the command reports DoNothing instead of an empty
            // cumulative command.
            if (cumulativeCommand.Commands.Count == 0)
            {
                return DoNothing;
            }

            return cumulativeCommand;
        }

        /// <summary>
        /// Candidates for replacement: auto-created elements of type T whose AssociatedMode equals
        /// the given one. Elements created by the user are never collected.
        /// </summary>
        protected virtual DraftElementCollection CollectAutoCreated(Document document, AssociatedMode associatedMode)
        {
            DraftElementCollection draftElementCollection = new DraftElementCollection();

            foreach (DraftElement current in document.DraftElements)
            {
                if (current.AutoCreated && current.AssociatedMode.Equals(associatedMode) && current is T)
                {
                    draftElementCollection.Add(current);
                }
            }

            return draftElementCollection;
        }

        /// <summary>
        /// Copies each created element into the page's DraftElementsAssociatedMode and disposes the
        /// original, so the list that CreateElements returned must not be used afterwards. A null
        /// list yields an empty list.
        /// </summary>
        private List<T> GetPreparedDraftElementsToInsert(PlanPageElement currentPlanPageElement, List<T> createdDraftElements)
        {
            List<T> preparedList = new List<T>();

            if (createdDraftElements == null)
            {
                return preparedList;
            }

            foreach (var createdDraftElement in createdDraftElements)
            {
                preparedList.Add(
                    (T)createdDraftElement.Copy(currentPlanPageElement.DraftElementsAssociatedMode));

                createdDraftElement.Dispose();
            }

            return preparedList;
        }

        /// <summary>
        /// Marks each element AutoCreated before adding it, which is what lets a later run collect
        /// it again. The returned remove command over the same list undoes the insertion; null or
        /// empty input adds nothing.
        /// </summary>
        private static Command AddDraftElements(Document document, List<T> draftElements)
        {
            if (draftElements == null)
            {
                return DoNothing;
            }

            if (draftElements.Count == 0)
            {
                return DoNothing;
            }

            foreach (T draftElement in draftElements)
            {
                draftElement.AutoCreated = true;

                document.DraftElements.Add(draftElement);
            }

            ChangeManager.Invalidate(draftElements[0], ChangeAspect.MenuItemsState);

            return new RemoveSelectedElementsCommand(draftElements) {Considerable = false};
        }
    }
}
