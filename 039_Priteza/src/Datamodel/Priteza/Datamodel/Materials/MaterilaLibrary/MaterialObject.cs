namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    using global::Priteza.Datamodel.Materials;

    /// ****************************************************************************
    /// <summary>
    /// material library object
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    public class MaterialObject : IMaterialLibraryListItem
    {
        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">object id</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialObject(uint id)
        {
            // ObjectID can only be changed again through SetObjectID, because its setter is
            // private.
            ObjectID = id;
            // Price starts at zero, so an object with no price reads as costing nothing rather
            // than as unknown.
            Price = 0.0;
        }

        #endregion Constructors

        /// ****************************************************************************
        /// <summary>
        /// Library object typs
        /// </summary>
        /// <remarks></remarks>
        /// ****************************************************************************
        public enum AssignModes
        {
            /// <summary>Resets the brand series to default comming from material library, default</summary>
            ResetAllParameters = 0,
            /// <summary>Resets all parameters except the maps: resistivity, gloss, reflectivity, beam pattern, emission, transparency etc.</summary>
            ResetAllExceptMaps = 10,
            /// <summary>No reset occurs: allows on-line updates to all material parameters as in viewer mode, new items will be constructed material copy of brand, but then with altered parameters.</summary>
            NoReset = 20,
            /// <summary>Tile or triplanar texture mapping, given to "TILE" materials of files older than 1.2</summary>
            TileOrTriplanarMapping = 30,
            /// <summary>Colour only: previews show the colour on a neutral diffuse.</summary>
            Color = 40,
        }

        /// ****************************************************************************
        /// <summary>
        /// Library object typs
        /// </summary>
        /// <remarks></remarks>
        /// ****************************************************************************
        public enum PreviewGeometryTypes
        {
            /// <summary>The plane</summary>
            Plane = 10,
            /// <summary>The sphere</summary>
            Sphere = 20,
            /// <summary>The box</summary>
            Box = 30,
            /// <summary>The cylinder</summary>
            Cylinder = 40,
            /// <summary>priteza box</summary>
            PriteZaBox = 50,
            // The previews the material browser (MiroTo) names: the texture itself as the avatar, a
            // glass material, a material of a set, and the plane under its other name.
            Background = 60,
            Glass = 70,
            MaterialSet = 80,
            Flat = Plane
        }

        #region Properties

        /// ****************************************************************************
        /// <summary>
        /// component id in database
        /// </summary>
        /// <value>The object ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public uint ObjectID { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// Gets the native global unique ID (GUID).
        /// </summary>
        /// <value>The global unique ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string GlobalUniqueID { get; private set; }

        /// ****************************************************************************
        /// <summary>
        /// materialtype id
        /// </summary>
        /// <value>The material type ID.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public uint MaterialTypeID { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// component name
        /// </summary>
        /// <value>The name.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string Name { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// order number
        /// </summary>
        /// <value>The order number.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string OrderNumber { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// component description
        /// </summary>
        /// <value>The description.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string Description { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// texture width
        /// </summary>
        /// <value>The width of the texture.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public double TextureWidth { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// texture height
        /// </summary>
        /// <value>The height of the texture.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public double TextureHeight { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// texture is procedural
        /// </summary>
        /// <value><c>true</c> if [procedural texture]; otherwise, <c>false</c>.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public bool ProceduralTexture { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// material
        /// </summary>
        /// <value>The material.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public global::Priteza.Datamodel.Materials.Material Material { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// brand
        /// </summary>
        /// <value>The brand.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialBrand Brand { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// series
        /// </summary>
        /// <value>The series.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialSeries Series { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// price
        /// </summary>
        /// <value>The price.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public double Price { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// path to thumbnail image in filesystem
        /// </summary>
        /// <value>The name of the thumbnail file.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public string ThumbnailFileName { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// 3D preview geometry type
        /// </summary>
        /// <value>The type of the preview geometry.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public PreviewGeometryTypes PreviewGeometryType { get; set; }

        /// ****************************************************************************
        /// <summary>
        /// assign mode
        /// </summary>
        /// <value>The assign mode.</value>
        /// <remarks></remarks>
        /// ****************************************************************************
        public AssignModes AssignMode { get; set; }

        #endregion Properties

        #region Methods

        /// ****************************************************************************
        /// <summary>
        /// copies the entity
        /// </summary>
        /// <returns>MaterialLibraryComponent.</returns>
        /// <remarks></remarks>
        /// ****************************************************************************
        public MaterialObject Copy()
        {
            // MemberwiseClone copies every field, so the copy shares Brand and Series with the
            // source.
            var copy = (MaterialObject)MemberwiseClone();
            // Only Material gets its own copy, so changing the copy's material parameters leaves
            // the source untouched.
            copy.Material = Material.Copy();
            return copy;
        }
        /// <summary>
        /// This is the only way to change ObjectID after construction, for example once the object
        /// has been stored and given a new database ID.
        /// </summary>
        public void SetObjectID(uint id)
        {
            ObjectID = id;
        }
        /// <summary>
        /// GlobalUniqueID has no constructor parameter, so it stays null until this method is
        /// called.
        /// </summary>
        public void SetGlobalUniqueID(string id)
        {
            GlobalUniqueID = id;
        }
        #endregion Methods
    }
}
