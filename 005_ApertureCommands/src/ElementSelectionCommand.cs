/*
 * Base command for choosing output-page elements, which DeselectElements extends with the opposite
 * action. The selection object may be a rectangle, a point turned into a zero-size rectangle, or
 * null. DoCommand selects every element for null, the topmost element under a point, or the
 * elements the current SelectionMode accepts inside a rectangle. A SelectionMemento taken before
 * any change feeds the returned command, which restores the earlier selection and current element.
 */
#region Using
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

#endregion

namespace ApertureCommands
{
    internal partial class ElementSelectionCommand : PageCommand
    {
        #region Private Property
        /// <summary>
        /// Null whenever Object is null or not a Rectangle2D, and DoCommand then takes the
        /// select-all path.
        /// </summary>
        protected Rectangle2D SelectionRectangle => this.Object as Rectangle2D;

        protected object Object
        {
            get;
            private set;
        }

        protected CustomOutputPage Page
        {
            get;
            private set;
        }
        protected double SelectionX
        {
            get;
            private set;
        } = 1;
        protected double SelectionY
        {
            get;
            private set;
        } = 1;
        protected double SelectionWidth
        {
            get;
            private set;
        } = 1;
        protected bool InvertedView
        {
            get;
            private set;
        }
        #endregion
        #region Constructors
        public ElementSelectionCommand(double x, double y, double delta, bool invertedView) : base()
        {
            Description = "!";
            Object = null;
            Considerable = false;
            this.SelectionX = x;
            this.SelectionY = y;
            this.SelectionWidth = delta;
            this.InvertedView = invertedView;
        }

        public ElementSelectionCommand(object obj, CustomOutputPage page, double x, double y, double delta, bool invertedView) : this(x, y, delta, invertedView )
        {
            this.Page = page;
            // A point becomes a zero-width, zero-height rectangle at that spot, which DoCommand
            // treats as a click. Example: point (5, 7) gives rectangle (5, 7, 0, 0).
            Object = obj is Point2D p ? new Rectangle2D(p.X, p.Y, 0, 0) : obj;
        }

        /// <summary>
        /// Stores the element itself as the selection object, with NaN for the coordinates and
        /// width.
        /// </summary>
        public ElementSelectionCommand(OutputablePageElement pageElement, CustomOutputPage page) : this((object) pageElement, page, double.NaN, double.NaN, double.NaN, false)
        {

        }
        #endregion
        #region Properties
        /// <summary>
        /// Must be Crossing or Window for a rectangle selection to match anything.
        /// </summary>
        public SelectionMode SelectionMode { get; set; }
        #endregion
        #region Overriden methods
        protected override Command DoCommand()
        {
            // Captured before selecting, so the returned command can restore the earlier state.
            SelectionMemento selection = new SelectionMemento(this.Page);
            Rectangle2D rect = this.SelectionRectangle;
            if (rect == null)
            {
                SelectAll(this.Page);
            }
            else if (rect.Width == 0 && rect.Height == 0)
            {
                this.GetElement(new Point2D(rect.X, rect.Y));
            }
            else
            {
                this.GetElements(this.Page, rect);
            }
            // Writes the current element back to itself, so the page's setter runs again after the
            // selection has changed.
            if (this.Page.CurrentElement != null) this.Page.CurrentElement = this.Page.CurrentElement;
            return new SelectedPageElementsCommand(this, selection);
        }

        #endregion
        #region Private methods
        private static void SelectAll(CustomOutputPage page)
        {
            foreach (OutputablePageElement item in page.Elements)
            {
                SelectElement(item);
            }
        }
        /// <summary>
        /// Only adds to the selection; elements already selected outside the rectangle stay
        /// selected.
        /// </summary>
        private void GetElements(CustomOutputPage page, Rectangle2D rect)
        {
            foreach (OutputablePageElement obj in page.Elements)
            {
                if (this.IsInSelectionArea(this.GetShape(obj), rect))
                {
                    SelectElement(obj);
                }
            }
        }
        private void GetElement(Point2D point)
        {
            SelectElement(this.FindElementAt(point));
        }
        private static void SelectElement(OutputablePageElement cpe)
        {
            // A null element, as FindElementAt returns for an empty spot, is ignored.
            if (cpe == null) return;
            cpe.Page.Elements.Select(cpe);
        }

        /// <summary>
        /// The check depends on SelectionMode: Crossing accepts any overlap,
        /// Window needs the whole bounds inside the rectangle, and any other mode
        /// matches nothing.
        /// </summary>
        protected bool IsInSelectionArea(Shape shape, Rectangle2D rectangle)
        {
            switch (this.SelectionMode)
            {
                case SelectionMode.Crossing:
                    return shape.Intersects(rectangle);
                case SelectionMode.Window:
                    return rectangle.Contains(shape.GetBounds());
                default:
                    return false;
            }
        }

        /// <summary>
        /// The element's outline on the page: its size at the origin, placed and rotated by its
        /// transform.
        /// </summary>
        protected Shape GetShape(OutputablePageElement element)
        {
            return element.GetTransformMartix().CreateTransformedShape(element.Shape);
        }

        /// <summary>
        /// Walks the list from the last index down, so when elements overlap the one latest in the
        /// page's list wins; returns null when no element contains the point.
        /// </summary>
        protected OutputablePageElement FindElementAt(Point2D point)
        {
            if (this.Page.Elements.Count > 0)
            {
                for (int i = this.Page.Elements.Count - 1; i >= 0; i--)
                {
                    if (this.GetShape(this.Page.Elements[i]).Contains(point))
                    {
                        return this.Page.Elements[i];
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
