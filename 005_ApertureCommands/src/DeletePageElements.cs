/*
 * Removes the given elements from their pages, clears their data and reports each removal. It
 * returns a command that restores them together with the earlier current element. An empty list
 * changes nothing.
 */
#region Using
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
#endregion

namespace ApertureCommands
{
    internal class DeletePageElements : PageCommand
    {
        #region Properties
        private readonly List<OutputablePageElement> pageElements;

        #endregion

        #region Constructors
        public DeletePageElements(List<OutputablePageElement> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }

            this.Description = CommandsStrings.DELETE_ELEMENT_FROM_OUTPUT_PAGE;
            // Holds the list itself, not a copy.
            this.pageElements = elements;
        }
        #endregion

        #region OverridenMethods
        protected override Command DoCommand()
        {
            if (this.pageElements.Count == 0) return DoNothing;
            // The page and current element passed to the restore command come from the first
            // element only, while each element is removed from its own page.
            var page = this.pageElements[0].Page;
            OutputablePageElement currentElement = page.CurrentElement;
            foreach (OutputablePageElement pageElement in this.pageElements)
            {
                var cpage = pageElement.Page;
                cpage.Elements.Remove(pageElement);
                pageElement.CleanData();
                ChangeManager.Invalidate(pageElement, ChangeAspect.Removal);
            }

            return new RestorePageElementsCommand(this, page, pageElements, currentElement);
        }
        #endregion

    }
}
