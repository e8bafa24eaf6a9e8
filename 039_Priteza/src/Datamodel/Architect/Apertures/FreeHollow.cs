using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom2D;


namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Contains information about the free hollow.
    /// </summary>
    [Serializable]
    public class FreeHollow : Hollow
    {
        /// <summary>
        /// Constructor.
        /// </summary> 
        public FreeHollow(List<Shape> shapes, double depth, SurfaceOrientationType orientationType = SurfaceOrientationType.Vertical)
          : base(shapes, depth, orientationType)
        {
        }

        /// <summary>
        /// Returns type of the aperture.
        /// </summary>
        public override ApertureTypes Type
        {
            get
            {
                // Fixed per subclass; the shapes, depth and orientation passed to the constructors
                // are handled by the base class.
                return ApertureTypes.FreeHollow;
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="freeHollow">Object to copy</param>
        public FreeHollow(FreeHollow freeHollow)
            : base(freeHollow)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected FreeHollow(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #region Clonable and deep clonable

        /// <summary>
        /// Helper of the deep clone function.
        /// </summary>
        /// <param name="mapDict">The dictionary of all already cloned cloneables.</param>
        /// <returns>Cloned object.</returns>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Shares the source map so objects referenced more than once are cloned once, keeping
            // shared references shared in the copy.
            return new FreeHollow(this, mapDict);
        }

        /// <summary>
        /// Copy constructor of the class.
        /// </summary>
        /// <param name="s">Source object copy.</param>
        /// <param name="mapDict"></param>
        private FreeHollow(FreeHollow s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
          : base(s, mapDict)
        {
        }
        #endregion
    }
}
