/*
 * Places a mural's outline as a 2D object on a construction face. CreateMuralOnFace finds the
 * first connection surface of the face that the mural contains, projects that surface's full
 * region area onto the face's surface, and hands the result to the constructor. The constructor
 * stores the shape normalized and keeps its original lower-left corner in Location. The face-type
 * queries first resolve the current face, or the visible face, and then check the mural kind
 * against side face types.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Auxiliary;

public class MuralOnFace : Transformed2DObject
{
    private Mural mural;

    private Surface surface;

    public Mural Mural => mural;

    public Surface Surface => surface;

    /// <summary>
    /// There is no single rotation for a mural on a face, so the angle is reported as NaN.
    /// </summary>
    public override double Angle => double.NaN;

    public MuralOnFace(Mural mural, Surface surface, Area shape, ConstructionFace face)
        : base(NormalizeShape(shape))
    {
        this.mural = mural;
        this.surface = surface;
        // Bounds come from the shape before normalization, so Location restores the projected
        // position that NormalizeShape removes from the stored shape.
        Rectangle2D bounds = shape.GetBounds();
        Location = new Point2D(bounds.MinX, bounds.MinY);
        base.OrtXLength = face.Length;
        // The `as` cast yields null when the connector is not a SideFaceConnector, and that null
        // is still passed on.
        SideFaceConnector sideFaceConnector = mural.Connector as SideFaceConnector;
        SetUserLocationTypeForSideConnector(sideFaceConnector, face, mural);
    }

    public static MuralOnFace CreateMuralOnFace(Mural mural, ConstructionFace face)
    {
        foreach (Surface allConnectionSurface in face.GetAllConnectionSurfaces())
        {
            // Only the first contained surface is used, and later matches are ignored.
            if (mural.ContainsSurface(allConnectionSurface))
            {
                Area shape = face.Surface.Project(allConnectionSurface.MainRegion.FullArea, allConnectionSurface, true);
                return new MuralOnFace(mural, allConnectionSurface, shape, face);
            }
        }
        // Null means that none of the face's connection surfaces belong to the mural.
        return null;
    }

    public bool IsVerticalMural(ConstructionFace face)
    {
        ConstructionFaceType connectableType = GetConnectableType(face);
        // Both conditions must hold: a VerticalMural connected on a Side face or a ConnectionSide
        // face.
        if (Mural is VerticalMural && (connectableType == ConstructionFaceType.Side || connectableType == ConstructionFaceType.ConnectionSide))
        {
            return true;
        }
        return false;
    }

    public bool IsVerticalMural()
    {
        ConstructionFace currentVisibleFace = Get.CurrentVisibleFace;
        if (currentVisibleFace == null)
        {
            // With no visible face, the mural is not treated as vertical.
            return false;
        }
        return IsVerticalMural(currentVisibleFace);
    }

    public ConstructionFaceType GetConnectableType(ConstructionFace face)
    {
        // For a non-master region, the comparison uses the surface of its master region.
        Surface surface;
        if (Surface.MainRegion.IsMaster)
        {
            surface = Surface;
        }
        else
        {
            surface = Surface.MainRegion.MasterRegion.Surface;
        }
        foreach (Region connection in face.Surface.MainRegion.Connections)
        {
            if (connection is ConnectionRegion connectionRegion && surface == connectionRegion.Opposite.Surface)
            {
                return Mural.GetFaceType(Surface);
            }
        }
        // Whether or not a connection matches, the result comes from the mural's face type for
        // Surface.
        return Mural.GetFaceType(Surface);
    }

    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
        return new MuralOnFace(this, mapDict);
    }

    protected MuralOnFace(MuralOnFace source, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(source, mapDict)
    {
        // Cloning goes through mapDict, so references that are shared within one deep copy stay
        // shared.
        surface = CopyIfNotNull(source.surface, mapDict);
        mural = CopyIfNotNull(source.mural, mapDict);
    }
}
