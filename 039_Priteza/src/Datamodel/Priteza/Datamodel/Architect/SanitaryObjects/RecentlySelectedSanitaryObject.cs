using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// A class to hold information about a recently used sanitary object.
    /// </summary>
    [Serializable()]
    public class RecentlySelectedSanitaryObject : ISerializable
    {
        #region Constructors

        /// <summary>
        /// Constructor that initialize all the properties with null values.
        /// </summary>
        public RecentlySelectedSanitaryObject()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the sanitary database of the sanitary object.
        /// </summary>
        public SanitaryDatabaseTypes DatabaseType { get; set; }

        /// <summary>
        /// Gets the ID of the database of the sanitary object.
        /// <remarks>
        /// Each database has an ID unique to the system in which the application
        /// is running. It should not be used as a key in a storage.
        /// </remarks>
        /// </summary>
        public string DatabaseID { get; set; }

        /// <summary>
        /// Gets the brand name of the sanitary object item.
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Gets the series name of the sanitary object item.
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// Gets the object ID of the sanitary object.
        /// <remarks>
        /// The combination of DatabaseID and ObjectID should be unique. It is not guarenteed
        /// that the number alone will be unique across databases.
        /// </remarks>
        /// </summary>
        public string ObjectID { get; set; }

        /// <summary>
        /// Gets the order number of the sanitary object item.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets the name of the sanitary object item.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the decription of the sanitary object item.
        /// </summary>
        public string Decription { get; set; }

        /// <summary>
        /// Gets the path of original thumbnail.
        /// </summary>
        public string ThumbnailFileName { get; set; }

        #endregion

        /// <summary>
        /// Compares two RecentlySelectedSanitaryObjects to determine if they are the same object.
        /// </summary>
        /// <param name="otherRecentSanitary">
        /// The RecentlySelectedSanitaryObject that is compared to this instance.
        /// </param>
        /// <returns>True if the objects are the same object, false otherwise.</returns>
        public override bool Equals(object otherRecentSanitary)
        {
            RecentlySelectedSanitaryObject otherSanitaryObject = otherRecentSanitary as RecentlySelectedSanitaryObject;

            if (otherSanitaryObject != null)
            {
                // Two objects with null IDs and the same type compare as equal.
                if (DatabaseID == otherSanitaryObject.DatabaseID &&
                    DatabaseType == otherSanitaryObject.DatabaseType &&
                    ObjectID == otherSanitaryObject.ObjectID)
                {
                    return true;
                }
            }

            return false;
        }

        #region ISerializable

        /// <summary>
        /// Recreates a RecentlySelectedSanitaryObject from a serialization info and context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected RecentlySelectedSanitaryObject(SerializationInfo info, StreamingContext context)
        {
            DatabaseType = (SanitaryDatabaseTypes)info.GetValue("DatabaseType", typeof(SanitaryDatabaseTypes));
            DatabaseID = info.GetString("DatabaseID");
            BrandName = info.GetString("BrandName");
            SeriesName = info.GetString("SeriesName");
            ObjectID = info.GetString("ObjectID");
            OrderNumber = info.GetString("OrderNumber");
            Name = info.GetString("Name");
            // The misspelled key Decription must stay as it is to read existing data.
            Decription = info.GetString("Decription");
            ThumbnailFileName = info.GetString( "ThumbnailFileName" );
        }

        /// <summary>
        /// Serializes a RecentlySelectedSanitaryObject.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DatabaseType", DatabaseType);
            info.AddValue("DatabaseID", DatabaseID);
            info.AddValue("BrandName", BrandName);
            info.AddValue("SeriesName", SeriesName);
            info.AddValue("ObjectID", ObjectID);
            info.AddValue("OrderNumber", OrderNumber);
            info.AddValue("Name", Name);
            info.AddValue("Decription", Decription);
            info.AddValue("ThumbnailFileName", ThumbnailFileName);
        }

        #endregion
    }
}
