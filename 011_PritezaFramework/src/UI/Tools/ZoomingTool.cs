using System.Windows.Forms;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// Represents the zoom tool.
    /// </summary>
    public class ZoomingTool : MultiSelectTool
    {
        private readonly Cursor zoomOutCursor;

        /// <summary>
        /// Initilize class instance.
        /// </summary>
        /// <param name="manager">Tool manager</param>
        public ZoomingTool(ToolManager manager) : base(manager)
        {
            Cursor = Get.SkinManager.GetCursorById("zoom1.cur");
            zoomOutCursor = Get.SkinManager.GetCursorById("zoom2.cur");
        }

        /// <summary>
        /// This event is actived when mouse was moved.
        /// </summary>
        protected override bool OnMouseMove()
        {
            var result = base.OnMouseMove();

            ToolManager.BackObjects.Clear();

            SetCorrectCursor();

            return result;
        }

        /// <summary>
        /// This event is activated when user finished his/her selection.
        /// </summary>
        protected override void OnEndOperation()
        {
            var rect = View.Selection.Area;

            // A drag under 10 by 10 counts as a click and zooms one step around its corner, out
            // with Alt; a larger drag zooms to the rectangle and ends the inner tool.
            if (rect.Width < 10 && rect.Height < 10)
            {
                var p = new Point2D(rect.X, rect.Y);
                if (!ToolEventArgs.Alt)
                    View.ZoomIn(p);
                else
                    View.ZoomOut(p);
            }
            else
            {
                View.ZoomToRectangle(rect);
                Manager.SetInnerTool(ToolTypes.none);
            }

            base.OnEndOperation();
        }

        protected override bool OnKeyDown(KeyEventArgs e)
        {
            SetCorrectCursor();
            return base.OnKeyDown(e);
        }

        protected override bool OnKeyUp(KeyEventArgs e)
        {
            SetCorrectCursor();
            return base.OnKeyUp(e);
        }

        private void SetCorrectCursor()
        {
            // The zoom-out cursor shows only while Alt is held and no rectangle is being dragged.
            View.Cursor = (ToolEventArgs.Alt && View.Selection.Area.IsEmpty()) ? zoomOutCursor : Cursor;
        }

        /// <summary>
        /// Gets a value indicating wheather tool can bé used forever.
        /// </summary>
        public override ToolModes Mode => ToolModes.Continual;
    }
}
