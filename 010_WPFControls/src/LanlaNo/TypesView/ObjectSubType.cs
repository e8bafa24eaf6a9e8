using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Object Sub types
    /// </summary>
    [NotObfuscate]
    sealed class ObjectSubType
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Sub type name</param>
        /// <param name="id">Sub type ID</param>
        public ObjectSubType(string name, uint id)
        {
            // Both values are fixed after construction; name and ID are not checked.
            Name = name;
            ID = id;
        }

        public string Name { get; private set; }
        public uint ID { get; private set; }
    }
}
