/*
 * Specializes ViewUpdator for a 2D view. It asks the view how each change should refresh it,
 * collects the answers as flags, and at the end of the batch refreshes the view once with the
 * strongest flag. Changes to the document, and any change the view rates as Recreate, bypass the
 * queue and trigger a full UpdateAll. Changes rated none are dropped. All other changes are queued
 * and later replayed through Update, which records their flags and invalidates snapping.
 */
namespace Priteza.Framework.ModuleCommunications
{
    using System;
    using Priteza.Framework.UI;
    using Priteza.Datamodel.Document;
    using Priteza.Datamodel.DraftElements;
    using Priteza.Framework.DraftElements;
    using System.Collections;

    public class View2DUpdator : ViewUpdator
    {
        /// <summary>
        /// Flags accumulated over one queued batch; only RefreshView clears them.
        /// </summary>
        private ViewRefreshTypes refreshType;

        // The current-object notices of the document's Updator, which the views subscribe to
        // through their updator.
        public SelectionChangeUpdator CurFace => Updator.CurFace;
        public SelectionChangeUpdator CurWall => Updator.CurWall;
        public SelectionChangeUpdator CurAperture => Updator.CurAperture;
        public SelectionChangeUpdator CurMural => Updator.CurMural;
        public SelectionChangeUpdator CurRoomObject => Updator.CurRoomObject;
        public SelectionChangeUpdator CurRoofDormer => Updator.CurRoofDormer;
        public SelectionChangeUpdator CurLight => Updator.CurLight;
        public SelectionChangeUpdator CurRoom => Updator.CurRoom;
        public SelectionChangeUpdator CurDraftElement => Updator.CurDraftElement;

        /// <summary>
        /// The document's notice of objects shown or hidden.
        /// </summary>
        public event UpdatorHandler VisibilityUpdate
        {
            // Handlers are attached to the document's Updator itself, so this updator does not
            // hold them.
            add { Updator.VisibilityUpdate += value; }
            remove { Updator.VisibilityUpdate -= value; }
        }

        /// <summary>
        /// Applies the pending changes now instead of on the next idle pass; nothing happens when
        /// none are pending or the view is inactive.
        /// </summary>
        public void PerformUpdateIfNeeded()
        {
            if (IsActive)
                Update();
        }

        #region Construction
 	    public View2DUpdator(PritezaView view) : base(view){}
	    #endregion


        protected override bool InternalInvalidate(object sender, object obj, ChangeAspect aspect)
        {
            ViewRefreshTypes refreshType = GetRefreshType(obj, aspect);

            if (refreshType == ViewRefreshTypes.none)
                return false;
            
            // Returning true makes ViewUpdator.Invalidate set its pending flag. That empties the
            // queue in favour of a full update.
            if ((refreshType & ViewRefreshTypes.Recreate) == ViewRefreshTypes.Recreate)
                return true;

            return base.InternalInvalidate(sender, obj, aspect);
        }
        #region RefreshState
        private ViewRefreshTypes RefreshType
        {
            get { return refreshType; }
            set { refreshType = value; }
        }

        /// <summary>
        /// True when every bit of the argument is set, so a zero argument always matches.
        /// </summary>
        protected bool IsSet(ViewRefreshTypes refreshType)
        {
            return (this.RefreshType & refreshType) == refreshType;
        }

        private void Set(ViewRefreshTypes refreshType)
        {
            this.RefreshType |= refreshType;
        }

        #endregion

        #region Update behavior

        protected PritezaView View
        {
            get { return (PritezaView)this.Subject; }
        }

        /// <summary>
        /// Besides choosing the refresh type, this sets the view's AvailableUpdate3DImage. It is
        /// true for documents, and for other objects false only on Select changes. Because this
        /// runs both on invalidation and on replay, the flag reflects the last call.
        /// </summary>
        protected virtual ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            View.AvailableUpdate3DImage = true;
            if (obj is Document)
            {
                return ViewRefreshTypes.Recreate;
            }

            View.AvailableUpdate3DImage = !(aspect == ChangeAspect.Select);

            return View.GetRefreshType(obj, aspect);
        }
        #endregion

        /// <summary>
        /// The base call forwards the change to the view's data before its flags are recorded.
        /// </summary>
        protected override void Update(object sender, object obj, ChangeAspect aspect)
        {
            base.Update(sender, obj, aspect);

            ViewRefreshTypes refreshType = GetRefreshType(obj, aspect);

            this.Set(refreshType);

            if (refreshType != ViewRefreshTypes.none)
            {
                View.InvalidateSnaping();
            }
        }

        protected override void RefreshView()
        {
            if (RefreshType == ViewRefreshTypes.none)
            {
                ChangeManager.Trace(Get.GetShortClassName(this.View) + "Updator::RefreshView : nothing to update");
                return;
            }
            
            // Outside navigation and in output mode, the info dimensions are updated first. They
            // use the print preview's associated mode while previewing, and DraftElementManager's
            // mode otherwise.
            if (View.NavigationMode == false && PritezaView.OutputMode)
            {
                AssociatedMode associatedMode;
                if (PritezaView.PrintPreviewMode)
                {
                    associatedMode = View.PrintPreviewAssociatedMode;
                }
                else
                {
                    associatedMode = DraftElementManager.GetAssociatedMode();
                }

                DraftElementManager.UpdateInfoDimensions(associatedMode);
            }
            
            // Only the single most significant flag is passed, not the whole combination.
            View.Refresh(GetMostSignificantRefreshType());

            RefreshType = ViewRefreshTypes.none;
        }

        /// <summary>
        /// Enum.GetValues lists members in ascending value order, so reversing the list tests the
        /// highest value first. For example, with flags 1 and 4 set, the member valued 4 is
        /// returned. When none is zero, IsSet matches it, so the loop returns none once it reaches
        /// that member.
        /// </summary>
        private ViewRefreshTypes GetMostSignificantRefreshType()
        {
            ArrayList refreshTypes = new ArrayList(Enum.GetValues(typeof(ViewRefreshTypes)));
            refreshTypes.Reverse();
            foreach (ViewRefreshTypes type in refreshTypes)
            {
                if (IsSet(type))
                    return type;
            }
            return ViewRefreshTypes.none;
        }
    }
}
