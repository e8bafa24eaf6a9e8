/*
 * Defines the basket entry types, which share a name, a file name and two flags, and stores them
 * in a custom ISerializable form. The abstract base writes and reads its four fields under fixed
 * keys. Each subclass calls the base constructor or base GetObjectData first and then adds its own
 * keyed entries, so a derived object round-trips through both levels. Every read goes through
 * SerializationInfoEx.GetValue with a fallback value for that field. GroupBasketItem adds custom
 * mural details, and SanitaryBasketItem adds brand, object, variation and global identifiers plus
 * a database type.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Document.Basket
{
    [Serializable]
    public abstract class BasketItem:ISerializable
    {
        /// <summary>
        /// Only the name and file name are set here; both flags start false until their setters or
        /// deserialization change them.
        /// </summary>
        public BasketItem(string name, string fileName)
        {
            m_name = name;
            m_fileName = fileName;
        }

        /// <summary>
        /// Each of these four fields is saved under a key equal to its own name.
        /// </summary>
        public string m_name;
        public string m_fileName;

        public bool m_needDownload;

        public bool m_isAvailable;

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        public bool NeedDownload
        {
            get
            {
                return m_needDownload;
            }

            set
            {
                m_needDownload = value;
            }
        }

        public bool IsAvailable
        {
            get
            {
                return m_isAvailable;
            }

            set
            {
                m_isAvailable = value;
            }
        }

        /// <summary>
        /// Deserialization constructor, called by the formatter for this ISerializable type. Its
        /// keys must match those written in GetObjectData, and each read supplies a fallback of an
        /// empty string or false.
        /// </summary>
        protected BasketItem(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_name = infoEx.GetValue("m_name", "");
            m_fileName = infoEx.GetValue("m_fileName", "");
            m_needDownload = infoEx.GetValue("m_needDownload", false);
            m_isAvailable = infoEx.GetValue("m_isAvailable", false);
        }

        /// <summary>
        /// Virtual so subclasses can append their own entries; an override must call this first, or
        /// the four base entries are not written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_name", m_name);
            info.AddValue("m_fileName", m_fileName);
            info.AddValue("m_needDownload", m_needDownload);
            info.AddValue("m_isAvailable", m_isAvailable); 
        }
    }

    [Serializable]
    public class GroupBasketItem:BasketItem
    {
        private CustomMuralDetails m_customMuralDetails;

        public GroupBasketItem(CustomMuralDetails customMuralDetails, string name, string fileName):base(name, fileName)
        {
            m_customMuralDetails = customMuralDetails;
        }

        public CustomMuralDetails CustomMuralDetails
        {
            get
            {
                return m_customMuralDetails;
            }
        }

        /// <summary>
        /// Runs the base constructor first for the shared fields, then reads the mural details,
        /// with a new CustomMuralDetails as the fallback.
        /// </summary>
        protected GroupBasketItem(SerializationInfo info, StreamingContext context):base(info, context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_customMuralDetails = infoEx.GetValue<CustomMuralDetails>("m_customMuralDetails",new CustomMuralDetails());
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_customMuralDetails", m_customMuralDetails);
        }
    }

    [Serializable]
    public class SanitaryBasketItem:BasketItem
    {
        private string m_objectID;
        private string m_brandID;
        private string m_variationID;
        private string m_globalUniqueObjectID;
        private Architect.SanitaryObjects.SanitaryDatabaseTypes m_dbType;

        public SanitaryBasketItem(string brandID, string objectID, string name, string fileName, string globalUniqueObjectID, Architect.SanitaryObjects.SanitaryDatabaseTypes dbType, string variationID)
            : base(name, fileName)
        {
            m_objectID = objectID;
            m_brandID = brandID;
            m_globalUniqueObjectID = globalUniqueObjectID;
            m_dbType = dbType;
            m_variationID = variationID;
        }

        public string ObjectID
        {
            get
            {
                return m_objectID;
            }
        }

        public string BrandID
        {
            get
            {
                return m_brandID;
            }
        }

        public string VariationID
        {
            get
            {
                return m_variationID;
            }
        }

        public object GlobalUniqueObjectID
        {
            get
            {
                return m_globalUniqueObjectID;
            }
        }


        public Architect.SanitaryObjects.SanitaryDatabaseTypes DbType
        {
            get
            {
                return m_dbType;
            }
        }

        protected SanitaryBasketItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the base fields first, then the identifiers with empty-string fallbacks,
            // then the database type.
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_objectID = infoEx.GetValue("m_objectID", "");
            m_brandID = infoEx.GetValue("m_brandID", "");
            m_globalUniqueObjectID = infoEx.GetValue("m_globalUniqueObjectID", "");
            // Data saved without a database type loads with Drametro as the default.
            m_dbType = infoEx.GetValue("m_dbType",Architect.SanitaryObjects.SanitaryDatabaseTypes.Drametro);
            m_variationID = infoEx.GetValue("m_variationID", string.Empty);
        }

        /// <summary>
        /// Key names here must stay identical to those read in the protected constructor; the order
        /// of the AddValue calls doesn't matter, because entries are looked up by key.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_objectID", m_objectID);
            info.AddValue("m_brandID", m_brandID);
            info.AddValue("m_globalUniqueObjectID", m_globalUniqueObjectID);
            info.AddValue("m_dbType", m_dbType);
            info.AddValue("m_variationID", m_variationID);
        }
    }
}
