namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    using global::Priteza.Geom3D;

    /// <summary>
    /// Clas, represents information about a wall. If you are not sure about the use of the class, do not use it.
    /// </summary>
    public class WallInfo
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
        /// FrontFaceName
        /// </summary>
        public string FrontFaceName
        {
            get;
            set;
        }

        /// <summary>
        /// Wall connected objects
        /// </summary>
        public string[] WallConnectedObjects
        {
            // Null until assigned; consumers must check for null.
            get;
            set;
        }

        /// <summary>
        /// Normal
        /// </summary>
        public Vector3D Normal
        {
            get;
            set;
        }
    }
}
