using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Defines the <see cref="ISupportSchematicPresentation" />
    /// </summary>
    public interface ISupportSchematicPresentation
    {
        /// <summary>
        /// The GetSchematicGeometryOnWall
        /// </summary>
        /// <returns>The <see cref="List{ApertureSchematicPresentation}"/></returns>
        List<ApertureSchematicPresentation> GetSchematicGeometryOnWall();

        /// <summary>
        /// The GetSchematicGeometryOnFloor
        /// </summary>
        /// <returns>The <see cref="List{ApertureSchematicPresentation}"/></returns>
        List<ApertureSchematicPresentation> GetSchematicGeometryOnFloor();

        /// <summary>
        /// The UpdateSchematic
        /// </summary>
        void UpdateSchematic();
    }
}
