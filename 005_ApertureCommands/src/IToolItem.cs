/*
 * Defines an item that a tool can display, whose state can be shown and which reacts to a
 * mouse-down at a point in a view.
 */
namespace ApertureCommands
{
    public interface IToolItem
    {
        string Caption { get; }

        System.Drawing.Icon Icon { get; }

        bool IsChecked { get; }

        bool IsEnabledItem { get; }

        void OnMouseDown(Priteza.Framework.UI.PritezaView view, Priteza.Geom2D.Point2D point, object tag);

        void Reset();
    }
}
