/*
 * Moves one page element to a new location and returns the same command, holding the previous
 * location, as its undo.
 */
#region Using
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

#endregion

namespace ApertureCommands
{
    internal class SetElementLocation : PageCommand
    {
        private Point2D newPoint;
        private OutputablePageElement pageElement;

        public SetElementLocation(OutputablePageElement pageElement, Point2D location)
        {
            this.Considerable = false;
            this.Description = "SetPageElementLocation";
            this.pageElement = pageElement;
            newPoint = location;
        }

        protected override Command DoCommand()
        {
            // Read before the assignment, so the inverse gets the position as it was.
            Point2D loc = pageElement.Location;
            pageElement.Location = newPoint;
            ChangeManager.Invalidate(pageElement, ChangeAspect.Geometry);

            return new SetElementLocation(pageElement, loc);
        }
    }
}
