/*
 * Adds an element to an output page and makes it the current and only selected element. It returns
 * an undo that removes the element and restores the prior current element and selection. For a
 * plan element, the document's draft elements of the plan's mode are copied into the plan's own
 * draft mode, but only when no draft element uses that mode yet.
 */
#region Using
using System;
using DralaVan;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
#endregion

namespace ApertureCommands
{
    internal class AddPageElement : PageCommand
    {
        private readonly CustomOutputPage page;
        private readonly OutputablePageElement pageElement;
        #region Properties
        #endregion
        #region Constructors

        public AddPageElement(CustomOutputPage page, OutputablePageElement pageElement) : this(CommandsStrings.CREATE_ELEMENT_ON_OUTPUT_PAGE, page, pageElement)
        {

        }

        public AddPageElement(string command, CustomOutputPage page, OutputablePageElement pageElement)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            if (pageElement == null)
            {
                throw new ArgumentNullException(nameof(pageElement));
            }

            this.Description = command;
            this.page = page;
            this.pageElement = pageElement;
        }

        protected override Command DoCommand()
        {
            DraftElementManager.SetStandardMode();
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            // Clears the existing selection first and keeps that step's undo, so the new element
            // ends up selected alone.
            command.Insert(new DeselectElements(page).InvokeWithUndo(true));

            var oldCurrent = page.CurrentElement;
            page.Elements.Add(pageElement);
            page.CurrentElement = pageElement;
            page.Elements.Select(pageElement);
            if (pageElement is PlanPageElement planPage)
            {
                var draftelements = new DraftElementCollection();
                bool isFirst = true;
                // Stops at the first draft element already in the plan's draft mode; copies
                // gathered before that point are then discarded.
                foreach (var item in page.Document.DraftElements)
                {
                    if (item.AssociatedMode.Equals(planPage.DraftElementsAssociatedMode))
                    {
                        isFirst = false;
                        break;
                    }
                    
                    if (item.AssociatedMode.Equals(planPage.AssociatedMode))
                    {
                        var newdraft = item.Copy(planPage.DraftElementsAssociatedMode);
                        // Inserting at the front stores the copies in reverse document order.
                        draftelements.Insert(0, newdraft);
                    }
                }

                if (isFirst)
                {
                    page.Document.DraftElements.AddRange(draftelements);
                }

            }
            ChangeManager.Invalidate(pageElement, ChangeAspect.Existance);
            // Added after the change rather than invoked, to undo the insertion; it receives the
            // element that was current before.
            command.Insert(new RemovePageElementCommand(this, oldCurrent, pageElement));
            ChangeManager.PerformUpdate();
            return command;
        }
        #endregion
    }
}
