using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    /// <summary>
    /// This interface is for the walls that use OutLineConstruction(RoofFillings and RoofDormers)
    /// </summary>
    public interface IOutlineConstruction
    {
        /// <summary>
        /// Thickness of the outlined wall.
        /// </summary>
        double Thickness { get; set; }
        /// <summary>
        /// Outline area built relative to the given connectable object.
        /// </summary>
        Area GetOutlineArea(IConnectable originObject);
    }
}
