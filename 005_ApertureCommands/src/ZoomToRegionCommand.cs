using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    /// <summary>
    /// A context command, used to switch to work mode <see cref="Priteza.Framework.UI.WorkModes.GroupEditor"/> and
    /// show the view of a mural or region.
    /// </summary>
    public sealed partial class ZoomToRegionCommand : MuralCommandBase
    {
        #region Components

        #region Public members

        /// <summary>
        /// The view mode used when no region is given
        /// </summary>
        public static ViewModes DefaultViewMode = ViewModes.Mural;
        #endregion //Public members

        #region Constructors

        /// <param name="mural">The mural to activate</param>
        public ZoomToRegionCommand (Mural mural)
        {
            _mural = mural;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZoomToRegionCommand" /> class.
        /// </summary>
        /// <param name="mural">The mural to activate</param>
        /// <param name="region">The region to show</param>
        public ZoomToRegionCommand (Mural mural, Region region)
            : this(mural)
        {
            _region = region;
        }
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        /// <summary>
        /// More than one selected mural disables zooming, since only a single mural can be
        /// activated.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if(Get.CurRoom.Murals.Selected.Count > 1)
                {
                    return false;                
                }
                return Get.CurMural != null;
            }
        }
        public override void ResetState()
        {
            base.ResetState();
            _mural = null;
            _region = null;
        }
        /// <summary>
        /// Activates the mural, switches to the group editor and sets the view mode.
        /// </summary>
        protected override void Execute()
        {
            // The mural is switched only when it differs from the current one, so an unchanged
            // mural is not reactivated.
            if (Get.CurMural != _mural)
            {
                SanitaryCategoryResolver.SwitchActiveMural(_mural);
            }

            if (Get.UIManager.WorkMode != WorkModes.GroupEditor)
            {
                Get.UIManager.SwitchWorkMode (WorkModes.GroupEditor);
            }

            //set the current view model
            bool __zoomToSelected;
            // The view mode must be set before zooming, because it decides which view receives the
            // zoom.
            SetViewMode (out __zoomToSelected);

            if (__zoomToSelected)
            {
                // Falls back to the current panel view when no 2D work view exists; if neither is
                // a PritezaView, nothing is zoomed.
                PritezaView __workView = Get.UIManager.StandardToolBar3D.WorkView2D ?? Get.ViewPanelManager.GetCurrentView() as PritezaView;
                __workView?.ZoomToSelectedObject();
            }
        }

        /// <summary>
        /// Without a region the default view mode is used and no zoom is requested.
        /// </summary>
        private void SetViewMode (out bool zoomToSelected)
        {
            zoomToSelected = false;

            if (_region == null)
            {
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", DefaultViewMode);
                return;
            }

            bool __activeRegionChanged = Get.CurRegion != _region;
            if (__activeRegionChanged)
            {
                // Changes the active region only when it differs, and remembers whether it did for
                // the floor case.
                Get.CurRegion = _region;
            }

            SurfaceType __surfaceType = _region.Surface.Type;

            if (__surfaceType == SurfaceType.Floor)
            {
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.Region);

                // A floor region zooms to the selection only when it was already active; a newly
                // activated region keeps its own view.
                if (__activeRegionChanged == false)
                {
                    zoomToSelected = true;
                }
            }
            else
            {
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.Mural);
                // Wall and other surfaces always switch to mural view and zoom.
                zoomToSelected = true;
            }
        }
        #endregion

        #region Private members
        private Mural _mural;
        private Region _region;
        #endregion       
    }
}
