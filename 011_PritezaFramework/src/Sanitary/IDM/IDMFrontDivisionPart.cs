/*
 * Abstract base for one part of a front division: it holds the part's heights, division length and
 * front cell number, plus Previous and Next links to neighbouring parts, while each subclass
 * supplies its geometry items through GetFrontCellItems.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.Sanitary.IDM
{
    public abstract class IDMFrontDivisionPart
    {
        public abstract IList<IDMFrontDivisionGeometryPart> GetFrontCellItems();

        public double Height { get; set; }
        public double CellHeight { get; set; }
        public double DivisionLength { get; set; }

        public  IDMFrontDivisionPart Previous { get; set; }
        public IDMFrontDivisionPart Next { get; set; }


        public uint FRONT_Cell_NO { get; set; }


        protected IDMFrontDivisionPart()
        {
        }
    }
}
