using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.Services.PageSocket
{
    /// <summary>
    /// Snapping for the page socket service; all behaviour comes from PritezaSnapping with the
    /// given view.
    /// </summary>
    internal sealed class SocketContourSnapping : PritezaSnapping
    {
        public SocketContourSnapping(PritezaView view)
            : base(view)
        {
           
        }
    }
}
