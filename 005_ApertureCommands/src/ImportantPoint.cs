/*
 * Immutable value that pairs a 2D point with an importance flag and a location kind, all set once
 * by a constructor and read-only afterwards.
 */
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Document;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class ImportantPoint
    {
        /// <summary>
        /// Without an explicit kind the location defaults to ModeKind.Other.
        /// </summary>
        public ImportantPoint(Point2D point, bool isImportant) : this(point, isImportant, ModeKind.Other)
        {
        }

        public ImportantPoint(Point2D point, bool isImportant, ModeKind locationType)
        {
            this.Point = point;
            this.IsImportant = isImportant;
            this.LocationType = locationType;
        }

        public Point2D Point { get; private set; }

        public bool IsImportant { get; private set; }

        public ModeKind LocationType { get; private set; }
    }
}
