namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    using System.Collections.Generic;
    using global::Priteza.Geom3D;
    using global::Priteza.Geom3D.Objects3d;

    /// <summary>
    /// Class, represents the model scene description. If you are not sure about the use of the class, do not use it.
    /// </summary>
    public class SceneInformation
    {
        /// <summary>
        /// Vismolink version
        /// </summary>
        public string PriteZaVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Linear scale down koeficient. Projects model 1/1000 initially.
        /// </summary>
        public float ScaleDownKoef
        {
            // Divisor used when exporting coordinates; it must match the factor passed to the
            // SceneBoundingBox and SceneViewpoint constructors so that all values share one unit.
            get;
            set;
        }

        /// <summary>
        /// Scene bounding box
        /// </summary>
        public SceneBoundingBox SceneBoundingBox
        {
            get;
            set;
        }

        /// <summary>
        /// Viewpoints information
        /// </summary>
        public List<SceneViewpoint> Viewpoints
        {
            // The lists are not initialized and are null unless assigned.
            get;
            set;
        }

        /// <summary>
        /// Wall informationss
        /// </summary>
        public List<WallInfo> WallInfos
        {
            get;
            set;
        }

        /// <summary>
        /// Roof bevel infos
        /// </summary>
        public List<RoofBevelInfo> RoofBevelInfos
        {
            get;
            set;
        }

        /// <summary>
        /// Ceiling height
        /// </summary>
        public double CeilingHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Ceiling name
        /// </summary>
        public string CeilingName
        {
            get;
            set;
        }

        /// <summary>
        /// RoomCentroid
        /// </summary>
        public Point3D RoomCentroid
        {
            get;
            set;
        }

        /// <summary>
        /// Ceiling connected objects
        /// </summary>
        public List<string> CeilingConnectedObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Light infos
        /// </summary>
        public List<LightInfo> LightInfos
        {
            get;
            set;
        }

        /// <summary>
        /// Sun info
        /// </summary>
        public SunInfo SunInfo
        {
            get;
            set;
        }
    }
}
