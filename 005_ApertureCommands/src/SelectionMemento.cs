/*
 * Snapshots which elements of a page are selected and which one is current. ApplySelection later
 * makes the page's selection match that snapshot exactly.
 */
#region Using
using System.Collections.Generic;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;

#endregion

namespace ApertureCommands
{
    internal class SelectionMemento
    {
        private readonly CustomOutputPage page;
        private readonly List<OutputablePageElement> selection = new List<OutputablePageElement>();
        private OutputablePageElement current;

        public SelectionMemento(CustomOutputPage page)
        {
            this.page = page;
            foreach (OutputablePageElement pageElement in page.Elements.Selected)
            {
                SelectedSnapshot.Add(pageElement);
            }

            current = page.CurrentElement;
        }

        protected List<OutputablePageElement> SelectedSnapshot => selection;

        public void ApplySelection()
        {
            // Elements no longer on the page are skipped, and elements added since the snapshot
            // end up deselected.
            foreach (OutputablePageElement pageElement in page.Elements)
            {
                if (this.SelectedSnapshot.Contains(pageElement))
                {
                    page.Elements.Select(pageElement);
                }
                else
                {
                    page.Elements.Deselect(pageElement);
                }
            }

            // If nothing was current when captured, the present current element is kept.
            if (this.current != null)
            {
                page.CurrentElement = current;
            }
        }
    }
}
