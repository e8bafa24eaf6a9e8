using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Tile set: tiles of the catalogue that are offered together (table TileSet, its tiles in
    /// TileSetToTileRef), or a set the user made (custom set). Sets are kept as files under the
    /// tiles root: TileSets\&lt;brand folder&gt;\&lt;file&gt; and CustomSets\&lt;brand folder&gt;\&lt;file&gt;.
    /// </summary>
    /// <remarks>
    /// Saved to a file (<see cref="StreamingContextStates.File"/>) a set keeps its tiles by ID only
    /// (<see cref="UpdateTileID"/> before saving, <see cref="GetTileIDs"/> to load them again from
    /// the tile database); in other contexts the tiles are written too.
    /// </remarks>
    [Serializable]
    public class TileSet : ISerializable
    {
        private const string CustomSetsFolder = "CustomSets";
        private const string TileSetsFolder = "TileSets";

        private uint m_tileSetID;
        private string m_name = "";
        private string m_description = "";
        private float m_size;
        private uint m_style;
        private Series m_mainSeries;
        private SeriesCollection m_series = new SeriesCollection();
        private Destination m_destination;
        private Info m_info;
        private bool m_isOriginal = true;
        private TSetTileContainerCollection m_tiles = new TSetTileContainerCollection();
        private List<uint> m_tileIDs = new List<uint>();
        private List<uint> m_wallMainTileIDs = new List<uint>();
        private List<uint> m_wallAccentTileIDs = new List<uint>();
        private List<uint> m_floorTileIDs = new List<uint>();

        // Not serialized: both follow from the file the set is loaded from.
        private string m_fileName;
        private bool m_isCustom;

        public TileSet() { }

        #region Properties

        public uint TileSetID
        {
            get { return m_tileSetID; }
            set { m_tileSetID = value; }
        }

        /// <summary>
        /// The set's file relative to the tiles root, for example TileSets\Brand\Set 1; a custom set
        /// lies under CustomSets.
        /// </summary>
        public string ID
        {
            get
            {
                string brandFolderName = m_mainSeries?.Brand?.FolderName ?? string.Empty;
                return Path.Combine(m_isCustom ? CustomSetsFolder : TileSetsFolder, brandFolderName, m_fileName ?? string.Empty);
            }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>BaseSize of the set.</summary>
        public float Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        /// <summary>StyleID of the set.</summary>
        public uint Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        public Series MainSeries
        {
            get { return m_mainSeries; }
            set { m_mainSeries = value; }
        }

        /// <summary>All series the set's tiles come from.</summary>
        public SeriesCollection Series
        {
            get { return m_series; }
        }

        public Destination Destination
        {
            get { return m_destination; }
            set { m_destination = value; }
        }

        public Info Info
        {
            get { return m_info; }
            set { m_info = value; }
        }

        /// <summary>
        /// True for a set as it comes from the catalogue; only those have cached thumbnails.
        /// </summary>
        public bool IsOriginal
        {
            get { return m_isOriginal; }
            set { m_isOriginal = value; }
        }

        /// <summary>A set made by the user, kept under CustomSets.</summary>
        public bool IsCustom
        {
            get { return m_isCustom; }
            set { m_isCustom = value; }
        }

        /// <summary>Name of the set's file, without folder and extension.</summary>
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public TSetTileContainerCollection Tiles
        {
            get { return m_tiles; }
        }

        #endregion Properties

        #region Methods

        public void SetTiles(TSetTileContainerCollection tiles)
        {
            m_tiles = tiles ?? new TSetTileContainerCollection();
        }

        public void AddTile(TSetTileContainer tile)
        {
            m_tiles.Add(tile);
        }

        /// <summary>
        /// The set's tiles of the given type whose destination is compatible with the given one.
        /// </summary>
        public TSetTileContainerCollection GetTiles(TileTypes type, Destinations destination)
        {
            return m_tiles.GetSubset(type, destination);
        }

        /// <summary>IDs of the tiles as of the last <see cref="UpdateTileID"/> (or as loaded).</summary>
        public List<uint> GetTileIDs()
        {
            return new List<uint>(m_tileIDs);
        }

        /// <summary>Takes the IDs of the set's current tiles.</summary>
        public void UpdateTileID()
        {
            m_tileIDs = new List<uint>();
            foreach (TSetTileContainer container in m_tiles)
            {
                if (container.Tile != null)
                    m_tileIDs.Add(container.Tile.TileID);
            }
        }

        public TileCollection GetWallMainTile()
        {
            return GetTilesByID(m_wallMainTileIDs);
        }

        public TileCollection GetWallAccentTile()
        {
            return GetTilesByID(m_wallAccentTileIDs);
        }

        public TileCollection GetFloorTile()
        {
            return GetTilesByID(m_floorTileIDs);
        }

        public void SetWallMainTile(TileCollection tiles)
        {
            m_wallMainTileIDs = GetIDs(tiles);
        }

        public void SetWallAccentTile(TileCollection tiles)
        {
            m_wallAccentTileIDs = GetIDs(tiles);
        }

        public void SetFloorTile(TileCollection tiles)
        {
            m_floorTileIDs = GetIDs(tiles);
        }

        /// <summary>
        /// Destination that follows from the tiles: WallFloor when there are wall and floor tiles
        /// (or WallFloor tiles), Wall or Floor when only those, else the destination of the first
        /// tile that has one, Undefined when none has.
        /// </summary>
        public Destinations CalculateDestination()
        {
            bool wall = false;
            bool floor = false;
            Destinations first = Destinations.Undefined;
            foreach (TSetTileContainer container in m_tiles)
            {
                if (container.Tile == null)
                    continue;
                Destinations destination = container.Tile.GetDestination();
                if (destination == Destinations.Wall || destination == Destinations.WallFloor)
                    wall = true;
                if (destination == Destinations.Floor || destination == Destinations.WallFloor)
                    floor = true;
                if (first == Destinations.Undefined)
                    first = destination;
            }
            if (wall && floor)
                return Destinations.WallFloor;
            if (wall)
                return Destinations.Wall;
            if (floor)
                return Destinations.Floor;
            return first;
        }

        /// <summary>The set's tiles with the given IDs, in the order of the IDs.</summary>
        private TileCollection GetTilesByID(List<uint> ids)
        {
            TileCollection tiles = new TileCollection();
            foreach (uint id in ids)
            {
                foreach (TSetTileContainer container in m_tiles)
                {
                    if (container.Tile != null && container.Tile.TileID == id)
                    {
                        tiles.Add(container.Tile);
                        break;
                    }
                }
            }
            return tiles;
        }

        private static List<uint> GetIDs(TileCollection tiles)
        {
            List<uint> ids = new List<uint>();
            if (tiles == null)
                return ids;
            foreach (Tile tile in tiles)
            {
                if (tile != null)
                    ids.Add(tile.TileID);
            }
            return ids;
        }

        #endregion Methods

        #region ISerializable Members

        protected TileSet(SerializationInfo info, StreamingContext context)
        {
            m_tileSetID = info.GetUInt32("m_tileSetID");
            m_name = info.GetString("m_name");
            m_description = info.GetString("m_description");
            m_size = info.GetSingle("m_size");
            m_style = info.GetUInt32("m_style");
            m_mainSeries = (Series)info.GetValue("m_mainSeries", typeof(Series));
            m_series = (SeriesCollection)info.GetValue("m_series", typeof(SeriesCollection));
            m_destination = (Destination)info.GetValue("m_destination", typeof(Destination));
            m_info = (Info)info.GetValue("m_info", typeof(Info));
            m_isOriginal = info.GetBoolean("m_isOriginal");
            m_tileIDs = (List<uint>)info.GetValue("m_tileIDs", typeof(List<uint>));
            m_wallMainTileIDs = (List<uint>)info.GetValue("m_wallMainTileIDs", typeof(List<uint>));
            m_wallAccentTileIDs = (List<uint>)info.GetValue("m_wallAccentTileIDs", typeof(List<uint>));
            m_floorTileIDs = (List<uint>)info.GetValue("m_floorTileIDs", typeof(List<uint>));
            if (context.State != StreamingContextStates.File)
                m_tiles = (TSetTileContainerCollection)info.GetValue("m_tiles", typeof(TSetTileContainerCollection));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tileSetID", m_tileSetID);
            info.AddValue("m_name", m_name);
            info.AddValue("m_description", m_description);
            info.AddValue("m_size", m_size);
            info.AddValue("m_style", m_style);
            info.AddValue("m_mainSeries", m_mainSeries);
            info.AddValue("m_series", m_series);
            info.AddValue("m_destination", m_destination);
            info.AddValue("m_info", m_info);
            info.AddValue("m_isOriginal", m_isOriginal);
            info.AddValue("m_tileIDs", m_tileIDs);
            info.AddValue("m_wallMainTileIDs", m_wallMainTileIDs);
            info.AddValue("m_wallAccentTileIDs", m_wallAccentTileIDs);
            info.AddValue("m_floorTileIDs", m_floorTileIDs);
            if (context.State != StreamingContextStates.File)
                info.AddValue("m_tiles", m_tiles);
        }

        #endregion ISerializable Members
    }
}
