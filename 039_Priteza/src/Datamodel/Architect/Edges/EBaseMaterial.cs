using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Specifies the EBaseMaterial class.
    /// </summary>
    [Serializable]
    public class EBaseMaterial : DeepCloneable, ISerializable
    {
        /// <summary>
        /// The ID is fixed at construction and kept through saving and cloning.
        /// </summary>
        private readonly uint m_eBaseMaterialID;
        private string m_name;
        private string m_shortName;

        /// <summary>
        /// Create a new instance of the <see cref="EBaseMaterial"/> class.
        /// </summary>
        /// <param name="eBaseMaterialID"></param>
        public EBaseMaterial(uint eBaseMaterialID)
        {
            m_eBaseMaterialID = eBaseMaterialID;
        }

        /// <summary>
        /// Gets the EBaseMaterial ID.
        /// </summary>
        public uint EBaseMaterialID
        {
            get { return m_eBaseMaterialID; }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets the OriginalName.
        /// </summary>
        public string OriginalName { get; set; }

        /// <summary>
        /// Gets or sets the ShortName.
        /// </summary>
        public string ShortName
        {
            get { return m_shortName; }
            set { m_shortName = value; }
        }
        #region Serialization
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EBaseMaterial(SerializationInfo info, StreamingContext context)
        {
            // Loading reads exactly the keys GetObjectData writes; renaming one breaks reading
            // saved data.
            m_name = info.GetString("m_name");
            m_shortName = info.GetString("m_shortName");
            m_eBaseMaterialID = info.GetUInt32("m_eBaseMaterialID");
        }

        /// <summary>
        /// Fills the object information for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_name", m_name);
            info.AddValue("m_shortName", m_shortName);
            info.AddValue("m_eBaseMaterialID", m_eBaseMaterialID);
        }
        #endregion
        #region DeepCloneable implementation
        /// <summary>
        /// Performs the clone.
        /// </summary>
        /// <param name="mapDict"></param>
        /// <returns></returns>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EBaseMaterial(this, mapDict);
        }
        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="mapDict"></param>
        private EBaseMaterial(EBaseMaterial s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Strings are shared with the source; all three fields are plain values copied
            // straight over.
            m_eBaseMaterialID = s.m_eBaseMaterialID;
            m_name = s.m_name;
            m_shortName = s.m_shortName;
        }
        #endregion
    }
}
