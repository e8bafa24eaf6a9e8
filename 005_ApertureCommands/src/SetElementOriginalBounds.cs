/*
 * Replaces an element's original bounds and shifts its location so the content keeps its place on
 * the page. The returned command swaps the previous bounds back in.
 */
#region Using
using System;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
#endregion

namespace ApertureCommands
{
    internal class SetElementOriginalBounds : PageCommand
    {
        private readonly OutputablePageElement pageElement;
        private readonly Rectangle2D originalBounds;
        private readonly bool invertY;
        public SetElementOriginalBounds(OutputablePageElement pageElement, Rectangle2D bounds, bool invertY)
        {
            this.Description = "SetPageElementOriginalBounds";
            this.Considerable = false;
            this.invertY = invertY;
            this.pageElement = pageElement;
            originalBounds = bounds;
        }

        protected override Command DoCommand()
        {
            Rectangle2D bounds = pageElement.OriginalBounds;
            // Changes below 0.1 in both width and height count as no change, even if the origin
            // moved.
            if (Math.Abs(bounds.Width - originalBounds.Width) < 0.1 && Math.Abs(bounds.Height - originalBounds.Height) < 0.1) return DoNothing;
            pageElement.OriginalBounds = originalBounds;
            double dx = originalBounds.X - bounds.X;
            // With invertY the offset is the old Y-plus-height minus the new one, so the far edge
            // is the reference.
            double dy = invertY ? bounds.Y - originalBounds.Y + bounds.Height - originalBounds.Height : originalBounds.Y - bounds.Y;
            // The offset is rotated by the element's angle, converted from degrees, and scaled by
            // ScaleX. At 0 degrees and scale 2, an origin shift of (10, 5) moves the location by
            // (20, 10).
            pageElement.Location = pageElement.Location + new Vector2D(dx, dy).Rotate(pageElement.Angle * Math.PI / 180) * pageElement.ScaleX;
            ChangeManager.Invalidate(pageElement, ChangeAspect.Appearance);
            return new SetElementOriginalBounds(pageElement, bounds, invertY);
        }
    }
}
