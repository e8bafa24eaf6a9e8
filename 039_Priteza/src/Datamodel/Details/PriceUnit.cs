using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Details
{
    /// <summary>
    /// Class that represents price unit
    /// </summary>
    [Serializable]
    public class PriceUnit : DeepCloneable, ISerializable
    {
        public uint PriceUnitID
        {
            get { return m_priceUnitID; }
        }

        private uint m_priceUnitID = 0;

        /// <summary>
        /// Contructs PriceUnit by enum id, which is defined internaly in Accord
        /// </summary>
        /// <param name="id">price unit id</param>
        public PriceUnit(uint id)
            : base()
        {
            m_priceUnitID = id;
        }
        public PriceUnit()
        {
        }
        private string m_name = null;

        /// <summary>
        /// Gets/Sets price unit name
        /// </summary>
        public string Name
        {
            get
            {
                // Once a name is set it hides the enum name; a null or empty name falls back to
                // the PriceUnits name of the ID.
                if (!String.IsNullOrEmpty(m_name))
                    return m_name;
                // An ID with no matching enum member gives its number as text, so 999 gives "999".
                return ((PriceUnits)m_priceUnitID).ToString();
            }
            set
            {
                m_name = value;
            }
        }

        private string m_description = null;

        /// <summary>
        /// Gets/Sets the price unit description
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
        /// Converts enum id to the right representation
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #region serialization

        /// <summary>
        /// Initializes a new instance of the PriceUnit class from a serialization information object.
        /// </summary>
        protected PriceUnit(SerializationInfo info, StreamingContext context)
        {
            this.m_description = (string)info.GetString("m_description");
            this.m_name = (string)info.GetString("m_name");
            this.m_priceUnitID = (uint)info.GetUInt32("m_priceUnitID");
        }

        /// <summary>
        /// Adds the members of another instance to the specified SerializationInfo object.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_description", m_description);
            info.AddValue("m_name", m_name);
            info.AddValue("m_priceUnitID", m_priceUnitID);
        }
        #endregion //serialization

        #region deep cloning

        /// <summary>
        /// Overridden method.
        /// </summary>
        /// <param name="mapDict">
        /// Possibly changed to needed range parameter (to reduce the time necessary for creating range)
        /// </param>
        protected override Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new PriceUnit(this, mapDict);
        }

        /// <summary>
        /// Initializes a new instance of the PriceUnit class as a clone of the specified instance.
        /// </summary>
        protected PriceUnit(PriceUnit priceUnit, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(priceUnit, mapDict)
        {
            this.Description = priceUnit.Description;
            // This copies through the getter, so a clone whose source had no name stores the enum
            // name as its own name.
            this.Name = priceUnit.Name;
            this.m_priceUnitID = priceUnit.PriceUnitID;
        }
        #endregion //deep cloning

        /// <summary>
        /// Parse the price unit from string. Needed for some suppliers price update
        /// </summary>
        public static PriceUnits Parse(string text)
        {
            // Matching ignores case and surrounding spaces, so " PCS " gives Piece, and "ctn" or
            // "box" gives Box. Anything else gives Undefined.
            if(String.IsNullOrEmpty(text))
                return PriceUnits.Undefined;
            else if (text.ToLower().Trim() == "pcs")
                return PriceUnits.Piece;
            else if (text.ToLower().Trim() == "ctn" || text.ToLower().Trim() == "box")
                return PriceUnits.Box;
            return PriceUnits.Undefined;
        }
    }
}
