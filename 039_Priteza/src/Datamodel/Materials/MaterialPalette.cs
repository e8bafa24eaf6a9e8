namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Represent a material palette, which contain one or more lines.
    /// </summary>
    public class MaterialPalette
    {
        /// <summary>
        /// Collection of material lines
        /// </summary>
        private MaterialLineCollection m_materialLines = new MaterialLineCollection();

        /// <summary>
        /// Name of this palette
        /// </summary>
        private string m_name = string.Empty;

        /// <summary>
        /// Manufacturer of this palette
        /// </summary>
        private string m_manufacturer = string.Empty;

        /// <summary>
        /// Description of this palette
        /// </summary>
        private string m_description = string.Empty;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MaterialPalette()
        { }


        /// <summary>
        /// Constructor with material lines inicialization
        /// </summary>
        /// <param name="lines">material lines</param>
        public MaterialPalette(MaterialLineCollection lines)
        {
            // Keeps the given collection by reference. Null is allowed because the getter
            // re-creates an empty one.
            this.MaterialLines = lines;
        }

        #region PROPERTIES
        /// <summary>
        /// Name of palette
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Manufacturer of palette
        /// </summary>
        public string Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        /// <summary>
        /// Description of palette
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        
        /// <summary>
        /// Collection of material lines
        /// </summary>
        public MaterialLineCollection MaterialLines
        {
            get
            {
                // The getter never returns null, so AddLine and RemoveLine are safe to call after
                // the setter stored null.
                if (m_materialLines == null)
                {
                    m_materialLines = new MaterialLineCollection();
                }

                return m_materialLines;
            }
            set { m_materialLines = value; }
        }
        #endregion // PROPERTIES
        
        
        #region CONTROLING METHODS
        /// <summary>
        /// Add material lines into this palette
        /// </summary>
        /// <param name="line">material line to add</param>
        /// <returns>index of new line</returns>
        public int AddLine(MaterialLine line)
        {
            // The returned index stays valid only until a line before it is removed.
            return this.MaterialLines.Add(line);
        }


        /// <summary>
        /// Remove material lines in palette
        /// </summary>
        /// <param name="line">material line to remove</param>
        public void RemoveLine(MaterialLine line)
        {
            // Removes the first equal line only; a missing line is ignored.
            this.MaterialLines.Remove(line);
        }
        #endregion // CONTROLING METHODS
    }
}
