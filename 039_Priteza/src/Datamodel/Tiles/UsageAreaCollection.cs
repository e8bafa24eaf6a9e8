/*
 * Serializable list of usage areas in which membership and lookup go by UsageAreaID, not by object
 * identity.
 */
using System;
using Priteza.Datamodel.Common;
using System.Runtime.Serialization;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
	#region UsageAreaCollection

	/// <summary>
	/// UsageAreaCollection.
	/// </summary>
	[Serializable]
    public sealed class UsageAreaCollection : CollectionBaseEx<UsageArea>
	{
		#region Constructors

		/// <summary>
		/// Creates UsageAreaCollection.
		/// </summary>
		public UsageAreaCollection()
		{}

		#endregion

        /// <summary>
        /// Null gives false; otherwise any area with the same id counts, even a different instance.
        /// </summary>
        public bool Contains(UsageArea value)
        {
            if (value == null)
                return false;

            return this.Any(uArea => uArea.UsageAreaID == value.UsageAreaID);
        }

        /// <summary>
        /// Returns the first area with this id, or null when none has it.
        /// </summary>
        public UsageArea GetByID(uint id)
        {
            return this.FirstOrDefault(area => area.UsageAreaID == id);
        }

        #region Serialization support (deserialization)

        /// <summary>
        /// Deserialization constructor; the base restores the items.
        /// </summary>
        private UsageAreaCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion Serialization support (deserialization)
    }
	#endregion UsageAreaCollection
}
