/*
 * A Collection<T> whose modifications are bound to one isolation role. Each insert, replace,
 * remove or clear first asserts that role through IsolationThreadsHelper; reads are not checked.
 * When suspendRenderingOnModification is set, each change also runs inside a
 * ThreadsSuspendResumeSession. The session's constructor requires the application thread and runs
 * before the role check, so both checks must pass.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Priteza.JALRILIO.Core
{
    public class ThreadIsolatedCollection<T> :
		Collection<T>
    {
        /*************************************************
		 *	Members.
		 *************************************************/
        private readonly IsolationThreads m_isolationThread;
        /// <summary>
        /// Only FrameRenderSlave collections use this; the constructor makes it non-negative for
        /// that role.
        /// </summary>
        private readonly Int32 m_frameRenderSlaveIndex;
        private readonly Boolean m_suspendRenderingOnModification;

        /*************************************************
		 *	Constructors.
		 *************************************************/
        public ThreadIsolatedCollection(
            IsolationThreads isolationThread, Int32 frameRenderSlaveIndex = -1, Boolean suspendRenderingOnModification = false)
        {
            // A slave role needs a real slave index. The other roles keep whatever value is given,
            // by default -1.
            if (isolationThread == IsolationThreads.FrameRenderSlave &&
                frameRenderSlaveIndex < 0)
            {
                throw new ArgumentOutOfRangeException("frameRenderSlaveIndex");
            }

            m_isolationThread = isolationThread;
            m_suspendRenderingOnModification = suspendRenderingOnModification;
            m_frameRenderSlaveIndex = frameRenderSlaveIndex;
        }
		
		/*************************************************
		 *	Virtual Modifiers.
		 *************************************************/
        protected override void ClearItems()
        {
            using (new ThreadsSuspendResumeSession(m_suspendRenderingOnModification))
            {
                // The role check runs inside the session, so the session is disposed and rendering
                // resumed even when the check throws.
                IsolationThreadsHelper.EnsureIsolationThread(
                    m_isolationThread, m_frameRenderSlaveIndex);

                base.ClearItems();
            }
        }

        protected override void InsertItem(Int32 index, T item)
        {
            using (new ThreadsSuspendResumeSession(m_suspendRenderingOnModification))
            {
                IsolationThreadsHelper.EnsureIsolationThread(
                    m_isolationThread, m_frameRenderSlaveIndex);

                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(Int32 index)
        {
            using (new ThreadsSuspendResumeSession(m_suspendRenderingOnModification))
            {
                IsolationThreadsHelper.EnsureIsolationThread(
                    m_isolationThread, m_frameRenderSlaveIndex);

                /*
				 * Due to optimization reasons sometimes
				 * index of the item to remove can be actually larger than
				 * R-Collection size, because its real size is updated
				 * asynchronously right after the task were performed on
				 * isolated thread.
				 *
				 Removal is performed when OpTask.index < REAL_SIZE,
				 otherwise just ignored
				 */
                if (index >= this.Count)
                    return;

                // A negative index is not caught by the check above and still makes the base
                // method throw ArgumentOutOfRangeException.
                base.RemoveItem(index);
            }
        }

        protected override void SetItem(Int32 index, T item)
        {
            using (new ThreadsSuspendResumeSession(m_suspendRenderingOnModification))
            {
                IsolationThreadsHelper.EnsureIsolationThread(
                    m_isolationThread, m_frameRenderSlaveIndex);

                base.SetItem(index, item);
            }
        }

		/*************************************************
		 *	Other methods.
		 *************************************************/
		public void AddRange(IEnumerable<T> items)
		{
			// Collection<T>.Add goes through the InsertItem override, so each item gets its own
			// role check and its own session. If the sequence fails partway, the items added
			// before the failure stay in the collection.
			foreach (var item in items)
			{
				base.Add(item);
			}
		}
    }
}
