/*
 * Holds the data collected on how a user works with the application: a time-ordered log of
 * interaction events plus lookup maps of functionalities, database objects and errors. Each event
 * can point to a functionality, a database object or an error item, and each of these builds a
 * string key from its identifying fields. Every type implements ISerializable by hand.
 * GetObjectData writes each property under a fixed name, and a protected constructor reads it back
 * under that same name, so a field added on one side must be added on the other.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;


namespace Priteza.Datamodel.Diagnostics
{
    /// <summary>
    /// Snapshot of the statistics in a form that can be serialized as one object.
    /// </summary>
    [Serializable]
    public class UserInteractionStatisticsContainer : ISerializable
    {
        public UserInteractionStatisticsContainer(
            List<PritezaUserInteractionModel> statisticModels,
            ConcurrentDictionary<string, PritezaFunctionalityInfo> mapPriteZaControlIDInfo,
            ConcurrentDictionary<string, UserInteractionDatabaseObject> mapDatabaseObjects,
            ConcurrentDictionary<string, UserInteractionErrorItem> mapErrors)
        {
            // Sorted by timestamp, oldest first. OrderBy is stable, so events with equal times
            // keep their original order. A null list throws ArgumentNullException.
            UserInteractionModelLog = statisticModels.OrderBy(i => i.TimeStamp).ToList();
            // Copies the live concurrent maps into ordinary dictionaries, so entries added to the
            // sources later do not appear in the container.
            FunctionalityInfoInfoMap = new Dictionary<string, PritezaFunctionalityInfo>(mapPriteZaControlIDInfo);
            DatabaseObjectsMap = new Dictionary<string, UserInteractionDatabaseObject>(mapDatabaseObjects);
            ErrorItemsMap = new Dictionary<string, UserInteractionErrorItem>(mapErrors);
        }

        #region Serialization



        /// <summary>
        /// Reads back the four members under the names that GetObjectData writes; a name changed on
        /// only one side makes GetValue throw during deserialization.
        /// </summary>
        protected UserInteractionStatisticsContainer(SerializationInfo info, StreamingContext context)
        {
            UserInteractionModelLog = (List<PritezaUserInteractionModel>)info.GetValue("UserInteractionModelLog", typeof(List<PritezaUserInteractionModel>));
            FunctionalityInfoInfoMap = (Dictionary<string, PritezaFunctionalityInfo>)info.GetValue("FunctionalityInfoInfoMap", typeof(Dictionary<string, PritezaFunctionalityInfo>));
            DatabaseObjectsMap = (Dictionary<string, UserInteractionDatabaseObject>)info.GetValue("DatabaseObjectsMap", typeof(Dictionary<string, UserInteractionDatabaseObject>));
            ErrorItemsMap = (Dictionary<string, UserInteractionErrorItem>)info.GetValue("ErrorItemsMap", typeof(Dictionary<string, UserInteractionErrorItem>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("UserInteractionModelLog", UserInteractionModelLog);
            info.AddValue("FunctionalityInfoInfoMap", FunctionalityInfoInfoMap);
            info.AddValue("DatabaseObjectsMap", DatabaseObjectsMap);
            info.AddValue("ErrorItemsMap", ErrorItemsMap);
        }

        #endregion

        public List<PritezaUserInteractionModel> UserInteractionModelLog { get; set; }
        public Dictionary<string, PritezaFunctionalityInfo> FunctionalityInfoInfoMap { get; set; }
        public Dictionary<string, UserInteractionDatabaseObject> DatabaseObjectsMap { get; set; }
        public Dictionary<string, UserInteractionErrorItem> ErrorItemsMap { get; set; }
    }

    /// <summary>
    /// One logged interaction event: when it happened, its event type and the functionality it
    /// concerns. Optional links to a database object, a placed object name, an error item and an
    /// activity time model are set after construction.
    /// </summary>
    [Serializable]
    public class PritezaUserInteractionModel : ISerializable
    {
        public PritezaUserInteractionModel(
            DateTime timeStamp,
            ViSofInteractionEventTypes logEventTypeId,
            string controlID,
            PritezaFunctionalityInfo functionalityInfo)
        {
            TimeStamp = timeStamp;
            LogEventTypeId = logEventTypeId;

            // A null functionality is replaced with an Unknown entry, so PritezaFunctionality is
            // never null after this constructor and ToString can read it without a check.
            PritezaFunctionalityInfo priteZaFunctionality = functionalityInfo;
            if (functionalityInfo == null)
            {
                priteZaFunctionality = new PritezaFunctionalityInfo(ViSofInteractionEventTypes.Unknown, controlID, "No description available", null);
            }

            PritezaFunctionality = priteZaFunctionality;
        }

        #region Serialization



        /// <summary>
        /// Restores every property, including those the public constructor leaves unset, so a round
        /// trip keeps the optional links.
        /// </summary>
        protected PritezaUserInteractionModel(SerializationInfo info, StreamingContext context)
        {
            TimeStamp = info.GetDateTime("TimeStamp");
            LogEventTypeId = (ViSofInteractionEventTypes)info.GetValue("LogEventTypeId", typeof(ViSofInteractionEventTypes));
            PritezaFunctionality = (PritezaFunctionalityInfo)info.GetValue("PritezaFunctionality", typeof(PritezaFunctionalityInfo));
            DatabaseObject = (UserInteractionDatabaseObject)info.GetValue("DatabaseObject", typeof(UserInteractionDatabaseObject));
            PlaceObjectName = info.GetString("PlaceObjectName");
            ErrorItem = (UserInteractionErrorItem)info.GetValue("ErrorItem", typeof(UserInteractionErrorItem));
            UserActivityTimeModel = (global::Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser.PritezaUserInteractionActivityTimeModel)info.GetValue("UserActivityTimeModel", typeof(global::Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser.PritezaUserInteractionActivityTimeModel));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("TimeStamp", TimeStamp);
            info.AddValue("LogEventTypeId", LogEventTypeId);
            info.AddValue("PritezaFunctionality", PritezaFunctionality);
            info.AddValue("DatabaseObject", DatabaseObject);
            info.AddValue("PlaceObjectName", PlaceObjectName);
            info.AddValue("ErrorItem", ErrorItem);
            info.AddValue("UserActivityTimeModel", UserActivityTimeModel);
        }

        #endregion

        /// <summary>
        /// The container sorts its log by this value.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        public ViSofInteractionEventTypes LogEventTypeId { get; set; }

        public PritezaFunctionalityInfo PritezaFunctionality { get; set; }

        public UserInteractionDatabaseObject DatabaseObject { get; set; }

        public string PlaceObjectName { get; set; }

        public UserInteractionErrorItem ErrorItem { get; set; }

        public global::Priteza.Datamodel.Priteza.Datamodel.Diagnostics.Analyser.PritezaUserInteractionActivityTimeModel UserActivityTimeModel { get; set; }

        /// <summary>
        /// Builds one pipe-separated line. A database object takes precedence over an error item,
        /// and the functionality fields are used only when neither is present. For example, an
        /// event with an error item of key "System.Exception_x" prints as the timestamp, the event
        /// type and that key.
        /// </summary>
        public override string ToString()
        {
            string result = TimeStamp.ToString() + " | " +
                LogEventTypeId.ToString() + " | " +
                PritezaFunctionality.FunctionalityID + " | " +
                PritezaFunctionality.Description + " | " +
                PritezaFunctionality.CountUsege;

            if (DatabaseObject != null)
            {
               result = TimeStamp.ToString() + " | " +
                LogEventTypeId.ToString() + " | " +
                DatabaseObject.GlobalIDKey + " | " +
                DatabaseObject.CountUsege;
            }
            else if (ErrorItem != null)
            {
                result = TimeStamp.ToString() + " | " +
                LogEventTypeId.ToString() + " | " +
                ErrorItem.Key;
            }

            return result;
        }
    }

    /// <summary>
    /// Describes one application functionality that interaction events refer to, together with how
    /// often it was used.
    /// </summary>
    [Serializable]
    public class PritezaFunctionalityInfo : ISerializable
    {
        public PritezaFunctionalityInfo(
            ViSofInteractionEventTypes controlType,
            string functionalityID,
            string description,
            string priteZaControlUniqueID,
            uint? countUsege = null)
        {
            ControlType = controlType;
            FunctionalityID = functionalityID;
            Description = description;
            PriteZaControlUniqueID = priteZaControlUniqueID;
            // Without a count, CountUsege keeps its default of 0.
            if (countUsege != null)
            {
                CountUsege = countUsege.Value;
            }
        }

        #region Serialization



        protected PritezaFunctionalityInfo(SerializationInfo info, StreamingContext context)
        {
            ControlType = (ViSofInteractionEventTypes)info.GetValue("ControlType", typeof(ViSofInteractionEventTypes));
            FunctionalityID = info.GetString("FunctionalityID");
            Description = info.GetString("Description");
            // Name has no constructor parameter, so it is only set here or through its setter.
            Name = info.GetString("Name");
            PriteZaControlUniqueID = info.GetString("PriteZaControlUniqueID");
            CountUsege = info.GetUInt32("CountUsege");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ControlType", ControlType);
            info.AddValue("FunctionalityID", FunctionalityID);
            info.AddValue("Description", Description);
            info.AddValue("Name", Name);
            info.AddValue("PriteZaControlUniqueID", PriteZaControlUniqueID);
            info.AddValue("CountUsege", CountUsege);
        }

        #endregion

        /// <summary>
        /// Combines the control type and the functionality ID; for example, Unknown with "Save"
        /// gives "Unknown_Save".
        /// </summary>
        public string Key => BuildControlIDKey(ControlType, FunctionalityID);

        public static string BuildControlIDKey(ViSofInteractionEventTypes controlType, string controlID)
        {
            // For a defined enum value, the concatenation inserts its name, not its number.
            return controlType + "_" + controlID;
        }

        public ViSofInteractionEventTypes ControlType { get; set; }

        public string FunctionalityID { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public string PriteZaControlUniqueID { get; set; }

        public uint CountUsege { get; set; }

        public override string ToString()
        {
            return ControlType + " | " +
                FunctionalityID + " | " +
                Description + " |  Count: " + CountUsege;
        }
    }

    /// <summary>
    /// Identifies one catalogue item the user worked with, reduced to text fields so that items of
    /// different kinds can be counted in one map. Each constructor sets DatabaseType to a fixed tag
    /// and copies the brand, series and object IDs from its source; CountUsege starts at 0.
    /// </summary>
    [Serializable]
    public class UserInteractionDatabaseObject : ISerializable
    {
        public UserInteractionDatabaseObject(Architect.SanitaryObjects.ISanitary sanitary)
        {
            if (sanitary == null)
            {
                throw new ArgumentNullException(nameof(sanitary));
            }

            DatabaseType = "Sanitary";
            DatabaseID = sanitary.BrandID;
            DatabaseName = sanitary.BrandName;
            // Sanitary objects expose no series ID, so the series name serves as both.
            SeriesID = sanitary.SeriesName;
            SeriesName = sanitary.SeriesName;
            ObjectID = sanitary.ObjectID;
        }

        public UserInteractionDatabaseObject(Details.MaterialDetails material)
        {
            if (material == null)
            {
                throw new ArgumentNullException(nameof(material));
            }

            DatabaseType = "Material";
            DatabaseID = material.BrandID;
            DatabaseName = material.Manufacturer;
            // When the material has no series, the description stands in for the series ID, while
            // SeriesName keeps the empty or null series.
            SeriesID = string.IsNullOrEmpty(material.Series) ? material.Description : material.Series;
            SeriesName = material.Series;
            ObjectID = material.MaterialObjectID.ToString();
        }

        public UserInteractionDatabaseObject(Architect.Edges.EdgeObject edge)
        {
            if (edge == null)
            {
                throw new ArgumentNullException(nameof(edge));
            }

            DatabaseType = "Edge";
            // The null-conditional chain yields null for the ID, name and series when the edge has
            // no series or the series has no brand.
            DatabaseID = edge.Series?.Brand?.EBrandID.ToString();
            DatabaseName = edge.Series?.Brand?.Name;
            SeriesID = edge.Series?.Name;
            SeriesName = edge.Series?.Name;
            ObjectID = edge.EdgeObjectID.ToString();
        }

        public UserInteractionDatabaseObject(Tiles.Tile tile)
        {
            if (tile == null)
            {
                throw new ArgumentNullException(nameof(tile));
            }

            DatabaseType = "Tile";
            // A tile without a brand or series leaves the matching fields null.
            DatabaseID = tile.Brand?.BrandID.ToString();
            DatabaseName = tile.Brand?.Name;
            SeriesID = tile.Series?.SeriesID.ToString();
            SeriesName = tile.Series?.Name;
            ObjectID = tile.TileID.ToString();
        }

        public UserInteractionDatabaseObject(Tiles.Parquet parquet)
        {
            if (parquet == null)
            {
                throw new ArgumentNullException(nameof(parquet));
            }

            DatabaseType = "Parquet";
            DatabaseID = parquet.Brand?.BrandID.ToString();
            DatabaseName = parquet.Brand?.Name;
            SeriesID = parquet.Series?.SeriesID.ToString();
            SeriesName = parquet.Series?.Name;
            // Parquet items are identified by their TileID.
            ObjectID = parquet.TileID.ToString();
        }

        #region Serialization



        /// <summary>
        /// Restores the same seven values that GetObjectData writes, including the usage count.
        /// </summary>
        protected UserInteractionDatabaseObject(SerializationInfo info, StreamingContext context)
        {
            DatabaseType = info.GetString("DatabaseType");
            DatabaseID = info.GetString("DatabaseID");
            DatabaseName = info.GetString("DatabaseName");
            SeriesID = info.GetString("SeriesID");
            SeriesName = info.GetString("SeriesName");
            ObjectID = info.GetString("ObjectID");
            CountUsege = info.GetUInt32("CountUsege");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DatabaseType", DatabaseType);
            info.AddValue("DatabaseID", DatabaseID);
            info.AddValue("DatabaseName", DatabaseName);
            info.AddValue("SeriesID", SeriesID);
            info.AddValue("SeriesName", SeriesName);
            info.AddValue("ObjectID", ObjectID);
            info.AddValue("CountUsege", CountUsege);
        }

        #endregion

        /// <summary>
        /// Joins type, database ID and object ID with underscores; for example, "Tile", "12" and
        /// "345" give "Tile_12_345".
        /// </summary>
        public string GlobalIDKey => BuildGlobalIDKey(DatabaseType, DatabaseID, ObjectID);

        public static string BuildGlobalIDKey(string databaseType, string databaseID, string objectID)
        {
            return databaseType + "_" + databaseID + "_" + objectID;
        }

        /// <summary>
        /// The static overloads build the same key that GlobalIDKey returns for an object made from
        /// the same source, so a map can be searched without creating the object. A missing brand
        /// gives an empty middle part in both paths, for example "Tile__345". The arguments must
        /// not be null.
        /// </summary>
        public static string BuildGlobalIDKey(Tiles.Tile tile)
        {
            return "Tile_" + tile.Brand?.BrandID.ToString() + "_" + tile.TileID.ToString();
        }

        public static string BuildGlobalIDKey(Details.MaterialDetails material)
        {
            return "Material_" + material.BrandID + "_" + material.MaterialObjectID;
        }

        public static string BuildGlobalIDKey(Architect.Edges.EdgeObject edge)
        {
            return "Edge_" + edge.Series?.Brand?.EBrandID.ToString() + "_" + edge.EdgeObjectID.ToString();
        }

        public static string BuildGlobalIDKey(Tiles.Parquet parquet)
        {
            return "Parquet_" + parquet.Brand?.BrandID.ToString() + "_" + parquet.TileID.ToString();
        }

        public static string BuildGlobalIDKey(Architect.SanitaryObjects.ISanitary sanitary)
        {
            return "Sanitary_" + sanitary.BrandID + "_" + sanitary.ObjectID;
        }

        /// <summary>
        /// Fixed tag set by each constructor: Sanitary, Material, Edge, Tile or Parquet.
        /// </summary>
        public string DatabaseType { get; set; }

        /// <summary>
        /// Manufacturer ID
        /// </summary>
        public string DatabaseID { get; set; }

        public string DatabaseName { get; set; }

        /// <summary>
        /// Collection Name/ID
        /// </summary>
        public string SeriesID { get; set; }

        public string SeriesName { get; set; }

        public string ObjectID { get; set; }

        public uint CountUsege { get; set; }

        /// <summary>
        /// Shows the fields for inspection; unlike GlobalIDKey, it also includes the names and the
        /// usage count.
        /// </summary>
        public override string ToString()
        {
            return DatabaseType + " | " +
                DatabaseID + " | " +
                ObjectID + " | " +
                DatabaseName + " | " +
                SeriesID + " | Count: " +
                CountUsege;
        }
    }

    /// <summary>
    /// Records an exception type and message; both are set through the properties after the
    /// parameterless constructor.
    /// </summary>
    [Serializable]
    public class UserInteractionErrorItem : ISerializable
    {
        public UserInteractionErrorItem()
        {
        }

        #region Serialization



        protected UserInteractionErrorItem(SerializationInfo info, StreamingContext context)
        {
            ExceptionType = info.GetString("ExceptionType");
            Message = info.GetString("Message");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ExceptionType", ExceptionType);
            info.AddValue("Message", Message);
        }

        #endregion

        public string Key => BuildIDKey(ExceptionType, Message);

        public static string BuildIDKey(string exceptionType, string message)
        {
            return exceptionType + "_" + message;
        }

        /// <summary>
        /// Uses the exception's full type name, so an InvalidOperationException with message "x"
        /// gives "System.InvalidOperationException_x". This matches Key when ExceptionType holds
        /// that full name. A null exception gives just "_" followed by the message.
        /// </summary>
        public static string BuildIDKey(Exception exception, string message)
        {
            return exception?.GetType()?.ToString() + "_" + message;
        }

        public string ExceptionType { get; set; }

        public string Message { get; set; }
    }
}
