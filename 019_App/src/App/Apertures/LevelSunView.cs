/*
 * Shows the sun on a building level plan: the back layer draws the sun trajectory, and the front
 * layer draws the environment and then the sun, via the LevelGraphic2D reached as Graphic.
 * MercenaryArea takes the bounds of the trajectory's 2D projection over the document's land area,
 * joins them with the base area and scales them by DEFAULT_MARGIN_SCALE. InitializeExtension wires
 * two events. The drawing layers' ParallelProjectionSettingsChanged clears the 3D image and
 * hard-invalidates the view. The current room's Change is routed to OnSetCurrent. Sun and Sky
 * changes raise that layers signal and reload graphics.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D.Shapes;
using ApertureTools;

namespace App.Apertures
{
    public class LevelSunView : BaseLevelView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public LevelSunView()
        {
            // InitializeComponent runs before InitializeExtension in both constructors, so the
            // components container exists before any event is wired.
            InitializeComponent();
            InitializeExtension();
        }

        /// <summary>
        /// Конструктор с явным указанием контейнера.
        /// </summary>
        public LevelSunView(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
            InitializeExtension();
        }

        /// <summary>
        /// Прямоугольная область, описанная вокруг проекции траектории солнца на план
        /// и объединенная с базовой областью, или null, если проекции нет.
        /// </summary>
        public override Rectangle2D MercenaryArea
        {
            get
            {
                if (Level == null)
                    return base.MercenaryArea;

                // Unlike the facade view, the projected bounds are used whole, with no shift of Y
                // and no halving of the height.
                Rectangle2D mArea = SunUtils.GetTrajectoryProjection2D(Level.Document.LandArea).GetBounds();
                if (mArea == null)
                    return null;

                mArea = JoinMercenaryArea(mArea, base.MercenaryArea);
                mArea.Scale(DEFAULT_MARGIN_SCALE);

                return mArea;
            }
        }

        /// <summary>
        /// Представляемый данным видом режим работы приложения.
        /// </summary>
        public override WorkModeCategory RepresentedWorkModeCategory
        {
            get { return WorkModeCategory.BuildingProject; }
        }

        protected override void DrawBackLayer()
        {
            // Turned off before the base back layer draws; the trajectory is added only when a
            // document is open.
            Graphic.DrawSaniIndecies = false;
            base.DrawBackLayer();
            if (Get.Document == null)
                return;

            Graphic.DrawSunTrajectory();
        }

        protected override void DrawFrontLayer()
        {
            // HighlightMode is not reset here, because it is set once in InitializeExtension.
            Graphic.DrawEnvironment();
            Graphic.DrawSun();
            base.DrawFrontLayer();
        }

        public override void SetToolBarProperties(StandardToolBar toolBar)
        {
            base.SetToolBarProperties(toolBar);
            toolBar.UseEditButton = false;
        }

        public override ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            if (obj is Sun || obj is Sky)
            {
                // Raises the layers' projection-settings signal before returning; when these are
                // the layers given to Graphic in InitializeExtension,
                // OnTrajectoryParametersChanged clears the 3D image and hard-invalidates the view.
                ActiveDrawingLayers.ParallelProjectionSettingsChanged();
                return ViewRefreshTypes.RELOAD_GRAPHICS;
            }

            return base.GetRefreshType(obj, aspect);
        }

        protected override ToolStripItem[] GetActionMenu()
        {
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
            Graphic.HighlightMode = false;
            // The layers are assigned before the subscription below, so the handler attaches to
            // the LevelDrawingLayers configuration and not to the layers Graphic held before.
            Graphic.ActiveDrawingLayers = ViewDrawingConfiguration.LevelDrawingLayers;
            // Прослушивание события о том, что поменялись какие-то параметры относительно солнца
            Graphic.ActiveDrawingLayers.ParallelProjectionSettingsChanged += OnTrajectoryParametersChanged;

            EnableDrawGrid = false;

            ToolManager = new PlanToolManager(this);
            // CurRoom.Change takes a parameterless handler, so the OnSetCurrent() overload below
            // adapts it.
            Priteza.Datamodel.Document.Updator.CurRoom.Change += OnSetCurrent;
        }
        #endregion

        private LevelGraphic2D Graphic => LevelGraphic;

        /// <summary>
        /// The sun's trajectory changed: the cached projection goes and the view is redrawn.
        /// </summary>
        private void OnTrajectoryParametersChanged()
        {
            // The 3D image is cleared first, so the redraw requested by HardInvalidate does not
            // start from the old image.
            Clear3DImage();
            HardInvalidate();
        }

        /// <summary>
        /// Another current room makes this view current again.
        /// </summary>
        private void OnSetCurrent()
        {
            // Passes this view as the sender, with EventArgs.Empty, to the inherited (object,
            // EventArgs) overload.
            OnSetCurrent(this, System.EventArgs.Empty);
        }
    }
}
