/*
 * Contract for objects attached through a connector: local and global connector, global matrix,
 * sizes, mounting height and X/Y distances.
 */
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
  public interface IConnectable
  {
    AbstractConnector Connector { get; set; }
    AbstractConnector GlobalConnector { get; }
    Matrix4D GlobalMatrix { get; }
    double Width { get; set; }
    double Height { get; set; }
    double Thickness { get; set; }
    double MountingHeight { get; set; }
    double DistanceX { get; set; }
    double DistanceY { get; set; }
  }
}
