/*
 * A WinForms view that collects 2D data handed in by callers and paints it over the base view's
 * back layer through IfcGraphic2D. That data covers outline paths, wall lines, connection points,
 * circles and text labels. The Load methods append to the lists, and ClearData swaps in empty
 * ones. Every back-layer paint draws everything stored and then overwrites m_mercenaryArea with
 * the combined bounds of the drawn paths and lines. The constructor installs the graphic and fixes
 * the zoom presets returned by BestViewSizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Line2D = Priteza.Geom2D.Shapes.Line2D;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace BimImport.Import._2D
{
    public class IfcObjectView : ViewEx
    {
        /// <summary>
        /// Null means "use the default". It is set by LoadGeneralPathsToPreview and on every
        /// DrawBackLayer, and cleared by InvalidateMercenaryArea.
        /// </summary>
        protected Rectangle2D m_mercenaryArea;
        private IList m_bestViewSizes;
        private GeneralPath m_BimObjectPath = new GeneralPath();
        public List<GeneralPath> m_generalPathes = new List<GeneralPath>();
        public List<GeneralPath> m_generalPathes2 = new List<GeneralPath>();
        /// <summary>
        /// Each key is drawn as red text at its point.
        /// </summary>
        public Dictionary<string, Point2D> m_wallNames = new Dictionary<string, Point2D>();
        private List<Line2D> m_wallLines = new List<Line2D>();
        /// <summary>
        /// Each entry is a centre and a radius; LoadPointsToUi always uses radius 1.
        /// </summary>
        public List<Tuple<Point2D, double>> m_wallPoints = new List<Tuple<Point2D, double>>();
        private List<Rectangle2D> circles = new List<Rectangle2D>();

        public double IfcScale { get; set; } = 10;

        /// <summary>
        /// Graphic2D must be assigned first, because the next line sets Inverted on it.
        /// </summary>
        public IfcObjectView()
        {
            Graphic2D = new IfcGraphic2D();
            Graphic2D.Inverted = true;
            IsInvertedCoordSystem = false;
            CenteringView = true;
            GridDensity = 100;
            InitDefaultBestViewSizes();
            EnableDrawGrid = false;
        }

        /// <summary>
        /// Hides the base property. The "as" cast returns null if the base field holds a graphic
        /// that is not an IfcGraphic2D.
        /// </summary>
        protected new IfcGraphic2D Graphic2D
        {
            get { return base.m_graphic2D as IfcGraphic2D; }
            set { base.m_graphic2D = value; }
        }

        public override Rectangle2D MercenaryArea
        {
            // When nothing is set, falls back to a fixed rectangle built from -200,-200,200,200.
            get
            {
                if (m_mercenaryArea == null)
                {
                    m_mercenaryArea = new Rectangle2D(-200, -200, 200, 200);
                }

                return m_mercenaryArea;
            }
        }

        public void InvalidateMercenaryArea()
        {
            // The next read returns the default rectangle, until a later DrawBackLayer stores new
            // bounds.
            m_mercenaryArea = null;
        }

        protected virtual void UpdateMercenaryArea()
        {
        }

        public void SetMercenaryArea(Rectangle2D rectangle2D)
        {
        }

        public GeneralPath BimObjectGeneralPath
        {
            get
            {
                return m_BimObjectPath;
            }
            // Null is ignored, so the getter keeps returning the field's initial or last non-null
            // path.
            set
            {
                if (value != null)
                {
                    m_BimObjectPath = value;
                }
            }
        }

        public void LoadGeneralPathsToPreview(IEnumerable<GeneralPath> generalPaths)
        {
            // Only the first path's bounds, enlarged by 1000, seed the area. The sequence must
            // hold at least one path, or FirstOrDefault yields null and GetBounds throws. The
            // paths are then appended to any already loaded.
            Rectangle2D area = generalPaths.FirstOrDefault().GetBounds();
            area.Enlarge(1000);
            m_mercenaryArea = area;
            m_generalPathes.AddRange(generalPaths);
        }

        public void LoadPointsToUi(IEnumerable<Point2D> wallPoints)
        {
            foreach (var point in wallPoints)
            {
                // Copies each point, so later changes to the caller's objects do not move the
                // drawn markers.
                Point2D point2D = new Point2D(point.X, point.Y);
                m_wallPoints.Add(new Tuple<Point2D, double>(point2D, 1));
            }
        }

        public override void ClearData()
        {
            // The lists are replaced rather than cleared, so callers holding the old public lists
            // keep their contents. circles is private and is cleared in place.
            m_wallLines = new List<Line2D>();
            m_generalPathes = new List<GeneralPath>();
            m_generalPathes2 = new List<GeneralPath>();
            m_wallPoints = new List<Tuple<Point2D, double>>();
            m_wallNames = new Dictionary<string, Point2D>();
            circles.Clear();
        }

        public void LoadCirclesToUi(IEnumerable<Rectangle2D> rectCircle)
        {
            circles.AddRange(rectCircle);
        }

        public void LoadLinesToUi(IEnumerable<Line2D> lines)
        {
            foreach (var line in lines)
            {
                // Stores copies built from the endpoints, not the caller's Line2D instances.
                m_wallLines.Add(new Line2D(line.GetP1().X, line.GetP1().Y, line.GetP2().X, line.GetP2().Y));
            }
        }

        public void LoadShapesToUi(IEnumerable<Shape> shapes)
        {
            Line2D line2D = (Line2D)shapes.First();
        }

        protected override void DrawBackLayer()
        {
            // The base layer is painted first, so everything below draws on top of it.
            base.DrawBackLayer();

            // The bounds are seeded from the first path, else the first line, else an empty
            // Rectangle2D. Each drawn path and line is then added to them.
            var bounds = m_generalPathes?.FirstOrDefault()?.GetBounds()
                         ?? m_wallLines?.FirstOrDefault()?.GetBounds()
                         ?? new Rectangle2D();

            // A fixed ellipse drawn near the origin on every paint, whatever is loaded.
            Graphic2D.DrawEllipse(new Rectangle2D(-20, -20, 20, 20), Pens.Black);

            foreach (var path in m_generalPathes)
            {
                bounds.Add(path.GetBounds());
                Graphic2D.DrawShape(path, new Pen(Brushes.Black, 6), null);
            }

            foreach (var path in m_generalPathes2)
            {
                bounds.Add(path.GetBounds());
                Graphic2D.DrawShape(path, new Pen(Brushes.BlueViolet, 6), null);
            }

            foreach (var line in m_wallLines)
            {
                bounds.Add(line.GetBounds());
                Graphic2D.DrawLine(Pens.Red, line);
            }

            // Each marker is filled orange with radius Item2 and keeps the green outline from
            // DrawConnectionPoint.
            foreach (var circle in m_wallPoints)
            {
                Graphic2D.DrawConnectionPoint(circle.Item1, circle.Item2, Color.Orange);
            }

            foreach (var circle in circles)
            {
                Graphic2D.DrawEllipse(circle, Pens.Black);
            }

            // Only paths and lines count toward the bounds. Points, circles and labels can lie
            // outside the stored area.
            m_mercenaryArea = bounds;

            foreach (var line in m_wallNames)
            {
                Graphic2D.DrawString(line.Key,this.Font,Brushes.Red, line.Value);
            }
      
        }

        protected override void DrawFrontLayer()
        {
            base.DrawFrontLayer();
        }

        public override IList BestViewSizes
        {
            get
            {
                return m_bestViewSizes;
            }
        }

        /// <summary>
        /// Nineteen ascending sizes from 15 to 500000, stored as boxed doubles, so readers of
        /// BestViewSizes must unbox them as double.
        /// </summary>
        private void InitDefaultBestViewSizes()
        {
            ArrayList _listSize = new ArrayList();
            _listSize.Add(15.0);
            _listSize.Add(25.0);
            _listSize.Add(35.0);
            _listSize.Add(50.0);
            _listSize.Add(100.0);
            _listSize.Add(175.0);
            _listSize.Add(200.0);
            _listSize.Add(250.0);
            _listSize.Add(300.0);
            _listSize.Add(500.0);
            _listSize.Add(1000.0);
            _listSize.Add(2000.0);
            _listSize.Add(3000.0);
            _listSize.Add(5000.0);
            _listSize.Add(7500.0);
            _listSize.Add(10000.0);
            _listSize.Add(50000.0);
            _listSize.Add(90000.0);
            _listSize.Add(500000.0);
            m_bestViewSizes = _listSize;
        }
    }
}
