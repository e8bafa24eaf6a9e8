/*
 * Wraps a Viewpoint for a list box that shows the viewpoint's Description as item text; the
 * wrapped Viewpoint can be read or replaced.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.MiroTo.Preferences
{
    public class ViewpointListBoxItem
    {
        public ViewpointListBoxItem(Viewpoint vp)
        {
            Viewpoint = vp;
        }

        public override string ToString()
        {
            return Viewpoint.Description;
        }
        public Viewpoint Viewpoint
        {
            get;
            set;
        }
    }
}
