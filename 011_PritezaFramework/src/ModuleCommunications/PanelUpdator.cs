/*
 * Marks a panel for a full refresh when a relevant change arrives, and performs that refresh when
 * the application goes idle or the panel is activated. Invalidate always raises ObjectInvalidated
 * first. It then asks GetRefreshType how to react: documents always need an update, and the panel
 * judges every other object. If the answer carries the Update flag, the pending flag is raised.
 * Update can be reached from the idle handler, from activation in SubjectUpdator, or by a direct
 * call. It clears the flag and calls the subject's UpdateAll.
 */
namespace Priteza.Framework.ModuleCommunications
{
    using System;
    using System.Windows.Forms;
    using Priteza.Framework.Diagnostics;
    using Priteza.Datamodel.Document;
    using Priteza.Framework.UI;

    public class PanelUpdator : SubjectUpdator
    {
        /// <summary>
        /// Pending-refresh flag. Invalidate and InvokeUpdate set it, and Update clears it.
        /// </summary>
        private bool invalidated;

        // The current-object notices of the document's Updator, which the panels subscribe to
        // through their updator.
        public SelectionChangeUpdator CurDocument => Updator.CurDocument;
        public SelectionChangeUpdator CurWall => Updator.CurWall;
        public SelectionChangeUpdator CurAperture => Updator.CurAperture;
        public SelectionChangeUpdator CurMural => Updator.CurMural;
        public SelectionChangeUpdator CurRoofDormer => Updator.CurRoofDormer;
        #region Construction

        public PanelUpdator(IPanelObservable subject) : base(subject)
        {
            Application.Idle += IdleProc;
        }

        #endregion

        #region Observer behavior

        protected IPanelObservable PanelSubject
        {
            get { return (IPanelObservable)Subject; }
        }
        #region Invalidate
        /// <summary>
        /// Listeners hear of every change, even while a refresh is already pending; only the
        /// refresh decision is skipped then.
        /// </summary>
        public sealed override void Invalidate(object sender, object obj, ChangeAspect aspect)
        {
            OnObjectInvalidated(sender, obj, aspect);

            if (IsUpdateInvoked)
                return;

            PanelRefreshTypes refreshType = GetRefreshType(obj, aspect);

            if (refreshType == PanelRefreshTypes.None)
                return;
            
            // A refresh type that carries other flags but not Update raises nothing.
            if ((refreshType & PanelRefreshTypes.Update) == PanelRefreshTypes.Update)
                IsUpdateInvoked = true;
        }

        private void OnObjectInvalidated(object sender, object obj, ChangeAspect aspect)
        {
            if (this.ObjectInvalidated != null)
                this.ObjectInvalidated(sender, new ObjectInvalidatedEventArgs(obj, aspect));
        }

        public event EventHandler<ObjectInvalidatedEventArgs> ObjectInvalidated;
        
        #endregion
        
        private bool IsUpdateInvoked
        {
            get { return invalidated; }
            set { invalidated = value;}
        }

        #endregion
        #region Update behavior

        protected virtual PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            if (obj is Document)
            {
                return PanelRefreshTypes.Update;
            }
            return this.PanelSubject.GetRefreshType(obj, aspect);
        }

        /// <summary>
        /// The flag is cleared before UpdateAll runs. A change invalidated during the refresh
        /// therefore sets it again and is picked up on the next idle pass.
        /// </summary>
        public sealed override void Update()
        {
            if (IsActive && IsUpdateInvoked)
            {
                IsUpdateInvoked = false;

                InternalUpdate();
            }
        }

        protected void InternalUpdate()
        {
            ChangeManager.Trace(Get.GetShortClassName(this.PanelSubject) + "Updator::Update");
            try
            {
                Subject.UpdateAll();
            }
            catch (Exception ex)
            {
                // An exception from UpdateAll is reported and swallowed, so the idle loop keeps
                // running and the flag stays cleared.
                ErrorManager.Report("PanelUpdator::UpdateAll", "", ex, "", true);
            }
        }

        /// <summary>
        /// Forces a full refresh on the next idle pass or activation, whatever the panel would
        /// answer for individual changes.
        /// </summary>
        public void InvokeUpdate()
        {
            IsUpdateInvoked = true;
        }
        #endregion
        #region Idle processing

        private void IdleProc(object sender, EventArgs e)
        {
            if (IsUpdateInvoked && IsActive)
                Update();
        }
        #endregion

    }
}
