using System;
using System.Xml.Serialization;

namespace Priteza.Framework.Materials.MaterialsInfo
{
    /// <summary>
    /// Members are written by name when serialized, so renaming one breaks stored data. None is
    /// first, so it is the default (0) value.
    /// </summary>
    [Serializable]
    public enum MaterialOwner
    {
        /// <summary>
        /// Is used, when material cannot be assigned to any owning item. For example Picked point is not on any item.
        /// </summary>
        None,
       
        /// <summary>
        /// Ceiling of room
        /// </summary>
        Ceiling,

        /// <summary>
        /// Floor of the room
        /// </summary>
        Floor,

        /// <summary>
        /// Rooms walls, mural caps etc...
        /// </summary>
        Wall,

        /// <summary>
        /// Any object placed in a room, as opposed to the room's own surfaces or its apertures.
        /// </summary>
        RoomObject,

        /// <summary>
        /// Aperture with its glass, side element, part of frame etc...
        /// </summary>
        Aperture,

        /// <summary>
        /// Countertop.
        /// </summary>
        Countertop,

        /// <summary>
        /// Stairs.
        /// </summary>
        Stairs,

        // The names the materials explorer uses.
        NONE = None,
        CEILING = Ceiling,
        FLOOR = Floor,
        WALL = Wall,
        ROOM_OBJECTS = RoomObject,
        APERTURES = Aperture,
        STAIRS = Stairs,
    }
}
