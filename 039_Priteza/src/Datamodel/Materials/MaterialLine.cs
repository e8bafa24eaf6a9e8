namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Obsahuje kolekci oblastí materiálu (RegionMaterial).
    /// </summary>
    public class MaterialLine
    {
        /// <summary>
        /// Collection of material regions
        /// </summary>
        private RegionMaterialCollection m_materials = new RegionMaterialCollection();

        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MaterialLine()
        { }


        /// <summary>
        /// Constructor with Collection of regions
        /// </summary>
        public MaterialLine(RegionMaterialCollection materials)
        {
            // Stores the given collection itself, not a copy, so outside changes show through.
            Materials = materials;
        }


        #region PROPERTIES
        /// <summary>
        /// Kolekce materiálů této řady
        /// </summary>
        public RegionMaterialCollection Materials
        {
            get
            {
                // Lazy re-creation means Materials never returns null, even after the setter
                // stored null.
                if (m_materials==null)
                {
                    m_materials = new RegionMaterialCollection();
                }
                return m_materials;
            }
            set
            {
                m_materials = value;
            }
        }
        #endregion // PROPERTIES



        /// <summary>
        /// Remove material from this line
        /// </summary>
        /// <param name="material">material to remove</param>
        public void RemoveMaterial(RegionMaterial material)
        {
            // Removes the first equal item only, and does nothing if it is absent.
            Materials.Remove(material);
        }
    }


    /// <summary>
    /// Collection of material lines; each line contains a collection of material regions.
    /// </summary>
    public class MaterialLineCollection : System.Collections.Generic.List<MaterialLine>
    {
        /// <summary>
        /// Add material line to this collection and return index of new line.
        /// </summary>
        /// <param name="materialLine">new line of material to add</param>
        /// <returns></returns>
        public int Add(MaterialLine materialLine)
        {
            base.Add(materialLine);

            // After an append the new item is last, so Count - 1 is its index. For example, adding
            // to 2 lines returns 2.
            return Count - 1;
        }
    }
}
