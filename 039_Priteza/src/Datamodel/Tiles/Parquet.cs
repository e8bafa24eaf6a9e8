/*
 * Declares Parquet as a Tile subclass with no members of its own: one constructor passes an
 * existing Tile to the base constructor, and the other forwards deserialization to Tile.
 */
#region Using directives

using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;

#endregion // using directive

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Product information for the parquet subgroups.
    /// </summary>
    [Serializable]
    public class Parquet : Tile
    {
        public Parquet(Tile tile)
            : base(tile)
        { }

        #region ISerializable Members
        protected Parquet(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
