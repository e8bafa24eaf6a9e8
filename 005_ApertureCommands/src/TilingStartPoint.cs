/*
 * Candidate starting point for a tiled region, with green, yellow and red counts, a cut
 * coefficient and an importance flag. Two candidates are equal when they refer to the same region
 * object and their points are less than one unit apart. Rate is a working rank filled in by
 * TileOptimizer.AssignRates.
 */
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using System.Drawing;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public sealed class TilingStartPoint
    {
        /// <summary>
        /// LocationType is not set here and keeps its default until assigned.
        /// </summary>
        public TilingStartPoint(TiledRegion region, Point2D startingPoint, int greenCount, int yellowCount, int redCount, double cutCoeff, bool isImportantPoint)
        {
            Region = region;
            StartingPoint = startingPoint;
            GreenCount = greenCount;
            YellowCount = yellowCount;
            RedCount = redCount;
            CutCoeff = cutCoeff;
            IsImportantPoint = isImportantPoint;
        }

        public override bool Equals(object obj)
        {
            TilingStartPoint other = obj as TilingStartPoint;
            if (other == null)
            {
                return false;
            }

            if (Region == other.Region)
            {
                // A squared distance under 1.0 means less than one unit apart; for example, points
                // 0.6 apart in X and 0.6 in Y (0.72) are equal.
                return StartingPoint.DistanceSqr(other.StartingPoint) < 1.0;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Combines the red and yellow counts with the integer parts of the coordinates.
            return this.RedCount * 2 + YellowCount * 3 + RedCount * 4 + (int)this.StartingPoint.X + (int)this.StartingPoint.Y;
        }

        public double CutCoeff { get; private set; }
        
        public TiledRegion Region { get; private set; }

        public Point2D StartingPoint { get; private set; }

        public int GreenCount { get; private set; }

        public int YellowCount { get; private set; }

        public int RedCount { get; private set; }

        public bool IsImportantPoint { get; private set; }

        /// <summary>
        /// Parameter indicating how non-optimized point is (working value).
        /// </summary>
        public int Rate { get; set; }

        public void SetStartingPoint(Point2D startingPoint)
        {
            this.StartingPoint = startingPoint;
        }

        public ModeKind LocationType { get; set; }

        /// <summary>
        /// The counts and cut coefficient change together, while the region and point stay as they
        /// are.
        /// </summary>
        internal void SetCounts(int greenCount, int yellowCount, int redCount, double cutCoeff)
        {
            this.GreenCount = greenCount;
            this.YellowCount = yellowCount;
            this.RedCount = redCount;
            this.CutCoeff = cutCoeff;
        }
    }
}
