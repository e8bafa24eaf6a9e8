/*
 * Contract for elements that hold apertures: bounding box, aperture list, faces, the front and
 * back aperture faces, level, ground plane, aperture thickness, reversal, and whether a vertical
 * aperture is allowed, overall or per opening type.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
  public interface IAperturable
  {
    BoundingBox GetBoundingBox();
    ApertureCollection Apertures { get; }
    int GetOppositeFace (int faceIndex);
    AbstractConnector Connector { get; }
    FaceCollection AllFaces { get; }
    void GetApertureFaces (out ConstructionFace frontFace, out ConstructionFace backFace);
    Level Level { get; }
    Plane GroundPlane { get; }
    double GetApertureThickness (Aperture aperture);
    bool Reversed { get; }
    bool EnabledVerticalAperture { get; }
    bool IsEnabledVerticalAperture (OpeningType openingType);
  }
}
