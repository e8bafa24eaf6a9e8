/*
 * Holds a tiling board made of an ordered list of concept sections and an orientation that decides
 * which way its border sections grow. Setting Orientation raises BoardChanged, but only when the
 * value actually differs from the stored one. Measure and GetUsedTiles walk Sections and gather a
 * size or the tiles from each section's schemas. GetObjectData and the private constructor save
 * and restore Orientation and Sections under fixed key names, so the two must stay in step.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using ConceptTilingSection = Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.ConceptBoards.ConceptTilingSection;

namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
{
    [Serializable]
    public sealed class ConceptBoard : TilingBoard
    {
        /// <summary>
        /// Raised only by the Orientation setter, and only when the orientation really changes.
        /// </summary>
        public event EventHandler BoardChanged;

        /// <summary>
        /// Backing field for Orientation. The setter compares against it before raising
        /// BoardChanged.
        /// </summary>
        private ConceptBoardOrientation m_orientation;

        /// <summary>
        /// Goes through the property setter, but no handler can be attached yet, so no event
        /// reaches anyone during construction.
        /// </summary>
        public ConceptBoard(ConceptBoardOrientation orientation = ConceptBoardOrientation.FromEdges)
        {
            Orientation = orientation;

            Sections = new List<ConceptBoardSection>();
        }

        private void RaiseBoardChanged()
        {
            if (BoardChanged != null)
            {
                BoardChanged(this, EventArgs.Empty);
            }
        }

        public ConceptBoardOrientation Orientation
        {
            get
            {
                return m_orientation;
            }

            set
            {
                if (m_orientation != value)
                {
                    m_orientation = value;

                    RaiseBoardChanged();
                }
            }
        }

        /// <summary>
        /// The setter is private but the list itself can be changed, so callers add and remove
        /// sections directly on it.
        /// </summary>
        public List<ConceptBoardSection> Sections { get; private set; }

        /// <summary>
        /// Like a wall board: NaN when a section fills the rest, otherwise the horizontal
        /// thicknesses counted on both sides, since the sections run round the region.
        /// </summary>
        public override double Measure()
        {
            double measure = 0;
            // An empty Sections list gives a measure of 0.
            foreach (ConceptBoardSection section in Sections)
            {
                // Stops at the first Fill section even if other sections come after it, because a
                // filling section has no fixed size.
                if (section.ThicknessTypeHorizontal == WBSectionHeightType.Fill)
                    return double.NaN;
                measure += section.ThicknessHorizontal;
            }
            // Example: sections with horizontal thicknesses 10 and 5 give 2 * (10 + 5) = 30.
            return 2 * measure;
        }

        /// <summary>
        /// The tiles of the tiling sections and of the border and corner schemas of the border
        /// sections.
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            TileCollection result = new TileCollection();
            foreach (ConceptBoardSection section in Sections)
            {
                // The `as` casts give null for other section types, so the null-conditional checks
                // let each section add only the schemas it has.
                var tilingSection = section as ConceptTilingSection;
                if (tilingSection?.Schema != null)
                    result.AddRange(tilingSection.Schema.GetUsedTiles());
                var borderSection = section as ConceptBorderSection;
                if (borderSection?.BorderSchema != null)
                    result.AddRange(borderSection.BorderSchema.GetUsedTiles());
                if (borderSection?.CornerSchema != null)
                    result.AddRange(borderSection.CornerSchema.GetUsedTiles());
            }
            return result;
        }

        /// <summary>
        /// Material sections of a concept board carry no material of their own.
        /// </summary>
        public override List<RegionMaterial> GetUsedMaterials()
        {
            return new List<RegionMaterial>();
        }

        #region Serialization

        /// <summary>
        /// Deserialization constructor. The key strings must match those written in GetObjectData.
        /// Orientation goes through its setter, but no handlers are attached at this point.
        /// </summary>
        private ConceptBoard(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.Orientation = (ConceptBoardOrientation)info.GetValue("Orientation", typeof(ConceptBoardOrientation));
            this.Sections = (List<ConceptBoardSection>)info.GetValue("Sections", typeof(List<ConceptBoardSection>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, so the base constructor called by the
            // deserialization constructor can read it back.
            base.GetObjectData(info, context);

            info.AddValue("Orientation", this.Orientation);
            info.AddValue("Sections", Sections);
        }

        #endregion
    }
}
