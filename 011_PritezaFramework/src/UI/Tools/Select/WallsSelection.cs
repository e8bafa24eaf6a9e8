using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// This class describes a list of walls that are enabled to add to a selection.
    /// </summary>
    public sealed class WallsSelection : PritezaSelection<Wall>
    {

    }
}
