using System;
using System.Collections.Generic;

using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
{
    /// <summary>
    /// A board whose sections are laid out from its edges inward or outward, as chosen by the
    /// orientation.
    /// </summary>
    [Serializable]
    public sealed class ConceptBoard : TilingBoard
    {
        public event EventHandler BoardChanged;

        private ConceptBoardOrientation m_orientation;

        public ConceptBoard(ConceptBoardOrientation orientation = ConceptBoardOrientation.FromEdges)
        {
            // This goes through the setter, so BoardChanged fires when a non-default orientation
            // is passed.
            Orientation = orientation;

            Sections = new List<ConceptBoardSection>();
        }

        private void RaiseBoardChanged()
        {
            // BoardChanged fires only when the orientation really changes; adding or removing
            // sections does not raise it.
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
        /// The list is never null after construction or deserialization, but its contents can
        /// change without any event.
        /// </summary>
        public List<ConceptBoardSection> Sections { get; private set; }

        #region Serialization

        private ConceptBoard(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialization also goes through the Orientation setter, though no handler can be
            // attached yet at this point.
            this.Orientation = (ConceptBoardOrientation)info.GetValue("Orientation", typeof(ConceptBoardOrientation));
            this.Sections = (List<ConceptBoardSection>)info.GetValue("Sections", typeof(List<ConceptBoardSection>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Orientation", this.Orientation);
            info.AddValue("Sections", Sections);
        }

        #endregion
    }
}
