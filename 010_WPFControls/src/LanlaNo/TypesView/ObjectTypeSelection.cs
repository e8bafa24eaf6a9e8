using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Class for holding object type id and name. Used when selecting the object type.
    /// </summary>
    [NotObfuscate]
    sealed class ObjectTypeSelection
    {
        /// <summary>
        /// One entry per sub type, with the ID taken from the sub type and the main type's
        /// description repeated on each.
        /// </summary>
        public ObjectTypeSelection(uint id, string mainTypeName, string subTypeName)
        {
            ID = id;
            MainTypeName = mainTypeName;
            SubTypeName = subTypeName;
        }

        public uint ID { get; private set; }
        public string MainTypeName { get; private set; }
        public string SubTypeName { get; private set; }

    }

}
