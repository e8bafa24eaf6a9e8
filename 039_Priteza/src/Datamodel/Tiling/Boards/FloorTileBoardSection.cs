/*
 * Describes one section of a floor board: its kind, board type, height and how the height is set,
 * tiling schemas for the body and the corner, joint settings, texture, grid angle, margin, flags
 * and region. Clone gives a copy with its own schemas, joints and texture but no region.
 * Serialization writes and reads every field under a fixed key name, and the board relies on it
 * when it saves its fill and outer sections.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Tiling.Boards
{
    [Serializable]
    public class FloorTileBoardSection
    {

        #region Public: Constructor
        public FloorTileBoardSection() { }
        #endregion Public: Constructor

        #region Public: Operations
        /// <summary>
        /// Schemas and joint settings are cloned only when present and stay null otherwise. The
        /// texture is copied with Copy and has no null check, so Texture must not be null when this
        /// runs.
        /// </summary>
        public FloorTileBoardSection Clone()
        {
            // copy isCornerPresent
            var section = new FloorTileBoardSection();
            if (this.CornerTilingSchema != null)
                section.CornerTilingSchema = this.CornerTilingSchema.Clone();
            section.Enabled = this.Enabled;
            section.FloorBoardType = this.FloorBoardType;
            section.Height = this.Height;
            section.HeightType = this.HeightType;
            section.IsOrtCorner = this.IsOrtCorner;
            section.IsUnavailable = this.IsUnavailable;
            if (this.JointSettings != null)
                section.JointSettings = this.JointSettings.Clone();
            section.MinimalMargin = this.MinimalMargin;
            // The region is the one field not carried over, although serialization does write it.
            section.SectionRegion = null;
            section.Texture = this.Texture.Copy();
            section.TileGridAngle = this.TileGridAngle;
            if (this.TilingSchema != null)
                section.TilingSchema = this.TilingSchema.Clone();
            section.Type = this.Type;
            section.IsCornerPresent = this.IsCornerPresent;
            
            return section;
        }
        #endregion Public: Operations

        #region Properties
        public bool IsCornerPresent
        {
            get { return m_isCornerPresent; }
            set { m_isCornerPresent = value; }
        }

        /// <summary>
        /// FloorTileBoard.GetFloorBoardType reads the board type from the first section of kind
        /// Fries.
        /// </summary>
        public FBSectionType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public global::Priteza.Datamodel.Materials.Material Texture
        {
            get { return m_texture; }
            set { m_texture = value; }
        }

        public JointSettings JointSettings
        {
            get { return m_jointSettings; }
            set { m_jointSettings = value; }
        }

        /// <summary>
        /// Compared exactly in FloorTileBoard.IsEqualStructure; the field starts at 0.
        /// </summary>
        public FloorBoardTypes FloorBoardType
        {
            get {  return m_floorBoardType; }
            set { m_floorBoardType = value; }
        }

        public bool IsOrtCorner
        {
            get { return m_isOrtCorner; }
            set { m_isOrtCorner = value; }
        }

        public TilingSchema CornerTilingSchema
        {
            get { return m_cornerTilingSchema; }
            set { m_cornerTilingSchema = value; }
        }

        public TilingSchema TilingSchema
        {
            get { return m_tilingSchema; }
            set { m_tilingSchema = value; }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public Region SectionRegion
        {
            get { return m_region; }
            set { m_region = value; }
        }

        /// <summary>
        /// IsEqualStructure treats two grid angles within 0.00001 of each other as equal.
        /// </summary>
        public double TileGridAngle
        {
            get { return m_tileGridAngle; }
            set { m_tileGridAngle = value; }
        }

        /// <summary>
        /// Summed by FloorTileBoard.Measure and compared within 0.00001 in IsEqualStructure.
        /// </summary>
        public Double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// Defaults to Tile; Fill on any outer section makes the board's Measure return NaN.
        /// </summary>
        public FBSectionHeightType HeightType
        {
            get { return m_heightType; }
            set { m_heightType = value; }
        }

        /// <summary>
        /// When true, FloorTileBoard.GetUsedTiles skips this section's tiles.
        /// </summary>
        public bool IsUnavailable
        {
            get { return m_isUnavailable; }
            set { m_isUnavailable = value; }
        }

        public Double MinimalMargin
        {
            get { return m_minimalMargin; }
            set { m_minimalMargin = value; }
        }
        #endregion Properties

        #region Serialization...
        /// <summary>
        /// Every key must be present in the stream. Unlike the board's tile set id, no field here
        /// has a fallback, and a missing name makes the read throw. The names must match those
        /// GetObjectData writes.
        /// </summary>
        protected FloorTileBoardSection(SerializationInfo info, StreamingContext context)
        {
            m_cornerTilingSchema = (TilingSchema) info.GetValue("m_cornerTilingSchema", typeof(TilingSchema));
            m_enabled = info.GetBoolean("m_enabled");
            m_floorBoardType = (FloorBoardTypes) info.GetValue("m_floorBoardType", typeof(FloorBoardTypes));
            m_height = info.GetDouble("m_height");
            m_heightType = (FBSectionHeightType)info.GetValue("m_heightType", typeof(FBSectionHeightType));
            m_isCornerPresent = info.GetBoolean("m_isCornerPresent");
            m_isOrtCorner = info.GetBoolean("m_isOrtCorner");
            m_isUnavailable = info.GetBoolean("m_isUnavailable");
            m_jointSettings = (JointSettings)info.GetValue("m_jointSettings", typeof(JointSettings));
            m_minimalMargin = info.GetDouble("m_minimalMargin");
            m_region = (Region)info.GetValue("m_region", typeof(Region));
            m_texture = (global::Priteza.Datamodel.Materials.Material)info.GetValue("m_texture", typeof(global::Priteza.Datamodel.Materials.Material));
            m_tileGridAngle = info.GetDouble("m_tileGridAngle");
            m_tilingSchema = (TilingSchema)info.GetValue("m_tilingSchema", typeof(TilingSchema));
            m_type = (FBSectionType)info.GetValue("m_type", typeof(FBSectionType));
        }

        /// <summary>
        /// Writes all fifteen fields, including the region that Clone drops, under the names the
        /// constructor above reads back.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_cornerTilingSchema", m_cornerTilingSchema);
            info.AddValue("m_enabled", m_enabled);
            info.AddValue("m_floorBoardType", m_floorBoardType);
            info.AddValue("m_height", m_height);
            info.AddValue("m_heightType", m_heightType);
            info.AddValue("m_isCornerPresent", m_isCornerPresent);
            info.AddValue("m_isOrtCorner", m_isOrtCorner);
            info.AddValue("m_isUnavailable", m_isUnavailable);
            info.AddValue("m_jointSettings", m_jointSettings);
            info.AddValue("m_minimalMargin", m_minimalMargin);
            info.AddValue("m_region", m_region);
            info.AddValue("m_texture", m_texture);
            info.AddValue("m_tileGridAngle", m_tileGridAngle);
            info.AddValue("m_tilingSchema", m_tilingSchema);
            info.AddValue("m_type", m_type);
        }
        #endregion Serialization...

        #region Data members...
        private bool m_isCornerPresent;

        /// <summary>
        /// Public field behind Texture. It starts as a new Material, so Clone's Copy call has an
        /// object to work on for a new section.
        /// </summary>
        public global::Priteza.Datamodel.Materials.Material m_texture = new global::Priteza.Datamodel.Materials.Material();

        /// <summary>
        /// Public field behind Type; it starts at the enum's default value.
        /// </summary>
        public FBSectionType m_type;

        private JointSettings m_jointSettings = null;
        private FloorBoardTypes m_floorBoardType = 0;

        private bool m_isOrtCorner = true;

        private TilingSchema m_cornerTilingSchema;
        private TilingSchema m_tilingSchema;

        private bool m_enabled;
        private global::Priteza.Datamodel.Regions.Region m_region;
        private double m_tileGridAngle;

        private double m_height;
        private FBSectionHeightType m_heightType = FBSectionHeightType.Tile;

        private bool m_isUnavailable;

        private double m_minimalMargin;

        #endregion Data members...
    }
}
