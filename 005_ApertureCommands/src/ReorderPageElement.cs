/*
 * Moves a page element to a given position in its page's element list and makes it current; the
 * returned command moves it back to its former index.
 */
#region Using
using DralaVan;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
#endregion

namespace ApertureCommands
{
    internal class ReorderPageElement : PageCommand
    {
        private OutputablePageElement element;
        private int index;
        public ReorderPageElement(string command, OutputablePageElement element, int index)
        {
            this.Description = command;
            this.element = element;
            this.index = index;
        }

        protected override Command DoCommand()
        {
            int i = element.Page.Elements.IndexOf(element);
            if (i == -1) return (DoNothing);
            if (i == index) return (DoNothing);
            var p = element.Page;
            p.Elements.RemoveAt(i);
            // The index applies to the list after removal: for [A, B, C], moving A to 2 gives [B,
            // C, A], and the inverse moves it from 2 back to 0.
            p.Elements.Insert(index, element);
            p.CurrentElement = element;
            ChangeManager.Invalidate(element, ChangeAspect.Order);
            return new ReorderPageElement(Description, element, i);
        }
    }
}
