using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Util
{
    /// <summary>
    /// Defines the <see cref="SchematicOrientation" />
    /// </summary>
    public enum SchematicOrientation
    {
        /// <summary>
        /// Defines the Floor
        /// </summary>
        Floor,

        /// <summary>
        /// Defines the Wall
        /// </summary>
        Wall,

        /// <summary>
        /// A cut through the aperture
        /// </summary>
        Section = Floor
    }
}
