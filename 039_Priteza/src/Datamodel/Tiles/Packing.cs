/*
 * Holds the packing figures BoxPerPalette, PiecesPerBox, PiecesPerM2, KgPerBox, KgPerM2 and
 * M2PerBox under a numeric ID. It supports serialization under keys matching the field names and
 * deep cloning of all seven fields. IsEqualTo compares packings by value while ignoring the ID.
 */
#region Using directives
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using System.Collections.Generic;
#endregion // using directives

namespace Priteza.Datamodel.Tiles
{
    #region Class Packing
    /// <summary>
    /// Information for the packing of the product.
    /// </summary>
    [Serializable]
    public class Packing : DeepCloneable, ISerializable
    {
        #region Designtime fields

        /// <summary>
        /// The ID property is read-only; after construction, only SetPackingID changes this field.
        /// </summary>
        uint m_packingID;
        uint m_boxPerPalette;
        uint m_piecesPerBox;
        float m_piecesPerM2;
        float m_kgPerBox;
        float m_kgPerM2;
        float m_m2PerBox;

        #endregion // Designtime fields

        /// Empty constructor
        public Packing()
        {
        }
        public Packing (uint id)
        {
            m_packingID = id;
        }

        #region Accessors implementation

        public uint PackingID
        {
            get
            {
                return m_packingID;
            }
        }

        public void SetPackingID (uint id)
        {
            m_packingID = id;
        }

        public uint BoxPerPalette
        {
            get
            {
                return m_boxPerPalette;
            }
            set
            {
                m_boxPerPalette = value;
            }
        }

        public uint PiecesPerBox
        {
            get
            {
                return m_piecesPerBox;
            }
            set
            {
                m_piecesPerBox = value;
            }
        }

        public float PiecesPerM2
        {
            get
            {
                return m_piecesPerM2;
            }
            set
            {
                m_piecesPerM2 = value;
            }
        }

        public float KgPerBox
        {
            get
            {
                return m_kgPerBox;
            }
            set
            {
                m_kgPerBox = value;
            }
        }

        public float KgPerM2
        {
            get
            {
                return m_kgPerM2;
            }
            set
            {
                m_kgPerM2 = value;
            }
        }

        public float M2PerBox
        {
            get
            {
                return m_m2PerBox;
            }
            set
            {
                m_m2PerBox = value;
            }
        }
        #endregion // Accessors implementation

        /// <summary>
        /// Example: a packing with ID 7 prints as "Packing #7".
        /// </summary>
        public override string ToString ()
        {
            return "Packing #" + PackingID;
        }

        /// <summary>
        /// Returns false for null and compares only BoxPerPalette, KgPerBox, M2PerBox and
        /// PiecesPerBox, with exact float equality. The ID, PiecesPerM2 and KgPerM2 are ignored, so
        /// two packings that differ only in KgPerM2 are equal. PackingCollection.GetIDByValue
        /// matches on the same four fields.
        /// </summary>
        public bool IsEqualTo (Packing value)
        {
            if (value == null) return false;
            if (this.BoxPerPalette != value.BoxPerPalette) return false;
            if (this.KgPerBox != value.KgPerBox) return false;
            if (this.M2PerBox != value.M2PerBox) return false;
            if (this.PiecesPerBox != value.PiecesPerBox) return false;
            return true;
        }

        #region ISerializable Members
        /// <summary>
        /// Reads the seven keys GetObjectData writes, using GetUInt32 for the uint fields and
        /// GetSingle for the float fields; a missing key throws.
        /// </summary>
        protected Packing(SerializationInfo info, StreamingContext context)
        {
            m_boxPerPalette = info.GetUInt32 ("m_boxPerPalette");
            m_kgPerBox = info.GetSingle ("m_kgPerBox");
            m_kgPerM2 = info.GetSingle ("m_kgPerM2");
            m_m2PerBox = info.GetSingle ("m_m2PerBox");
            m_packingID = info.GetUInt32 ("m_packingID");
            m_piecesPerBox = info.GetUInt32 ("m_piecesPerBox");
            m_piecesPerM2 = info.GetSingle ("m_piecesPerM2");
        }

        public virtual void GetObjectData (SerializationInfo info, StreamingContext context)
        {
            info.AddValue ("m_boxPerPalette", m_boxPerPalette);
            info.AddValue ("m_kgPerBox", m_kgPerBox);
            info.AddValue ("m_kgPerM2", m_kgPerM2);
            info.AddValue ("m_m2PerBox", m_m2PerBox);
            info.AddValue ("m_packingID", m_packingID);
            info.AddValue ("m_piecesPerBox", m_piecesPerBox);
            info.AddValue ("m_piecesPerM2", m_piecesPerM2);
        }

        #endregion

        protected override DeepCloneable DeepCloneHelper (IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Packing (this, mapDict);
        }

        /// <summary>
        /// All fields are value types, so copying them yields an independent Packing.
        /// </summary>
        protected Packing (
            Packing s,
            IDictionary<DeepCloneable, DeepCloneable> mapDict
            ) :
            base (s, mapDict)
        {
            m_boxPerPalette = s.m_boxPerPalette;
            m_kgPerBox = s.m_kgPerBox;
            m_kgPerM2 = s.m_kgPerM2;
            m_m2PerBox = s.m_m2PerBox;
            m_packingID = s.m_packingID;
            m_piecesPerBox = s.m_piecesPerBox;
            m_piecesPerM2 = s.m_piecesPerM2;
        }
    }
    #endregion // class Packing

}
