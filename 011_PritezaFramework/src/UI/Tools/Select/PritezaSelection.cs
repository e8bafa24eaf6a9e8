using Priteza.Framework;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// Common superclass for all selection types. Selections are used in the Framework to filter what new
    /// objects the user can select. See the SelectTool to see selections in action.
    /// </summary>
    public abstract class PritezaSelection<T>:Selection
    {
    }
}
