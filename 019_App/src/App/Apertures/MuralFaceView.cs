/*
 * Shows construction faces in the 3D wall view mode during measurement work, and accepts only
 * faces whose construction is a Mural. The constructor creates the view's own data and tool
 * manager, and subscribes to changes of the current aperture so that each change repaints through
 * InvalidateOnCurrentObjectChanged. Setting the current object may switch view mode before the
 * base handling runs. A refresh of the current object clears the cached 3D image before the base
 * refresh. Drawing, the toolbar and the context menus add mural-specific settings on top of the
 * base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ApertureTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Framework.UI;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework;

namespace App.Apertures
{
    public class MuralFaceView : BaseFaceView
    {
        private readonly MuralFaceViewData _faceViewData;

        public MuralFaceView()
        {
            _faceViewData = new MuralFaceViewData();

            ToolManager = new FaceToolManager(this);

            Updator.CurAperture.Change += this.OnDataCurrentChanged;
        }

        protected override bool FullInvalidateOnChangeCurrentObject
        {
            get { return true; }
        }

        public override WorkModeCategory RepresentedWorkModeCategory
        {
            get { return WorkModeCategory.MEASUREMENT; }
        }

        public override ViewModes RepresentedViewMode
        {
            get { return ViewModes._3D_WALL_MODE; }
        }

        protected override FaceViewData FaceViewData
        {
            get { return _faceViewData; }
        }

        public override bool EnableEditGrid
        {
            get
            {
                // With no face there is nothing to lay a grid on, so the grid needs both the base
                // permission and a face.
                return base.EnableEditGrid && this.Face != null;
            }
        }

        protected override void OnSetCurrent(object sender, System.EventArgs e)
        {
            ConstructionFace face = Get.CurrentMuralFace;

            // Three cases re-invoke the current view mode: no current mural face, a mural face
            // other than the visible one, or a face this view rejects.
            if (face == null || face != Get.CurrentVisibleFace || !this.IsSupportedFace(face))
            {
                new ViewModeCommand(Get.UIManager.ViewMode).Invoke(true);
            }

            // The base handling runs after the possible mode switch, and it runs in every case.
            base.OnSetCurrent(sender, e);
        }

        public override bool IsSupportedFace(ConstructionFace face)
        {
            // Only faces the base already accepts get the construction test, so a wall face is
            // rejected here even when the base would allow it.
            if (!base.IsSupportedFace(face))
                return false;


            return face.Construction is Mural;
        }

        protected override List<RegionInView> GetRegionsInView()
        {
            return RegionInViewShell.GetRegionsInCurrentMural();
        }

        protected override void DrawBackLayer()
        {
            // The flag is cleared before the base draws the back layer and is not restored
            // afterwards.
            this._pritezaGraphic2D.DrawSaniIndecies = false;
            base.DrawBackLayer();
        }

        protected override void DrawFrontLayer()
        {
            base.DrawFrontLayer();

            // The hint appears only when the warning is enabled, a room is current and no face is
            // shown; it is drawn after the base front layer, so it sits on top.
            if (this.EnableEmptyRoomScaleWarning && Get.CurRoom != null && this.Face == null)
            {
                this.DrawCreateRoomFirstMessage(Priteza.Framework.FrameworkStrings.NO_OBJECTS_SELECTED);
            }
        }

        public override void SetToolBarProperties(StandardToolBar toolBar)
        {
            base.SetToolBarProperties(toolBar);
            toolBar.UseEditButton = false;
            // The three point-setting buttons follow the SET_POINTS work mode, while the edit
            // button and the collision map are always hidden in this view.
            bool isSetPointsMode = (WorkModes.SET_POINTS == Get.UIManager.WorkMode);
            toolBar.UseSetCenteringButton = isSetPointsMode;
            toolBar.UseSetAlignToCenterButton = isSetPointsMode;
            toolBar.UseSetDistanceButton = isSetPointsMode;
            toolBar.UseCollisionMap = false;
        }

        public override void Refresh(ViewRefreshTypes refreshType)
        {
            // Clearing the 3D image first makes the base refresh work without the image of the
            // previous object.
            if(refreshType == ViewRefreshTypes.CURRENT_OBJECT)
            {
                this.Clear3DImage();
            }
            base.Refresh(refreshType);
        }

        protected override bool EnabledAddViewToOutput
        {
            get { return true; }
        }

        protected override ToolStripItem[] GetActionMenu()
        {
            // The view's own items come first and the base items follow, built for the cursor
            // position held by the tool manager's event arguments.
            return ConcateMenu(ApertureCommands.ActionMenuBuilder.BuildItems(this, (this.ToolManager.ToolEventArgs).OriginalCursorPosition),
            base.GetActionMenu());
        }

        protected override ToolStripItem[] GetActionBottomMenu()
        {
            return ConcateMenu(ApertureCommands.ActionMenuBuilder.BuildBottomItems(this, (this.ToolManager.ToolEventArgs).OriginalCursorPosition),
            base.GetActionBottomMenu());
        }

        /// <summary>
        /// Returns lyt typed as FaceGraphic2D for the drawing overrides in this class.
        /// </summary>
        private Priteza.Framework.UI.Graphics.FaceGraphic2D _pritezaGraphic2D => lyt;

        /// <summary>
        /// A change of the current object repaints the view.
        /// </summary>
        private void OnDataCurrentChanged()
        {
            InvalidateOnCurrentObjectChanged();
        }
    }
}
