/*
 * Builds the 2D footprint of a whole mural, seen in a plane. The constructor copies the plane,
 * moves the copy into global coordinates and projects every mural face onto it, plus the top and
 * bottom faces when they exist. The raw projection is kept as ShapeOnFace. A normalized copy
 * becomes the object's shape, and the projection's lower-left corner becomes Location.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Auxiliary;

public class MuralOnFaceEx : Transformed2DObject
{
    private readonly Mural mural;

    private readonly GeneralPath shapeOnFace;

    public Mural Mural => mural;

    public GeneralPath ShapeOnFace => shapeOnFace;

    public MuralOnFaceEx(Mural mural, Plane plane, Matrix4D globalPlaneTransformation, ConstructionFace face)
        : base(new Area())
    {
        this.mural = mural;
        // The plane is cloned before it is transformed, so the caller's plane is left unchanged.
        plane = plane.Clone();
        plane.Transform(globalPlaneTransformation);
        GeneralPath generalPath = BuildProjection(this.mural, plane);
        // Normalize is called later and changes generalPath, so this clone keeps the projection in
        // plane coordinates.
        shapeOnFace = generalPath.Clone();
        // Bounds are read before normalization and give the offset that Location restores.
        Rectangle2D bounds = generalPath.GetBounds();
        generalPath.Normalize();
        base.Shape.Set(generalPath);
        Location = new Point2D(bounds.MinX, bounds.MinY);
        // A null face is allowed and skips the side-connector setup.
        if (face != null)
        {
            SideFaceConnector sideFaceConnector = mural.Connector as SideFaceConnector;
            SetUserLocationTypeForSideConnector(sideFaceConnector, face, mural);
        }
    }

    public MuralOnFaceEx(Mural mural, ConstructionFace face)
        : this(mural, face.Surface.GetPlaneAt(face.StartPoint), face.Surface.Construction.GlobalMatrix, face)
    {
    }

    public static GeneralPath BuildProjection(Mural mural, Plane plane)
    {
        GeneralPath generalPath = new GeneralPath();
        foreach (ConstructionFace face in mural.Faces)
        {
            // Each side face contributes its computed face area, projected from that face's own
            // surface.
            generalPath.Append(plane.Project2(face.CalculateFaceArea(false), face.Surface), false);
        }
        if (mural.TopFace != null)
        {
            // Top and bottom faces are optional and contribute their main region area rather than
            // a computed face area.
            generalPath.Append(plane.Project2(mural.TopFace.Surface.MainRegion.Area, mural.TopFace.Surface), false);
        }
        if (mural.BottomFace != null)
        {
            generalPath.Append(plane.Project2(mural.BottomFace.Surface.MainRegion.Area, mural.BottomFace.Surface), false);
        }
        return generalPath;
    }

    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
        return new MuralOnFaceEx(this, mapDict);
    }

    protected MuralOnFaceEx(MuralOnFaceEx source, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(source, mapDict)
    {
        mural = CopyIfNotNull(source.mural, mapDict);
        shapeOnFace = CopyIfNotNull(source.shapeOnFace, mapDict);
    }
}
