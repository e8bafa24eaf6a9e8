/*
 * Extends IResource with a read-only DrawingOrderType value that implementers report.
 */
using VeltaZa.Core.Components;

namespace VeltaZa.Rendering
{
    public interface IDrawingOrderableResource : IResource
    {
        DrawingOrderType DrawingOrderType { get; }
    }
}
