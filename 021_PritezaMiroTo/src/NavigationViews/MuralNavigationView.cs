/*
 * Mini-map for wall and mural modes that draws the current room rather than the whole level,
 * beneath the base class's master-view overlay. With an empty selection and only a free tool, it
 * edits nothing.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Select;

namespace Priteza.MiroTo.NavigationViews
{
    public class MuralNavigationView : BaseNavigationView
    {
        public MuralNavigationView() : base()
        {
            ToolManager = new DefaultToolManager(this, new FreeTool(), null);

            AutoScale = true;
        }

        protected override Selection InitializeSelection()
        {
            return new EmptySelection();
        }

        protected override void DrawBackLayer()
        {
            base.DrawBackLayer();
            Room room = Get.CurRoom;
            if (room != null)
                Graphic2D.DrawRoom(room);
        }

        /// <summary>
        /// Adds WallMode and MuralViewMode to the base ObjectMode and LevelMode flags.
        /// </summary>
        public override ViewModes RepresentedViewMode =>
            base.RepresentedViewMode | ViewModes.WallMode | ViewModes.MuralViewMode;
    }
}
