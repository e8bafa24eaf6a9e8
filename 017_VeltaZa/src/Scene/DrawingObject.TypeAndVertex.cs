/*
 * Declares the DrawingObjectType categories and an internal Vertex struct. Its fields sit in
 * memory in declared order: position, normal, texture coordinate.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using GalmeRel;
using Device = SlimDX.Direct3D9.Device;

namespace VeltaZa.Scene
{
    public enum DrawingObjectType
    {
        Common, Gui, Dynamic, RoomObject, ConstructionFace
    }

    internal struct Vertex
    {
        public Float3 Position;
        public Float3 Normal;
        public Float2 TexCoord;
    }
}
