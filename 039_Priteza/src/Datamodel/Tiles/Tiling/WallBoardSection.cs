/*
 * Represents a wall board section that refers to a whole WallTileBoard rather than to a tiling
 * schema. The board is set once at construction and exposed read-only.
 */
using System;

using Priteza.Datamodel;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;

using System.Runtime.Serialization;
using System.Xml.XPath;

using Priteza.Datamodel.Architect;
namespace Priteza.Datamodel.Tiles.Tiling
{
    /// <summary>
    /// Class that implements features of panel board section
    /// </summary>
    [Serializable]
    public sealed class WallBoardSection : WallTileBoardSection
    {

        #region Constructors

        /// <summary>
        /// A section without a board is rejected, since WallBoard has no other setter.
        /// </summary>
        public WallBoardSection(WallTileBoard wtBoard)
        {
            if (wtBoard == null)
            {
                throw new ArgumentNullException("wtBoard");
            }
            WallBoard = wtBoard;
        }

        public WallTileBoard WallBoard { get; private set; }

        #endregion

        public override double GetHeight(double wallHeight, WallBoardOrientation orientation)
        {
            throw new NotImplementedException();
        }

        public override WallTileBoardSection Clone()
        {
            throw new NotImplementedException();
        }

        #region serialization
        /// <summary>
        /// Only base state is restored; WallBoard is not read from the stream.
        /// </summary>
        private WallBoardSection(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {

        }

        #endregion //serialization
    }
}
