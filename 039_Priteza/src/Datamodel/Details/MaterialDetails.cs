/*
 * Adds a material's size, reflection, thumbnail, brand and identifiers to the shared object
 * details, and carries them through four copy paths: Clone, deep cloning via DeepCloneHelper,
 * binary serialization through GetObjectData and the matching constructor, and XML through ToXml
 * and FromXml. Changing Reflection raises PropertyChanged. Equality adds Reflection and Size to
 * the base comparison, and AreDefault compares against one shared freshly constructed instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Details
{
    /// <summary>
    /// Represents details about a material
    /// </summary>
    [Serializable]
    public sealed class MaterialDetails : ObjectDetails, INotifyPropertyChanged, IXmlSerializable
    {
        /// <summary>
        /// Built once with constructor defaults; AreDefault compares every instance against it.
        /// </summary>
        private static readonly MaterialDetails m_default = new MaterialDetails();
        

        /// <summary>
        /// Contructs MaterialDetails structure
        /// </summary>
        public MaterialDetails()
        {
            // Replaces the base's starting price (NaN in Default's currency) with the shared Empty
            // price, whose currency is Unknown; Price equality treats any two NaN values as equal,
            // so either compares equal.
            Price = Price.Empty;
        }

        /// <summary>
        /// The constructor's size; FromXml uses 1 by 1 instead when the size elements are absent.
        /// </summary>
        private SizeF m_size = new SizeF(200f, 200f);

        /// <summary>
        /// Gets/Sets the size of the material
        /// </summary>
        public SizeF Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        private int m_reflection;

        /// <summary>
        /// Gets/Sets the reflection value of the material
        /// </summary>
        public int Reflection
        {
            get
            {
                return m_reflection;
            }

            set
            {
                // Accepts 0 to 100 plus -1; e.g. 101 or -2 throws before the field changes, so no
                // event is raised.
                if (value < 0 || value > 100)
                {
                    if (value != -1)
                        throw new ArgumentOutOfRangeException("Reflection must be in range [0; 100]");
                }
                
                m_reflection = value;
                // Raised on every accepted set, even when the value is unchanged.
                InvokePropertyChanged("Reflection");
            }
        }

        /// <summary>
        /// Thumbnail file name.
        /// </summary>
        public string ThumbnailFileName { get; set; }

        /// <summary>
        /// Gets/Sets the BrandId
        /// </summary>
        public string BrandID { get; set; }

        /// <summary>
        /// Gets/Sets the Globa Unique Id
        /// </summary>
        public string GlobalUniqueID { get; set; }

        /// <summary>
        /// Gets/Sets the material Id
        /// </summary>
        public uint MaterialObjectID { get; set; }

        /// <summary>
        /// Gets/Sets Assign Mode for material, when it's assigned to the surface.
        /// </summary>
        public MaterialObject.AssignModes AssignMaterialMode { get; set; }

        static MaterialDetails Default
        {
            get { return m_default; }
        }
        
        /// <summary>
        /// Checks if current material details are default ones
        /// </summary>
        public bool AreDefault()
        {
            // True when the base strings are null or empty, the price is NaN, Reflection is 0 and
            // Size is exactly 200 by 200.
            return Equals(m_default);
        }

        /// <summary>
        /// Determines value equality
        /// </summary>
        public override bool Equals(object obj)
        {
            MaterialDetails md = obj as MaterialDetails;

            if (md == null)
                return false;

            // Size is compared by exact float values; the base covers name, manufacturer, order
            // number, price, series and description.
            return (base.Equals(obj) && md.Reflection == Reflection && md.Size.Equals(Size));
        } 

        /// <summary>
        /// Calculates hash code for material details
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply-by-397 chain wrap on overflow instead of throwing; null
            // and empty strings contribute 0.
            unchecked
            {
                int result = base.GetHashCode();
                result = (result*397) ^ m_size.GetHashCode();
                result = (result*397) ^ m_reflection;
                result = (result * 397) ^ (string.IsNullOrEmpty(ThumbnailFileName) ? 0 : ThumbnailFileName.GetHashCode());
                result = (result * 397) ^ (string.IsNullOrEmpty(BrandID) ? 0 : BrandID.GetHashCode());
                result = (result * 397) ^ (string.IsNullOrEmpty(GlobalUniqueID) ? 0 : GlobalUniqueID.GetHashCode());
                result = (result * 397) ^ MaterialObjectID.GetHashCode();
                
                return result;
            }
        }

        /// <summary>
        /// Creates clone on the current object.
        /// </summary>
        public MaterialDetails Clone()
        {
            // Builds through the public constructor, so the copy starts with no PropertyChanged
            // subscribers. The price is cloned so the copy gets its own Price object, whose
            // currency keeps only the code.
            MaterialDetails clone = new MaterialDetails();

            if (Description != null)
                clone.Description = (string) Description.Clone();

            if (Manufacturer != null)
                clone.Manufacturer = (string) Manufacturer.Clone();

            if (Name != null)
                clone.Name = (string)Name.Clone();

            if (Price != null)
                clone.Price = Price.Clone();

            // Goes through the property, so the range check runs again.
            clone.Reflection = this.Reflection;

            if (Series != null)
                clone.Series = (string) Series.Clone();

            clone.Size = new SizeF(Size.Width, Size.Height);


            if (OrderNumber != null)
                clone.OrderNumber = (string)OrderNumber.Clone();

            if (ThumbnailFileName != null)
                clone.ThumbnailFileName = (string) ThumbnailFileName.Clone();

            if (BrandID != null)
                clone.BrandID = (string) BrandID.Clone();

            if (GlobalUniqueID != null)
                clone.GlobalUniqueID = (string)GlobalUniqueID.Clone();

            clone.MaterialObjectID = this.MaterialObjectID;
            clone.AssignMaterialMode = this.AssignMaterialMode;

            return clone;
        }

        #region Serialization/deserialization

        /// <summary>
        /// Size and reflection are read by exact key and throw when missing; the later fields go
        /// through SerializationInfoEx, each with a default value (empty string, 0,
        /// ResetAllParameters).
        /// </summary>
        MaterialDetails(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.m_size = (SizeF) info.GetValue("m_size", typeof (SizeF));
            this.m_reflection = (int) info.GetValue("m_reflection", typeof (int));

            global::Priteza.Datamodel.Util.SerializationInfoEx infoAdv = new global::Priteza.Datamodel.Util.SerializationInfoEx(info);
            this.ThumbnailFileName = infoAdv.GetValue<string>("ThumbnailFileName", String.Empty);
            this.BrandID = infoAdv.GetValue<string>("BrandID", String.Empty);
            this.GlobalUniqueID = infoAdv.GetValue<string>("GlobalUniqueID", String.Empty);
            this.MaterialObjectID = infoAdv.GetValue<uint>("MaterialObjectID", 0);
            this.AssignMaterialMode = infoAdv.GetValue<MaterialObject.AssignModes>("AssignMaterialMode", MaterialObject.AssignModes.ResetAllParameters);
        }

        /// <summary>
        /// Key names must match the ones the serialization constructor reads, and the base data is
        /// written first as in that constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_size", m_size);
            info.AddValue("m_reflection", this.m_reflection);

            info.AddValue("ThumbnailFileName", this.ThumbnailFileName);
            info.AddValue("BrandID", this.BrandID);
            info.AddValue("GlobalUniqueID", this.GlobalUniqueID);
            info.AddValue("MaterialObjectID", this.MaterialObjectID);
            info.AddValue("AssignMaterialMode", this.AssignMaterialMode);
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion

        #region Xml serialization

        /// <summary>
        /// The base writes the shared string fields as elements. Size, thumbnail and reflection
        /// follow as elements, while brand, global ID and material ID are written as attributes.
        /// </summary>
        public override void ToXml(XmlSerializationInfo info)
        {
            base.ToXml(info);

            info.AddFloatElement("sizex", Size.Width);
            info.AddFloatElement("sizey", Size.Height);

            info.AddStringAttribute("brandID", this.BrandID ?? String.Empty);
            info.AddStringAttribute("globalUniqueID", this.GlobalUniqueID ?? String.Empty);
            info.AddStringElement("thumbnailFileName", this.ThumbnailFileName ?? String.Empty);
            info.AddUIntegerAttribute("materialObjectID", MaterialObjectID);

            info.AddIntegerElement("Reflection", Reflection);
        }

        /// <summary>
        /// Reads the same element and attribute names ToXml writes, including the base fields,
        /// because it builds a new object instead of chaining to the base. The price is not read
        /// and stays Empty.
        /// </summary>
        public static MaterialDetails FromXml(XmlDeserializationInfo info)
        {
            MaterialDetails ret = new MaterialDetails();

            ret.Description = info.GetStringElement("description", String.Empty);
            ret.Manufacturer = info.GetStringElement("manufacturer", String.Empty);
            ret.Name = info.GetStringElement("name", String.Empty);
            ret.OrderNumber = info.GetStringElement("orderNumber", String.Empty);
            ret.Series = info.GetStringElement("series", String.Empty);

            ret.Size = new SizeF(info.GetFloatElement("sizex", 1f), info.GetFloatElement("sizey", 1f));

            ret.BrandID = info.GetStringAttribute("brandID", String.Empty);
            ret.GlobalUniqueID = info.GetStringAttribute("globalUniqueID", String.Empty);
            ret.ThumbnailFileName = info.GetStringElement("thumbnailFileName", String.Empty);

            ret.MaterialObjectID = info.GetUIntegerAttribute("materialObjectID", 0);

            // Set through the property, so a stored value outside 0 to 100, other than -1, throws
            // ArgumentOutOfRangeException.
            ret.Reflection = info.GetIntegerElement("Reflection", 0);

            return ret;
        }
        #endregion //xml serialization
        #region deep cloning

        /// <summary>
        /// Overridden method.
        /// </summary>
        /// <param name="mapDict">
        /// Possibly changed to needed range parameter (to reduce the time necessary for creating range)
        /// </param>
        protected override Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<Common.DeepCloneable, Common.DeepCloneable> mapDict)
        {
            // mapDict is passed on to the base constructor together with this instance.
            return new MaterialDetails(this, mapDict);
        }

        /// <summary>
        /// Initializes a new instance of the MaterialDetails class as a clone of the specified instance.
        /// </summary>
        private MaterialDetails(MaterialDetails s, System.Collections.Generic.IDictionary<Common.DeepCloneable, Common.DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Assigns the fields directly, so the reflection range check and PropertyChanged are
            // skipped; strings are shared by reference.
            this.m_size = s.m_size;
            this.m_reflection = s.m_reflection;
            
            this.ThumbnailFileName = s.ThumbnailFileName;
            this.BrandID = s.BrandID;
            this.GlobalUniqueID = s.GlobalUniqueID;
            this.MaterialObjectID = s.MaterialObjectID;
            this.AssignMaterialMode = s.AssignMaterialMode;
        }
        #endregion //deep cloning

    }
}
