namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Parametr materiálu
    /// </summary>
    public partial class MaterialParameterDescriptor
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="defaultValue">Výchozí hodnota</param>
        /// <param name="name">Jméno</param>
        /// <param name="type">Datový typ</param>
        /// <param name="displayName">
        /// Jméno, které se zobrazuje v systému a které je uživatelsky přívětivé.
        /// </param>
        /// <param name="description">Popis parametru.</param>
        /// <param name="editingAllowed">Povolena editace?</param>
        /// <param name="isSpecial">Speciální hodnota?</param>
        public MaterialParameterDescriptor(
            MaterialParameterValue defaultValue,
            string name, 
            string type, 
            string displayName, 
            string description, 
            bool editingAllowed, 
            bool isSpecial)
        {
            DefaultValue = defaultValue;
            DisplayName = displayName;
            Description = description;
            Name = name;
            Type = type;
            EditingAllowed = editingAllowed;
            IsSpecial = isSpecial;
        }

        /// <summary>
        /// Jméno, které se zobrazuje v systému a které je uživatelsky přívětivé.
        /// </summary>
        public string DisplayName { get; private set; }
        
        /// <summary>
        /// Datový typ
        /// </summary>
        public string Type { get; private set; }
        
        /// <summary>
        /// Popis parametru.
        /// </summary>
        public string Description { get; private set; }
        
        /// <summary>
        /// Editace povolena
        /// </summary>
        public bool EditingAllowed { get; }

        /// <summary>
        /// Speciální hodnota? Bude zvýrazněna.
        /// </summary>
        public bool IsSpecial { get; }

        /// <summary>
        /// True only for placeholders made for unknown names; RemoveInvalid drops their parameters
        /// from parameter lists. Texture parameters (DiffuseMap, BumpMap...) are valid.
        /// </summary>
        internal bool IsInvalid
        {
            get { return this.IsMarkedInvalid; }
        }

        /// <summary>
        /// Set from outside to flag a descriptor as invalid, independent of its default value.
        /// </summary>
        internal bool IsMarkedInvalid { get; set; }
    }
}
