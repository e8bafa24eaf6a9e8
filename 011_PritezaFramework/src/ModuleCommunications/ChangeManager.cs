/*
 * Collects invalidated model objects as ChangedObject entries, adds the objects that depend on
 * each one through its object shell, and later pushes the queued entries first to the
 * DataModelUpdator and then to every registered SubjectUpdator. Invalidate only records changes.
 * PerformUpdate does the work and runs either directly through InvalidateImmediately or from the
 * Application.Idle handler hooked in the static constructor, so queued changes are flushed when
 * the message loop goes idle. Queuing a Document switches to an update-all mode: the other entries
 * are dropped and later Invalidate calls return early until PerformUpdate resets the mode. Blocked
 * and IsUpdating keep an update from running while blocked or from re-entering, and
 * ModifyingDocumentEvent is raised after each finished pass unless suppressed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ac;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Util;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Module.Operations;



namespace Priteza.Framework.ModuleCommunications
{
    public static class ChangeManager
    {
        #region Fields

        /// <summary>
        /// Receivers of every pass. Register ignores duplicates, so each updater is invalidated
        /// once per queued entry and updated once per pass.
        /// </summary>
        private static readonly List<SubjectUpdator> subjectUpdators = new List<SubjectUpdator>();
        /// <summary>
        /// Raised by PerformModifyingDocumentEvent after each internal update pass unless
        /// BlockedModifyingDocument is set.
        /// </summary>
        public static ModifyingDocumentHandler ModifyingDocumentEvent;
        private static bool blocked;
        /// <summary>
        /// Nesting count behind Blocked: each true adds one and each false subtracts one, and the
        /// manager stays blocked while the count is above zero.
        /// </summary>
        private static int blocker = 0;
        private static bool blocModifyingdDocument;

        #endregion

        /// <summary>
        /// True only while PerformInternalUpdate is running, so an update triggered from inside an
        /// updater returns at once instead of re-entering.
        /// </summary>
        public static bool IsUpdating { get; private set; }

        public static void Register(SubjectUpdator updater)
        {
            if (updater == null) throw new ArgumentNullException("updater");

            if (!subjectUpdators.Contains(updater))
            {
                subjectUpdators.Add(updater);
            }
        }

        public static void UnRegister(SubjectUpdator updater)
        {
            if (updater == null) throw new ArgumentNullException("updater");

            if (subjectUpdators.Contains(updater))
            {
                subjectUpdators.Remove(updater);
            }
        }


        private static List<SubjectUpdator> SubjectUpdators
        {
            get { return subjectUpdators; }
        }

        public static void Invalidate(object obj, ChangeAspect aspect)
        {
            Invalidate(null, obj, aspect);
        }

        /// <summary>
        /// Expands collections and surfaces, queues the object with a priority taken from its
        /// shell, and then queues every object the shell reports as dependent, found recursively.
        /// </summary>
        public static void Invalidate(object sender, object obj, ChangeAspect aspect)
        {
            if (obj == null) return;

            // Once a Document is queued, everything will be rebuilt anyway, so single objects are
            // not recorded.
            if(NeedUpdateAll) return;

            if (obj is Region)
            {
                Region region = (Region)obj;
                // A region without a surface only breaks into an attached debugger. Processing
                // then continues as usual.
                if (region.Surface == null)
                {
                    if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                }
            }

            // Each element is invalidated on its own, nested collections included, and the
            // collection itself is never queued.
            if (obj is System.Collections.ICollection) {
                foreach (object item in (System.Collections.ICollection)obj) {
                    Invalidate(sender, item, aspect);
                }
                return;
            }

            // A surface is recorded as its Face.
            if (obj is Surface)
            {
                Invalidate(sender, ((Surface)obj).Face, aspect);
                return;
            }

            ObjectShell shell = ObjectShellFactory.GetShell(obj);
            // Objects with a StubShell are ignored completely. Objects with an EmptyObjectShell
            // are queued below but never expanded to dependents.
            if (shell is StubShell) return;

            ChangedObject changedObject = CreateChangedObject(sender, obj, aspect);
            AddChangedObject(changedObject);

            if (shell is EmptyObjectShell) return;

            //получим список зависимых от объекта
            var dependentObjects = GetDependentObjects(changedObject, new ChangedObjectList());

            //добавим зависимых от объекта
            if (dependentObjects != null && dependentObjects.Count > 0)
            {
                
                // Dependents carry the sender of the original call, so receivers see who started
                // the chain.
                foreach (ChangedObject change in dependentObjects) {
                    change.Sender = sender;
                    AddChangedObject(change);
                }
            }
        }

        /// <summary>
        /// Still passes through every early return in PerformUpdate. For example, while Blocked the
        /// change just stays queued for a later pass.
        /// </summary>
        public static void InvalidateImmediately(object objectToInvalidate, ChangeAspect aspect)
	    {
            Invalidate(objectToInvalidate, aspect);
            PerformUpdate();
	    }

        /// <summary>
        /// Queues the walls, apertures, roof dormers and each room's murals and room objects with
        /// the Resize aspect. The level and rooms themselves are not queued.
        /// </summary>
        public static void InvalidateLevel(Level level)
        {
            if (level == null)  throw new ArgumentNullException("level");

            Invalidate(null, level.Walls, ChangeAspect.Resize);
            Invalidate(null, level.Apertures, ChangeAspect.Resize);
            Invalidate(null, level.RoofDormers, ChangeAspect.Resize);

            foreach (Room room in level.Rooms)
            {
                Invalidate(null, room.Murals, ChangeAspect.Resize);
                Invalidate(null, room.RoomObjects, ChangeAspect.Resize);
            }
        }
        private static bool NeedUpdateAll { get; set; }

        public static bool Blocked
        {
            get { return blocked; }
            set
            {
                // Example: setting true twice and then false once leaves blocker at 1, so Blocked
                // stays true until a second false.
                blocker += value?1: -1;
                blocked  = blocker>0;
            }
        }

        public static void PerformUpdate()
        {
            // Changes queued while blocked stay in the list and are processed by the first pass
            // after unblocking, for example on the next idle event.
            if (Blocked) return;
            if (changedObjects.Count == 0 && !NeedUpdateAll) return;

            // With an empty activation code, or a trial whose code fails the check, the method
            // returns and the queue is kept unchanged.
            if (Get.PritezaSettings.ActivationCode == String.Empty) return;

            if (StringCoderHelper.IsMainAppTrial())
            {
                if (StringCoderHelper.CheckTrialCode(Get.PritezaSettings.TrialActivationCode) == false)
                    return;
            }
            
            try
            {
            	// When UpdateGuard refuses, only a new Geom3D.Camera is invalidated on Updator.
            	// The queued changes are left in place, while NeedUpdateAll is still reset by the
            	// finally block.
            	if(!UpdateGuard.IsUpdateAllowed())	{
            		Updator.Invalidate(new Geom3D.Camera());
                    return;
            	}
            	Updator.FireUpdate();
                PerformInternalUpdate();
                
                // Counts finished passes; UpdateGuard starts its background check on the pass
                // where its counter equals 17.
                UpdateGuard.RegisterUpdate(17);
                
            }
            
            catch (Exception ex) {
                // Exceptions are reported and not rethrown, so the idle handler keeps running on
                // later idle events.
                ErrorManager.Report("ChangeManager::PerformUpdate", "", ex);

            } finally {
                NeedUpdateAll = false;
            }
        }

        /// <summary>
        /// Sorts the queue with ChangedObjectsComparer and feeds every entry to DataModelUpdator
        /// before its single Update. Each subject updater then receives all entries, and the active
        /// ones update. The queue is cleared in finally even on failure, and the document event is
        /// raised only when no exception escaped.
        /// </summary>
        private static void PerformInternalUpdate()
        {
            if (IsUpdating) return;

            try {
                IsUpdating = true;
                changedObjects.Sort(new ChangedObjectsComparer());

                Trace("------------------------------------------------------ start data model updates");
                for (int i = 0; i < changedObjects.Count; i++) {
                    DataModelUpdator.Instance.Invalidate(changedObjects[i].Sender, changedObjects[i].Object, changedObjects[i].Aspect);
                }
                DataModelUpdator.Instance.Update();
                Trace("------------------------------------------------------ finish data model updates");

                foreach (SubjectUpdator item in subjectUpdators) {
                    foreach (ChangedObject changedObject in changedObjects) {
                        // WallKnot entries reach the data model updater but are never passed to
                        // subject updaters.
                        if (changedObject.Object is WallKnot) continue;
                        item.Invalidate(changedObject.Sender, changedObject.Object, changedObject.Aspect);
                    }
                }

                Trace("====================================================== start subject updates");
                foreach (SubjectUpdator item in subjectUpdators) {
                    // Inactive updaters still receive the Invalidate calls above but are not asked
                    // to Update.
                    if (item.IsActive) {
                        item.Update();
                    }
                }
                Trace("====================================================== finish subject updates");

            } finally {
                changedObjects.Clear();
                IsUpdating = false;
            }

            PerformModifyingDocumentEvent();
        }

        public static bool BlockedModifyingDocument {
            get { return blocModifyingdDocument; }
            set { blocModifyingdDocument = value; }
        }
        
        public static void PerformModifyingDocumentEvent()
        {
            if (BlockedModifyingDocument) return;
            if (ModifyingDocumentEvent != null) {
                ModifyingDocumentEvent();}
        }

        private static ChangedObjectList CalculateChanges(ChangedObject changedObject)
        {
            return ObjectShellFactory.GetShell(changedObject.Object).CalculateChanges(changedObject.Aspect);
        }

        /// <summary>
        /// Depth-first walk over shell-reported changes that share one accumulator list. Entries
        /// equal to the current object or already collected are skipped, so cycles end. Returns
        /// null when the object itself reports no changes, and otherwise returns the accumulator
        /// itself, which is why the merge loop below finds its entries already present.
        /// </summary>
        private static ChangedObjectList GetDependentObjects(ChangedObject changedObject, ChangedObjectList allDependentObjectsList)
        {
            ChangedObjectList dependentObjectsList = CalculateChanges(changedObject);

            if (dependentObjectsList == null || dependentObjectsList.Count == 0) {
                return null;
            }
            for (int i = 0; i < dependentObjectsList.Count; i++) {
            	if (changedObject.Equals(dependentObjectsList[i])) continue;
                if (allDependentObjectsList.Contains(dependentObjectsList[i])) continue;
                allDependentObjectsList.Add(dependentObjectsList[i]);
                ChangedObjectList relatedObjects = GetDependentObjects(dependentObjectsList[i], allDependentObjectsList);
                if (relatedObjects != null && relatedObjects.Count > 0) {
                    foreach (ChangedObject dependentObject in relatedObjects) {
                        if (!allDependentObjectsList.Contains(dependentObject)) {
                            allDependentObjectsList.Add(dependentObject);
                        }
                    }
                }
            }
            return allDependentObjectsList;
        }

        /// <summary>
        /// A Document replaces the whole queue and turns on update-all mode. Any other object is
        /// merged through ChangedObjectList.AddSimilar.
        /// </summary>
        private static void AddChangedObject(ChangedObject obj)
        {
            if (obj.Object is Priteza.Datamodel.Document.Document) {
                NeedUpdateAll = true;
                changedObjects.Clear();
                changedObjects.Add(obj);
                return;
            }
            changedObjects.AddSimilar(obj);
        }

        private static void AddChangedObject(ChangedObjectList objects) {
            foreach (ChangedObject item in objects) {
                AddChangedObject(item);
            }
        }

        private static ChangedObjectList changedObjects
        {
            get { return changedObjectList; }
        }

        /// <summary>
        /// The priority from the object's shell is stored on the entry for ChangedObjectsComparer
        /// to use when sorting.
        /// </summary>
        private static ChangedObject CreateChangedObject(object sender, object obj, ChangeAspect aspect)
        {
            return new ChangedObject(sender, obj, aspect, ObjectShellFactory.GetShell(obj).GetUpdatePriority());
        }
        
        public static void ClearChanges()
        {
            Trace("ChangeManager::ClearChanges. Count = " + changedObjects.Count);
            changedObjects.Clear();
        }


        /// <summary>
        /// The body is empty, so every trace message is discarded.
        /// </summary>
        public static void Trace(string message)
        {
        }



	    
        /// <summary>
        /// Runs on first use of ChangeManager and subscribes the idle handler once for the lifetime
        /// of the application.
        /// </summary>
        [DebuggerStepThrough]
        static ChangeManager()
        {
            Application.Idle += new System.EventHandler(UpdateObjects);
        }

        static void UpdateObjects( object sender, EventArgs e )
        {
            PerformUpdate();
        }

        private static readonly ChangedObjectList changedObjectList = new ChangedObjectList();
	}
}
