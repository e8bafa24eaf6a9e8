/*
 * Holds a two-corner rubber-band rectangle and tests areas against it. When both coordinates of P1
 * exceed those of P2 the mode is Crossing, otherwise Window.
 */
using System;
using System.Collections;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
namespace Priteza.Framework.UI.Tools;

public class Selection
{
    private Point2D p1 = Point2D.Zero;
    private Point2D p2 = Point2D.Zero;

    public Point2D P1
    {
        get => p1;
        set => p1 = value;
    }

    public Point2D P2
    {
        get => p2;
        set => p2 = value;
    }

    public virtual Rectangle2D Area
    {
        get
        {
            var area = new Rectangle2D();
            area.SetFrameFromDiagonal(P1, P2);
            return area;
        }
    }

    /// <summary>
    /// Empty when both corners coincide; Clear moves P2 onto P1, so the selection is empty but
    /// keeps its anchor.
    /// </summary>
    public bool IsEmpty() => P1 == P2;

    public void Clear() => P2 = P1;

    public virtual SelectionMode Mode
    {
        get
        {
            // Example: P1 (5,5), P2 (1,1) gives Crossing; P1 (5,1), P2 (1,5) gives Window, because
            // only one coordinate is greater.
            if (p1.X > p2.X && p1.Y > p2.Y)
                return SelectionMode.Crossing;
            else
                return SelectionMode.Window;
        }
    }
    
    protected bool ContainsImpl(Area area)
    {
        if (Mode == SelectionMode.Window)
        {
            // Window mode unions the area into a copy of the selection area; if the total grows by
            // less than 0.00001, the area lies inside.
            var mask = new Area(Area);
            double maskArea = mask.CalculateArea();
            mask.Add(area);
            return Math.Abs(mask.CalculateArea() - maskArea) < 0.00001;
        }
        else if (Mode == SelectionMode.Crossing)
        {
            // Crossing mode accepts any intersection with the selection area.
            var surface = new Area(Area);
            return area.IntersectsArea(surface);
        }

        // Reached only when an override of Mode returns a value other than these two.
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns null unless overridden; MultiSelectTool checks for null.
    /// </summary>
    public virtual ICollection GetSelectedObjects() => null;
}
