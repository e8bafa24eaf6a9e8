/*
 * Works out which isolation role the current thread plays, using the shared
 * Evdanor.Instance.ThreadsSynchronizer, and builds on that. EnsureIsolationThread asserts a given
 * role. DetermineIsolationThread checks the application, frame builder and frame render master
 * roles in that order, then slave indices from 0 upward, and throws if none match.
 * GetIsolationThreadIndex and ConstructLogPrefix both rely on that lookup, so they throw on any
 * thread that has no isolation role.
 */
using System;
using System.Threading;

namespace Priteza.JALRILIO.Core
{
    public static class IsolationThreadsHelper
    {
        /*************************************************
		 *	Constant members.
		 *************************************************/
        public const Int32 NUMBER_ISOLATION_THREADS = 3;

        /*************************************************
		 *	Static methods.
		 *************************************************/
        public static void EnsureIsolationThread(
            IsolationThreads isolationThread, Int32 frameRenderSlaveIndex = -1)
        {
            switch (isolationThread)
            {
                case IsolationThreads.Application:
                    Evdanor.Instance.ThreadsSynchronizer.EnsureApplicationThread();
                    break;

                case IsolationThreads.FrameBuilder:
                    Evdanor.Instance.ThreadsSynchronizer.EnsureFrameBuilderThread();
                    break;

                case IsolationThreads.FrameRenderMaster:
                    Evdanor.Instance.ThreadsSynchronizer.EnsureFrameRenderMasterThread();
                    break;

                case IsolationThreads.FrameRenderSlave:
                    Evdanor.Instance.ThreadsSynchronizer.EnsureFrameRenderSlaveThread(
                        frameRenderSlaveIndex);
                    break;

                default:
                    // Reached only for a value outside the four listed roles.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static void DetermineIsolationThread(
            out IsolationThreads isolationThread, out Int32 frameRenderSlaveIndex)
        {
            Thread currentThread =
                Thread.CurrentThread;

            // The first matching role wins, and for every non-slave role the slave index is
            // reported as -1.
            if (Evdanor.Instance.ThreadsSynchronizer.IsApplicationThread(currentThread))
            {
                isolationThread = IsolationThreads.Application;
                frameRenderSlaveIndex = -1;
            }
            else if (Evdanor.Instance.ThreadsSynchronizer.IsFrameBuilderThread(currentThread))
            {
                isolationThread = IsolationThreads.FrameBuilder;
                frameRenderSlaveIndex = -1;
            }
            else if (Evdanor.Instance.ThreadsSynchronizer.IsFrameRenderMasterThread(currentThread))
            {
                isolationThread = IsolationThreads.FrameRenderMaster;
                frameRenderSlaveIndex = -1;
            }
            else
            {
                // Slaves are scanned in ascending index order, and the first match returns right
                // away.
                for (Int32 i = 0; i < ThreadsSynchronizationController.MAX_SLAVE_THREADS; ++i)
                {
                    if (Evdanor.Instance.ThreadsSynchronizer.IsFrameRenderSlaveThread(currentThread, i))
                    {
                        isolationThread = IsolationThreads.FrameRenderSlave;
                        frameRenderSlaveIndex = i;
                        return;
                    }
                }

                // Reached by any thread that matches no role, for example a thread-pool thread.
                throw new InvalidOperationException(
                    "Current thread is not isolation thread.");
            }
        }

        public static Int32 GetIsolationThreadIndex()
        {
            IsolationThreads isolationThread;
            Int32 frameRenderSlaveIndex;

            DetermineIsolationThread(
                out isolationThread, out frameRenderSlaveIndex);

            // Non-slave roles return their enum value. Slave i returns (Int32)FrameRenderSlave +
            // i, so slave 0 shares the FrameRenderSlave value and slave 2 gets that value plus 2.
            return (Int32)
                (isolationThread == IsolationThreads.FrameRenderSlave ? (IsolationThreads)((Int32)isolationThread + frameRenderSlaveIndex) : isolationThread);
        }

        public static String ConstructLogPrefix(
            String callingMethodName)
        {
            IsolationThreads isolationThread;
            Int32 frameRenderSlaveIndex;

            DetermineIsolationThread(
                out isolationThread, out frameRenderSlaveIndex);

            // The slave index is not included. On the frame builder thread, a caller passing
            // "Load" gets "[TSync] {FrameBuilder::Load} -> ".
            return "[TSync] {" + isolationThread + "::" + callingMethodName + "} -> ";
        }
    }
}
