using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
    /// SaniMaterial is a container for a ViGuide Material.  It includes additional
    /// metadata about the Material to allow easier database and UI uses.
	/// </summary>
	public class SaniMaterial
	{
		private uint m_materialID;
		private Material m_material;

		/// <summary>
		/// A new wrapper starts unmodified.
		/// </summary>
		public SaniMaterial(uint materialID, Material material)
		{
			m_materialID = materialID;
			m_material = material;
		    Modified = false;
		}

		/// <summary>
		/// Gets the material ID - this is the database key.
		/// </summary>
		public uint MaterialID { get { return m_materialID; } }
		/// <summary>
		/// Sets the material ID - this is the database key.
		/// </summary>
		public void SetMaterialID(uint materialID)
		{
			m_materialID = materialID;
		}

		/// <summary>
		/// Gets the Priteza.Datamodel.Materials.Material contained in this.
		/// </summary>
		public Material Material 
		{ 
			get { return m_material; } 
            // Any assignment marks the wrapper modified, even reassigning the same instance.
            // Changes made inside the material itself are not tracked.
            set {
				m_material = value;
			    Modified = true;
			} 
		}

        /// <summary>
        /// Flag to indicate changes were made to the material since retrieval.
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// Material.Copy gives the clone its own material. A null material throws here. The
        /// Modified flag is carried over instead of being reset.
        /// </summary>
        public SaniMaterial Clone()
	    {
            return new SaniMaterial(MaterialID, Material.Copy())
	        {
	            Modified = this.Modified
	        };
	    }
    }
}
