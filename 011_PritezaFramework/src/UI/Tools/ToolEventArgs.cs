/*
 * Mutable struct carrying one tool event's state: raw and transformed cursor positions with their
 * previous values, mouse button, Control, Alt and Shift, wheel delta and double-click. Calls made
 * through a property that returns it, such as Tool.ToolEventArgs, act on a copy and leave the
 * stored value unchanged.
 */
using System.Windows.Forms;
using Priteza.Geom2D;
namespace Priteza.Framework.UI.Tools;

public struct ToolEventArgs
{
    public ToolEventArgs(Point2D originalCursorPosition, MouseButtons mouseButton, bool control,
        bool alt, bool shift, int delta)
    {
        // Assigning default first sets DoubleClick to false; the transformed and previous
        // positions start at zero for the caller to fill in.
        this = default;
        OriginalCursorPosition = originalCursorPosition;

        MouseButton = mouseButton;
        Control = control;
        Alt = alt;
        Shift = shift;
        CursorPosition = Point2D.Zero;
        PrevCursorPosition = Point2D.Zero;
        OriginalPrevPosition = Point2D.Zero;
        Delta = delta;
    }

    public Point2D CursorPosition { get; set; }
    public Point2D OriginalCursorPosition { get; set; }
    public Point2D PrevCursorPosition { get; set; }
    public Point2D OriginalPrevPosition { get; set; }

    /// <summary>
    /// Example: CursorPosition (3,4) and PrevCursorPosition (1,1) give a direction of (2,3).
    /// </summary>
    public Vector2D MoveDirection => CursorPosition - PrevCursorPosition;
    public Vector2D OriginalMoveDirection => OriginalCursorPosition - OriginalPrevPosition;
    public MouseButtons MouseButton { get; set; }
    public bool Control { get; set; }
    public bool Alt { get; set; }
    public bool Shift { get; set; }
    public int Delta { get; set; }
    public bool DoubleClick { get; set; }

    public void SetShiftState(bool shift)
    {
        Shift = shift;
    }

    public void SetKeys(bool shift, bool control, bool alt)
    {
        Shift = shift;
        Control = control;
        Alt = alt;
    }
}
