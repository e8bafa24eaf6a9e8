/*
 * Applies a stored transform to a page element, setting its location, angle and X and Y scales,
 * and sets its selection state. The transform before the change is captured from the element's
 * shape, angle and location. That capture is returned as the inverse, together with the earlier
 * selection state.
 */
#region Using
using DralaVan;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Framework.UI.Tools.Transform;
#endregion

namespace ApertureCommands
{
    internal class TransformPageElement : PageCommand
    {
        private readonly OutputablePageElement pageElement;
        /// <summary>
        /// This is the transform being applied by DoCommand, not the one being replaced.
        /// </summary>
        private readonly AbstractTransformable oldTransform;
        private readonly bool selected;
        public TransformPageElement(OutputablePageElement pageElement, AbstractTransformable transform, bool selected = true)
        {
            if (pageElement == null)
            {
                throw new System.ArgumentNullException(nameof(pageElement));
            }
            this.Description = CommandsStrings.TRANSFORM_ELEMENT_ON_OUTPUT_PAGE;

            this.pageElement = pageElement;
            this.oldTransform = transform;
            this.selected = selected;
        }

        protected override Command DoCommand()
        {
            LightConstruction transform = new LightConstruction(this.pageElement.Shape);
            transform.Angle = this.pageElement.Angle;
            transform.Location = this.pageElement.Location;
            var returnTransform = transform;

            // An element detached from its page changes nothing.
            if (this.pageElement.Page == null) return DoNothing;
            var wasSelected = this.pageElement.Page.Elements.IsSelected(this.pageElement);

            pageElement.Location = this.oldTransform.Location;
            pageElement.Angle = this.oldTransform.Angle;
            // Each scale is the target size over the original bounds: width 200 over an original
            // width of 100 gives ScaleX 2.
            pageElement.ScaleX = this.oldTransform.Width / pageElement.OriginalBounds.Width;
            pageElement.ScaleY = this.oldTransform.Thickness / pageElement.OriginalBounds.Height;

            // Selects or deselects only when the current state differs from the requested one.
            if (selected)
            {
                if (!wasSelected) pageElement.Page.Elements.Select(pageElement);
            }

            else
            {
                if (wasSelected) pageElement.Page.Elements.Deselect(pageElement);
            }

            ChangeManager.Invalidate(pageElement, ChangeAspect.Appearance);

            return new TransformPageElement(pageElement, returnTransform, wasSelected);
        }
    }
}
