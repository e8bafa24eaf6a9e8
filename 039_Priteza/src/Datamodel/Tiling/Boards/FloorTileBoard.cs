/*
 * Models a floor tiling board as an ordered list of outer sections plus an optional fill section,
 * with a source tile set id. AllSections joins them, outer first and fill last, and structure
 * comparison, tile gathering and board type lookup all read that list. Clone deep-copies the
 * sections, and serialization stores both section fields and the id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling.Boards
{
    [Serializable]
    public class FloorTileBoard : TilingBoard
    {
        #region Constructors...
        public FloorTileBoard() { }
        #endregion Constructors...

        #region Public: Properties
        public FloorTileBoardSection FillSection
        {
            get { return m_fillSection; }
            set { m_fillSection = value; }
        }

        public FloorTBoardSectionCollection OuterSections
        {
            get { return m_sections; }
        }

        /// <summary>
        /// Outer sections come first and the fill section last. Null is returned only when both are
        /// missing; otherwise the fill slot is added even when it is null, so two outer sections
        /// and no fill give three entries, the last one null.
        /// </summary>
        public ArrayList AllSections
        {
            get 
            {
                if (OuterSections.Count == 0 && FillSection == null) 
                    return null;

                ArrayList allSections = new ArrayList();
                allSections.AddRange(OuterSections);
                allSections.Add(FillSection);
                return allSections;
            }
        }

        public int SourceTileSetId
        {
            get { return m_sourceTileSetID; }
            set { m_sourceTileSetID = value; }
        }
        #endregion Public: Properties

        #region Public: Operations
        /// <summary>
        /// Sections are deep-copied through their own Clone methods, while MainSeries and Name are
        /// assigned as they are.
        /// </summary>
        public FloorTileBoard Clone()
        {
            var clone = new FloorTileBoard();

            if (this.FillSection != null)
                clone.FillSection = this.FillSection.Clone();
            clone.MainSeries = this.MainSeries;
            clone.Name = this.Name;
            clone.SourceTileSetId = this.SourceTileSetId;
            clone.m_sections = this.m_sections.Clone();

            return clone;
        }

        /// <summary>
        /// Walks both AllSections lists in step and compares count, kind, board type, height type,
        /// height and grid angle. When both sections have a tiling schema, it also compares the
        /// schema's runtime type and tile angle. A null entry on either side gives false, and a
        /// schema present on only one side is not treated as a difference.
        /// </summary>
        public bool IsEqualStructure(FloorTileBoard board)
        {
            // sections are equal by count
            if (this.AllSections.Count != board.AllSections.Count)
                return false;

            for (int i = 0; i < this.AllSections.Count; i++)
            {
                var thisSection = this.AllSections[i] as FloorTileBoardSection;
                var thatSection = board.AllSections[i] as FloorTileBoardSection;
                if (thisSection == null || thatSection == null)
                    return false;

                if (thisSection.Type != thatSection.Type)
                    return false;

                if (thisSection.FloorBoardType != thatSection.FloorBoardType)
                    return false;

                if (thisSection.HeightType != thatSection.HeightType)
                    return false;
                // let's allow some more inaccuracy here
                if (Math.Abs(thisSection.Height - thatSection.Height) > 0.00001)
                    return false;

                // As with the height, grid angles only need to agree within 0.00001, so 45.0 and
                // 45.000005 count as equal.
                if (Math.Abs(thisSection.TileGridAngle - thatSection.TileGridAngle) > 0.00001)
                    return false;

                if (thisSection.TilingSchema != null && thatSection.TilingSchema != null)
                {
                    if (thisSection.TilingSchema.GetType() != thatSection.TilingSchema.GetType())
                        return false;

                    if (Math.Abs(thisSection.TilingSchema.TileAngle - thatSection.TilingSchema.TileAngle) > 0.00001)
                        return false;
                }
            }

            // all sections are equal
            return true;
        }

        /// <summary>
        /// Takes the board type of the first Fries section in AllSections order; OfType drops null
        /// entries, and a board with no Fries section, or no sections at all, yields the enum's
        /// default value.
        /// </summary>
        public FloorBoardTypes GetFloorBoardType()
        {
            return (this.AllSections ?? new ArrayList()).OfType<FloorTileBoardSection>()
                .Where(section => section.Type == FBSectionType.Fries)
                .Select(section => section.FloorBoardType)
                .FirstOrDefault();
        }
      
        /// <summary>
        /// Gathers the tiles of every section that exists, has a tiling schema and is not marked
        /// unavailable; a schema that throws NotImplementedException adds nothing for its section
        /// instead of ending the call.
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            TileCollection ts = new TileCollection();
            foreach (FloorTileBoardSection section in AllSections)
            {
                if (section != null && section.TilingSchema != null && !section.IsUnavailable)
                {
                    TileCollection tsSection = new TileCollection();
                    try
                    {
                        tsSection = section.TilingSchema.GetUsedTiles();
                    }
                    catch (System.NotImplementedException)
                    {
                    }
                    ts.AddRange(tsSection);
                }
            }
            return ts;
        }

        public override List<RegionMaterial> GetUsedMaterials()
        {
            // A floor board reports no materials; each call returns a new, empty list.
            return new List<RegionMaterial>();
        }

        /// <summary>
        /// Like the wall board: NaN when a section fills the remaining space (the fill section),
        /// because the board then has no fixed size; otherwise the outer sections, which run
        /// round the board, counted on both sides.
        /// </summary>
        public override double Measure()
        {
            if (FillSection != null)
                return Double.NaN;

            double measure = 0;
            foreach (FloorTileBoardSection section in OuterSections)
            {
                // A single outer section sized to fill also leaves the board without a fixed size.
                // Otherwise heights 10 and 5 give 2 * 15 = 30.
                if (section.HeightType == FBSectionHeightType.Fill)
                    return Double.NaN;
                measure += section.Height;
            }
            return 2 * measure;
        }
        #endregion Public: Operations

        #region Serialization
        protected FloorTileBoard(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_fillSection = (FloorTileBoardSection)info.GetValue("m_fillSection", typeof(FloorTileBoardSection));
            m_sections = (FloorTBoardSectionCollection)info.GetValue("m_sections", typeof(FloorTBoardSectionCollection));
            try
            {
                // Data saved without this name makes the read throw, and the catch then sets the
                // id to -1, the same value a new board starts with.
                m_sourceTileSetID = info.GetInt32("m_sourceTileSetID");
            }
            catch (Exception)
            {
                // if there is no such property then it's 
                // an old version of the doc - default value
                m_sourceTileSetID = -1;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_fillSection", m_fillSection);
            info.AddValue("m_sections", m_sections);
            info.AddValue("m_sourceTileSetID", m_sourceTileSetID);
        }

        #endregion Serialization

        #region Data members...

        private FloorTileBoardSection m_fillSection;

        /// <summary>
        /// Created with the board, so OuterSections is not null on a new board; Clone replaces it
        /// with a deep copy.
        /// </summary>
        private FloorTBoardSectionCollection m_sections = new FloorTBoardSectionCollection();

        private int m_sourceTileSetID = -1;

        #endregion Data members
    }
}
