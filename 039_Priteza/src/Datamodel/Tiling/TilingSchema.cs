/*
 * Lays tiles over a TiledRegion: a derived class fills region.TileRegions in a local frame (the
 * region's LocalTransform rotated by TileAngle), and DoTile then clips those tiles to the usable
 * area, moves them into the global frame and splits multi-piece tiles, in that order. The Tiles
 * collection holds the tiles, with index 0 as the main tile that sizes and joints are taken from.
 * Each tile's RandomTileMaterialsSet is created lazily in a map keyed by TileID. That map is
 * emptied whenever the tile collection raises Cleared, so each constructor must attach that
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Tiling
{
    [Serializable()]
    public abstract class TilingSchema : DeepCloneable, ISerializable
    {
        #region Fields

        /// <summary>
        /// The first element is the main tile; see MainTile.
        /// </summary>
        TileCollection m_tiles;
        /// <summary>
        /// Rotation added to the region's LocalTransform to build the frame that tiles are laid out
        /// in.
        /// </summary>
        double m_tileAngle;
        TilesOrientationPattern m_tilesOrientation;
        /// <summary>
        /// Lazily filled cache of materials sets per tile ID; cleared together with the tile
        /// collection.
        /// </summary>
        TileToMaterialsSetMap m_tilesToMaterialsMap;

        #endregion


        #region Abstract

        /// <summary>
        /// Tiles whose materials GetUsedMaterials collects.
        /// </summary>
        public abstract TileCollection GetUsedTiles();

        /// <summary>
        /// Must add TileRegions whose areas are in the local rotated frame (see GetRegionArea),
        /// because DoTile clips and transforms them afterwards on that assumption.
        /// </summary>
        protected abstract void DoTileRegion(TiledRegion region, Surface surface);

        #endregion

        #region building

        /// <summary>
        /// Hooking Cleared keeps the materials map from holding sets for tiles that are no longer
        /// in the collection.
        /// </summary>
        protected TilingSchema()
        {
            m_tiles = new TileCollection();
            m_tiles.Cleared += OnTiles_Cleared;
            m_tilesToMaterialsMap = new TileToMaterialsSetMap();
        }

        void OnTiles_Cleared()
        {
            m_tilesToMaterialsMap.Clear();
        }

        /// <summary>
        /// The next GetMaterialsSetForTile call for any tile rebuilds a default set from the
        /// material manager.
        /// </summary>
        public void InvalidateMaterials()
        {
            m_tilesToMaterialsMap.Clear();
        }

        /// <summary>
        /// A surface set on the region overrides the surface argument.
        /// </summary>
        public void DoTile(TiledRegion region, Surface surface)
        {
            if (region.Surface != null)
            {
                surface = region.Surface;
            }

            // Clearing first keeps repeated tiling from piling new tiles onto the previous result.
            region.TileRegions.Clear();
            DoTileRegion(region, surface);

            if (NeedCutExtraTiles)
            {
                CutExtraTiles(region);
            }
            // Orientation must follow the cut, because CutExtraTiles compares tile areas against
            // the usable area mapped into the local frame.
            FixTilesOrientation(region);
            FixSplitTiles(region);
        }

        internal void DoTile(TiledRegion region)
        {
            DoTile(region, region.Surface);
        }

        /// <summary>
        /// Replaces each tile region whose area's GetMoveToQuantity exceeds one with one TileRegion
        /// per area from GetSplitCopy, copying tile, center, grid position and angle. New regions
        /// are gathered separately and appended after the loop, so they are not examined again.
        /// </summary>
        void FixSplitTiles(TiledRegion region)
        {
            List<TileRegion> tileRegionsSecond = new List<TileRegion>();

            for (int i = 0; i < region.TileRegions.Count; i++)
            {
                TileRegion tileRegion = region.TileRegions[i];
                Area area = tileRegion.Area;

                if (area.GetMoveToQuantity() > 1)
                {
                        foreach (Area curArea in area.GetSplitCopy())
                        {
                            TileRegion reg = new TileRegion(tileRegion.Tile, tileRegion.TileCenter);
                            reg.SetTilePosition(tileRegion.TilePositionX,tileRegion.TilePositionY);
                            reg.SetArea(curArea);
                            reg.Angle = tileRegion.Angle;
                            tileRegionsSecond.Add(reg);
                        }
                        region.TileRegions.RemoveAt(i);
                        // RemoveAt shifts the next element into slot i, so the index steps back to
                        // visit it.
                        i--;
                }
            }
            region.TileRegions.AddRange(tileRegionsSecond);
        }
        /// <summary>
        /// Derived schemas return false to keep every generated tile unclipped.
        /// </summary>
        protected virtual bool NeedCutExtraTiles
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Asking for a tile's set creates a default one when missing, so this call can fill the
        /// materials map. Materials are concatenated per tile with no de-duplication.
        /// </summary>
        public List<Material> GetUsedMaterials()
        {
            List<Material> materials = new List<Material>();

            foreach (Tile tile in GetUsedTiles())
            {
                RandomTileMaterialsSet materialsSet = GetMaterialsSetForTile(tile);
                materials.AddRange(materialsSet.GetMaterials());
            }

            return materials;
        }

        /// <summary>
        /// Maps every tile from the local layout frame to global coordinates: area and center go
        /// through local-to-global, and the UV transform is concatenated with the inverse. The
        /// angle is raised by TileGridAngle via SetAngleNoRotation, so the geometry is not rotated
        /// a second time.
        /// </summary>
        void FixTilesOrientation(TiledRegion tiledRegion)
        {
            AffineTransform localToGlobal = tiledRegion.LocalTransform;
            localToGlobal.Rotate(TileAngle);
            AffineTransform globalToLocal = localToGlobal.CreateInverse();

            for (int i = 0; i < tiledRegion.TileRegions.Count; i++)
            {
                TileRegion tileRegion = tiledRegion.TileRegions[i];
                tileRegion.Area.Transform(localToGlobal);
                tileRegion.UVTransform.Concatenate(globalToLocal);
                tileRegion.TileCenter = localToGlobal.Transform(tileRegion.TileCenter);
                tileRegion.SetAngleNoRotation(tileRegion.Angle + tiledRegion.TileGridAngle);
            }
        }

        #endregion

        public TileCollection Tiles
        {
            get { return m_tiles; }
        }

        /// <summary>
        /// Getter returns null for an empty collection; setter appends when empty, otherwise
        /// replaces index 0.
        /// </summary>
        public Tile MainTile
        {
            get
            {
                if (Tiles.Count == 0)
                {
                    return null;
                }
                else
                {
                    return Tiles[0];
                }
            }
            set
            {
                if (Tiles.Count == 0)
                {
                    Tiles.Add(value);
                }
                else
                {
                    Tiles[0] = value;
                }
            }
        }

        /// <summary>
        /// Main tile size plus the inner joint from the settings, e.g. 300x200 with an inner joint
        /// of 3 gives 303x203. Zero size when there is no main tile.
        /// </summary>
        public virtual SizeF TileSize(JointSettings settings)
        {
            Tile tile = MainTile;
            if (tile != null)
            {
                double innerJoint = settings.CalculateInnerJoint(tile);
                return new SizeF((float)(tile.OriginalWidth + innerJoint),
                    (float)(tile.OriginalHeight + innerJoint));
            }
            return new Size(0, 0);
        }

        protected virtual SizeF TileSizeWithoutJoints
        {
            get
            {
                if (MainTile != null)
                {
                    return new SizeF(MainTile.OriginalWidth,
                        MainTile.OriginalHeight);
                }
                return new Size(0, 0);
            }
        }
        public virtual double TileAngle
        {
            get
            {
                return m_tileAngle;
            }
            set
            {
                m_tileAngle = value;
            }
        }

        /// <summary>
        /// Inverse of the same local-to-global transform that FixTilesOrientation applies, so
        /// derived classes can lay tiles against the region outline in local coordinates.
        /// </summary>
        protected Area GetRegionArea(TiledRegion region)
        {
            AffineTransform localTransform = region.LocalTransform;
            localTransform.Rotate(TileAngle);
            AffineTransform transformBack = localTransform.CreateInverse();
            Area regionArea = transformBack.CreateTransformedArea(region.Area);
            return regionArea;
        }

        /// <summary>
        /// Zero size when there are no tiles, otherwise the bounding box of the rotated main tile
        /// without joints.
        /// </summary>
        public SizeF GetSizeOfRotatedTileWithoutJoints(double angle)
        {
            if (Tiles.Count == 0)
            {
                return new SizeF();
            }

            SizeF tileSize = TileSizeWithoutJoints;
            return GetSizeOfRotatedTile(tileSize, angle);
        }

        /// <summary>
        /// Axis-aligned bounding box of a rectangle rotated by angle in radians
        /// (Math.Cos/Math.Sin). A 2x1 tile at pi/2 gives width 0+1=1 and height 0+2=2; at pi/4 both
        /// sides are about 3*0.7071=2.12.
        /// </summary>
        protected SizeF GetSizeOfRotatedTile(SizeF tileSize, double angle)
        {
            double width = tileSize.Width;
            double height = tileSize.Height;

            double dWidth = Math.Abs(width * Math.Cos(angle)) +
                Math.Abs(height * Math.Sin(angle));

            double dHeight = Math.Abs(height * Math.Cos(angle)) +
                Math.Abs(width * Math.Sin(angle));
            return new SizeF((float)dWidth, (float)dHeight);
        }

        public TilesOrientationPattern TilesOrientation
        {
            get
            {
                return m_tilesOrientation;
            }
            set
            {
                m_tilesOrientation = value;
            }
        }

        /// <summary>
        /// Expands rect by one tile plus joint on every side and converts the edges to tile indices
        /// around the origin using the pitch (width+joint). With MinX 0, MaxX 1000, width 300,
        /// joint 10: minX=-310 gives round(-160/310)=-1 and maxX=1310 gives round(1160/310)=4. The
        /// bandage shift applies along the longer tile side, and that axis gets extra tiles on both
        /// ends.
        /// </summary>
        protected static void CalculateTilesRange(Rectangle2D rect, double width, double height, double joint, double bandage, out int xTilesBeforeStartingPoint, out int xTilesAfterStartingPoint, out int yTilesBeforeStartingPoint, out int yTilesAfterStartingPoint, out double xBandage, out double yBandage)
        {
            double minX = rect.MinX - width - joint;
            double maxX = rect.MaxX + width + joint;
            double minY = rect.MinY - height - joint;
            double maxY = rect.MaxY + height + joint;
            xTilesBeforeStartingPoint = (int)Math.Round(((minX + width / 2.0) / (width + joint)));
            xTilesAfterStartingPoint = (int)Math.Round((maxX - width / 2.0) / (width + joint));
            yTilesBeforeStartingPoint = (int)Math.Round((minY + height / 2.0) / (height + joint));
            yTilesAfterStartingPoint = (int)Math.Round((maxY - height / 2.0) / (height + joint));

            int extraRowsCount;
            // With bandage 0.5 and y indices -2..5, extraRowsCount = ceil(0.5*5) = 3, so the x
            // range widens by 3 each way to cover the shift that builds up over the rows.
            if (width >= height)
            {
                xBandage = bandage;
                yBandage = 0.0;
                extraRowsCount = Math.Abs((int)Math.Ceiling(bandage * Math.Max(-yTilesBeforeStartingPoint,
                   yTilesAfterStartingPoint)));
                xTilesBeforeStartingPoint = xTilesBeforeStartingPoint - extraRowsCount;
                xTilesAfterStartingPoint = xTilesAfterStartingPoint + extraRowsCount;
            }
            else
            {
                xBandage = 0.0;
                yBandage = bandage;
                extraRowsCount = Math.Abs((int)Math.Ceiling(bandage * Math.Max(-xTilesBeforeStartingPoint,
                   xTilesAfterStartingPoint)));
                yTilesBeforeStartingPoint = yTilesBeforeStartingPoint - extraRowsCount;
                yTilesAfterStartingPoint = yTilesAfterStartingPoint + extraRowsCount;
            }
        }

        #region Tiles to materials map

        /// <summary>
        /// Never returns a missing entry: the map indexer creates a default set on first request.
        /// </summary>
        internal RandomTileMaterialsSet GetMaterialsSetForTile(Tile tile)
        {
            return m_tilesToMaterialsMap[tile];
        }

        /// <summary>
        /// Keyed by TileID rather than object identity, so distinct Tile instances with equal IDs,
        /// such as cloned tiles, share one materials set.
        /// </summary>
        [Serializable()]
        sealed class TileToMaterialsSetMap : DeepCloneable, ISerializable
        {
            readonly Dictionary<Tile, RandomTileMaterialsSet> m_internalMap;

            private sealed class TileByIdEqualityComparer : IEqualityComparer<Tile>
            {
                public bool Equals(Tile x, Tile y)
                {
                    return x.TileID == y.TileID;
                }

                public int GetHashCode(Tile obj)
                {
                    return obj.TileID.GetHashCode();
                }

                public static readonly TileByIdEqualityComparer Instance = new TileByIdEqualityComparer();
            }

            public TileToMaterialsSetMap()
            {
                m_internalMap = new Dictionary<Tile, RandomTileMaterialsSet>(TileByIdEqualityComparer.Instance);
            }

            /// <summary>
            /// Reads the layout written by GetObjectData: a count plus indexed
            /// "tile_i"/"materialsSet_i" pairs. A later pair with an already seen TileID overwrites
            /// the earlier one.
            /// </summary>
            public TileToMaterialsSetMap(SerializationInfo info, StreamingContext context)
            {
                m_internalMap = new Dictionary<Tile, RandomTileMaterialsSet>(TileByIdEqualityComparer.Instance);
                int count = info.GetInt32("count");

                for (int i = 0; i < count; i++)
                {
                    Tile tile = (Tile)info.GetValue("tile_" + i, typeof(Tile));
                    RandomTileMaterialsSet materialsSet = (RandomTileMaterialsSet)info.GetValue("materialsSet_" + i, typeof(RandomTileMaterialsSet));
                    m_internalMap[tile] = materialsSet;
                }
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("count", m_internalMap.Count);

                // Copies the entries into a list so each pair gets a stable index for its key
                // names.
                var list = new List<KeyValuePair<Tile, RandomTileMaterialsSet>>(m_internalMap);
                for (int i = 0; i < list.Count; i++)
                {
                    info.AddValue("tile_" + i, list[i].Key);
                    info.AddValue("materialsSet_" + i, list[i].Value);
                }
            }

            /// <summary>
            /// On a miss, builds the default material for the tile through
            /// ExternalManagers.MaterialManager and stores a set holding a copy of that material.
            /// </summary>
            public RandomTileMaterialsSet this[Tile tile]
            {
                get
                {
                    if (!m_internalMap.ContainsKey(tile))
                    {
                        Material material = ExternalManagers.MaterialManager.CreateDefaultMaterialForTile(tile);

                        m_internalMap[tile] = new RandomTileMaterialsSet(material.Copy(), tile);
                    }

                    return m_internalMap[tile];
                }
            }

            public void Clear()
            {
                m_internalMap.Clear();
            }

            /// <summary>
            /// Keys are reused as they are; only the materials sets are cloned.
            /// </summary>
            public TileToMaterialsSetMap Clone()
            {
                TileToMaterialsSetMap clone = new TileToMaterialsSetMap();

                foreach (KeyValuePair<Tile, RandomTileMaterialsSet> p in m_internalMap)
                {
                    clone.m_internalMap[p.Key] = p.Value.Clone();
                }

                return clone;
            }

            protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
            {
                return new TileToMaterialsSetMap(this, mapDict);
            }

            /// <summary>
            /// Unlike Clone, this copies keys with Tile.Clone and values with DeepClone.
            /// </summary>
            private TileToMaterialsSetMap(TileToMaterialsSetMap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
                : base(s, mapDict)
            {
                m_internalMap = new Dictionary<Tile, RandomTileMaterialsSet>(TileByIdEqualityComparer.Instance);
                foreach (KeyValuePair<Tile, RandomTileMaterialsSet> keyValuePair in s.m_internalMap)
                {
                    m_internalMap.Add(keyValuePair.Key.Clone(), (RandomTileMaterialsSet)keyValuePair.Value.DeepClone());
                }
            }
        }

        #endregion

        #region CutExtraTiles

        /// <summary>
        /// Returns joints as (left, top, right, bottom). All four start at the main tile's joint
        /// times OutsideJointKoef plus OutsideExtraJoint, so a main tile is required. With surface
        /// joints included, the bottom takes the main region's outer joint if that is larger. Extra
        /// areas of the main region, clipped to the region, can widen left, bottom, top and right
        /// through the bound differences computed below.
        /// </summary>
        public Tuple<double, double, double, double> GetExternalSurfaceJoints(TiledRegion region, bool includeExternalSurfaceJoints)
        {
            double tileJoint = MainTile.JointSize * region.JointSettings.OutsideJointKoef + region.JointSettings.OutsideExtraJoint;

            // Chained assignment sets all four sides to tileJoint.
            double l = tileJoint, r, t, b = r = t = tileJoint;

            if (includeExternalSurfaceJoints)
            {
                if (region.Surface != null)
                {
                    double mainBorderFactor = region.Surface.MainRegion.GetOuterJoint(region.JointSettings);

                    if (mainBorderFactor > tileJoint)
                    {
                        b = mainBorderFactor;
                    }

                    Area orgArea = region.Area;
                    Area areaWithExtraAreas = orgArea.Clone();

                    if (region.Surface.MainRegion.ExtraAreas.Count > 0)
                    {
                        foreach (ExtraArea extraArea in region.Surface.MainRegion.ExtraAreas)
                        {
                            Area area = extraArea.Area.Clone();
                            area.Intersect(orgArea);
                            areaWithExtraAreas.Add(area);
                        }

                        Rectangle2D wea = areaWithExtraAreas.GetBounds();

                        Rectangle2D oArea = orgArea.GetBounds();

                        l = Math.Max(l, wea.X - oArea.X);
                        b = Math.Max(b, wea.Y - oArea.Y);
                        t = Math.Max(t, oArea.Height - wea.Height - b);
                        r = Math.Max(r, oArea.Width - wea.Width - l);
                    }
                }
            }
            return new Tuple<double, double, double, double>(l, t, r, b);
        }

        /// <summary>
        /// Clips each tile to the usable tiles area mapped into the local frame. Tiles left too
        /// small by IsAcceptible are collected and removed after the loop, since removing during
        /// foreach would break the enumeration. A clipped area with more than one ring is scaled
        /// out by 1 and back in by 1 before being stored.
        /// </summary>
        private void CutExtraTiles(TiledRegion region)
        {
            var orgArea = CalculateRegionTilesArea(region);
            AffineTransform localToGlobal = region.LocalTransform;
            localToGlobal.Rotate(TileAngle);

            orgArea.Transform(localToGlobal.CreateInverse());
            List<TileRegion> badTiles = new List<TileRegion>();

            foreach (TileRegion wTile in region.TileRegions)
            {
                Area shape = wTile.Area;

                shape.Intersect(orgArea);

                if (!IsAcceptible(shape))
                {
                    badTiles.Add(wTile);
                }
                else
                {
                    if (GetRingsCount(shape) > 1)
                    {
                        Area shape2 = ShapeScaler.ScaleShapeProtected(shape, 1.0, false);
                        shape2 = ShapeScaler.ScaleShapeProtected(shape2, -1.0, false);
                        wTile.SetArea(shape2);
                    }
                }
            }

            foreach (TileRegion bad in badTiles)
            {
                region.TileRegions.Remove(bad);
            }
        }

        #region Utilities

        /// <summary>
        /// Counts the Order0 entries in the area's curves; CutExtraTiles treats a count above one
        /// as more than one ring.
        /// </summary>
        int GetRingsCount(Area area)
        {
            int count = 0;

            for (int i = 0; i < area.curves.Count; i++)
            {
                if (area.curves[i] is Order0)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Rejects empty shapes, bounds narrower than 2 on either side, bounds with an area under
        /// 9, and shapes whose real area is under 9. A 2x4 box fails (8), and an L-shape in 3x3
        /// bounds with area 5 fails on the last check.
        /// </summary>
        static bool IsAcceptible(Area shape)
        {
            if (shape.IsEmpty())
            {
                return false;
            }

            Rectangle2D rc = shape.GetBounds();

            if (rc.Width < 2.0 || rc.Height < 2.0 || rc.Width * rc.Height < 9)
            {
                return false;
            }

            if (shape.CalculateArea() < 9)
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion

        protected void DoTileRegion(TiledRegion region)
        {
            DoTileRegion(region, region.Surface);
        }

        /// <summary>
        /// Insets the shape by the outside joint (JointSize*OutsideJointKoef+OutsideExtraJoint),
        /// e.g. 2*1.5+1 = 4. Without tiles a clone is returned unchanged.
        /// </summary>
        Area SmallShape(Area shape, JointSettings jointSettings)
        {
            if (Tiles.Count == 0)
            {
                return shape.Clone();
            }

            double actualOutsideJoint = MainTile.JointSize * jointSettings.OutsideJointKoef +
                jointSettings.OutsideExtraJoint;
            return ShapeScaler.ScaleShapeProtected(shape, -actualOutsideJoint);
        }

        internal Area CalculateRegionTilesArea(TiledRegion region)
        {
            bool cutExternalSurfaceJoints = true;

            // External surface joints are cut unless both outside joint factors are zero within
            // 1e-8.
            if (region.JointSettings !=null && Math.Abs(region.JointSettings.OutsideExtraJoint) < 1e-8 && Math.Abs(region.JointSettings.OutsideJointKoef) < 1e-8)
            {
                cutExternalSurfaceJoints = false;
            }

            return CalculateRegionTilesArea(region, region.Area, cutExternalSurfaceJoints);
        }

        internal Area CalculateRegionTilesArea(TiledRegion region, Area originalArea, bool cutExternalSurfaceJoints)
        {
            return CalculateRegionTilesArea(region.Surface, region.JointSettings, originalArea, cutExternalSurfaceJoints);
        }

        /// <summary>
        /// Starts from the joint-inset outline. For wall and vertical mural surfaces, only the
        /// strip below the reduced main region's bottom edge is removed; other surfaces intersect
        /// with the whole reduced main region. The main region's extra areas, clipped to the
        /// original outline, are then added back.
        /// </summary>
        public Area CalculateRegionTilesArea(Surface surface, JointSettings js, Area originalArea, bool cutExternalSurfaceJoints)
        {
            Area retArea = SmallShape(originalArea, js);

            if (cutExternalSurfaceJoints)
            {
                if (surface != null)
                {
                    if (surface.Type == SurfaceType.MuralVertical || surface.Type == SurfaceType.Wall)
                    {
                        Area reducedArea = surface.MainRegion.GetAreaWithoutExternalJoints(js);

                        Rectangle2D br = reducedArea.GetBounds();
                        Rectangle2D area = retArea.GetBounds();
                      

                        // Strip across the full width of retArea, from its MinY up to br.MinY;
                        // e.g. MinY 5 and br.MinY 12 give a height of 7.
                        Area ar2 = new Area(area.MinX, area.MinY, area.Width, br.MinY - area.MinY);
               
                        retArea.Subtract(ar2);                                                                     
                    }
                    else
                    {
                        retArea.Intersect(surface.MainRegion.GetAreaWithoutExternalJoints(js));
                    }

                    //Update extra areas accounting for Slave extra areas

                    foreach (ExtraArea extraArea in surface.MainRegion.ExtraAreas)
                    {
                        Area area = extraArea.Area.Clone();
                        area.Intersect(originalArea);
                        retArea.Add(area);
                    }
                }
            }

            return retArea;
        }

        #region ISerializable Members

        /// <summary>
        /// The Cleared handler is not serialized state, so it is attached again here. When the
        /// materials map entry is absent, SerializationInfoEx falls back to a new empty map.
        /// </summary>
        protected TilingSchema(SerializationInfo info, StreamingContext context)
        {
            m_tileAngle = info.GetDouble("m_tileAngle");
            m_tiles = (TileCollection)info.GetValue("m_tiles", typeof(TileCollection));
            m_tiles.Cleared += OnTiles_Cleared;
            m_tilesOrientation = (TilesOrientationPattern)info.GetValue("m_tilesOrientation",
               typeof(TilesOrientationPattern));
            SerializationInfoEx extInfo = new SerializationInfoEx(info);
            m_tilesToMaterialsMap = extInfo.GetValue("m_tilesToMaterialsMap", new TileToMaterialsSetMap());
        }

        /// <summary>
        /// Key names must match those read by the deserialization constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tileAngle", m_tileAngle);
            info.AddValue("m_tiles", m_tiles);
            info.AddValue("m_tilesOrientation", m_tilesOrientation);
            info.AddValue("m_tilesToMaterialsMap", m_tilesToMaterialsMap);
        }

        #endregion

        public TilingSchema Clone()
        {
            return (TilingSchema)DeepClone();
        }

        /// <summary>
        /// Tiles are copied into a new collection with its own Cleared handler. When CopyList
        /// returns null, no collection is created and no handler is attached.
        /// </summary>
        protected TilingSchema(TilingSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {

            m_tileAngle = s.m_tileAngle;
            var newTiles = CopyList(s.m_tiles, mapDict);
            if (newTiles != null)
            {
                m_tiles = new TileCollection();
                m_tiles.AddRange(newTiles);
                m_tiles.Cleared += OnTiles_Cleared;
            }
            m_tilesOrientation = s.m_tilesOrientation;
            m_tilesToMaterialsMap = CopyIfNotNull(s.m_tilesToMaterialsMap, mapDict);
        }

        public virtual bool EqualSchema(TilingSchema tilingSchema)
        {
            return EqualSchema(tilingSchema, true);
        }

        /// <summary>
        /// Compares type, tile IDs in order, TileAngle within 1e-5 and orientation; materials are
        /// not part of the comparison. The loop starts at 1 because index 0, the main tile, is
        /// compared just before it.
        /// </summary>
        public virtual bool EqualSchema(TilingSchema tilingSchema, bool checkAll)
        {

            if (GetType() != tilingSchema.GetType())
            {
                return false;
            }

            if (MainTile == null || tilingSchema.MainTile == null)
            {
                return false;
            }

            if (MainTile.TileID != tilingSchema.MainTile.TileID)
            {
                return false;
            }

            if (Tiles.Count != tilingSchema.Tiles.Count)
            {
                return false;
            }

            for (int i = 1; i < Tiles.Count; i++)
            {
                if (Tiles[i].TileID != tilingSchema.Tiles[i].TileID)
                {
                    return false;
                }
            }

            if (Math.Abs(TileAngle - tilingSchema.TileAngle) > 0.00001)
            {
                return false;
            }

            if (TilesOrientation != tilingSchema.TilesOrientation)
            {
                return false;
            }

            return true;
        }
    }
}
