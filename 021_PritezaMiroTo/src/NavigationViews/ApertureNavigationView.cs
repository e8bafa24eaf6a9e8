/*
 * Mini-map for aperture mode that draws the current level behind the master-view overlay of its
 * base class. It has an empty selection and only a free tool, so it edits nothing. Panning and
 * scroll keys come from BaseNavigationView.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Select;

namespace Priteza.MiroTo.NavigationViews
{
    public class ApertureNavigationView : BaseNavigationView
    {
        public ApertureNavigationView() : base()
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
            Level level = Get.CurLevel;
            if (level != null)
                Graphic2D.DrawLevel(level);
        }

        /// <summary>
        /// Adds ApertureViewMode to the base ObjectMode and LevelMode flags.
        /// </summary>
        public override ViewModes RepresentedViewMode =>
            base.RepresentedViewMode | ViewModes.ApertureViewMode;
    }
}
