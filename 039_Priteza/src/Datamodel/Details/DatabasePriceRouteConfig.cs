/*
 * Describes, as a data contract, how prices for one brand are fetched: the database type, source
 * data format, binding field, service URL, credentials and synchronization route. The integer ID
 * properties take their values from the constant groups declared at the top, and nothing here
 * validates them.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Details
{
    [DataContract]
    public class DatabasePriceRouteConfig
    {
        /// <summary>
        /// Values for SynchronizationTypeID; the groups below give values for BindingFieldID and
        /// SourceDataTypeID.
        /// </summary>
        public const int SYNCHRONIZATION_TYPE_DIRECTLY_TO_PRITEZA_CLIENT = 10;
        public const int SYNCHRONIZATION_TYPE_VIA_PRITEZA_SERVER = 20;

        public const int BINDING_FIELD_ITEM_ID          = 10;
        public const int BINDING_FIELD_ORDERNUMBER      = 20;
        public const int BINDING_FIELD_DESCRIPTIONS     = 30;

        public const int SOURCE_DATA_TYPE_CSV_FILE      = 10;
        public const int SOURCE_DATA_TYPE_XML_FILE      = 20;
        public const int SOURCE_DATA_TYPE_JSON_FILE     = 30;
        public const int SOURCE_DATA_TYPE_SERVICE_FILE  = 40;

        [DataMember]
        public int DatabaseTypeID { get; set; }

        [DataMember]
        public string BrandID { get; set; }
        
        /// <summary>
        /// Not a data member, so only BrandID is serialized. The getter gives 0 when BrandID is
        /// null or not a plain unsigned number, e.g. "42" gives 42 and "A7" gives 0.
        /// </summary>
        public UInt32 BrandIDNumerical
        {
            get
            {
                UInt32 res = 0;

                UInt32.TryParse(BrandID, out res);
                return res;
            }
            set { BrandID = value.ToString(); }
        }

        [DataMember]
        public string BrandName { get; set; }

        [DataMember]
        public string ServiceName { get; set; }
        
        [DataMember] 
        public int SourceDataTypeID { get; set; }

        [DataMember]
        public int BindingFieldID { get; set; }
        
        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public string Credentials { get; set; }

        [DataMember]
        public int SynchronizationTypeID { get; set; }

        public DatabasePriceRouteConfig()
        {
        }
    }
}
