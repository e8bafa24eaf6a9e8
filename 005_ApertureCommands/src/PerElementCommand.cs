/*
 * Applies a command built by a subclass to each of several draft elements and gathers the results
 * into one cumulative command. The elements are either the single one given to the constructor or,
 * on the first Execute, the selected visible elements of type T. If none are selected, the current
 * element is used. The resolved elements are kept for later runs.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public abstract class PerElementCommand<T> : DocumentCommand where T : DraftElement
    {
        protected abstract Command CreateCommand(T draftElement);

        protected PerElementCommand(T draftElement)
        {
            if (draftElement != null)
            {
                DraftElements = new List<T> { draftElement };
            }
        }

        protected List<T> DraftElements
        {
            get;
            private set;
        }

        public override Command Execute(Document document)
        {
            if (DraftElements == null)
            {
                DraftElements = ResolveDraftElements();
            }

            return AutoCreateCommandShowDialog();
        }

        private Command AutoCreateCommandShowDialog()
        {
            if (DraftElements == null)
            {
                return DoNothing;
            }

            CumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

            foreach (T currentDraftElement in DraftElements)
            {
                cumulativeCommand.Insert(CreateCommand(currentDraftElement));

                ChangeManager.Invalidate(currentDraftElement, ChangeAspect.RoomRendering);
            }

            return cumulativeCommand;
        }

        protected List<T> ResolveDraftElements()
        {
            // Null when the current draft element is missing or is not a T; Execute then does
            // nothing.
            T currentSimpleOutputSymbol = DraftElementCommander.GetCurrentDraftElement() as T;

            if (currentSimpleOutputSymbol == null)
            {
                return null;
            }

            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();

            // When the current element belongs to an outputable page element in a different mode,
            // that mode is made current so the selection query sees the page's elements. The
            // original mode is restored right after the query, whether or not it was switched.
            if (currentSimpleOutputSymbol.AssociatedMode.Object is OutputablePageElement && !associatedMode.Equals(currentSimpleOutputSymbol.AssociatedMode))
            {
                DraftElementManager.SetCurrentAssociatedMode(currentSimpleOutputSymbol.AssociatedMode);
            }

            List<T> selectedVisibleDraftElements = DraftElementManager.GetSelectedVisibleDraftElements<T>();

            DraftElementManager.SetCurrentAssociatedMode(associatedMode);

            // Nothing is selected, so only the current element is used.
            if (selectedVisibleDraftElements.Count == 0)
            {
                return new List<T> { currentSimpleOutputSymbol };
            }

            return selectedVisibleDraftElements;
        }
    }
}
