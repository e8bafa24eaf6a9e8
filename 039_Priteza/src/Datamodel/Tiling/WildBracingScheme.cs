/*
 * Lays parquet boards in rows whose joints are deliberately staggered. Each row band is cut into
 * the separate pieces the region leaves at that height, and boards are placed along each piece.
 * The overhang left at the end of one piece sets where the next piece starts. If the first board
 * of a piece would put its joint within a fifth of a board length of the previous piece's first
 * joint, it is shifted. DoTileRegion runs two passes from the row at y = −Height/2: first toward
 * larger Y going right, then toward smaller Y going left. Both passes share the region, area,
 * bounds, joint and pitch fields, which are set at the start of each DoTileRegion call. ProcessRow
 * and CalculateRowBounds rely on them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiling
{
    /// <summary>
    /// Схема укладки дикой перевязки
    /// </summary>
    [Serializable]
    public sealed class WildBracingScheme : TilingSchema
    {
        /// <summary>
        /// Orders row pieces by their left edge, ascending for the pass toward larger Y and
        /// descending for the other pass. This matches the direction in which ProcessRow walks
        /// along X.
        /// </summary>
        private sealed class RectangleXComparer : IComparer<Rectangle2D>
        {
            private readonly bool m_goDown;

            public RectangleXComparer(bool goDown)
            {
                m_goDown = goDown;
            }

            public int Compare(Rectangle2D x, Rectangle2D y)
            {
                if (m_goDown)
                {
                    if (x.MinX < y.MinX)
                        return -1;
                    if (x.MinX > y.MinX)
                        return 1;
                }
                else
                {
                    if (x.MinX < y.MinX)
                        return 1;
                    if (x.MinX > y.MinX)
                        return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Per-call state. These fields are set at the start of DoTileRegion and are neither
        /// serialized nor cloned.
        /// </summary>
        private TiledRegion m_region;
        private Area m_regionArea;
        private Rectangle2D m_regionAreaBounds;

        private double m_joint;
        /// <summary>
        /// Pitch along a row (board length plus joint). m_tileHeight is the pitch between rows.
        /// </summary>
        private double m_tileWidth;
        private double m_tileHeight;
        /// <summary>
        /// Set when the board is taller than wide. The board is then laid with its long side along
        /// the row and turned by π/2.
        /// </summary>
        private bool m_rotateTile;


        /// <summary>
        /// Инициализирует экземпляр класса <see cref="WildBracingScheme"/>.
        /// </summary>
        /// <param name="parquet">Плитка, паркет.</param>
        public WildBracingScheme(Parquet parquet)
        {
            Tiles.Add(parquet);
        }

        /// <inheritdoc/>
        protected override bool NeedCutExtraTiles
        {
            // Each board's area is already clipped to the region inside ProcessRow.
            get
            {
                return false;
            }
        }

        /// <inheritdoc/>
        public override TileCollection GetUsedTiles()
        {
            var tiles = new TileCollection();
            if (Tiles.Count > 0)
                tiles.Add(Tiles[0]);
            return tiles;
        }

        /// <inheritdoc/>
        protected override void DoTileRegion(TiledRegion region, Surface surface)
        {
            // Any tile regions from an earlier run are discarded before the two passes add new
            // ones.
            region.TileRegions.Clear();
            m_region = region;
            m_regionArea = GetRegionArea(region);
            m_regionAreaBounds = m_regionArea.GetBounds();

            var parquet = MainTile;
            m_joint = region.JointSettings.CalculateInnerJoint(MainTile);
            m_rotateTile = parquet.Width < parquet.Height;
            var w = m_rotateTile ? parquet.Height : parquet.Width;
            var h = m_rotateTile ? parquet.Width : parquet.Height;
            m_tileWidth = w + m_joint;
            m_tileHeight = h + m_joint;

            double lenFrontToRear = 0;
            double startX = 0;
            double curY = -parquet.Height / 2f;
            List<Rectangle2D> tilesRowBoundsList = CalculateRowBounds(curY, true);
            if (tilesRowBoundsList.Count > 0)
            {
                // The first board is centred at x = 0 unless the first piece lies wholly beyond
                // that board. For example, with a pitch of 100 and a piece ending at x = −60,
                // startX becomes −100.
                if (-m_tileWidth / 2 > tilesRowBoundsList[0].MaxX)
                    startX -= m_tileWidth;
                else if (m_tileWidth / 2 < tilesRowBoundsList[0].MinX)
                    startX += m_tileWidth;
            }

            int rowPos = 0;
            int tilePos = 0;
            // NaN makes both joint comparisons in ProcessRow false, so the very first piece is
            // never shifted.
            double found = double.NaN;
            while (curY < m_regionAreaBounds.MaxY + parquet.Height)
            {
                foreach (var tilesRowBounds in tilesRowBoundsList)
                {
                    found = ProcessRow(
                        ref startX,
                        ref lenFrontToRear,
                        tilesRowBounds,
                        true,
                        true,
                        rowPos, ref tilePos,
                        found);
                    // After the first piece, each start position comes from the carried remainder
                    // instead of a fixed X.
                    startX = double.NaN;
                    rowPos++;
                }
                curY += m_tileHeight;
                tilesRowBoundsList = CalculateRowBounds(curY, true);
            }

            lenFrontToRear = 0;
            startX = 0;
            curY = -parquet.Height / 2f;
            tilesRowBoundsList = CalculateRowBounds(curY, false);

            tilePos = 0;

            // The second pass starts on the same band and at the same startX as the first pass.
            // With addFirstTile false, ProcessRow skips the first board it would place, which the
            // first pass has already laid there. This happens unless the whole region lies left of
            // −pitch/2. After the first piece, firstRow is true, so later pieces keep all their
            // boards. Row numbers in this pass count down from 0 or −1.
            bool firstRow = m_regionAreaBounds.MaxX < -m_tileWidth / 2;
            rowPos = firstRow ? 0 : -1;

            while (curY > m_regionAreaBounds.MinY - parquet.Height)
            {
                foreach (var tilesRowBounds in tilesRowBoundsList)
                {
                    found = ProcessRow(
                        ref startX,
                        ref lenFrontToRear,
                        tilesRowBounds,
                        false,
                        firstRow,
                        rowPos, ref tilePos,
                        found);
                    startX = double.NaN;
                    firstRow = true;
                    rowPos--;
                }
                curY -= m_tileHeight;
                tilesRowBoundsList = CalculateRowBounds(curY, false);
            }
        }

        /// <summary>
        /// Places the boards of one row piece and returns the value MinX % pitch of its first
        /// board, which the next piece compares against. The value carries C#'s sign, so it is
        /// negative left of 0. remainder is both input and output: on entry it sets the start, and
        /// on exit it holds this piece's overhang.
        /// </summary>
        private double ProcessRow(ref double startX, ref double remainder, Rectangle2D rowBound,
            bool goDown, bool addFirstTile, int rowPosition, ref int tilePosition, double prevCenterRelative)
        {
            bool first = false;
            Area curRowArea = new Area(rowBound);
            curRowArea.Intersect(m_regionArea);
            double x = GetStartXValue(rowBound, startX, remainder, goDown);
            bool firstTileInRow = false;
            double currentCenterRelative = 0;
            for (; ; )
            {
                Rectangle2D currentRect = new Rectangle2D(x - m_tileWidth / 2, rowBound.CenterY - m_tileHeight / 2,
                    m_tileWidth, m_tileHeight);
                if (!firstTileInRow)
                {
                    // Shifts the start when this joint is within a fifth of a pitch of the
                    // previous one, including across the wrap-around. Example with a pitch of 100
                    // and previous value 30: current 40 gives a difference of 10 < 20, so a
                    // remainder of 50 becomes 30. A remainder below 20 wraps to 80. The shift only
                    // moves boards when startX is NaN, because GetStartXValue otherwise returns
                    // startX unchanged.
                    currentCenterRelative = currentRect.MinX % m_tileWidth;
                    if (System.Math.Abs(prevCenterRelative - currentCenterRelative) < m_tileWidth / 5 || 
                        System.Math.Abs(prevCenterRelative - currentCenterRelative) > m_tileWidth - m_tileWidth / 5)
                    {
                        remainder = remainder < m_tileWidth / 5 ? m_tileWidth - m_tileWidth / 5 : remainder - m_tileWidth / 5;
                        x = GetStartXValue(rowBound, startX, remainder, goDown);
                        currentRect = new Rectangle2D(x - m_tileWidth / 2, rowBound.CenterY - m_tileHeight / 2,
                            m_tileWidth, m_tileHeight);
                        currentCenterRelative = currentRect.MinX % m_tileWidth;
                    }
                }
                firstTileInRow = true;

                if (currentRect.Intersects(rowBound))
                {
                    // чтобы закрытые фрагменты крайних плиток не лепились
                    if (!addFirstTile && !first)
                        first = true;
                    else
                    {
                        // Each board is inset by half a joint on every side, then clipped to the
                        // row piece and the region.
                        Area tileArea = new Area(new Rectangle2D(
                                currentRect.MinX + m_joint / 2, currentRect.MinY + m_joint / 2,
                                currentRect.Width - m_joint, currentRect.Height - m_joint));
                        tileArea.Intersect(curRowArea);

                        TileRegion cTileRegion = new TileRegion(MainTile, currentRect.Center);
                        cTileRegion.SetArea(tileArea);
                        // The position pair is a fixed scramble of the row and board counters. For
                        // example, row 1 gives (int)(sin 1·7) = 5, and board 1 gives (int)(cos
                        // 1·10) = 5. tilePosition is not reset per row, only per pass.
                        cTileRegion.SetTilePosition((int)(System.Math.Sin(rowPosition) * rowPosition * 7), (int)(System.Math.Cos(tilePosition) * tilePosition * 10));
                        if (m_rotateTile)
                            cTileRegion.Angle += System.Math.PI / 2;
                        m_region.TileRegions.Add(cTileRegion);
                        tilePosition++;
                    }
                }
                if (goDown)
                {
                    if (currentRect.MaxX > rowBound.MaxX)
                    {
                        // The part of the last board beyond the piece end, reduced modulo the
                        // pitch. It is carried to the next piece through the ref parameter.
                        remainder = (currentRect.MaxX - rowBound.MaxX) % m_tileWidth;
                        break;
                    }
                }
                else
                {
                    if (currentRect.MinX < rowBound.MinX)
                    {
                        remainder = (rowBound.MinX - currentRect.MinX) % m_tileWidth;
                        break;
                    }
                }
                x += goDown ? m_tileWidth : -m_tileWidth;
            }
            return currentCenterRelative;
        }

        /// <summary>
        /// Without a fixed startX, the first board starts so that it sticks out by (pitch −
        /// |remainder|) before the piece. For example, with a pitch of 100, remainder 30 and MinX
        /// 0, the centre is at −20 and the left edge at −70.
        /// </summary>
        private double GetStartXValue(Rectangle2D rowBound, double startX, double remainder, bool goDown)
        {
            double x;
            if (goDown)
            {
                x = double.IsNaN(startX) ?
                    (rowBound.MinX - (m_tileWidth - System.Math.Abs(remainder)) + m_tileWidth / 2) : startX;
            }
            else
            {
                x = double.IsNaN(startX) ?
                    (rowBound.MaxX + (m_tileWidth - System.Math.Abs(remainder)) - m_tileWidth / 2) : startX;
            }
            return x;
        }

        private List<Rectangle2D> CalculateRowBounds(double curY, bool goDown)
        {
            // The band is MainTile.Height high, not the pitch m_tileHeight, and covers the full
            // width of the region bounds. It is clipped to the region and split into separate
            // pieces.
            Area curRowArea = new Area(m_regionAreaBounds.MinX, curY, m_regionAreaBounds.Width, MainTile.Height);
            curRowArea.Intersect(m_regionArea);
            var splitRowAreas = curRowArea.GetSplitCopy();

            List<Rectangle2D> curRowBounds = new List<Rectangle2D>();
            bool widthCheckNeeded = true;
            foreach (var splitRowArea in splitRowAreas)
            {
                var rowArea = splitRowArea.GetBounds();
                // A piece that starts below the band top is stretched back up to curY, so every
                // piece's centre line is measured from the same top.
                if (rowArea.Y > curY)
                {
                    var shift = rowArea.Y - curY;
                    rowArea.Y = curY;
                    rowArea.Height += shift;
                }
                curRowBounds.Add(rowArea);
                if (rowArea.Height >= MainTile.Height)
                    widthCheckNeeded = false;
            }

            // If no piece reaches a full board height, all pieces are set to exactly that height.
            // This keeps their CenterY, and so the board centres, on one line.
            if (widthCheckNeeded)
                foreach (var splitRowArea in curRowBounds)
                    splitRowArea.Height = MainTile.Height;

            curRowBounds.Sort(new RectangleXComparer(goDown));
            // An empty band still yields one piece spanning the full width, so the row loop keeps
            // advancing and carrying the remainder across gaps in the region.
            if(curRowBounds.Count==0)
            {
                curRowBounds.Add(new Rectangle2D(m_regionAreaBounds.MinX, curY, m_regionAreaBounds.Width, MainTile.Height));
            }
            return curRowBounds;
        }

        /// <summary>
        /// serialization constructor
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        private WildBracingScheme(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region DeepCloneable members
        /// <summary>
        /// The clone copies no state of its own. The per-call fields are rebuilt at the next
        /// DoTileRegion call.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) { return new WildBracingScheme(this, mapDict); }

        private WildBracingScheme(WildBracingScheme s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        { }
        #endregion

    }
}
