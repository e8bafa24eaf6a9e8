/*
 * Typed list of Fair objects on CollectionBaseEx. It adds nothing beyond its constructors and
 * leaves serialization entirely to the base class constructor.
 */
using System;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Util;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// \u0421\u043e\u0434\u0435\u0440\u0436\u0438\u0442 \u043a\u043e\u043b\u043b\u0435\u043a\u0446\u0438\u044e Fair-\u043e\u0432
	/// </summary>
	[Serializable]
	public sealed class FairCollection : CollectionBaseEx<Fair>
	{
		public FairCollection() {}

        // %%%%%%%%%%%%%%%%%%%%%%%%%% ISerializable Members %%%%%%%%%%%%%%%%%%%%#
        #region ISerializable Members

        private FairCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) {}
        #endregion ISerializable Members
        
    } // FairCollection
} // namespace Priteza.Datamodel.Tiles
