/*
 * Shows walls, lines and points from a building model in a 2D view using BimGraphic2D. The Load
 * methods divide model coordinates by IfcScale and append the results to lists that DrawBackLayer
 * paints. LoadWallsToUi also records a label position for each wall. MercenaryArea is cached in
 * m_mercenaryArea, which is built lazily from WallInfos. LoadGeneralPathsToPreview and every
 * DrawBackLayer call also overwrite it, and InvalidateMercenaryArea clears it. ClearData empties
 * the drawing lists only.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using BimLibrary;

using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.BimImport.Diagnostics
{
    /// <summary>
    /// Summary description for BimObjectView.
    /// </summary>
    public class BimObjectView : ViewEx
    {
        /// <summary>
        /// Null means the area has not been computed yet; the getter then rebuilds it.
        /// </summary>
        protected Rectangle2D m_mercenaryArea;


        private GeneralPath m_BimObjectPath = new GeneralPath();
        public List<GeneralPath> m_generalPathes = new List<GeneralPath>();
        /// <summary>
        /// Maps a wall label key to the position where its label sits.
        /// </summary>
        private Dictionary<string, Point2D> m_wallNames = new Dictionary<string, Point2D>();
        private List<Line2D> m_wallLines = new List<Line2D>();

        private List<Point2D> m_wallPoints = new List<Point2D>();

        /// <summary>
        /// Divisor from model to view units: with the default 10, a wall corner at X 1000 is placed
        /// at 100.
        /// </summary>
        public double IfcScale { get; set; } = 10d;
        public BimObjectView()
        {
            // Installed before the other settings because the Graphic2D property reads the base
            // field as a BimGraphic2D.
            Graphic2D = new BimGraphic2D();

            this.Graphic2D.Inverted = true;
            this.IsInvertedCoordSystem = true;
            this.CenteringView = true;
            this.GridDensity = 100;

            InitDefaultBestViewSizes();

            this.EnableDrawGrid = false;
        }

        protected BimGraphic2D Graphic2D
        {
            get
            {
                // The `as` cast yields null if the base field holds another Graphic2D type.
                return base.m_graphic2D as BimGraphic2D;
            }
            set
            {
                base.m_graphic2D = value;
            }
        }

        public override Rectangle2D MercenaryArea
        {
            get
            {
                if (m_mercenaryArea == null)
                {
                    // With no walls and nothing cached, the getter returns null.
                    if (WallInfos == null || !WallInfos.Any())
                    {
                        return m_mercenaryArea;
                    }

                    // The min and max are taken over all wall bounding boxes and brought into view
                    // units. For example, walls spanning X 0..1000 with IfcScale 10 give a span of
                    // 0..100, and width is then set to 15% of that, 15.
                    double minX = WallInfos.Min(x => x.BoundingBox2D.MinX) / IfcScale;
                    double minY = WallInfos.Min(x => x.BoundingBox2D.MinY) / IfcScale;
                    double maxX = WallInfos.Max(x => x.BoundingBox2D.MaxX) / IfcScale;
                    double maxY = WallInfos.Max(x => x.BoundingBox2D.MaxY) / IfcScale;

                    m_mercenaryArea = new Rectangle2D(new Point2D(minX, minY), new Point2D(maxX, maxY));
                    m_mercenaryArea.Width = m_mercenaryArea.Width * 0.15;
                    m_mercenaryArea.Height = m_mercenaryArea.Height * 0.15;
                }

                return m_mercenaryArea;
            }
        }

        public void InvalidateMercenaryArea()
        {
            this.m_mercenaryArea = null;
        }

        protected virtual void UpdateMercenaryArea() { }
        public void SetMercenaryArea(Rectangle2D rectangle2D) { }

        public GeneralPath BimObjectGeneralPath
        {
            get
            {
                return m_BimObjectPath;
            }
            set
            {
                // Null assignments are ignored, so the getter never returns null.
                if (value != null)
                    m_BimObjectPath = value;
            }
        }

        public List<WallInfo> WallInfos { get; set; }

        public void LoadGeneralPathsToPreview(IEnumerable<GeneralPath> generalPaths)
        {
            // The area comes from the first path's bounds only and expects at least one path. It
            // grows by about 10% along the longer side only. These paths are not divided by
            // IfcScale.
            var rArea = generalPaths.FirstOrDefault().GetBounds();
            if (rArea.Width > rArea.Height)
            {
                rArea.Enlarge(rArea.Width * 0.10000000149011612, 0);
            }
            else
            {
                rArea.Enlarge(0, rArea.Height * 0.10000000149011612);
            }

            m_mercenaryArea = rArea;
            m_generalPathes.AddRange(generalPaths);
        }

        public void LoadWallsToUi(List<WallInfo> wallInfos)
        {
            this.WallInfos = wallInfos;

            foreach (var wallInfo in wallInfos)
            {
                // The wall's top-face points are reduced to their convex hull. The hull's
                // consecutive points become lines, and the extra line after the loop closes the
                // polygon from the last point back to the first.
                var wallPointsConvex = IfcGeometry.MakeConvexHull(wallInfo.GetTopFacePoints2D(200d));
                List<Line2D> genPathLines = new List<Line2D>();
                for (int i = 1; i < wallPointsConvex.Count; i++)
                {
                    genPathLines.Add(new Line2D(wallPointsConvex[i - 1].X / IfcScale, wallPointsConvex[i - 1].Y / IfcScale, wallPointsConvex[i].X / IfcScale, wallPointsConvex[i].Y / IfcScale));
                }
                genPathLines.Add(new Line2D(wallPointsConvex.LastOrDefault().X / IfcScale, wallPointsConvex.LastOrDefault().Y / IfcScale, wallPointsConvex.FirstOrDefault().X / IfcScale, wallPointsConvex.FirstOrDefault().Y / IfcScale));

                var generalPath = new Line2DCollection(genPathLines).ToGeneralPath(true);
                var wallNameString = wallInfo.Wall.GlobalId.ToString();
                var generalPathCEnter = generalPath.GetBounds2D().Center;

                // If another label already lies within 50 units, this label is moved along the
                // wall's direction so the two do not overlap.
                if (m_wallNames.Any(x => x.Value.Distance(generalPathCEnter) < 50))
                {
                    generalPathCEnter = IfcGeometry.TransformPoint(generalPathCEnter, wallInfo.Direction.Y, wallInfo.Direction.X, 100);
                }

                m_generalPathes.Add(generalPath);

                // The short key is the last three characters of GlobalId. If that key is already
                // taken, the full GlobalId is used instead. Dictionary.Add throws if the full id
                // is also present.
                if (m_wallNames.ContainsKey(wallNameString.Substring(wallNameString.Length - 3)))
                {
                    m_wallNames.Add(wallNameString, generalPathCEnter);
                }
                else
                {
                    m_wallNames.Add(wallNameString.Substring(wallNameString.Length - 3), generalPathCEnter);
                }
            }
        }

        public void LoadPointsToUi(IEnumerable<Point2D> wallPoints)
        {
            foreach (var item in wallPoints)
            {
                var point2D = new Point2D(item.X / IfcScale, item.Y / IfcScale);
                m_wallPoints.Add(point2D);
            }
        }

        /// <summary>
        /// WallInfos, the cached area and BimObjectGeneralPath are left as they are.
        /// </summary>
        public override void ClearData()
        {
            m_wallLines.Clear();
            m_generalPathes.Clear();
            m_wallPoints.Clear();
            m_wallNames.Clear();
        }

        public void LoadLinesToUi(IEnumerable<Line2D> lines)
        {
            foreach (var item in lines)
            {
                m_wallLines.Add(new Line2D(item.GetP1().X / IfcScale, item.GetP1().Y / IfcScale, item.GetP2().X / IfcScale, item.GetP2().Y / IfcScale));
            }
        }

        //
        // Summary:
        //     Draws the back layer.
        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();
            // Starts from the first path's bounds, else the first line's, else an empty rectangle.
            // Each drawn path and line is then added to it.
            Rectangle2D area = m_generalPathes?.FirstOrDefault()?.GetBounds() ?? m_wallLines?.FirstOrDefault()?.GetBounds() ?? new Rectangle2D();
           

            // Draws a 20-unit circle at the origin.
            Graphic2D.DrawEllipse(new Rectangle2D(-10, -10, 20, 20), Pens.Black);
            foreach (var item in m_generalPathes)
            {
                area.Add(item.GetBounds());
                // The pen width is 6 adjusted for screen DPI; paths are outlined, not filled.
                Graphic2D.DrawShape(item, new Pen(Brushes.Black, (float)DpiCompensateHelper.CompensateDpi(6)), null);
            }

            foreach (var item in m_wallLines)
            {
                area.Add(item.GetBounds());
                Graphic2D.DrawLine(Pens.Red, item);
            }

            foreach (var item in m_wallPoints)
            {
                // The radius is half of IfcScale in view units: 5 with the default scale.
                Graphic2D.DrawConnectionPoint(item, IfcScale / 2, Color.Orange);
            }

            // The area drawn replaces the cached area, so later MercenaryArea reads return this
            // extent rather than the wall-based one. Points are not included in it.
            m_mercenaryArea = area;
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

        private void InitDefaultBestViewSizes()
        {
            // Each entry is cast to double so the ArrayList boxes doubles; unboxing a boxed int as
            // double throws. The sizes rise from 25 to 90000.
            ArrayList arrayList = new ArrayList();
            arrayList.Add((double)25);
            arrayList.Add((double)35);
            arrayList.Add((double)50);
            arrayList.Add((double)100);
            arrayList.Add((double)175);
            arrayList.Add((double)200);
            arrayList.Add((double)250);
            arrayList.Add((double)300);
            arrayList.Add((double)500);
            arrayList.Add((double)1000);
            arrayList.Add((double)2000);
            arrayList.Add((double)3000);
            arrayList.Add((double)5000);
            arrayList.Add((double)7500);
            arrayList.Add((double)10000);
            arrayList.Add((double)90000);
            m_bestViewSizes = arrayList;
        }

        private IList m_bestViewSizes;
    }
}
