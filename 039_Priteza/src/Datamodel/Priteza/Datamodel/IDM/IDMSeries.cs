/*
 * Describes a product series: identifiers, name, description, database info, feature class, and
 * lists of restriction, default option group and suggestion references. IDMProductGroup reads
 * SeriesID from here to build its own composite ID. The ISerializable pair writes and reads six
 * values by name: ID, Name, SeriesID, Description, FeatureClassID and DatabaseInfo. FolderName,
 * Suggestions and DefaultOptionGroups are not written, and after loading Restrictions is the empty
 * list from its initializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable()]
    public class IDMSeries : ISerializable
    {
        public List<IDMRestrictionRef> Restrictions { get; } = new List<IDMRestrictionRef>();
        public IDMSeries()
            : base()
        {}

        public string ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Typed as object, so whatever value it holds must itself be serializable for
        /// GetObjectData to succeed. IDMProductGroup.ID turns it into text through string.Concat.
        /// </summary>
        public object SeriesID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only code in this assembly can set this value, and it is not serialized.
        /// </summary>
        public string FolderName { get; internal set; }
        public IDMDatabaseInfo DatabaseInfo { get; set; }
        public List<IDMDefaultOptionGroup> DefaultOptionGroups { get; }
        public string FeatureClassID { get; set; }
        public List<IDMSuggestionRef> Suggestions { get; set; }
        #region ISerializable Members

        protected IDMSeries(SerializationInfo info, StreamingContext context)
            : base()
        {
            SerializationInfoEx aSerInfo = new SerializationInfoEx(info);
            ID = aSerInfo.GetValue("ID", ID);
            Name = aSerInfo.GetValue("Name", Name);
            SeriesID = aSerInfo.GetValue("SeriesID", SeriesID);
            Description = aSerInfo.GetValue("Description", Description);
            DatabaseInfo = aSerInfo.GetValue("DatabaseInfo", DatabaseInfo);
            FeatureClassID = aSerInfo.GetValue("FeatureClassID", FeatureClassID);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", ID);
            info.AddValue("Name", Name);
            info.AddValue("SeriesID", SeriesID);
            info.AddValue("Description", Description);
            info.AddValue("FeatureClassID", FeatureClassID);
            info.AddValue("DatabaseInfo", DatabaseInfo);
        }
        #endregion
    }
}
