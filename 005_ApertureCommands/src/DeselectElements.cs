/*
 * Removes page elements from the selection. With no rectangle it deselects all of them; with a
 * zero-size rectangle it deselects the topmost hit; otherwise it deselects those matching the
 * selection mode inside the rectangle. The selection is captured before any change, and the
 * returned command restores it.
 */
#region Using
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
#endregion

namespace ApertureCommands
{
    internal partial class DeselectElements : ElementSelectionCommand
    {
        /// <summary>
        /// The cast picks the base constructor that stores the rectangle as the generic selection
        /// object.
        /// </summary>
        public DeselectElements(Rectangle2D rectangle, CustomOutputPage page, double x, double y, double delta, bool invertedView) : base((object)rectangle, page, x, y, delta, invertedView)
        {
        }

        /// <summary>
        /// No rectangle, so running it clears the whole selection.
        /// </summary>
        public DeselectElements(CustomOutputPage page) : this(null, page, double.NaN, double.NaN, double.NaN, false)
        {
        }

        protected override Command DoCommand()
        {
            SelectionMemento selection = new SelectionMemento(this.Page);
            Rectangle2D rect = this.SelectionRectangle;
            if (rect == null)
            {
                DeselectAll(this.Page);
            }
            else if (rect.Width == 0 && rect.Height == 0)
            {
                // A zero-size rectangle stands for a click point; only the element found there is
                // affected, and nothing when the point hits no element.
                this.DeselectAt(new Point2D(rect.X, rect.Y));
            }
            else
            {
                this.DeselectInArea(this.Page, rect);
            }
            return new SelectedPageElementsCommand(this, selection);
        }

        private static void DeselectAll(CustomOutputPage page)
        {
            page.Elements.DeselectAll();
        }

        private void DeselectInArea(CustomOutputPage page, Rectangle2D rect)
        {
            foreach (OutputablePageElement obj in page.Elements)
            {
                if (this.IsInSelectionArea(this.GetShape(obj), rect))
                {
                    page.Elements.Deselect(obj);
                }
            }
        }

        private void DeselectAt(Point2D point)
        {
            DeselectElement(this.FindElementAt(point));
        }

        private static void DeselectElement(OutputablePageElement cpe)
        {
            if (cpe == null) return;
            cpe.Page.Elements.Deselect(cpe);
        }
    }
}
