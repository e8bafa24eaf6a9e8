/*
 * A select tool for the room design view that also accepts the right mouse button and exposes its
 * view as a RoomDesignView.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Tools;

namespace QuickRoom
{
    public class RoomSelectTool : SimpleSelectTool
    {
        public RoomSelectTool(ToolManager manager) : base(manager)
        {
        }
        public override bool AllowRightMouseButton
        {
            get { return true; }
        }

        public RoomDesignView OwnerView
        {
            // This is null when the tool's view is not a RoomDesignView.
            get { return View as RoomDesignView; }
        }
        protected Level CurrentLevel
        {
            get;
        }
    }
}
