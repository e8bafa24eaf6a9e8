/*
 * A CollectionBaseEx list of Portfolio objects with no lookups of its own; the private constructor
 * forwards deserialization to the base class.
 */
#region using directive

using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;

#endregion // using directive

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Summary description for PortfolioCollection.
	/// </summary>
    [Serializable]
    public sealed class PortfolioCollection : CollectionBaseEx<Portfolio>
    {
        public PortfolioCollection()
        {
        }

        #region ISerializable Members
        private PortfolioCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        #endregion
    }
}
