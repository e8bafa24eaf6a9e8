using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Materiálová skupina. Obsahuje množinu materiálů (může být prázdná).
    /// </summary>
    [Serializable]
    public class MaterialGroup : ISerializable
    {
        #region PRIVATE FIELDS

        private string m_name;

        /// <summary>
        /// Starts empty so Textures is never null for groups built in code. Deserialization
        /// replaces it with the stored collection.
        /// </summary>
        private MaterialCollection
            m_materials = new MaterialCollection();

        #endregion // PRIVATE FIELDS

        /// <summary>
        /// Implicitní konstruktor.
        /// </summary>
        public MaterialGroup() { }

        /// <summary>
        /// Konstruktor s definicí jména skupiny.
        /// </summary>
        /// <param name="m_name">Název skupiny</param>
        public MaterialGroup(string m_name)
        {
            // The parameter name shadows the field prefix but sets the property, not the field.
            Name = m_name;
        }

        #region PUBLIC PROPERTIES
        
        /// <summary>
        /// Název této materiálové skupiny
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        
        /// <summary>
        /// Kolekce materiálů
        /// </summary>
        public MaterialCollection Textures     
        {
            get { return m_materials; }
        }

        #endregion // PUBLIC PROPERTIES
        
        #region PUBLIC METHODS

        /// <summary>
        /// Vrací název materiálové skupiny.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null when no name was set.
            return Name;
        }

        #endregion // PUBLIC METHODS

        #region SERIALIZATION METHODS

        /// <summary>
        /// Konstruktor pro deserializaci.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MaterialGroup(SerializationInfo info, StreamingContext context)
        {
            // The keys must match the ones written by GetObjectData, or older stored data stops
            // loading.
            this.m_name = info.GetString("m_name");
            this.m_materials = 
                (MaterialCollection)info.GetValue(
                "m_materials", typeof(MaterialCollection));
        }

        /// <summary>
        /// Metoda pro serializaci.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_name", m_name);
            info.AddValue("m_materials", m_materials);
        }

        #endregion // SERIALIZATION METHODS
    }
}
