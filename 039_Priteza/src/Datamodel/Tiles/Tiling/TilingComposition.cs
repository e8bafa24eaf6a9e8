/*
 * Keeps per-area tiling settings and the tile choice for one tiling composition. Each
 * SanitaryAreaTilingProperties holds the fit modes, rules, enabled flag and base board for one
 * region allocation type, and reports which rules that type allows. TilingComposition owns a list
 * of these, looked up by region type with bidet folded into WC, along with explicit main, accent
 * and floor tiles and a tile set. The static GetTilesFormSet derives a main, accent and floor
 * triple from a TileSet on its own, without reading the composition's tile properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Tiles.Tiling
{
    public class SanitaryAreaTilingProperties
    {
        public enum SideFitTileTypes
        {
            None=0,
            ToTile,
            ToNearestRegionEdges,
            Optimize = 3,
            Reduce = 4,
        }

        public enum TopFitTileTypes
        {
            None=0,
            ToObjectHeight,
            ToTile,
            AlignFilltileEdgeAtArea = 3,
            DefaultTop = 4,
            Optimize = 5,
        }

        /// <summary>
        /// WholeBackMural and NeighbourFaces each carry the BackSide bit, so WholeBackMural is 1|4
        /// = 5 and NeighbourFaces is 2|4 = 6; a test for BackSide therefore also matches either of
        /// them.
        /// </summary>
        [FlagsAttribute]
        public enum TilingRuleTypes
        {
            none=0,
            BackSide=1 << 2,
            WholeBackMural=1 << 0 | BackSide,
            NeighbourFaces=1 << 1 | BackSide,
            Immurement=1 << 3
        }

        public SideFitTileTypes SideFitTileType { get; set; } = SideFitTileTypes.ToNearestRegionEdges;
        public TopFitTileTypes TopFitTileType { get; set; } = TopFitTileTypes.ToTile;
        public TilingRuleTypes TilingRuleType { get; set; } = TilingRuleTypes.BackSide;

        public SanitaryAreaTilingProperties(RegionAllocationTypes regionType)
        {
            RegionType = regionType;
        }

        public RegionAllocationTypes RegionType { get; private set; }

        private bool m_enabled = true;
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; } }

        /// <summary>
        /// Starts as NaN rather than zero, so an unset region height can be told apart from a
        /// height of zero.
        /// </summary>
        private double m_regionHeight = double.NaN;
        public double RegionHeight { get { return m_regionHeight; } set { m_regionHeight = value; } }

        private TilingTypes m_tilingType;
        public TilingTypes TilingType { get => m_tilingType; set { m_tilingType = value; } }

        private WallTileBoard m_baseBoard;
        public WallTileBoard BaseBoard { get => m_baseBoard; set { m_baseBoard = value; } }

        /// <summary>
        /// Derived from TilingType on each read; it has no storage of its own and cannot be set
        /// directly.
        /// </summary>
        public bool UseFloorTile { get { return m_tilingType == TilingTypes.FloorTile; } }
        private double m_margins = 200d;
        public double Margins { get { return m_margins; } set { m_margins = value; } }
        private double m_maxSnapDistance = 300d;
        public double MaxSnapDistance { get { return m_maxSnapDistance; } set { m_maxSnapDistance = value; } }

        /// <summary>
        /// Because of the composite flags, the results are Bathtub 4|6|8 = 14, ShowerArea 5|4|6|8 =
        /// 15, washbasin, WC and bidet 5|4 = 5, and every other type 4.
        /// </summary>
        public TilingRuleTypes GetAvailableRules()
        {
            TilingRuleTypes ret = 0;
            switch(RegionType)
            {
                case RegionAllocationTypes.Bathtub:
                    ret = TilingRuleTypes.BackSide | TilingRuleTypes.NeighbourFaces | TilingRuleTypes.Immurement;
                    break;
                case RegionAllocationTypes.ShowerArea:
                    ret = TilingRuleTypes.WholeBackMural | TilingRuleTypes.BackSide | TilingRuleTypes.NeighbourFaces | TilingRuleTypes.Immurement;
                    break;
                case RegionAllocationTypes.WashbasinArea:
                case RegionAllocationTypes.WCArea:
                case RegionAllocationTypes.BidetArea:
                    ret = TilingRuleTypes.WholeBackMural | TilingRuleTypes.BackSide;
                    break;
                default:
                    ret = TilingRuleTypes.BackSide;
                    break;
            }
            return ret;
        }
    }


    public class TilingComposition
    {
        /// <summary>
        /// Seeded by the name-only constructor; the other constructor replaces this list with the
        /// caller's.
        /// </summary>
        private List<SanitaryAreaTilingProperties> m_areaProperties = new List<SanitaryAreaTilingProperties>();

        public bool UseTileSet { get; set; } = true;

        public TilingComposition(string name)
        {
            Name = name;
            CreateAreaProperties();
        }

        public TilingComposition(string name, List<SanitaryAreaTilingProperties> properties)
        {
            Name = name;
            // The caller's list is kept by reference without seeding defaults, and lookups
            // enumerate it, so it must not be null.
            m_areaProperties = properties;
        }
        /// <summary>
        /// Define path of file with tiles
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// The name of the composition
        /// </summary>
        public string Name { get; set; }
        
        private TileSet m_tileSet;
        public TileSet TileSet { get => m_tileSet;  set => m_tileSet = value; }
        /// <summary>
        /// Define if wall should used by tiles
        /// </summary>
        public bool TileWalls
        {
            get
            {
                // Wall tiling follows the Undefined entry; with a caller-supplied list that lacks
                // that entry, walls read as not tiled.
                var ap = GetAreaProperties(RegionAllocationTypes.Undefined);
                if (ap == null) return false;
                else return ap.Enabled;
            }
        }
        private bool m_enabledTileFloor = true;
        /// <summary>
        /// Define if floor should be tiled
        /// </summary>
        public bool EnabledTileFloor
        {
            // Reads false while no floor tile is assigned, even after true was set, and becomes
            // true again once a floor tile appears.
            get => m_enabledTileFloor && m_floorTile != null;
            set => m_enabledTileFloor = value;
        }

        private Tile m_floorTile;
        /// <summary>
        /// Define floor tile used in composition
        /// </summary>
        public Tile FloorTile
        {
            get => m_floorTile;
            set => m_floorTile = value;
        }
        private Tile m_mainTile;
        /// <summary>
        /// Define main tile for the composition
        /// </summary>
        public Tile MainTile
        {
            get => m_mainTile;
            set => m_mainTile = value;
        }

        private Tile m_accentTile;
        /// <summary>
        /// Define accent tile for the composition
        /// </summary>
        public Tile AccentTile
        {
            get => m_accentTile;
            set => m_accentTile = value;
        }

        private RegionMaterial m_material;
        /// <summary>
        /// Define basic material for tiling composition
        /// </summary>
        public RegionMaterial Material
        {
            get => m_material;
            set => m_material = value;
        }

        private void CreateAreaProperties()
        {
            // No BidetArea entry is seeded because GetAreaProperties redirects bidet lookups to
            // the WCArea entry.
            m_areaProperties.Add(new SanitaryAreaTilingProperties(RegionAllocationTypes.Undefined));
            m_areaProperties.Add(new SanitaryAreaTilingProperties(RegionAllocationTypes.WashbasinArea));
            var sa = new SanitaryAreaTilingProperties(RegionAllocationTypes.ShowerArea);
            // Shower and bathtub get NeighbourFaces|Immurement = 6|8 = 14, replacing the default
            // BackSide alone (4); WholeBackMural is not included.
            sa.TilingRuleType = SanitaryAreaTilingProperties.TilingRuleTypes.NeighbourFaces | SanitaryAreaTilingProperties.TilingRuleTypes.Immurement;
            m_areaProperties.Add(sa);
            var ba = new SanitaryAreaTilingProperties(RegionAllocationTypes.Bathtub);
            ba.TilingRuleType = SanitaryAreaTilingProperties.TilingRuleTypes.NeighbourFaces | SanitaryAreaTilingProperties.TilingRuleTypes.Immurement;
            m_areaProperties.Add(ba);
            m_areaProperties.Add(new SanitaryAreaTilingProperties(RegionAllocationTypes.WCArea));
        }

        /// <summary>
        /// Get tiles from the recipe
        /// </summary>
        /// <returns>returns the tiles: base accent floor</returns>
        public (Tile mainTile, Tile accentTile,Tile floorTile) GetTiles()
        {
            // Returns the explicitly assigned tiles only; TileSet and UseTileSet are not consulted
            // here.
            var mt = MainTile;
            var at = AccentTile;
            var ft= FloorTile;
            return (mt,at,ft);
        }
        public static (Tile mainTile, Tile accentTile, Tile floorTile) GetTilesFormSet(TileSet set)
        {
            if (set == null) return (null, null, null);
            var mt = set.GetWallMainTile();
            var at = set.GetWallAccentTile();
            var ft = set.GetFloorTile();
            // When the set names at least one wall main, wall accent and floor tile, the first of
            // each wins and the type-based fallback below is skipped.
            if (mt.Count > 0 && at.Count > 0 && ft.Count > 0)
                return (mt[0], at[0], ft[0]);
            var uniTiles = set.Tiles.GetTilesByType(TileTypes.UNI);
            var mosTiles = set.Tiles.GetTilesByType(TileTypes.DEK);
            // DEK tiles are preferred as the accent candidates, and MOS tiles are used only when
            // there are no DEK tiles.
            if (mosTiles.Count == 0) mosTiles = set.Tiles.GetTilesByType(TileTypes.MOS);
            if (uniTiles.Count > 0)
            {
                var mainTile = uniTiles[0];
                var accentTile = mainTile;
                if (mosTiles.Count > 0)
                    accentTile = mosTiles[0];
                else if (uniTiles.Count > 1)
                    accentTile = uniTiles[1];
                // Floor index traces: UNI [A,B,C] with no mosaic gives main A, accent B, floor C
                // (p = 2); UNI [A,B] with mosaic [M] gives main A, accent M, floor B (p = 1); UNI
                // [A,B] with no mosaic gives accent B and floor A (p = 0); UNI [A] gives A
                // everywhere except a mosaic accent.
                int p = 0;
                if (uniTiles.Count > 1)
                {
                    if (mosTiles.Count > 0) p = 1;
                    else
                    {
                        if (uniTiles.Count > 2) p = 2;
                    }
                }
                var flTile = uniTiles[p];
                return (mainTile, accentTile, flTile);

            }
            // Without any UNI tile all three come back null, even if the set's wall or floor lists
            // held some tiles.
            return (null, null, null);
        }

        public Tile GetMainTile()
        {
            return GetTiles().mainTile;
        }
        public Tile GetAccentTile()
        {
            return GetTiles().accentTile;
        }
        public Tile GetFloorTile()
        {
            return GetTiles().floorTile;
        }

        public SanitaryAreaTilingProperties GetAreaProperties(RegionAllocationTypes areaType)
        {
            // Bidet and WC share one entry; when several entries have the same type, the first in
            // list order is returned.
            if (areaType == RegionAllocationTypes.BidetArea)
                areaType = RegionAllocationTypes.WCArea;//bidet uses the same area as toilet
            foreach (var ap in m_areaProperties)
            {
                if (ap.RegionType == areaType)
                    return ap;
            }
            return null;
        }

        public List<SanitaryAreaTilingProperties> GetAreaProperties()
        {
            // Returns the live list, so adding or removing entries through it changes this
            // composition directly.
            return m_areaProperties;
        }

        public void SetPropertiesWallBoard(RegionAllocationTypes rType, WallTileBoard wb)
        {
            // The lookup applies the bidet-to-WC redirect, so for BidetArea the board lands on the
            // WCArea entry when one exists.
            var prop=GetAreaProperties(rType);
            if(prop==null)
            {
                // A missing entry is created with default settings and appended, so the board
                // assignment is never dropped.
                prop = new SanitaryAreaTilingProperties(rType);
                m_areaProperties.Add(prop);
            }
            prop.BaseBoard = wb;
        }
    }
}
