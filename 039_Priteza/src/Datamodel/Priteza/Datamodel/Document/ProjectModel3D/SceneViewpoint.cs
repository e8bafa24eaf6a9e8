namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    using global::Priteza.Datamodel.Viewpoints;
    using global::Priteza.Geom3D.Objects3d;
    using global::Priteza.Geom3D;
    using System.Collections.Generic;

    /// <summary>
    /// Class, represents scene viewpoint. If you are not sure about the use of the class, do not use it.
    /// </summary>
    public class SceneViewpoint
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SceneViewpoint()
        {
        }

        /// <summary>
        /// Constructor to be used on viewpoint composition
        /// </summary>
        /// <param name="viewpoint">Viewpoint to read from</param>
        /// <param name="scaleDownKoef">Koeficient to scale down values</param>
        /// <param name="hiddenObjNames">Hidden object names</param>
        public SceneViewpoint(Viewpoint viewpoint, float scaleDownKoef, List<string> hiddenObjNames)
        {
            this.Name = viewpoint.InnerName;
            this.Description = viewpoint.Description;
            // Positions are divided by the same factor as the bounding box; for example 2000 with
            // a factor of 1000 gives 2.0. The offset and the angle of view are copied unscaled.
            this.X = viewpoint.Location.X / scaleDownKoef;
            this.Y = viewpoint.Location.Y / scaleDownKoef;
            this.Z = viewpoint.Location.Z / scaleDownKoef;
            if (viewpoint is global::Priteza.Datamodel.Viewpoints.AutoViewpoint)
            {
                // Only automatic viewpoints record their runtime type name; for all others this
                // stays null. Renaming such a class changes the exported value.
                this.AutoViewpointType = viewpoint.GetType().Name;
            }

            this.CameraOffsetY = viewpoint.Offset;
            this.Direction = this.GetForwardVector(viewpoint);
            this.AngleOfView = viewpoint.AngleOfView;
            // The list reference is stored directly, so later changes made by the caller show
            // through.
            this.HiddenObjNames = hiddenObjNames;
            this.IsFavorite = viewpoint.Favorite;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// X
        /// </summary>
        public double X
        {
            get;
            set;
        }

        /// <summary>
        /// Y
        /// </summary>
        public double Y
        {
            get;
            set;
        }

        /// <summary>
        /// Z
        /// </summary>
        public double Z
        {
            get;
            set;
        }

        /// <summary>
        /// IsFavorite
        /// </summary>
        public bool IsFavorite
        {
            get;
            set;
        }

        /// <summary>
        /// Is visible
        /// </summary>
        public bool IsVisible
        {
            // Defaults to true; the viewpoint constructor never changes it.
            get;
            set;
        } = true;

        /// <summary>
        /// Camera offset y.
        /// </summary>
        public double CameraOffsetY
        {
            get;
            set;
        }

        /// <summary>
        /// Auto viewpoint type
        /// </summary>
        public string AutoViewpointType
        {
            get;
            set;
        }

        /// <summary>
        /// Direction
        /// </summary>
        public Vector3D Direction
        {
            get;
            set;
        }

        /// <summary>
        /// Angle of view
        /// </summary>
        public double AngleOfView
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden object names
        /// </summary>
        public List<string> HiddenObjNames
        {
            get;
            set;
        }
        
        private Vector3D GetForwardVector(Viewpoint viewpoint)
        {
            Vector3D forward, up;
            // Only the forward vector is exported; the up vector computed from tilt and pan is
            // discarded.
            global::Priteza.Geom3D.Camera.CalculateUpForward(viewpoint.Tilt, viewpoint.Pan, out up, out forward);
            return forward;
        }
    }
}
