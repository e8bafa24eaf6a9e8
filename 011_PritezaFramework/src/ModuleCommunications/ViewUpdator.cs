/*
 * Defers a view's refresh to the application's idle time and works in one of two modes. A full
 * update calls UpdateAll on the view's data and on the view. It is pending from construction,
 * after InvokeUpdate, or after a subclass's InternalInvalidate returns true. Otherwise Invalidate
 * queues each change in an UpdatePool. Update then replays Create and Remove units in one batch,
 * and all other units in a second batch that ends with RefreshView. Update first consults
 * MyClass.AvailableUpdateView and does nothing while it returns true.
 */
namespace Priteza.Framework.ModuleCommunications
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.UI;


    public abstract class ViewUpdator : SubjectUpdator
    {
        /// <summary>
        /// Called once per queued replay, inside the second batch after the per-object updates.
        /// </summary>
        protected abstract void RefreshView();
        #region Construction

        public ViewUpdator(IObservable view)
            : base(view)
        {
            // Dispose removes this idle handler again.
            Application.Idle += HandleApplicationIdle;
        }
        #endregion

        private UpdatePool updates = new UpdatePool();

        private UpdatePool Updates
        {
            get { return this.updates; }
        }

        private DataRepresentation Data
        {
            get { return this.Subject.Data; }
        }

        public sealed override void Invalidate(object sender, object obj, ChangeAspect aspect)
        {
            // A pending full update will cover this change, so nothing is queued.
            if (this.IsUpdateInvoked)
                return;

            // Changes sent by the view itself are not echoed back to it.
            if (sender == (object)Subject)
            {
                return;
            }
            if (this.InternalInvalidate(sender, obj, aspect))
                this.IsUpdateInvoked = true;
        }
        protected virtual bool InternalInvalidate(object sender, object obj, ChangeAspect aspect)
        {
            // Every unit gets priority -1, and AddSimilar collapses repeated changes to the same
            // object.
            Updates.AddSimilar(new UpdateUnit(sender, obj, aspect, -1));
            return false;
        }

        /// <summary>
        /// Starts true so that the first idle pass or activation performs a full update.
        /// </summary>
        private bool updateInvoked = true;
        private bool IsUpdateInvoked
        {
            get { return updateInvoked; }
            set
            {
                updateInvoked = value;
                if (value)
                {
                    // A full update supersedes the queued changes, so setting the flag drops them.
                    if (Updates.Count > 0)
                        Updates.Clear();
                }
            }
        }

        public override void Update()
        {
            if (MyClass.AvailableUpdateView())
                return;

            // The flag is cleared only after UpdateAll finishes. Changes arriving during UpdateAll
            // are therefore ignored by Invalidate rather than queued.
            if (this.IsUpdateInvoked)
            {
                InternalUpdate();
                this.IsUpdateInvoked = false;
                return;
            }

            if (Updates.Count == 0)
                return;

            List<UpdateUnit> commonAspectUpdates;
            List<UpdateUnit> specificAspectUpdates;
            // An aspect outside the known list throws here, before any batch starts, and the queue
            // is left intact.
            PartitionUpdates(out commonAspectUpdates, out specificAspectUpdates);

            try
            {
                this.
                          BeginUpdateBatch(false);
                foreach (UpdateUnit unit in specificAspectUpdates)
                {
                    this.Update(unit.Sender, unit.Object, unit.Aspect);
                }
            }
            finally
            {
                // EndUpdateBatch runs even when an update throws. The exception then leaves Update
                // before the queue is cleared.
                EndUpdateBatch();
            }

            try
            {
                this.
                          BeginUpdateBatch(true);
                foreach (UpdateUnit unit in commonAspectUpdates)
                {
                    this.Update(unit.Sender, unit.Object, unit.Aspect);
                }
                this.RefreshView();
            }
            finally
            {
                EndUpdateBatch();
            }

            Updates.Clear();

            MyClass.Invalidate(35);
        }

        /// <summary>
        /// Each list keeps the pool's order; units are not sorted by priority here.
        /// </summary>
        private void PartitionUpdates(out List<UpdateUnit> commonAspectUpdates, out List<UpdateUnit> specificAspectUpdates)
        {
            commonAspectUpdates = new List<UpdateUnit>();
            specificAspectUpdates = new List<UpdateUnit>();
            foreach (UpdateUnit unit in Updates)
            {
                switch (unit.Aspect)
                {
                    case ChangeAspect.Create:
                    case ChangeAspect.Remove:
                        {
                            specificAspectUpdates.Add(unit);//specific aspect
                            break;
                        }
                    case ChangeAspect.Modify:
                    case ChangeAspect.Shuffle:
                    case ChangeAspect.State:
                    case ChangeAspect.AdjustmentEnabled:
                    case ChangeAspect.Topology:
                    case ChangeAspect.Height:
                    case ChangeAspect.Preselect:
                    case ChangeAspect.Select:
                    // This version's aspects of a change to an existing object.
                    case ChangeAspect.Animation:
                    case ChangeAspect.Visible:
                    case ChangeAspect.Refresh:
                    case ChangeAspect.Translate:
                    case ChangeAspect.Rotate:
                    case ChangeAspect.Resize:
                    case ChangeAspect.All:
                        {
                            commonAspectUpdates.Add(unit);//general aspect
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// No-op hooks. The argument is false for the Create/Remove batch and true for the batch
        /// that ends with RefreshView.
        /// </summary>
        protected virtual void BeginUpdateBatch(bool significantChange)
        {
        }

        protected virtual void EndUpdateBatch()
        {
        }

        protected void InternalUpdate()
        {
            try
            {
                if (Data != null)
                    Data.UpdateAll();
                Subject.UpdateAll();
            }
            catch (Exception ex)
            {
                // Exceptions are reported and swallowed, so Update still clears the pending flag
                // afterwards.
                ErrorManager.Report("ViewUpdator::UpdateAll", "", ex, "", true);
            }
        }

        protected virtual void Update(object sender, object obj, ChangeAspect aspect)
        {
            if (Data != null)
                Data.Update(sender, obj, aspect);
        }
        
        public void InvokeUpdate()
        {
            IsUpdateInvoked = true;
        }

        private void HandleApplicationIdle(object sender, EventArgs e)
        {
            ApplicationIdle();
        }

        /// <summary>
        /// Internal so the idle check can be driven without the Idle event. It runs Update only
        /// when something is pending and the subject is active.
        /// </summary>
        internal void ApplicationIdle()
        {
            if ((IsUpdateInvoked || Updates.Count > 0) && IsActive)
                Update();
        }

        /// <summary>
        /// Unhooks both the activation handler and the idle handler.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            Application.Idle -= HandleApplicationIdle;
        }
    }
}
