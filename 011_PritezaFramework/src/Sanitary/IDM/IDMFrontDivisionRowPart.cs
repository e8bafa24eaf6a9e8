/*
 * Front division part holding a row of geometry cells, exposed read-only as its front cell items.
 */
using System.Collections.Generic;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IDMFrontDivisionRowPart : IDMFrontDivisionPart
    {
        public List<IDMFrontDivisionGeometryPart> SubItems { get; } = new List<IDMFrontDivisionGeometryPart>();

        public override IList<IDMFrontDivisionGeometryPart> GetFrontCellItems()
        {
            return SubItems.AsReadOnly();
        }
    }
}
