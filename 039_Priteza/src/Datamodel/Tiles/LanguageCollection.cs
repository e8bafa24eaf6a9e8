/*
 * A CollectionBaseEx list of Language objects in which lookups compare LanguageID rather than
 * object references.
 */
#region using directive

using System;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;

#endregion // using directive

namespace Priteza.Datamodel.Tiles
{	
	/// <summary>
	/// Summary description for LanguageCollection.
	/// </summary>
    [Serializable]
    public sealed class LanguageCollection : CollectionBaseEx<Language>
    {
        public LanguageCollection()
        {
        }

        /// <summary>
        /// Returns false for null; any element with the same ID counts as a match, even a different
        /// object.
        /// </summary>
        public bool Contains (Language value)
        {
            if (value == null)
                return false;
            return this.Any(language => language.LanguageID == value.LanguageID);
        }

        /// <summary>
        /// Returns the first element with this ID, or null if none matches.
        /// </summary>
        public Language GetByID (uint id)
        {
            return this.FirstOrDefault(language => language.LanguageID == id);
        }

        #region ISerializable Members
        private LanguageCollection (SerializationInfo info, StreamingContext context) : base (info, context)
        {
        }
        #endregion
    }
} // NAMESPACE
