/*
 * Describes a product group that belongs to a series and a feature class, and derives its key from
 * them. ID is not stored but rebuilt on every read from the series' SeriesID, Name, FeatureClassID
 * and the optional SubID. GetObjectData writes ID next to the stored fields, but the
 * deserialization constructor reads back only the stored fields, so after loading the key is
 * rebuilt from them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable()]
    public class IDMProductGroup : ISerializable
    {
        public List<IDMRestrictionRef> Restrictions { get; } = new List<IDMRestrictionRef>();
        public IDMProductGroup()
            : base()
        {
        }
        public string ID
        {
            get
            {
                // For SeriesID "S1", Name "Base" and FeatureClassID "F2" this gives "S1_Base_F2",
                // and with SubID "3" it gives "S1_Base_F2_3". With no Series it gives "_Base_F2",
                // because string.Concat treats null parts as empty.
                string s = string.Concat(Series?.SeriesID, "_", Name, "_", FeatureClassID);

                if (SubID != null)
                    s += "_" + SubID.ToString();

                return s;
            }
        }

        public string Name { get; set; }
        public string SubID { get; set; }
        /// <summary>
        /// For Name "Base" and FeatureClassID "F2" this gives "Base (F2)".
        /// </summary>
        public string NameExtended
        {
            get { return Name + " (" + FeatureClassID + ")"; }
        }

        public IDMSeries Series { get; set; }
        public string FeatureClassID { get; set; }

        public IDMProductGroup Clone()
        {
            return SerializationCloner.SerializationClone(this);
        }


#region ISerializable Members

        protected IDMProductGroup(SerializationInfo info, StreamingContext context)
            : base()
        {
            SerializationInfoEx aSerInfo = new SerializationInfoEx(info);

            Name = aSerInfo.GetValue("Name", Name);
            Series = aSerInfo.GetValue("Series", Series);
            FeatureClassID = aSerInfo.GetValue("FeatureClassID", FeatureClassID);
            SubID = aSerInfo.GetValue("SubID", SubID);
            // Restrictions has no setter, and C# allows a get-only auto-property to be assigned
            // only inside a constructor like this one.
            Restrictions = aSerInfo.GetValue("Restrictions", Restrictions);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", ID);
            info.AddValue("Name", Name);
            info.AddValue("Series", Series);
            info.AddValue("FeatureClassID", FeatureClassID);
            info.AddValue("SubID", SubID);
            info.AddValue("Restrictions", Restrictions);
        }
#endregion
    }
}
