/*
 * Keeps one process-wide map from type ID to description, created on first use of Instance.
 */
using System.Collections.Generic;
using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    [NotObfuscate]
    sealed class TypesManager
    {
        private static TypesManager    m_instance = null;
        private readonly Dictionary<uint, string> m_types = new Dictionary<uint, string>();

        public static TypesManager Instance
        {
            get
            {
                return m_instance ?? (m_instance = new TypesManager());                
            }
        }

        /// <summary>
        ///  Types registered in this manager
        /// </summary>
        public Dictionary<uint, string> Types
        {
            get { return m_types; }
        }
        

        public void AddType(uint typeID, string description)
        {
            // The first description for an ID wins. AddType(5, "A") followed by AddType(5, "B")
            // leaves "A". Because Types returns the dictionary itself, callers can also change it
            // directly.
            if (!Types.ContainsKey(typeID))
                Types.Add(typeID, description);

        }
        
    }
}
