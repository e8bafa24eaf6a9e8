namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    using global::Priteza.Geom3D;

    /// <summary>
    /// Class, represents a roof bevel info. Roof bevels are artificial objects, added to the scene to be colorable. If you are not sure about the use of the class, do not use it.
    /// </summary>
    public class RoofBevelInfo
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Top face name
        /// </summary>
        public string TopFaceName
        {
            get;
            set;
        }

        /// <summary>
        /// Bottom face name
        /// </summary>
        public string BottomFaceName
        {
            get;
            set;
        }

        /// <summary>
        /// Normal
        /// </summary>
        public Vector3D Normal
        {
            // The normal is stored as given; it is not normalized here.
            get;
            set;
        }
    }
}
