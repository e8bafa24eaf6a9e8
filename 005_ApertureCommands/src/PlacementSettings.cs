/*
 * Holds the parameters of one placement against a construction face, as plain settable properties
 * with no logic.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class PlacementSettings
    {
        /// <summary>
        /// Starts as NaN, while the other numbers start at 0, so an offset that was never set can
        /// be told apart from a zero offset.
        /// </summary>
        private double offset = double.NaN;

        public ConstructionFace Face { get; set; }

        public Point2D P1 { get; set; }

        public Point2D P2 { get; set; }

        public bool PlaceLeft { get; set; }

        public double Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        public double Margin { get; set; }

        public double MaxDist { get; set; }

        public double MinDist { get; set; }

        public double Hmin { get; set; }

        public HorizontalAlignment Alignment { get; set; }

        public double LowerSpace { get; set; }

        public double UpperSpace { get; set; }
    }
}
