/*
 * Defines a filter that narrows a room's construction faces, optionally taking regions into
 * account. The filter can be switched on or off, ordered by priority, and reset.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public interface IFaceFilter
    {
        bool Enabled { get; set; }
        int Priority { get; }
        bool IsActive { get; }

        void Reset();

        List<ConstructionFace> FilterFaces(Room room, List<ConstructionFace> faces, List<Region> regions = null);

        List<ConstructionFace> SelectFaces(Room room, List<ConstructionFace> faces);
    }
}
