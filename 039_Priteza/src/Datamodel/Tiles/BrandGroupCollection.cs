/*
 * Typed list of BrandGroup objects built on CollectionBaseEx, adding a lookup by group ID.
 */
using System;
using Priteza.Datamodel.Common;
using System.Runtime.Serialization;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// This collection contaitn objects from brandsgroups table
	/// </summary>
	[Serializable]
	public sealed class BrandGroupCollection : CollectionBaseEx<BrandGroup>
	{
		public BrandGroupCollection() {}
       
        public BrandGroup GetByID(uint id)
        {
                   // Scans in order and returns the first group with that ID, or null when none
                   // matches.
                   return this.FirstOrDefault<BrandGroup>(
                                       brandGroup => brandGroup.BrandGroupID == id );
        }

        #region ISerializable Members

        /// <summary>
        /// Private is enough because the class is sealed. The serialized data is passed straight to
        /// the base constructor.
        /// </summary>
        private BrandGroupCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion ISerializable Members
    }
} // namespace Priteza.Datamodel.Tiles
