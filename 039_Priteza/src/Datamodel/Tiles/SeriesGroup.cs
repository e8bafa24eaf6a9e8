using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Serializable list of series groups with lookup by ID and filtering by brand.
    /// </summary>
    [Serializable]
    public sealed class SeriesGroupCollection : CollectionBaseEx<SeriesGroup>
    {
        public SeriesGroupCollection()
        {
        }

        /// <summary>
        /// Returns the first group with the given ID, or null if none has it.
        /// </summary>
        public SeriesGroup GetByID(uint id)
        {
            return this.FirstOrDefault(seriesGroup => seriesGroup.SeriesGroupID == id);
        }

        /// <summary>
        /// The result is a new collection holding the same group objects. A group with a null Brand
        /// throws.
        /// </summary>
        public SeriesGroupCollection GetSubsetByBrandID(uint brandID)
        {
            var subset = new SeriesGroupCollection();
            subset.AddRange(this.Where(seriesGroup => seriesGroup.Brand.BrandID == brandID));
            return subset;
        }

        private SeriesGroupCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Catalogue series with brand, internal info, active flag and launch and deletion dates.
    /// </summary>
    [Serializable]
    public class SeriesGroup : ISerializable
    {
        /// <summary>
        /// Brand serie.
        /// </summary>
        private Brand m_brand;

        /// <summary>
        /// Id serie.
        /// </summary>
        private uint m_seriesGroupID = 0;

        /// <summary>
        /// Popis serie.
        /// </summary>
        private string m_description = "";

        /// <summary>
        /// Vnitřní informace k dané serii.
        /// </summary>
        private Info m_info;

        /// <summary>
        /// Příznak, zda je serie aktuální či nikoli.
        /// </summary>
        private bool m_isActual;

        /// <summary>
        /// Název serie.
        /// </summary>
        private string m_name = "";

        /// <summary>
        /// Datum, kdy byla serie smazána nebo se zamýšlí serii smazat.
        /// </summary>
        private DateTime m_deleteDate;

        /// <summary>
        /// Datum, kdy se nová serie spustila.
        /// </summary>
        private DateTime m_newDate;

        public SeriesGroup() {}

        public SeriesGroup(uint id)
        {
            m_seriesGroupID = id;
        }

        public uint SeriesGroupID
        {
            get { return m_seriesGroupID; }
        }

        /// <summary>
        /// The ID is read-only as a property and can be changed only through this method or the
        /// constructor.
        /// </summary>
        public void SetSeriesGroupID(uint id)
        {
            m_seriesGroupID = id;
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Jmenný ekvivalent k m_brand.
        /// </summary>
        public Brand Brand
        {
            get
            {
                return m_brand;
            }
            set
            {
                m_brand = value;
            }
        }

        /// <summary>
        /// Obsahuje interní informace o serii.
        /// </summary>
        public Info Info
        {
            get
            {
                return m_info;
            }
            set
            {
                m_info = value;
            }
        }

        /// <summary>
        /// Popis serie.
        /// </summary>
        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        /// <summary>
        /// Datum, kdy se nová serie spustila.
        /// </summary>
        public DateTime NewDate
        {
            get
            {
                return m_newDate;
            }
            set
            {
                m_newDate = value;
            }
        }

        /// <summary>
        /// Datum, kdy byla serie smazána nebo se zamýšlí serii smazat.
        /// </summary>
        public DateTime DeleteDate
        {
            get
            {
                return m_deleteDate;
            }
            set
            {
                m_deleteDate = value;
            }
        }

        /// <summary>
        /// Příznak, zda je serie aktuální či nikoli.
        /// </summary>
        public bool Actual
        {
            get { return m_isActual; }
            set { m_isActual = value; }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Konstruktor pro deserializaci.
        /// </summary>
        protected SeriesGroup(SerializationInfo info, StreamingContext context)
        {
            m_brand = (Brand)info.GetValue("m_brand", typeof(Brand));
            // Dates may be missing in stored data; any failure leaves both at default(DateTime),
            // and if only the second fails, the first is kept.
            try
            {
                m_deleteDate = info.GetDateTime("m_deleteDate");
                m_newDate = info.GetDateTime("m_newDate");
            }
            catch(Exception)
            {
            }
            m_description = info.GetString("m_description");
            m_isActual = info.GetBoolean("m_isActual");
            m_name = info.GetString("m_name");
            m_seriesGroupID = info.GetUInt32("m_seriesGroupID");

            // A missing info entry loads as null instead of failing the whole load.
            try
            {
                m_info = (Info)info.GetValue("m_info", typeof(Info));
            }
            catch (SerializationException)
            { m_info = null; }
        }

        /// <summary>
        /// Procedura serializující objekt.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_brand", m_brand);
            info.AddValue("m_deleteDate", m_deleteDate);
            info.AddValue("m_description", m_description);
            info.AddValue("m_isActual", m_isActual);
            info.AddValue("m_name", m_name);
            info.AddValue("m_newDate", m_newDate);
            info.AddValue("m_seriesGroupID", m_seriesGroupID);
            info.AddValue("m_info", m_info);
        }
    }
}
