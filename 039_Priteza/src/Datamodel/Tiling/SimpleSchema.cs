/*
 * Fills a tiled region with a rectangular grid of tiles. An optional insert tile can be placed at
 * the grid corners, and an orientation pattern and a material choice can vary the main tiles.
 * DoTileRegion works in two passes that must run in this order. The first pass places the
 * diamond-shaped insert tiles and records their grid keys in a hashtable. The second pass builds
 * each main tile as a rectangle, cuts a chamfer into every corner whose key was recorded, and then
 * applies rotation and material. The stored seed drives both the random orientations and the
 * random material map. When cutting is on, the cut sizes replace the main tile's size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiling
{
    /// <summary>
    /// Некая базовая схема, которая унифицирует обработку <see cref="SquareSchema"/> и <see cref="HexagonalSchema"/>.
    /// </summary>
    [Serializable]
    public class SimpleSchema : TilingSchema
    {
        #region Static
        /// <summary>
        /// Напрявление плитки
        /// </summary>
        public enum TileDirections
        {
            /// <summary>
            /// Стандарное направление
            /// </summary>
            Standard,
            /// <summary>
            /// Горизонтальное направление
            /// </summary>
            Horizontal,
            /// <summary>
            /// Вертикальное направление
            /// </summary>
            Vertical
        }

        /// <summary>
        /// Shared by all instances. The parameterless constructor replaces the field initializer's
        /// seed with the next value from this generator.
        /// </summary>
        private static readonly Random s_classSeedGenerator = new Random();
        #endregion

        #region Fields
        /// <summary>
        /// The serialization constructor and the clone constructor overwrite this value with the
        /// stored or copied seed.
        /// </summary>
        private int m_seed = new Random().Next();
        /// <summary>
        /// Passed to CalculateTilesRange as the row offset. The Bandage setter ignores writes while
        /// DontChangeBandage is true.
        /// </summary>
        private double m_bandage;
        /// <summary>
        /// When null, the insert pass is skipped and cutOutLen stays 0, so no main tile gets
        /// chamfered corners.
        /// </summary>
        private Datamodel.Tiles.Tile m_insertedTile;
        /// <summary>
        /// When false, an insert whose diamond reaches outside the region area is not placed, and
        /// the four tiles around that corner keep square corners.
        /// </summary>
        private bool m_cutInsertedTile;
        /// <summary>
        /// Used instead of the main tile's width (and m_cutedHeight instead of its height) only
        /// while m_cutTile is set. See TileWidth and TileHeight.
        /// </summary>
        private double m_cutedWidth;
        private double m_cutedHeight;
        private bool m_cutTile;
        /// <summary>
        /// Read by TileAngle to force the angle of non-square main tiles. Standard leaves the
        /// stored angle alone.
        /// </summary>
        private TileDirections m_tileDirection;

        #endregion
        #region Constructors
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="SimpleSchema"/>.
        /// </summary>
        public SimpleSchema()
        {
            m_seed = s_classSeedGenerator.Next();
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="SimpleSchema"/>.
        /// </summary>
        /// <param name="tile">Основная плитка.</param>        
        public SimpleSchema(Datamodel.Tiles.Tile tile) : this()
        {
            // The tile goes into Tiles, and GetUsedTiles reports Tiles[0] as the main tile.
            Tiles.Add(tile);
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="SimpleSchema"/>.
        /// </summary>
        /// <param name="tile">Основная плитка.</param>        
        /// <param name="tilesOrientation">Паттерн ориентации плиток.</param>
        public SimpleSchema(Datamodel.Tiles.Tile tile, TilesOrientationPattern tilesOrientation)
            : this(tile)
        {
            TilesOrientation = tilesOrientation;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Сид для паттерна укладки <see cref="TilingSchema.TilesOrientation"/>
        /// </summary>
        public int Seed
        {
            // DoTileRegion seeds its Random from this value and also passes it to RandomMap.Init.
            // Two runs over the same region with the same seed therefore draw the same sequence of
            // random orientations.
            get { return m_seed; }
            set { m_seed = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Позволяет переопределить плитку для тайлированной области в определенной позиции.
        /// </summary>
        /// <param name="x">Позиция столбца.</param>
        /// <param name="y">Позиция строки.</param>
        /// <returns>
        /// Плитку по умолчанию.
        /// </returns>
        protected virtual Datamodel.Tiles.Tile GetTileIndexAt(int x, int y)
        {
            // Returns the main tile for every position unless a derived class overrides it. If an
            // override returns null, DoTileRegion stops at that cell and keeps the tile regions it
            // has already added.
            return MainTile;
        }

        /// <summary>
        /// Возвращает используемые в схеме плитки.
        /// </summary>
        /// <returns></returns>
        public override TileCollection GetUsedTiles()
        {
            // Reports only the first entry of Tiles plus the insert, if any. Any further entries
            // in Tiles are not listed.
            var tiles = new TileCollection();
            if (Tiles.Count > 0)
                tiles.Add(Tiles[0]);
            if (InsertedTile != null)
                tiles.Add(InsertedTile);
            return tiles;
        }

        /// <inheritdoc/>
        protected override void DoTileRegion(TiledRegion region, Surface surface)
        {
            // A surface set on the region takes precedence over the surface argument. Its Reversed
            // flag then mirrors the insert angle, the column index and the Quard pattern.
            if (region.Surface != null)
                surface = region.Surface;
            // A fresh generator on every call. The Random pattern draws from it cell by cell in
            // ix-then-iy order, so changing the loop order or the range changes which cell gets
            // which turn.
            Random rnd = new Random(m_seed);
            Area area = GetRegionArea(region);
            Rectangle2D bounds = area.GetBounds();

            double objW = TileWidth;
            double objH = TileHeight;
            // A tile side under 0.1 produces no tile regions. This covers a missing main tile,
            // which gives 0, and cutting with unset cut sizes.
            if (Math.Abs(objW - 0) < 0.1 || Math.Abs(objH - 0) < 0.1)
                return;
            // Joint width between neighbouring tiles. It is added to the tile size to get the grid
            // pitch.
            double curInner = region.JointSettings.CalculateInnerJoint(MainTile);

            int xBegin, xEnd, yBegin, yEnd;
            double kx, ky;
            // Produces the inclusive index ranges that cover the bounds, plus the shift factors kx
            // and ky. In the position formulas below, each column index is offset by iy*kx pitches
            // and each row index by ix*ky pitches.
            CalculateTilesRange(bounds, objW, objH, curInner, Bandage, out xBegin, out xEnd, out yBegin, out yEnd,
                out kx, out ky);

            // Keys are grid Points of the corners where an insert was placed. Point compares by
            // value, so the new Point(...) lookups in the second pass find these entries.
            Hashtable clearedPositions = new Hashtable();

            // Leg length of the corner chamfer cut from a main tile next to an insert. It stays 0
            // when there is no insert.
            double cutOutLen = 0;
            if (InsertedTile != null)
            {
                // A quarter-pi turn makes the square insert stand as a diamond. The sign flips on
                // a reversed surface.
                double angle = Math.PI / 4;
                if (surface != null && surface.Reversed)
                    angle *= -1;

                // Half-diagonal of the diamond, chosen so that the diamond's side equals the
                // insert's shorter side. For example, a 10×10 insert gives width ≈ 7.07, and the
                // diamond's vertices are 7.07 from its centre.
                double width = Math.Min(InsertedTile.Width, InsertedTile.Height) / Math.Sqrt(2);

                // Caps the diamond so that cutOutLen below cannot exceed half of the main tile's
                // shorter side. For example, with a 30×30 tile and a joint of 2, minDist ≈ 15 −
                // 0.83 = 14.17, and the capped cutOutLen is exactly 15, so two chamfers on one
                // edge at most meet in the middle.
                double minDist = Math.Min(MainTile.Width, MainTile.Height) / 2 - curInner * (Math.Sqrt(2) - 1);

                if (width > minDist)
                    width = minDist;

                // Places each chamfer parallel to the diamond edge, exactly one joint width away.
                // Measured from the diamond centre, the tile corner lies at dx+dy = curInner. The
                // chamfer then lies at dx+dy = curInner + cutOutLen = width + curInner·√2, while
                // the diamond edge lies at dx+dy = width. A difference of curInner·√2 along the
                // diagonal equals curInner measured perpendicular to the edge.
                cutOutLen = width + curInner * (Math.Sqrt(2) - 1);

                for (int ix = xBegin; ix <= xEnd; ix++)
                {
                    for (int iy = yBegin; iy <= yEnd; iy++)
                    {
                        // Corner point shared by cells in the middle of the joint. It sits half a
                        // tile plus half a joint before the centre of tile (ix, iy), which is the
                        // same centre the main pass computes.
                        double x = (ix + iy * kx) * (objW + curInner) - curInner / 2 - objW / 2;
                        double y = (iy + ix * ky) * (objH + curInner) - curInner / 2 - objH / 2;

                        GeneralPath path = new GeneralPath();
                        path.MoveTo(x + width, y);
                        path.LineTo(x, y + width);
                        path.LineTo(x - width, y);
                        path.LineTo(x, y - width);
                        path.ClosePath();

                        Area cutOutArea = new Area(path);

                        // Checks whether any part of the diamond lies outside the region area. If
                        // it does, this corner is skipped and does not enter clearedPositions.
                        if (!CutInsertedTile)
                        {
                            Area cutArea = cutOutArea.Clone();
                            cutArea.Subtract(area);
                            if (!cutArea.IsEmpty())
                                continue;
                        }
                        // Each (ix, iy) is visited once here, so Hashtable.Add never sees a
                        // duplicate key.
                        clearedPositions.Add(new Point(ix, iy), null);
                        // Insert regions go into TileRegions before any main tile of this region.
                        TileRegion tileRegion = new TileRegion(InsertedTile, new Point2D(x, y)) { Angle = angle };
                        tileRegion.SetArea(cutOutArea);
                        region.TileRegions.Add(tileRegion);
                    }
                }
            }

            RandomMap randomMap = null;
            // Random materials are used only when the main tile's material set holds more than one
            // material. Otherwise randomMap stays null and every tile keeps its default material.
            int materialCount = GetMaterialsSetForTile(MainTile).GetMaterials().Count;
            if (materialCount > 1)
            {
                randomMap = new RandomMap();
                randomMap.Init(Seed, materialCount);
                randomMap.AllowSameTilesNear = false;
            }

            for (int ix = xBegin; ix <= xEnd; ix++)
            {
                for (int iy = yBegin; iy <= yEnd; iy++)
                {
                    // Centre of tile (ix, iy). The kx/ky terms shift whole rows or columns by a
                    // fraction of a pitch.
                    double lt_x = (ix + iy * kx) * (objW + curInner);
                    double lt_y = (iy + ix * ky) * (objH + curInner);

                    Rectangle2D rect = new Rectangle2D(lt_x - objW / 2, lt_y - objH / 2, objW, objH);

                    // The column index handed to GetTileIndexAt and stored on the tile region is
                    // negated on a non-reversed surface. It keeps ix when there is no surface or
                    // the surface is reversed.
                    int defaultTilePos = ix;
                    if (surface != null && !surface.Reversed)
                        defaultTilePos = -ix;
                    Datamodel.Tiles.Tile cTile = GetTileIndexAt(defaultTilePos, iy);
                    if (cTile == null)
                        return;
                    TileRegion cTileRegion = new TileRegion(cTile, rect.Center, defaultTilePos, iy);
                   
                    // A UV transform is set only when a cut size exceeds the tile. The texture
                    // then spans u×v around the tile centre, taking the larger of the cut and tile
                    // size on each axis. For example, a 30×30 tile with a 45×20 cut gives u = 45
                    // and v = 30. When both cut sizes fit inside the tile, no UV transform is set.
                    if (CutTile)
                    {
                        // для плиток, которые не являются целыми тайлами
                        if (CuttedWidth > MainTile.Width || CuttedHeight > MainTile.Height)
                        {
                            double u, v;
                            {
                                u = CuttedWidth > MainTile.Width ? CuttedWidth : MainTile.Width;
                                v = CuttedHeight > MainTile.Height ? CuttedHeight : MainTile.Height;
                                cTileRegion.UVTransform = AffineTransform.BuildUVTransform(rect.Center.X - u / 2, rect.Center.Y - v / 2, u, v);
                            }
                        }
                    }

                    switch (TilesOrientation)
                    {
                        case TilesOrientationPattern.Random:
                            {
                                // A tile whose sides differ by less than 0.01 gets a random
                                // quarter turn (0–3 × π/2). Any other tile gets 0 or a half turn,
                                // which keeps its long side in the same direction.
                                if (Math.Abs(objW - objH) < 0.01)
                                {
                                    cTileRegion.Angle += (Math.PI / 2) * rnd.Next(4);
                                }
                                else
                                {
                                    cTileRegion.Angle += (Math.PI) * rnd.Next(2);
                                }
                            }
                            break;

                        // On square tiles this gives each 2×2 block four different turns: c=0,d=0
                        // → π/2; c=0,d=1 → π; c=1,d=0 → 2π (same as 0); c=1,d=1 → 3π/2. A reversed
                        // surface swaps the roles of the row and column parities. The & 1 test
                        // also gives 0 or 1 for negative indices.
                        case TilesOrientationPattern.Quard:
                            if (Math.Abs(objW - objH) < 0.01)
                            {
                                bool reverse = false;
                                if (surface != null)
                                    reverse = surface.Reversed;
                                int c, d;
                                if (reverse)
                                {
                                    c = iy & 1;
                                    d = ix & 1;
                                }
                                else
                                {
                                    c = ix & 1;
                                    d = iy & 1;
                                }
                                if (c == 0)
                                    cTileRegion.Angle += (Math.PI / 2) * (1 + d);
                                else
                                    cTileRegion.Angle += (Math.PI / 2) * (4 - d);
                            }
                            else
                            {
                                // Non-square tiles form a checkerboard of 0 and π. Math.Abs is
                                // needed because C# % keeps the sign: for example, (−3) % 2 = −1,
                                // which Abs turns into 1.
                                cTileRegion.Angle += (Math.Abs(ix + iy) % 2) * Math.PI;
                            }
                            break;

                        case TilesOrientationPattern.Regular:
                            break;
                    }


                    // Outline traced from the top-left corner, going clockwise. Each corner is
                    // chamfered by cutOutLen when its grid key was recorded: top-left (ix, iy),
                    // top-right (ix+1, iy), bottom-right (ix+1, iy+1), bottom-left (ix, iy+1).
                    GeneralPath path = new GeneralPath();

                    if (clearedPositions.Contains(new Point(ix, iy)))
                    {
                        path.MoveTo(lt_x - objW / 2, lt_y - objH / 2 + cutOutLen);
                        path.LineTo(lt_x - objW / 2 + cutOutLen, lt_y - objH / 2);
                    }
                    else
                        path.MoveTo(lt_x - objW / 2, lt_y - objH / 2);

                    if (clearedPositions.Contains(new Point(ix + 1, iy)))
                    {
                        path.LineTo(lt_x + objW / 2 - cutOutLen, lt_y - objH / 2);
                        path.LineTo(lt_x + objW / 2, lt_y - objH / 2 + cutOutLen);
                    }
                    else
                        path.LineTo(lt_x + objW / 2, lt_y - objH / 2);


                    if (clearedPositions.Contains(new Point(ix + 1, iy + 1)))
                    {
                        path.LineTo(lt_x + objW / 2, lt_y + objH / 2 - cutOutLen);
                        path.LineTo(lt_x + objW / 2 - cutOutLen, lt_y + objH / 2);
                    }
                    else
                        path.LineTo(lt_x + objW / 2, lt_y + objH / 2);

                    if (clearedPositions.Contains(new Point(ix, iy + 1)))
                    {
                        path.LineTo(lt_x - objW / 2 + cutOutLen, lt_y + objH / 2);
                        path.LineTo(lt_x - objW / 2, lt_y + objH / 2 - cutOutLen);
                    }
                    else
                        path.LineTo(lt_x - objW / 2, lt_y + objH / 2);

                    path.ClosePath();

                    cTileRegion.SetArea(new Area(path));

                    // Only cells that got the main tile take a random material. The material is
                    // indexed by the raw ix, not by the negated column index.
                    if (cTile == MainTile && randomMap != null)
                    {
                        int idx = randomMap[ix, iy];
                        cTileRegion.Material = GetMaterialsSetForTile(MainTile).GetMaterials()[idx];
                    }
                    region.TileRegions.Add(cTileRegion);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Перехлест.
        /// </summary>
        public double Bandage
        {
            get { return m_bandage; }
            set
            {
                // While DontChangeBandage is true, assignments are silently ignored and the old
                // value stays.
                if (!DontChangeBandage)
                    m_bandage = value;
            }
        }

        /// <summary>
        /// No change Bandage
        /// </summary>
        public bool DontChangeBandage { get; set; }

        /// <summary>
        /// Строительная вставка.
        /// </summary>
        public Datamodel.Tiles.Tile InsertedTile
        {
            get { return m_insertedTile; }
            set { m_insertedTile = value; }
        }

        /// <summary>
        /// Разрезать строительную вставку.
        /// </summary>
        public bool CutInsertedTile
        {
            get { return m_cutInsertedTile; }
            set { m_cutInsertedTile = value; }
        }

        /// <summary>
        /// Returns 0 when cutting is off and there is no main tile, which makes DoTileRegion return
        /// without producing tiles.
        /// </summary>
        private double TileWidth
        {
            get
            {
                if (CutTile)
                    return CuttedWidth;
                else
                    return MainTile == null ? 0 : MainTile.Width;
            }
        }

        private double TileHeight
        {
            get
            {
                if (CutTile)
                    return CuttedHeight;
                else
                    return MainTile == null ? 0 : MainTile.Height;
            }
        }

        /// <summary>
        /// Ширина разрезания
        /// </summary>
        public double CuttedWidth
        {
            get { return m_cutedWidth; }
            set { m_cutedWidth = value; }
        }

        /// <summary>
        /// Высота разрезания
        /// </summary>
        public double CuttedHeight
        {
            get { return m_cutedHeight; }
            set { m_cutedHeight = value; }
        }

        /// <summary>
        /// Разрезать плитку в соответствии с размерами разрезания
        /// </summary>
        public bool CutTile
        {
            get { return m_cutTile; }
            set { m_cutTile = value; }
        }

        /// <inheritdoc/>
        public override SizeF TileSize(JointSettings settings)
        {
            // With cutting on, the pitch is the cut size plus the inner joint of the main tile.
            // Without a main tile the size is 0×0.
            if (CutTile)
            {
                if (MainTile != null)
                {
                    double innerJoint = settings.CalculateInnerJoint(MainTile);
                    return new SizeF((float)(CuttedWidth + innerJoint),
                                                    (float)(CuttedHeight + innerJoint));
                }
                else
                {
                    return new Size(0, 0);
                }
            }
            else
                return base.TileSize(settings);

        }

        /// <inheritdoc/>
        protected override SizeF TileSizeWithoutJoints
        {
            get { return new SizeF((float)TileWidth, (float)TileHeight); }
        }

        /// <see cref="TilingSchema.EqualSchema"/>
        public override bool EqualSchema(TilingSchema tilingSchema, bool checkAll = true)
        {
            // Compares every setting this class adds before delegating to the base. The seed
            // counts only when checkAll is true. Inserts are compared by TileID, so two schemas
            // without an insert match.
            SimpleSchema s = tilingSchema as SimpleSchema;
            if (s == null)
                return false;
            if (Bandage != s.Bandage)
                return false;
            if (CutInsertedTile != s.CutInsertedTile)
                return false;
            if (CuttedHeight != s.CuttedHeight)
                return false;
            if (CuttedWidth != s.CuttedWidth)
                return false;
            if (CutTile != s.CutTile)
                return false;
            if(InsertedTile?.TileID != s.InsertedTile?.TileID)
                return false;
            if (checkAll && Seed != s.Seed)
                return false;
            if (TileHeight != s.TileHeight)
                return false;
            if (TileWidth != s.TileWidth)
                return false;
            if (TilesOrientation != s.TilesOrientation)
                return false;
            if (TileDirection != s.TileDirection)
                return false;
            return base.EqualSchema(tilingSchema, checkAll);
        }

        /// <inheritdoc/>
        public override double TileAngle
        {
            get
            {
                // Applies only when the main tile's sides differ by more than 1 unit. Horizontal
                // turns the tile by π/2 when it is taller than wide, so its long side lies along
                // X. Vertical does the mirror case. The getter also writes the forced value into
                // the base.
                if (MainTile != null && Math.Abs(MainTile.Width - MainTile.Height) > 1)
                {
                    if (m_tileDirection == TileDirections.Horizontal)
                        base.TileAngle = MainTile.Width < MainTile.Height ? Math.PI / 2 : 0;
                    else if (m_tileDirection == TileDirections.Vertical)
                        base.TileAngle = MainTile.Height < MainTile.Width ? Math.PI / 2 : 0;
                }
                return base.TileAngle;
            }
            set
            {
                // Same rule as the getter: for Horizontal or Vertical direction on a non-square
                // tile, the assigned value is replaced by the forced angle.
                if (MainTile != null && Math.Abs(MainTile.Width - MainTile.Height) > 1)
                {
                    if (m_tileDirection == TileDirections.Horizontal)
                        value = MainTile.Width < MainTile.Height ? Math.PI / 2 : 0;
                    else if (m_tileDirection == TileDirections.Vertical)
                        value = MainTile.Height < MainTile.Width ? Math.PI / 2 : 0;
                }
                base.TileAngle = value;
            }
        }

        /// <summary>
        /// Напрявление плитки
        /// </summary>
        public TileDirections TileDirection
        {
            get { return m_tileDirection; }
            set { m_tileDirection = value; }
        }
        #endregion Properties

        #region Serialization 

        /// <summary>
        /// serialization constructor
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        protected SimpleSchema(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key names must match those written in GetObjectData.
            m_bandage = info.GetDouble("m_bandage");
            m_cutedHeight = info.GetDouble("m_cutedHeight");
            m_cutedWidth = info.GetDouble("m_cutedWidth");
            m_cutInsertedTile = info.GetBoolean("m_cutInsertedTile");
            m_cutTile = info.GetBoolean("m_cutTile");
            m_insertedTile = (Datamodel.Tiles.Tile)info.GetValue("m_insertedTile", typeof(Datamodel.Tiles.Tile));
            m_seed = info.GetInt32("m_seed");

            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            // The direction is read through SerializationInfoEx with Standard as its default
            // value.
            m_tileDirection = infoEx.GetValue("m_tileDirection", TileDirections.Standard);
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then this class's fields under the same keys the
            // serialization constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("m_bandage", m_bandage);
            info.AddValue("m_cutedHeight", m_cutedHeight);
            info.AddValue("m_cutedWidth", m_cutedWidth);
            info.AddValue("m_cutInsertedTile", m_cutInsertedTile);
            info.AddValue("m_cutTile", m_cutTile);
            info.AddValue("m_insertedTile", m_insertedTile);
            info.AddValue("m_seed", m_seed);
            info.AddValue("m_tileDirection", m_tileDirection);
        }

        #region DeepCloneable members
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new SimpleSchema(this, mapDict);
        }

        /// <summary>
        /// The seed is copied as well, so a clone lays out tiles, orientations and materials the
        /// same way. The insert goes through CopyIfNotNull with the shared mapDict.
        /// </summary>
        protected SimpleSchema(SimpleSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_bandage = s.m_bandage;
            m_cutedHeight = s.m_cutedHeight;
            m_cutedWidth = s.m_cutedWidth;
            m_cutInsertedTile = s.m_cutInsertedTile;
            m_cutTile = s.m_cutTile;
            m_insertedTile = CopyIfNotNull(s.m_insertedTile, mapDict);
            m_seed = s.m_seed;
            TileDirection = s.TileDirection;
        }
        #endregion
        #endregion Serialization 
    }
}
