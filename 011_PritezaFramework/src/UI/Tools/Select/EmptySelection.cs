using PritezaObject=Priteza.Datamodel.Common.AbstractChild;
using System.Collections;
using Priteza.Framework;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// Empty selection.
    /// </summary>
    public sealed class EmptySelection:PritezaSelection<PritezaObject>
    {
        /// <summary>
        /// Return nothing.
        /// </summary>
        /// <returns>Empty selection.</returns>
        public override ICollection GetSelectedObjects()
        {
            // Returns null rather than an empty collection, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Return single point.
        /// </summary>
        public override Rectangle2D Area => new Rectangle2D(P1, P1);
    }
}
