/*
 * Shows wall faces during measurement work and also keeps a list of the lights shown on the
 * current face. The constructor creates the view data, the tool manager and the light list, and
 * subscribes to changes of the current aperture, roof dormer and light; each change repaints
 * through InvalidateOnCurrentObjectChanged. FillLightsOn rebuilds the list from the document's
 * lights after a full update and after a refresh at SELECTION level or higher. ClearData empties
 * the list. The list drives light drawing in frontal photo mode and the drawing of selected
 * lights, and SelectedLight finds the entry for the current light.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ApertureTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace App.Apertures
{
    public sealed class WallFaceView : BaseFaceView
    {
        #region Fields

        private readonly WallFaceViewData _faceViewData;
        /// <summary>
        /// The list is filled and cleared in place and never replaced, so a reference obtained from
        /// LightsOnFace stays current.
        /// </summary>
        private readonly List<LightOnFace> _lightsOn;
        #endregion

        #region Constructors

        public WallFaceView()
        {
            _faceViewData = new WallFaceViewData();
            _lightsOn = new List<LightOnFace>();

            ToolManager = new FaceToolManager(this);

            Updator.CurAperture.Change += this.OnDataCurrentChanged;
            Updator.CurRoofDormer.Change += this.OnDataCurrentChanged;
            Updator.CurLight.Change += this.OnDataCurrentChanged;
        }

        #endregion 

        #region Properties

        public override WorkModeCategory RepresentedWorkModeCategory
        {
            get
            {
                return WorkModeCategory.MEASUREMENT;
            }
        }

        protected override bool EnableUnderlayImageFunctionality
        {
            get
            {
                // Forward wall view mode or perspective-sensitive work mode turns underlay images
                // on whatever the base says; in all other cases the base decides.
                if (Get.UIManager.ViewMode == ViewModes.FORWARD_WALL_MODE || Get.UIManager.WorkMode == WorkModes.PERSPECTIVE_SENSITIVE_MODE)
                {
                    return true;
                }
                return base.EnableUnderlayImageFunctionality;
            }
        }

        public override void ClearData()
        {
            base.ClearData();
            // The light list is emptied after the base clear so that no lights remain from data
            // that is gone.
            this.LightsOnFace.Clear();
        }

        protected override List<RegionInView> GetRegionsInView()
        {
            return RegionInViewShell.GetRegionsInCurrentWall();
        }

        protected override FaceViewData FaceViewData
        {
            get { return _faceViewData; }
        }

        protected override void OnSetCurrent(object sender, System.EventArgs e)
        {
            // Unlike the mural view, only the visible face is checked; there is no comparison with
            // a separate current face.
            ConstructionFace face = Get.CurrentVisibleFace;
            if (!this.IsSupportedFace(face))
            {
                var switchAppropriateViewMode = new ViewModeCommand(Get.UIManager.ViewMode);
                switchAppropriateViewMode.Invoke(true);
            }

            base.OnSetCurrent(sender, e);
        }

        
        public override bool IsSupportedFace(ConstructionFace face)
        {
            if (!base.IsSupportedFace(face))
                return false;

            
            return face.Construction is Wall;
        }

        public List<LightOnFace> LightsOnFace
        {
            get { return _lightsOn; }
        }

        private void FillLightsOn()
        {
            // Clearing before the null check means that with no face the list ends up empty, not
            // holding the lights of the previous face.
            this.LightsOnFace.Clear();
            if (this.Face == null)
            {
                return;
            }

            foreach (Light light in Get.Document.Lights)
            {
                // The surface test does not depend on the light, so a face that is not a
                // PlaneSurface gets no lights at all.
                if ((this.Face.Surface is PlaneSurface))
                {

                    PortalLight portalLight = light as PortalLight;
                    // Lights that are not portal lights are always added on a plane face; a portal
                    // light is added only when its aperture's wall matches this face.
                    if (portalLight == null || this.LightBelongsToFace(portalLight))
                    {
                        LightOnFace item = new LightOnFace(light, this.Face);
                        this.LightsOnFace.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// If the face's construction is not a Wall, every portal light passes. Otherwise the
        /// aperture owner is resolved to a wall: a Wall directly, a RoofBevel through its Wall, a
        /// RoofDormer through RoofBevel.Wall, and any other owner is rejected. Example: a light in
        /// a dormer whose bevel belongs to wall A is kept on a face of wall A and dropped on a face
        /// of wall B.
        /// </summary>
        private bool LightBelongsToFace(PortalLight light)
        {
            if (this.Face.Construction is Wall)
            {
                Wall apertureWall;
                if (light.Aperture.Owner is Wall)
                {
                    apertureWall = (Wall)light.Aperture.Owner;
                }
                else if (light.Aperture.Owner is RoofBevel)
                {
                    apertureWall = ((RoofBevel)light.Aperture.Owner).Wall;
                }
                else if (light.Aperture.Owner is RoofDormer)
                {
                    apertureWall = ((RoofDormer)light.Aperture.Owner).RoofBevel.Wall;
                }
                else
                {
                    return false;
                }
                if (apertureWall != this.Face.Construction)
                {
                    return false;
                }
            }

            return true;

        }

        public LightOnFace SelectedLight
        {
            get
            {
                // The entry is matched against Get.CurLight; when the current light is not on this
                // face, the result is the default value.
                return LightsOnFace.FirstOrDefault(e => e.Light == Get.CurLight);
            }

        }


        protected override void DrawBackLayer()
        {
            // The index flag is cleared before the base draws the back layer, as in the mural
            // view.
            this._pritezaGraphic2D.DrawSaniIndecies = false;
            base.DrawBackLayer();

            // Lights are drawn only in frontal photo mode and only when there is a face, after the
            // base layer so they appear over it; the projection line needs only a face.
            if (this.Face != null && Get.UIManager.WorkMode == WorkModes.FRONTAL_PHOTO_MODE)
                this._pritezaGraphic2D.DrawLightsOnFace(this._lightsOn);

            if (this.Face != null)
            {
                this._pritezaGraphic2D.DrawProjectionLine();
            }
        }

        protected override void DrawSelection()
        {
            base.DrawSelection();
            // The whole light list is passed after the base selection, so the light marks are
            // drawn over it.
            this._pritezaGraphic2D.DrawSelectedLights(this.LightsOnFace);
        }

        public override void SetToolBarProperties(StandardToolBar toolBar)
        {
            base.SetToolBarProperties(toolBar);
            toolBar.UseEditButton = false;
            // Unlike the mural view, the collision map also follows the SET_POINTS work mode.
            var flag = Get.UIManager.WorkMode == WorkModes.SET_POINTS;
            toolBar.UseSetCenteringButton = flag;
            toolBar.UseSetAlignToCenterButton = flag;
            toolBar.UseSetDistanceButton = flag;
            toolBar.UseCollisionMap = flag;
        }

        public override ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            // Any change to a light maps to a SELECTION refresh, which passes the check in Refresh
            // and so rebuilds the light list.
            if (obj is Light)
            {
                return ViewRefreshTypes.SELECTION;
            }

            return base.GetRefreshType(obj, aspect);
        }

        public override void Refresh(ViewRefreshTypes refreshType)
        {
            if(refreshType == ViewRefreshTypes.CURRENT_OBJECT)
            {
                this.Clear3DImage();
            }
            base.Refresh(refreshType);
            // This test depends on the enum order: SELECTION and every value ordered after it
            // rebuild the light list once the base refresh is done.
            if (refreshType >= ViewRefreshTypes.SELECTION)
            {
                this.FillLightsOn();
            }
        }

        protected override void UpdateAllInternal()
        {
            base.UpdateAllInternal();
            // The list is rebuilt after the base update so it uses the face that update has set.
            this.FillLightsOn();
        }

        protected override ToolStripItem[] GetActionMenu()
        {
            return ConcateMenu(ApertureCommands.ActionMenuBuilder.BuildItems(this, (this.ToolManager.ToolEventArgs).OriginalCursorPosition),
            base.GetActionMenu());
        }

        protected override ToolStripItem[] GetActionBottomMenu()
        {
            return ConcateMenu(ApertureCommands.ActionMenuBuilder.BuildBottomItems(this, (this.ToolManager.ToolEventArgs).OriginalCursorPosition),
            base.GetActionBottomMenu());
        }

        #endregion

        /// <summary>
        /// Returns lyt typed as FaceGraphic2D for the drawing overrides, which also pass it the
        /// light list.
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
