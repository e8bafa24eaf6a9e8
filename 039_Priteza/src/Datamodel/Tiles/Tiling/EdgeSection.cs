/*
 * Wall tile board section whose content is a single edge profile instead of tiles. It starts with
 * an absolute height equal to the edge's visible width and measures itself in multiples of that
 * width or of the wall height. It creates an EdgeBorder region for the edge, and after layout
 * PerformFixup lays each border's path along one side of its bounds. The edge object is carried
 * through Clone, equality and serialization.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D.Shapes;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;

namespace Priteza.Datamodel.Tiles.Tiling
{
    [Serializable]
    public sealed class EdgeSection : WallTileBoardSection
    {
        public EdgeSection(EdgeObject edge)
        {
            // The backing value must be set before the next line reads EdgeObject.EVisibleWidth.
            m_edgeObject = edge;
            AbsoluteHeight = EdgeObject.EVisibleWidth;
            HeightType = WBSectionHeightType.Absolute;
        }

        public EdgeObject EdgeObject
        {
            get { return m_edgeObject; }
            set { m_edgeObject = value; }
        }
        /// <summary>
        /// Auto-property used as backing store; it is serialized under the key "m_edgeObject".
        /// </summary>
        private EdgeObject m_edgeObject { get; set; }

        public override bool EqualsTo(WallTileBoardSection section)
        {
            if (base.EqualsTo(section) == false)
                return false;

            // A section of another type passes once the base comparison has; two edge sections
            // must also have Equals edge objects.
            EdgeSection edgeSection = section as EdgeSection;
            if (edgeSection == null)
                return true;

            if (edgeSection.EdgeObject.Equals(EdgeObject) == false)
                return false;

            return true;
        }

        public override Region CreateRegion(WallBoardOrientation orientation, bool reversedSurface)
        {
            // Every call builds a right-side EdgeBorder without corners on a plane profile of
            // EdgeObject.
            BorderTools.CreatingTypes borderType = BorderTools.CreatingTypes.Right;
            return new EdgeBorder(new BorderCreationParams(null, BorderTools.CornerTypes.Non, borderType, false, true, false, null, null, null),
                new PlaneEdgeProfile(EdgeObject));
        }

        public override double GetHeight(double wallHeight, WallBoardOrientation orientation)
        {
            double result = 0;

            switch (HeightType)
            {
                // Tile and AbsoluteFitToTile treat AbsoluteHeight as a count of edge widths: 2
                // times a visible width of 10 gives 20.
                case WBSectionHeightType.Tile:
                    result = AbsoluteHeight * EdgeObject.EVisibleWidth;
                    break;

                case WBSectionHeightType.Absolute:
                    result = AbsoluteHeight;
                    break;

                case WBSectionHeightType.AbsoluteFitToTile:
                    result = AbsoluteHeight * EdgeObject.EVisibleWidth;
                    break;

                // Wall treats AbsoluteHeight as a fraction of the wall, so 0.5 times 2500 gives
                // 1250. Fill takes the whole wall height, and any other type gives 0.
                case WBSectionHeightType.Wall:
                    result = AbsoluteHeight * wallHeight;
                    break;

                case WBSectionHeightType.Fill:
                    result = wallHeight;
                    break;
            }

            return result;
        }

        public override void PerformFixup(WallBoardOrientation orientation)
        {
            if (SectionRegions.Count == 0)
                return;


            foreach (Region region in SectionRegions)
            {
                // Only EdgeBorder regions get a path.
                if ((region is EdgeBorder eBorderRegion) == false)
                    continue;

                if (eBorderRegion.FullArea != null)
                {
                    Rectangle2D bounds = eBorderRegion.FullArea.GetBounds();
                    // On vertical boards the border runs along the right side of the bounds, on
                    // others along the bottom side, as a single closed line.
                    if (orientation == WallBoardOrientation.Vertical)
                    {
                        eBorderRegion.BorderPath =
                                                new GeneralPath(
                                                    new Line2D(bounds.MaxX, bounds.MinY, bounds.MaxX, bounds.MaxY));
                        eBorderRegion.BorderPath.ClosePath();
                    }
                    else
                    {
                        eBorderRegion.BorderPath =
                                     new GeneralPath(
                                         new Line2D(bounds.MinX, bounds.MinY, bounds.MaxX, bounds.MinY));
                        eBorderRegion.BorderPath.ClosePath();
                    }
                }
                else
                {
                    // A region without an area gets no path.
                    eBorderRegion.BorderPath = null;
                }
            }
        }

        public override WallTileBoardSection Clone()
        {
            // Copies availability and height settings, and the new section shares the same
            // EdgeObject instance.
            return new EdgeSection(EdgeObject) { IsUnavailable = IsUnavailable, AbsoluteHeight = AbsoluteHeight, HeightType = HeightType };
        }


        #region Serialization support (deserialization)

        private EdgeSection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData.
            m_edgeObject = (EdgeObject)info.GetValue("m_edgeObject", typeof(EdgeObject));
        }

        #endregion Serialization support (deserialization)

        #region Serialization support (serialization)

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_edgeObject", m_edgeObject);
        }


        #endregion Serialization support (serialization)

    }
}
