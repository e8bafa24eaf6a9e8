/*
 * Applies one uniform scale to a group of page elements. Each location moves toward or away from
 * an anchor by the ratio of new to old scale, so the group keeps its layout. The anchor is the
 * smallest X and smallest Y among the locations; it is found on the first run and handed to every
 * per-element inverse. Undo therefore scales back around the same point, not around the moved
 * positions.
 */
#region Using
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
#endregion

namespace ApertureCommands
{
    internal class SetElementScale : PageCommand
    {
        private readonly List<OutputablePageElement> elements;
        private readonly double scale;
        /// <summary>
        /// NaN until the anchor is first computed or supplied by an inverse.
        /// </summary>
        private Point2D topLeftPoint = Point2D.NaN;

        /// <summary>
        /// Copies the plan elements into a new list of the base type.
        /// </summary>
        public SetElementScale(List<PlanPageElement> elements, double scale)
        {
            if (elements == null)
            {
                throw new System.ArgumentNullException(nameof(elements));
            }

            this.Description = CommandsStrings.SET_SCALE_TO_PAGE_ELEMENT;
            this.elements = new List<OutputablePageElement>();
            foreach (PlanPageElement element in elements)
            {
                this.elements.Add(element);
            }

            this.scale = scale;
        }

        public SetElementScale(List<OutputablePageElement> elements, double scale)
        {
            if (elements == null)
            {
                throw new System.ArgumentNullException(nameof(elements));
            }

            this.Description = CommandsStrings.SET_SCALE_TO_PAGE_ELEMENT;
            // Keeps the caller's list itself.
            this.elements = elements;
            this.scale = scale;
        }

        private SetElementScale(List<OutputablePageElement> elements, double scale, Point2D topLeftPoint)
        {
            if (elements == null)
            {
                throw new System.ArgumentNullException(nameof(elements));
            }

            this.Description = CommandsStrings.SET_SCALE_TO_PAGE_ELEMENT;
            this.elements = elements;
            this.scale = scale;
            this.topLeftPoint = topLeftPoint;
        }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            if (topLeftPoint.IsNaN())
            {
                topLeftPoint = GetTopLeftPoint();
            }

            foreach (OutputablePageElement element in elements)
            {
                double oldScale = element.ScaleX;
                // Example: old scale 1, new scale 2 and anchor (0, 0) move location (10, 5) to
                // (20, 10); the inverse with scale 1 uses ratio 0.5 and returns it to (10, 5).
                double persentScale = this.scale / oldScale;
                element.SetScale(this.scale);
                element.Location = new Point2D(
                    topLeftPoint.X + persentScale * (element.Location.X - topLeftPoint.X),
                    topLeftPoint.Y + persentScale * (element.Location.Y - topLeftPoint.Y));
                ChangeManager.Invalidate(element, ChangeAspect.Appearance);
                command.Add(new SetElementScale(new List<OutputablePageElement>() {element}, oldScale, topLeftPoint));
            }

            return command;
        }

        /// <summary>
        /// The X and Y minimums are taken independently, so the result need not be any element's
        /// location; it reads elements[0], so it expects at least one element.
        /// </summary>
        private Point2D GetTopLeftPoint()
        {
            double X = this.elements[0].Location.X;
            double Y = this.elements[0].Location.Y;
            foreach (OutputablePageElement element in this.elements)
            {
                if (X > element.Location.X)
                {
                    X = element.Location.X;
                }

                if (Y > element.Location.Y)
                {
                    Y = element.Location.Y;
                }
            }

            return new Point2D(X, Y);
        }
    }
}
