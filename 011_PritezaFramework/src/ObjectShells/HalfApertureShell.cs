/*
 * Adapts a HalfAperture to the change framework with update priority 4. It does no update work,
 * reports no similar objects or depend edges, and takes its document from the owning aperture. A
 * change reaches the rooms of its top and bottom faces. Its name is the owning aperture's name via
 * ApertureShell, or a fixed placeholder when there is no aperture.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;

using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells;

public class HalfApertureShell : ObjectShell
{
    private HalfAperture _halfAperture;

    public HalfAperture HalfAperture => _halfAperture;

    public override Priteza.Datamodel.Document.Document? Document => HalfAperture.Aperture.Document;

    public HalfApertureShell(HalfAperture? halfAperture)
    {
        if (halfAperture == null)
        {
            throw new ArgumentNullException("halfAperture");
        }
        _halfAperture = halfAperture;
    }

    public override void Update(ChangeAspect aspect)
    {
    }

    internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
    {
        return null;
    }

    internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
    {
        RoomCollection roomCollection = new RoomCollection();
        // Each face adds its room only when both the face and its room are set, giving zero, one
        // or two entries. There is no check for a room shared by both faces.
        if (HalfAperture.BottomFace != null && HalfAperture.BottomFace.Room != null)
        {
            roomCollection.Add(HalfAperture.BottomFace.Room);
        }
        if (HalfAperture.TopFace != null && HalfAperture.TopFace.Room != null)
        {
            roomCollection.Add(HalfAperture.TopFace.Room);
        }
        return roomCollection;
    }

    public override int GetUpdatePriority()
    {
        return 4;
    }

    public override string GetName()
    {
        if (HalfAperture.Aperture == null)
        {
            return "_HalfAperture";
        }
        return new ApertureShell(HalfAperture.Aperture).GetName();
    }

    public override EdgeCollection GetDependEdges(ChangeAspect aspect)
    {
        return new EdgeCollection();
    }
}
