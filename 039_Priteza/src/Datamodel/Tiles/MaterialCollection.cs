/*
 * A CollectionBaseEx list of Material objects in which membership and lookup compare MaterialID,
 * not references.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using System.Linq;

#endregion // using directives

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Represents a strongly typed collection of materials.
    /// </summary>
    [Serializable ()]
    public sealed class MaterialCollection : CollectionBaseEx<Material>
    {
        public MaterialCollection ()
        {
        }

        /// <summary>
        /// Returns false for null; a different Material object with the same ID counts as
        /// contained.
        /// </summary>
        public bool Contains (Material value)
        {
            if (value == null)
                return false;

            return this.Any(material => material.MaterialID == value.MaterialID);
        }
        
        /// <summary>
        /// Returns the first element with this ID, or null if none matches.
        /// </summary>
        public Material GetByID(uint id)
        {
            return this.FirstOrDefault(material => material.MaterialID == id);
        }

        #region ISerializable Members
        private MaterialCollection (SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
        }
        #endregion
    }
}
