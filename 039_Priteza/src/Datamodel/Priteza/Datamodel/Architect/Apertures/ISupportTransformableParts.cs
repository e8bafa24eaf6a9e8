using System.Collections.Generic;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Defines the <see cref="ISupportTransformableParts" />
    /// </summary>
    public interface ISupportTransformableParts
    {
        /// <summary>
        /// Gets the TransformableParts
        /// </summary>
        global::Priteza.Datamodel.Architect.Apertures.TransformableGeometryList TransformableParts { get; }

        /// <summary>
        /// Gets the RemovedTransformableParts
        /// </summary>
        List<TransformableGeometry> RemovedTransformableParts { get; }

        /// <summary>
        /// The GetTransformableSchematicGeometryOnFloor
        /// </summary>
        /// <returns>The <see cref="List{ApertureSchematicPresentation}"/></returns>
        List<global::Priteza.Datamodel.Architect.Apertures.ApertureSchematicPresentation> GetTransformableSchematicGeometryOnFloor();

        /// <summary>
        /// The UpdateTransformableParts
        /// </summary>
        void UpdateTransformableParts();
    }
}
