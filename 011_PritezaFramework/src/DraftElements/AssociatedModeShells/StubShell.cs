/*
 * A shell built on a fresh AssociatedMode whose overrides all return empty results: an empty
 * contour, an empty dimension collection, false for any object, an empty view name and id 0. It
 * can fill the AssociatedModeShell slot without producing any geometry or dimensions.
 */
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Snaping;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class StubShell : AssociatedModeShell
    {
        public StubShell() : base(new AssociatedMode())
        {
        }

        public override Contour GetContour(bool dinamicGrid)
        {
            return new Contour();
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            return new DimensionCollection();
        }

        public override bool IsInterestinObject(object obj)
        {
            return false;
        }


        public override string GetViewName()
        {
            return "";
        }

        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
}
