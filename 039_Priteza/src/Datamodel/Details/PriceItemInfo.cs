/*
 * Carries one priced item as a data contract. It records the database and binding field the item
 * belongs to, its item and brand IDs, order number and description. It also holds three price and
 * price-unit pairs plus available and reserved quantities. The constants at the top give values
 * for DatabaseTypeID.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Details
{
    [DataContract]
    public class PriceItemInfo
    {
        public const int TILE_DATABASE_TYPE_ID      = 10;
        public const int SANI_DATABASE_TYPE_ID      = 20;
        public const int MATERIAL_DATABASE_TYPE_ID  = 30;

        [DataMember]
        public int DatabaseTypeID { get; set; }

        [DataMember]
        public int BindingFieldID { get; set; }

        [DataMember]
        public string ID { get; set; }
        
        /// <summary>
        /// Not a data member; it gives 0 when ID is null or not a plain unsigned number, e.g. "17"
        /// gives 17 and "-1" gives 0. The setter writes decimal text, so "007" reads back as 7 and,
        /// once set again, is stored as "7".
        /// </summary>
        public uint IDNumerical
        {
            get
            {
                var idNumerical = 0U;
                uint.TryParse(ID, out idNumerical);
                return idNumerical;
            }
            set { ID = value.ToString(); }
        }
        
        [DataMember]
        public string BrandID { get; set; }

        /// <summary>
        /// Same parsing rule as IDNumerical, applied to BrandID.
        /// </summary>
        public uint BrandIDNumerical
        {
            get
            {
                var brandIDNumerical = 0U;
                uint.TryParse(BrandID, out brandIDNumerical);
                return brandIDNumerical;
            }
            set { BrandID = value.ToString(); }
        }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int PriceUnitID { get; set; }

        [DataMember]
        public int PriceUnitID2 { get; set; }

        [DataMember]
        public int PriceUnitID3 { get; set; }

        [DataMember]
        public double Price { get; set; }

        [DataMember]
        public double Price2 { get; set; }

        [DataMember]
        public double Price3 { get; set; }

        [DataMember]
        public double QuantityAvailable { get; set; }

        [DataMember]
        public double InReserve { get; set; }

        public PriceItemInfo()
        {
        }
    }
}
