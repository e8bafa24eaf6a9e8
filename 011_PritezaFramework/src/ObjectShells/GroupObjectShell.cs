/*
 * Adapts a GroupObject to the change framework. Update ignores selection, disconnects surfaces on
 * removal, and for other aspects invalidates the location before updating. A change spreads to
 * every child with the same aspect, and to the group's room only when the group has murals.
 * DisconnectEdges gathers the edges that its murals and their apertures report for removal, and
 * passes them to ConstructionShell, which disconnects them and returns restore data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.ExternalManagment.SerializingManager;

using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells;

public class GroupObjectShell : ObjectShell
{
    private readonly GroupObject _groupObject;

    public GroupObject GroupObject => _groupObject;

    public override Priteza.Datamodel.Document.Document? Document => GroupObject.Document;

    public GroupObjectShell(GroupObject? groupObject)
    {
        if (groupObject == null)
        {
            throw new ArgumentNullException(nameof(groupObject));
        }

        _groupObject = groupObject;
    }

    public override void Update(ChangeAspect aspect)
    {
        if (aspect != ChangeAspect.Select)
        {
            if (aspect == ChangeAspect.Remove)
            {
                GroupObject.DisconectSurfaces();
            }
            else
            {
                GroupObject.InvalidateLocation();
                GroupObject.Update();
            }
        }
    }

    internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
    {
        // Every child is queued with the same aspect the group received.
        ChangedObjectList changeBatch = new ChangedObjectList();
        foreach (RoomElement child in GroupObject.Children)
        {
            changeBatch.Add(child, a);
        }
        return changeBatch;
    }

    internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
    {
        RoomCollection roomCollection = new RoomCollection();
        // A group without murals affects no room, and an unset room is skipped, so the result may
        // be empty but is not null.
        if (!Enumerable.Any(GroupObject.Murals))
        {
            return roomCollection;
        }
        if (GroupObject.Room != null)
        {
            roomCollection.Add(GroupObject.Room);
        }
        return roomCollection;
    }

    public override int GetUpdatePriority()
    {
        return 3;
    }

    public override string GetName()
    {
        // Names are chosen in order: the group's own name, then its details' name, then a default
        // label for shower drain groups or other groups. The last two get the group ID appended,
        // so ID 17 adds " 17".
        if (!string.IsNullOrEmpty(GroupObject.Name))
        {
            return GroupObject.Name;
        }
        string text;
        if (GroupObject.Details != null && !string.IsNullOrEmpty(((ObjectDetails)GroupObject.Details).Name))
        {
            text = ((ObjectDetails)GroupObject.Details).Name;
        }
        else
        {
            text = ((!(GroupObject is ShowerDrainGroup)) ? FrameworkStrings.GROUP_OBJECT : FrameworkStrings.SHOWER);
        }
        return text + " " + GroupObject.ID;
    }

    public override EdgeCollection GetDependEdges(ChangeAspect aspect)
    {
        return new EdgeCollection();
    }

    private EdgeCollection GetMuralEdges()
    {
        EdgeCollection edgeCollection = new EdgeCollection();
        foreach (Mural mural in GroupObject.Murals)
        {
            // Edges are requested as if each mural and aperture were removed. An edge returned
            // more than once is kept only once, found by a linear Contains check.
            foreach (Edge dependEdge in new MuralShell(mural).GetDependEdges(ChangeAspect.Remove))
            {
                if (!((List<Edge>)edgeCollection).Contains(dependEdge))
                {
                    edgeCollection.Add(dependEdge);
                }
            }
            foreach (Aperture aperture in mural.Apertures)
            {
                foreach (Edge dependEdge2 in new ApertureShell(aperture).GetDependEdges(ChangeAspect.Remove))
                {
                    if (!((List<Edge>)edgeCollection).Contains(dependEdge2))
                    {
                        edgeCollection.Add(dependEdge2);
                    }
                }
            }
        }
        return edgeCollection;
    }

    /// <summary>
    /// Both out lists are filled by ConstructionShell.DisconnectEdges for the deduplicated mural
    /// and aperture edges.
    /// </summary>
    public void DisconnectEdges(out List<EdgeRestoreData> edgesRestoreData, out List<CornerEdgeRestoreData> cornerEdgesRestoreData)
    {
        ConstructionShell.DisconnectEdges(GetMuralEdges(), out edgesRestoreData, out cornerEdgesRestoreData);
    }

    public static void UpdateShowerGroupSides(Room room)
    {
        // A null room is ignored, and within a room only shower drain groups are processed.
        if (room == null)
        {
            return;
        }
        foreach (GroupObject groupObject in room.GroupObjects)
        {
            ShowerDrainGroup showerDrainGroup = groupObject as ShowerDrainGroup;
            if (showerDrainGroup == null)
            {
                continue;
            }
            // Helper murals are refreshed first, so the Resize invalidations cover the set as it
            // stands after the refresh.
            showerDrainGroup.UpdateHelperMurals();
            foreach (StandardMural item in showerDrainGroup.GetHelperMurals())
            {
                ChangeManager.Invalidate(item, ChangeAspect.Resize);
            }
        }
    }
}
