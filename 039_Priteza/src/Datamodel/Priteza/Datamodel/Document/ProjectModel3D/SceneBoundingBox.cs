namespace Priteza.Datamodel.Priteza.Datamodel.Document.ProjectModel3D
{
    using global::Priteza.Geom3D;
    using global::Priteza.Geom3D.Objects3d;

    /// <summary>
    /// Class, represents a scene bounding box. If you are not sure about the use of the class, do not use it.
    /// </summary>
    public class SceneBoundingBox
    {
        /// <summary>
        /// Min x
        /// </summary>
        public double MinX
        {
            get;
            set;
        }

        /// <summary>
        /// Max x
        /// </summary>
        public double MaxX
        {
            get;
            set;
        }

        /// <summary>
        /// Min y
        /// </summary>
        public double MinY
        {
            get;
            set;
        }

        /// <summary>
        /// Max y
        /// </summary>
        public double MaxY
        {
            get;
            set;
        }

        /// <summary>
        /// Min z
        /// </summary>
        public double MinZ
        {
            get;
            set;
        }

        /// <summary>
        /// Max z
        /// </summary>
        public double MaxZ
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="boundingBox">Bounding box to copy from</param>
        /// <param name="scaleDownKoef">Koeficient to scale down values</param>
        public SceneBoundingBox(BoundingBox boundingBox, float scaleDownKoef = 1f)
        {
            // Each coordinate is divided by the factor; for example MaxX 4500 with a factor of
            // 1000 gives 4.5. A factor of 0 gives infinities or NaN instead of throwing, because
            // this is floating-point division.
            this.MinX = boundingBox.MinX / scaleDownKoef;
            this.MaxX = boundingBox.MaxX / scaleDownKoef;
            this.MinY = boundingBox.MinY / scaleDownKoef;
            this.MaxY = boundingBox.MaxY / scaleDownKoef;
            this.MinZ = boundingBox.MinZ / scaleDownKoef;
            this.MaxZ = boundingBox.MaxZ / scaleDownKoef;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SceneBoundingBox()
        {
        }
    }
}
