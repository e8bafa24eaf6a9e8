/*
 * Shows the sun for a building facade: the back layer draws the sun's trajectory projected onto
 * the current face, and the front layer draws the sun itself, both through the FaceGraphic2D
 * reached as Graphic. MercenaryArea sizes the view's extent from the bounds of that projection,
 * joined with the base area and scaled by DEFAULT_MARGIN_SCALE. A change to a Sun object reloads
 * the graphics. The action menu puts aperture commands ahead of the inherited ones. Becoming
 * current first checks that the visible face is supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using ApertureTools;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;

namespace App.Apertures
{
    public class FaceSunView : BaseFaceView
    {
        private System.ComponentModel.IContainer components = null;

        public FaceSunView()
        {
            // Both constructors create the components container before InitializeExtension turns
            // off the grid and installs the face tool manager.
            InitializeComponent();
            InitializeExtension();
        }

        public FaceSunView(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
            InitializeExtension();
        }

        /// <summary>
        /// Представляемый данным видом режим работы приложения.
        /// </summary>
        public override WorkModeCategory RepresentedWorkModeCategory
        {
            get { return WorkModeCategory.BuildingProject; }
        }

        protected override List<RegionInView> GetRegionsInView()
        {
            return RegionInViewShell.GetRegionsInCurrentWall();
        }

        /// <summary>
        /// Прямоугольная область, описанная вокруг проекции траектории солнца на фасад
        /// и объединенная с базовой областью, или null, если проекции нет.
        /// </summary>
        public override Rectangle2D MercenaryArea
        {
            get
            {
                if (Face == null)
                    return base.MercenaryArea;

                Rectangle2D mArea = SunUtils.GetTrajectoryProjectionOnFace(this.Face.Document.LandArea, Face).GetBounds();
                if (mArea == null)
                    return null;

                // Keeps X and width, sets Y to 0 and halves the height; for example, bounds X=2,
                // Y=-5, W=10, H=8 become X=2, Y=0, W=10, H=4.
                mArea = new Rectangle2D(mArea.X, 0, mArea.Width, mArea.Height / 2.0);

                mArea = JoinMercenaryArea(mArea, base.MercenaryArea);
                mArea.Scale(DEFAULT_MARGIN_SCALE);

                return mArea;
            }
        }

        protected override void DrawBackLayer()
        {
            // Switched off before base.DrawBackLayer, so the base drawing runs with it off; the
            // trajectory is then drawn only when a document is open.
            Graphic.DrawSaniIndecies = false;
            base.DrawBackLayer();
            if (Get.Document == null)
                return;

            Graphic.DrawSunTrajectory(Face);
        }

        protected override void DrawFrontLayer()
        {
            // Highlighting is cleared on every front-layer pass, and the sun is drawn before the
            // base front layer.
            Graphic.HighlightMode = false;

            Graphic.DrawSun(Face);
            base.DrawFrontLayer();
        }

        protected override void OnSetCurrent(object sender, EventArgs e)
        {
            var currVisibleFace = Get.CurrentVisibleFace;
            // When the visible face is not supported, ViewCommand runs again with the UI manager's
            // current view mode before the base handling goes on.
            if (!IsSupportedFace(currVisibleFace))
                new ViewModeCommand(Priteza.Framework.Get.UIManager.ViewMode).Invoke(true);

            base.OnSetCurrent(sender, e);
        }

        public override void SetToolBarProperties(StandardToolBar toolBar)
        {
            base.SetToolBarProperties(toolBar);
            toolBar.UseEditButton = false;
        }

        public override ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            // Any Sun change forces RELOAD_GRAPHICS; every other object keeps the base decision.
            if (obj is Sun)
                return ViewRefreshTypes.RELOAD_GRAPHICS;

            return base.GetRefreshType(obj, aspect);
        }

        protected override ToolStripItem[] GetActionMenu()
        {
            // Aperture items are built for the cursor position where the tool action started and
            // come first in the merged menu.
            return ConcateMenu(
                ApertureCommands.ActionMenuBuilder.BuildItems(this, ToolManager.ToolEventArgs.OriginalCursorPosition),
                base.GetActionMenu());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region Инициализация
        private void InitializeExtension()
        {
            EnableDrawGrid = false;

            ToolManager = new FaceToolManager(this);
        }
        #endregion

        private FaceGraphic2D Graphic => lyt;
    }
}
